/*
 * Lets the user set a TextOrVariableProperty to either literal text or a variable name. On load,
 * the property's mode and values are copied into the controls. The radio buttons enable the
 * matching input, and the variable picker fills the read-only variable box. Only OnOK writes back
 * to the stored property, so cancelling leaves it untouched.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using Dratavex.IO;

namespace JalleNix
{
    public partial class TextOrVariablePropertyForm : Dratavex.Theme.Form
    {
        private IContainer components;
        private Dratavex.Theme.TextBox textBoxVariable;
        private Dratavex.Theme.Button buttonSelectVariable;
        private Dratavex.Theme.RadioButton radioButtonCounter;
        private Dratavex.Theme.RadioButton radioButtonValue;
        private Dratavex.Theme.Button buttonCancel;
        private Dratavex.Theme.Button buttonOK;
        private Dratavex.Theme.TextBox textBoxValue;

        /// <summary>
        /// The object being edited; it is read in OnFormLoad and written only in OnOK.
        /// </summary>
        private TextOrVariableProperty property;

        public TextOrVariablePropertyForm(TextOrVariableProperty property)
        {
            InitializeComponent();
            this.property = property;
        }

        private void OnFormLoad(object sender, EventArgs e)
        {
            BringToFront();

            // If ValueMode is neither Value nor Variable, both radio buttons stay unchecked.
            radioButtonValue.Checked = property.ValueMode == TextOrVariableProperty.Mode.Value;
            radioButtonCounter.Checked = property.ValueMode == TextOrVariableProperty.Mode.Variable;
            textBoxValue.Text = property.Value.ToString();
            textBoxVariable.Text = property.VariableName;
        }

        /// <summary>
        /// Runs on every Checked change, checking or unchecking, and sets the same states either
        /// way.
        /// </summary>
        private void OnValueClick(object sender, EventArgs e)
        {
            textBoxValue.Enabled = true;
            textBoxVariable.Enabled = false;
            buttonSelectVariable.Enabled = false;
        }

        /// <summary>
        /// Runs on every Checked change, checking or unchecking, and sets the same states either
        /// way.
        /// </summary>
        private void OnVariableClicked(object sender, EventArgs e)
        {
            textBoxValue.Enabled = false;
            textBoxVariable.Enabled = true;
            buttonSelectVariable.Enabled = true;
        }

        private void OnSelectVariable(object sender, EventArgs e)
        {
            // Only Text variables are offered in the picker.
            List<LogicVariableData.VariableType> visibleVariableTypes = new List<LogicVariableData.VariableType>();
            visibleVariableTypes.Add(LogicVariableData.VariableType.Text);
            using (VariablePropertyForm dialog = new VariablePropertyForm(textBoxVariable.Text, visibleVariableTypes, false))
            {
                DialogResult result = dialog.ShowDialog();

                if (result == DialogResult.OK)
                {
                    textBoxVariable.Text = dialog.SelectedVariable.Name;
                    // Runs only when a selection is accepted; Cancel leaves the box and the
                    // references alone.
                    MainForm.TheMainForm.LogicDatabase.ValidateAllVariablePropertyReferences();
                }
            }
        }

        private void OnOK(object sender, EventArgs e)
        {
            // set property
            if (radioButtonValue.Checked)
            {
                property.ValueMode = TextOrVariableProperty.Mode.Value;

                // The validated string goes back into the box as well as into the property.
                textBoxValue.Text = StringBankPublisher.ValidateString(textBoxValue.Text);
                property.Value = textBoxValue.Text;
                property.VariableName = "{None}";
            }
            else if (radioButtonCounter.Checked)
            {
                property.ValueMode = TextOrVariableProperty.Mode.Variable;

                // Each mode clears the other's field: Value mode stores the name "{None}", and
                // Variable mode stores an empty Value.
                property.Value = "";
                property.VariableName = textBoxVariable.Text;
            }

            // Also reached when neither radio button is checked, which returns OK with the
            // property unchanged. buttonOK has no DialogResult of its own, so setting it here
            // closes the dialog.
            DialogResult = DialogResult.OK;
        }
        
        private void OnCancel(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }
    }
}
