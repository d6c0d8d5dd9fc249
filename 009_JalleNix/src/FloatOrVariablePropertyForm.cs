/*
 * Dialog that edits a FloatOrVariableProperty as either a literal float or the name of a
 * decimal-number variable. The load handler copies the property into the controls, the radio
 * buttons switch which input is enabled, and OK writes the chosen mode back into the same property
 * object given to the constructor. Cancel leaves that object unchanged.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Dratavex.IO;

namespace JalleNix
{
    public partial class FloatOrVariablePropertyForm : Dratavex.Theme.Form
    {
        /// <summary>
        /// Edited in place; its fields change only in OnOK.
        /// </summary>
        private FloatOrVariableProperty property;

        public FloatOrVariablePropertyForm(FloatOrVariableProperty property)
        {
            InitializeComponent();
            this.property = property;
        }

        private void OnFormLoad(object sender, EventArgs e)
        {
            BringToFront();

            radioButtonValue.Checked = property.ValueMode == FloatOrVariableProperty.Mode.Value;
            radioButtonCounter.Checked = property.ValueMode == FloatOrVariableProperty.Mode.Variable;
            numeric.NumericValue = property.Value;
            textBoxVariable.Text = property.VariableName;
            numeric.MaxValue = property.Max;
            numeric.MinValue = property.Min;
            // A Max of zero counts as no range. For example, Max 0 and Min 0 give the full float
            // range, while Max 0 and Min -5 keep -5 as the minimum and lift the maximum to
            // float.MaxValue.
            if (property.Max == 0.0f)
            {
                numeric.MaxValue = float.MaxValue;
                if (property.Min == 0.0f)
                    numeric.MinValue = float.MinValue;
            }
        }
        private void OnValueClick(object sender, EventArgs e)
        {
            numeric.Enabled = true;
            textBoxVariable.Enabled = false;
            buttonSelectVariable.Enabled = false;
            // In value mode, OK is enabled only while the typed number is valid.
            buttonOK.Enabled = numeric.Valid;
        }
        private void OnVariableClick(object sender, EventArgs e)
        {
            numeric.Enabled = false;
            textBoxVariable.Enabled = true;
            buttonSelectVariable.Enabled = true;
            // Variable mode ignores the number field, so OK is enabled without any check.
            buttonOK.Enabled = true;
        }
        private void OnSelectVariable(object sender, EventArgs e)
        {
            // The picker offers only decimal-number variables.
            List<LogicVariableData.VariableType> validTypes = new List<LogicVariableData.VariableType>();
            validTypes.Add(LogicVariableData.VariableType.DecimalNumber);

            using (VariablePropertyForm form = new VariablePropertyForm(textBoxVariable.Text, validTypes, false))
            {
                var dr = form.ShowDialog();
                if (dr == DialogResult.OK)
                {
                    textBoxVariable.Text = form.SelectedVariable.Name;
                    (MainForm.TheMainForm.LogicDatabase).ValidateAllVariablePropertyReferences();
                }
            }
        }
        private void numeric_NumericValueChanged(object sender, EventArgs e)
        {
            if (radioButtonValue.Checked)
                buttonOK.Enabled = numeric.Valid;
        }
        private void OnOK(object sender, EventArgs e)
        {
            if (radioButtonValue.Checked)
            {
                property.ValueMode = FloatOrVariableProperty.Mode.Value;
                property.Value = (float)numeric.NumericValue;
                // The inactive half is reset so the property holds only the data of the active
                // mode.
                property.VariableName = "{None}";
            }
            else if (radioButtonCounter.Checked)
            {
                property.ValueMode = FloatOrVariableProperty.Mode.Variable;
                // Same reset as in value mode, with the literal value cleared to zero.
                property.Value = 0.0f;
                property.VariableName = textBoxVariable.Text;
            }

            // Setting DialogResult on a modal form closes it and returns this result to
            // ShowDialog.
            DialogResult = DialogResult.OK;
        }
        private void OnCancel(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
    }
}
