/*
 * Edits an IntOrVariableProperty in place, letting the user choose either a literal integer or a
 * whole-number variable. OnFormLoad copies the property's mode, value, variable name and bounds
 * into the controls. The two radio buttons' CheckedChanged handlers switch which input is enabled
 * and whether OK may be pressed. The property is written only in OnOK, so cancelling leaves it as
 * it was.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Dratavex.Forms;
using Dratavex.IO;
using Dratavex.Engine;

namespace JalleNix
{
    public class IntOrVariablePropertyForm : Dratavex.Theme.Form
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.textBoxVariable = new Dratavex.Theme.TextBox();
            this.buttonSelectVariable = new Dratavex.Theme.Button();
            this.radioButtonCounter = new Dratavex.Theme.RadioButton();
            this.radioButtonValue = new Dratavex.Theme.RadioButton();
            this.buttonCancel = new Dratavex.Theme.Button();
            this.buttonOK = new Dratavex.Theme.Button();
            this.numeric = new Dratavex.Forms.DratavexNumericTextBox();
            this.SuspendLayout();
            // 
            // textBoxVariable
            // 
            this.textBoxVariable.Location = new System.Drawing.Point(85, 46);
            this.textBoxVariable.Name = "textBoxVariable";
            this.textBoxVariable.ReadOnly = true;
            this.textBoxVariable.Size = new System.Drawing.Size(164, 20);
            this.textBoxVariable.TabIndex = 3;
            // 
            // buttonSelectVariable
            // 
            this.buttonSelectVariable.ForeColor = System.Drawing.Color.Black;
            this.buttonSelectVariable.Location = new System.Drawing.Point(255, 44);
            this.buttonSelectVariable.Name = "buttonSelectVariable";
            this.buttonSelectVariable.Size = new System.Drawing.Size(46, 23);
            this.buttonSelectVariable.TabIndex = 4;
            this.buttonSelectVariable.Text = "...";
            this.buttonSelectVariable.UseVisualStyleBackColor = true;
            this.buttonSelectVariable.Click += new System.EventHandler(this.OnClickSelectVariable);
            // 
            // radioButtonCounter
            // 
            this.radioButtonCounter.AutoSize = true;
            this.radioButtonCounter.ForeColor = System.Drawing.Color.Black;
            this.radioButtonCounter.Location = new System.Drawing.Point(12, 47);
            this.radioButtonCounter.Name = "radioButtonCounter";
            this.radioButtonCounter.Size = new System.Drawing.Size(66, 17);
            this.radioButtonCounter.TabIndex = 2;
            this.radioButtonCounter.TabStop = true;
            this.radioButtonCounter.Text = "Variable:";
            this.radioButtonCounter.UseVisualStyleBackColor = true;
            this.radioButtonCounter.CheckedChanged += new System.EventHandler(this.OnVariableOption);
            // 
            // radioButtonValue
            // 
            this.radioButtonValue.AutoSize = true;
            this.radioButtonValue.ForeColor = System.Drawing.Color.Black;
            this.radioButtonValue.Location = new System.Drawing.Point(12, 12);
            this.radioButtonValue.Name = "radioButtonValue";
            this.radioButtonValue.Size = new System.Drawing.Size(55, 17);
            this.radioButtonValue.TabIndex = 7;
            this.radioButtonValue.TabStop = true;
            this.radioButtonValue.Text = "Value:";
            this.radioButtonValue.UseVisualStyleBackColor = true;
            this.radioButtonValue.CheckedChanged += new System.EventHandler(this.OnValueOption);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.ForeColor = System.Drawing.Color.Black;
            this.buttonCancel.Location = new System.Drawing.Point(224, 89);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 6;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.OnCancel);
            // 
            // buttonOK
            // 
            this.buttonOK.ForeColor = System.Drawing.Color.Black;
            this.buttonOK.Location = new System.Drawing.Point(143, 89);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 5;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.OnOK);
            // 
            // numeric
            // 
            this.numeric.AllowDecimal = false;
            this.numeric.Location = new System.Drawing.Point(85, 11);
            this.numeric.MaxValue = 2.147484E+09F;
            this.numeric.MinValue = -2.147484E+09F;
            this.numeric.Name = "numeric";
            this.numeric.NumericValue = 0F;
            this.numeric.Size = new System.Drawing.Size(164, 20);
            this.numeric.TabIndex = 8;
            this.numeric.Text = "0";
            this.numeric.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.numeric.NumericValueChanged += new System.EventHandler(this.numeric_NumericValueChanged);
            // 
            // IntOrVariablePropertyForm
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(311, 127);
            this.Controls.Add(this.textBoxVariable);
            this.Controls.Add(this.buttonSelectVariable);
            this.Controls.Add(this.radioButtonCounter);
            this.Controls.Add(this.radioButtonValue);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.numeric);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "IntOrVariablePropertyForm";
            this.Text = "Edit Integer/Variable Property";
            this.Load += new System.EventHandler(this.OnFormLoad);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Dratavex.Theme.TextBox textBoxVariable;
        private Dratavex.Theme.Button buttonSelectVariable;
        private Dratavex.Theme.RadioButton radioButtonCounter;
        private Dratavex.Theme.RadioButton radioButtonValue;
        private Dratavex.Theme.Button buttonCancel;
        private Dratavex.Theme.Button buttonOK;
        private DratavexNumericTextBox numeric;

        /// <summary>
        /// Supplied by the caller and changed directly by OnOK, so the caller sees the edits
        /// through its own reference.
        /// </summary>
        private IntOrVariableProperty property;

        public IntOrVariablePropertyForm(IntOrVariableProperty property)
        {
            InitializeComponent();
            this.property = property;
        }

        private void OnFormLoad(object sender, EventArgs e)
        {
            BringToFront();
            radioButtonValue.Checked = property.ValueMode == IntOrVariableProperty.Mode.Value;
            radioButtonCounter.Checked = property.ValueMode == IntOrVariableProperty.Mode.Variable;
            numeric.Text = "" + property.Value;
            textBoxVariable.Text = property.VariableName;
            numeric.MaxValue = property.Max;
            numeric.MinValue = property.Min;
            // A Max of zero means no upper bound. For example, Max 0 and Min 5 give the range
            // 5..2147483648, while Max 0 and Min 0 also widen the lower bound, giving
            // -2147483648..2147483648.
            if (property.Max == 0)
            {
                numeric.MaxValue = 2147483648;
            }
            if (property.Max == 0 && property.Min == 0)
            {
                numeric.MinValue = -2147483648;
            }
        }

        private void OnValueOption(object sender, EventArgs e)
        {
            textBoxVariable.Enabled = false;
            buttonSelectVariable.Enabled = false;
            // In Value mode OK depends on the typed number being valid. Variable mode enables OK
            // unconditionally.
            buttonOK.Enabled = numeric.Valid;
            numeric.Enabled = true;
        }

        private void OnVariableOption(object sender, EventArgs e)
        {
            textBoxVariable.Enabled = true;
            buttonSelectVariable.Enabled = true;
            buttonOK.Enabled = true;
            numeric.Enabled = false;
        }

        private void OnClickSelectVariable(object sender, EventArgs e)
        {
            // Only whole-number variables are offered for selection.
            List<LogicVariableData.VariableType> types;
            {
                types = new List<LogicVariableData.VariableType>();
                types.Add(LogicVariableData.VariableType.WholeNumber);
            }
            using (VariablePropertyForm form = new VariablePropertyForm(textBoxVariable.Text, types, false))
            {
                DialogResult result = form.ShowDialog();
                if (result == DialogResult.OK)
                {
                    textBoxVariable.Text = form.SelectedVariable.Name;
                    // After a new variable is picked, variable references across the logic
                    // database are validated again.
                    MainForm.TheMainForm.LogicDatabase.ValidateAllVariablePropertyReferences();
                }
            }
        }

        private void numeric_NumericValueChanged(object sender, EventArgs e)
        {
            // Validity changes are ignored in Variable mode so that they cannot disable OK there.
            if (radioButtonValue.Checked)
            {
                buttonOK.Enabled = numeric.Valid;
            }
        }

        private void OnOK(object sender, EventArgs e)
        {
            if (radioButtonValue.Checked)
            {
                // Only the active field keeps data: Value mode stores "{None}" as the name, and
                // Variable mode resets Value to 0.
                property.ValueMode = IntOrVariableProperty.Mode.Value;
                property.Value = (int)numeric.NumericValue;
                property.VariableName = "{None}";
            }
            else if (radioButtonCounter.Checked)
            {
                property.ValueMode = IntOrVariableProperty.Mode.Variable;
                property.Value = 0;
                property.VariableName = textBoxVariable.Text;
            }
            // If neither option is checked, the property is left untouched but the result is still
            // OK.
            DialogResult = DialogResult.OK;
        }

        private void OnCancel(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }
    }
}
