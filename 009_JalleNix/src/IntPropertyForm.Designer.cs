#region Using Directives

using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

using Dratavex.Forms;

#endregion // Using Directives

namespace JalleNix
{
    public partial class IntPropertyForm
    {
        #region Members

        private IContainer components = null;

        DratavexNumericTextBox numeric;
        Dratavex.Theme.Label labelValue;
        Dratavex.Theme.Button buttonCancel;
        Dratavex.Theme.Button buttonOK;

        #endregion

        #region Constructor

        public IntPropertyForm(IntProperty property)
            : this()
        {
            this.property = property;
        }

        #endregion

        #region InitializeComponent

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.numeric = new Dratavex.Forms.DratavexNumericTextBox();
            this.labelValue = new Dratavex.Theme.Label();
            this.buttonCancel = new Dratavex.Theme.Button();
            this.buttonOK = new Dratavex.Theme.Button();
            this.SuspendLayout();
            // 
            // numeric
            // 
            this.numeric.AllowDecimal = false;
            this.numeric.Location = new System.Drawing.Point(63, 12);
            this.numeric.MaxValue = 2147483647F;
            this.numeric.MinValue = -2147483648F;
            this.numeric.Name = "numeric";
            this.numeric.NumericValue = 0F;
            this.numeric.Size = new System.Drawing.Size(156, 20);
            this.numeric.TabIndex = 3;
            this.numeric.Text = "0";
            this.numeric.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.numeric.NumericValueChanged += new System.EventHandler(this.numeric_NumericValueChanged);
            // 
            // labelValue
            // 
            this.labelValue.AutoSize = true;
            this.labelValue.ForeColor = Color.Black;
            this.labelValue.Location = new System.Drawing.Point(12, 15);
            this.labelValue.Name = "labelValue";
            this.labelValue.Size = new System.Drawing.Size(37, 13);
            this.labelValue.TabIndex = 1;
            this.labelValue.Text = "Value:";
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.ForeColor = Color.Black;
            this.buttonCancel.Location = new System.Drawing.Point(144, 56);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 2;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonOK
            // 
            this.buttonOK.ForeColor = Color.Black;
            this.buttonOK.Location = new System.Drawing.Point(63, 56);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 1;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // IntPropertyForm
            // 
            this.BackColor = System.Drawing.SystemColors.Control;
            this.AcceptButton = this.buttonOK;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(228, 91);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.labelValue);
            this.Controls.Add(this.numeric);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "IntPropertyForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Edit Int Property";
            this.Load += new System.EventHandler(this.IntPropertyForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
