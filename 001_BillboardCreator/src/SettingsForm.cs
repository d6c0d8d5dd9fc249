/*
 * Copies three settings into text boxes when the dialog is built. buttonOK_Click writes the boxes
 * back to Settings.Default, and Cancel leaves the settings as they were. The text is stored as
 * typed, with no check that a folder exists. Nothing here calls Save on the settings.
 */
using System;
using System.Windows.Forms;

using BillboardCreator.Properties;

namespace BillboardCreator
{
    /// <summary>
    /// Edits the program's settings: ATRoot (the root the compiled billboards go under),
    /// LastAssetDir and LastTextureDir. OK writes them to Settings.Default.
    /// </summary>
    internal class SettingsForm : Form
    {
        public SettingsForm()
        {
            InitializeComponent();

            textBoxATRoot.Text = Settings.Default.ATRoot;
            textBoxLastAssetDir.Text = Settings.Default.LastAssetDir;
            // FrameBankForm's Add also updates LastTextureDir, so this box shows the folder last
            // picked there.
            textBoxLastTextureDir.Text = Settings.Default.LastTextureDir;
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            // Each value is assigned straight from its text box, replacing the earlier setting
            // whether or not it changed.
            Settings.Default.ATRoot = textBoxATRoot.Text;
            Settings.Default.LastAssetDir = textBoxLastAssetDir.Text;
            Settings.Default.LastTextureDir = textBoxLastTextureDir.Text;
        }

        private void InitializeComponent()
        {
            this.labelATRoot = new System.Windows.Forms.Label();
            this.textBoxATRoot = new System.Windows.Forms.TextBox();
            this.labelLastAssetDir = new System.Windows.Forms.Label();
            this.textBoxLastAssetDir = new System.Windows.Forms.TextBox();
            this.labelLastTextureDir = new System.Windows.Forms.Label();
            this.textBoxLastTextureDir = new System.Windows.Forms.TextBox();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // labelATRoot
            // 
            this.labelATRoot.AutoSize = true;
            this.labelATRoot.Location = new System.Drawing.Point(12, 15);
            this.labelATRoot.Name = "labelATRoot";
            this.labelATRoot.Text = "ATRoot:";
            // 
            // textBoxATRoot
            // 
            this.textBoxATRoot.Location = new System.Drawing.Point(110, 12);
            this.textBoxATRoot.Name = "textBoxATRoot";
            this.textBoxATRoot.Size = new System.Drawing.Size(300, 20);
            this.textBoxATRoot.TabIndex = 0;
            // 
            // labelLastAssetDir
            // 
            this.labelLastAssetDir.AutoSize = true;
            this.labelLastAssetDir.Location = new System.Drawing.Point(12, 41);
            this.labelLastAssetDir.Name = "labelLastAssetDir";
            this.labelLastAssetDir.Text = "LastAssetDir:";
            // 
            // textBoxLastAssetDir
            // 
            this.textBoxLastAssetDir.Location = new System.Drawing.Point(110, 38);
            this.textBoxLastAssetDir.Name = "textBoxLastAssetDir";
            this.textBoxLastAssetDir.Size = new System.Drawing.Size(300, 20);
            this.textBoxLastAssetDir.TabIndex = 1;
            // 
            // labelLastTextureDir
            // 
            this.labelLastTextureDir.AutoSize = true;
            this.labelLastTextureDir.Location = new System.Drawing.Point(12, 67);
            this.labelLastTextureDir.Name = "labelLastTextureDir";
            this.labelLastTextureDir.Text = "LastTextureDir:";
            // 
            // textBoxLastTextureDir
            // 
            this.textBoxLastTextureDir.Location = new System.Drawing.Point(110, 64);
            this.textBoxLastTextureDir.Name = "textBoxLastTextureDir";
            this.textBoxLastTextureDir.Size = new System.Drawing.Size(300, 20);
            this.textBoxLastTextureDir.TabIndex = 2;
            // 
            // buttonOK
            // 
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Location = new System.Drawing.Point(254, 96);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 3;
            this.buttonOK.Text = "OK";
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(335, 96);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 4;
            this.buttonCancel.Text = "Cancel";
            // 
            // SettingsForm
            // 
            this.AcceptButton = this.buttonOK;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(422, 131);
            this.Controls.Add(this.labelATRoot);
            this.Controls.Add(this.textBoxATRoot);
            this.Controls.Add(this.labelLastAssetDir);
            this.Controls.Add(this.textBoxLastAssetDir);
            this.Controls.Add(this.labelLastTextureDir);
            this.Controls.Add(this.textBoxLastTextureDir);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SettingsForm";
            this.ShowIcon = false;
            this.Text = "Settings";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label labelATRoot;
        private System.Windows.Forms.TextBox textBoxATRoot;
        private System.Windows.Forms.Label labelLastAssetDir;
        private System.Windows.Forms.TextBox textBoxLastAssetDir;
        private System.Windows.Forms.Label labelLastTextureDir;
        private System.Windows.Forms.TextBox textBoxLastTextureDir;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;
    }
}
