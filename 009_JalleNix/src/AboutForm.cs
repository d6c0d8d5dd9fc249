/*
 * A fixed-size dialog showing ThemeManager's product name and the application version. Its one OK
 * button is both accept and cancel button, so Enter and Escape both close it with DialogResult.OK.
 */
using System;
using System.Windows.Forms;

namespace JalleNix
{
    /// <summary>
    /// Shows the program's name and version.
    /// </summary>
    public class AboutForm : Dratavex.Theme.Form
    {
        private Dratavex.Theme.Label labelProduct;
        private Dratavex.Theme.Button buttonOK;

        public AboutForm()
        {
            InitializeComponent();
            this.Text = String.Format("About {0}", Dratavex.Theme.ThemeManager.ProductName);
            this.labelProduct.Text = String.Format("{0}\r\nVersion {1}", Dratavex.Theme.ThemeManager.ProductName, Application.ProductVersion);
        }

        private void InitializeComponent()
        {
            this.labelProduct = new Dratavex.Theme.Label();
            this.buttonOK = new Dratavex.Theme.Button();
            this.SuspendLayout();
            this.labelProduct.AutoSize = true;
            this.labelProduct.Location = new System.Drawing.Point(12, 12);
            this.labelProduct.Name = "labelProduct";
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Location = new System.Drawing.Point(157, 60);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 0;
            this.buttonOK.Text = "OK";
            this.AcceptButton = this.buttonOK;
            this.CancelButton = this.buttonOK;
            this.ClientSize = new System.Drawing.Size(244, 95);
            this.Controls.Add(this.labelProduct);
            this.Controls.Add(this.buttonOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Name = "AboutForm";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
