using System;
using System.Drawing;
using System.Windows.Forms;
using Dratavex.Theme;
using Dratavex.Forms;
using Dratavex.IO;

namespace JalleNix
{
    partial class FloatOrVariablePropertyForm
    {
        private System.ComponentModel.IContainer components = null;

        private Dratavex.Theme.TextBox textBoxVariable;
        private Dratavex.Theme.Button buttonSelectVariable;
        private Dratavex.Theme.RadioButton radioButtonCounter;
        private Dratavex.Theme.RadioButton radioButtonValue;
        private Dratavex.Theme.Button buttonCancel;
        private Dratavex.Theme.Button buttonOK;
        private DratavexNumericTextBox numeric;

        private void InitializeComponent()
        {
            this.textBoxVariable = new Dratavex.Theme.TextBox();
            this.buttonSelectVariable = new Dratavex.Theme.Button();
            this.radioButtonCounter = new Dratavex.Theme.RadioButton();
            this.radioButtonValue = new Dratavex.Theme.RadioButton();
            this.buttonCancel = new Dratavex.Theme.Button();
            this.buttonOK = new Dratavex.Theme.Button();
            this.numeric = new DratavexNumericTextBox();
            this.SuspendLayout();
            // 
            // numeric
            // 
            this.numeric.AllowDecimal = true;
            this.numeric.Location = new System.Drawing.Point(85, 12);
            this.numeric.MaxValue = 3.402823E+38F;
            this.numeric.MinValue = -3.402823E+38F;
            this.numeric.Name = "numeric";
            this.numeric.NumericValue = 0F;
            this.numeric.Size = new System.Drawing.Size(164, 20);
            this.numeric.TabIndex = 0;
            this.numeric.Text = "0";
            this.numeric.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.numeric.NumericValueChanged += new System.EventHandler(this.numeric_NumericValueChanged);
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
            this.buttonSelectVariable.ForeColor = Color.Black;
            this.buttonSelectVariable.Location = new System.Drawing.Point(255, 44);
            this.buttonSelectVariable.Name = "buttonSelectVariable";
            this.buttonSelectVariable.Size = new System.Drawing.Size(46, 23);
            this.buttonSelectVariable.TabIndex = 4;
            this.buttonSelectVariable.Text = "...";
            this.buttonSelectVariable.UseVisualStyleBackColor = true;
            this.buttonSelectVariable.Click += new System.EventHandler(this.OnSelectVariable);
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
            this.radioButtonCounter.CheckedChanged += new System.EventHandler(this.OnVariableClick);
            //
            // radioButtonValue
            //
            this.radioButtonValue.AutoSize = true;
            this.radioButtonValue.ForeColor = Color.Black;
            this.radioButtonValue.Location = new System.Drawing.Point(12, 12);
            this.radioButtonValue.Name = "radioButtonValue";
            this.radioButtonValue.Size = new System.Drawing.Size(55, 17);
            this.radioButtonValue.TabIndex = 7;
            this.radioButtonValue.TabStop = true;
            this.radioButtonValue.Text = "Value:";
            this.radioButtonValue.UseVisualStyleBackColor = true;
            this.radioButtonValue.CheckedChanged += new System.EventHandler(this.OnValueClick);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.ForeColor = Color.Black;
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
            this.buttonOK.ForeColor = Color.Black;
            this.buttonOK.Location = new System.Drawing.Point(143, 89);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 5;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.OnOK);
            // 
            // FloatOrVariablePropertyForm
            // 
            this.BackColor = System.Drawing.SystemColors.Control;
            this.AcceptButton = this.buttonOK;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(317, 126);
            this.Controls.Add(this.numeric);
            this.Controls.Add(this.textBoxVariable);
            this.Controls.Add(this.buttonSelectVariable);
            this.Controls.Add(this.radioButtonCounter);
            this.Controls.Add(this.radioButtonValue);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FloatOrVariablePropertyForm";
            this.ShowIcon = false;
            this.Text = "Edit Float/Variable Property";
            this.Load += new System.EventHandler(this.OnFormLoad);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
