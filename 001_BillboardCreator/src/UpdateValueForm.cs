/*
 * Shows the message and a NumericUpDown bounded by min and max. Value reads the control back as a
 * float once the dialog closes. The constructor takes max before min.
 */
using System;
using System.Windows.Forms;

namespace BillboardCreator
{
    /// <summary>
    /// Asks for one number between min and max, starting from value; Value holds the number
    /// entered.
    /// </summary>
    internal class UpdateValueForm : Form
    {
        public UpdateValueForm(string message, float value, float max, float min)
        {
            InitializeComponent();

            labelMessage.Text = message;
            // The range is set before Value because NumericUpDown throws
            // ArgumentOutOfRangeException for a Value outside its range. A value outside [min,
            // max] still throws at the line setting Value.
            numericUpDownValue.Minimum = (decimal)min;
            numericUpDownValue.Maximum = (decimal)max;
            numericUpDownValue.Value = (decimal)value;
        }

        public float Value
        {
            get { return (float)numericUpDownValue.Value; }
        }

        private void InitializeComponent()
        {
            this.labelMessage = new System.Windows.Forms.Label();
            this.numericUpDownValue = new System.Windows.Forms.NumericUpDown();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownValue)).BeginInit();
            this.SuspendLayout();
            // 
            // labelMessage
            // 
            this.labelMessage.AutoSize = true;
            this.labelMessage.Location = new System.Drawing.Point(12, 12);
            this.labelMessage.Name = "labelMessage";
            // 
            // numericUpDownValue
            // 
            this.numericUpDownValue.DecimalPlaces = 2;
            this.numericUpDownValue.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
            this.numericUpDownValue.Location = new System.Drawing.Point(15, 35);
            this.numericUpDownValue.Name = "numericUpDownValue";
            this.numericUpDownValue.Size = new System.Drawing.Size(120, 20);
            this.numericUpDownValue.TabIndex = 0;
            // 
            // buttonOK
            // 
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Location = new System.Drawing.Point(116, 67);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 1;
            this.buttonOK.Text = "OK";
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(197, 67);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 2;
            this.buttonCancel.Text = "Cancel";
            // 
            // UpdateValueForm
            // 
            this.AcceptButton = this.buttonOK;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(284, 102);
            this.Controls.Add(this.labelMessage);
            this.Controls.Add(this.numericUpDownValue);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "UpdateValueForm";
            this.ShowIcon = false;
            this.Text = "Update Value";
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownValue)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label labelMessage;
        private System.Windows.Forms.NumericUpDown numericUpDownValue;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;
    }
}
