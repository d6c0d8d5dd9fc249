/*
 * Edits three user settings through check boxes. The constructor copies each Settings.Default
 * value into its box. OK copies all three back, saves them and closes the dialog. Cancel closes
 * the dialog through its DialogResult without writing anything, so the stored settings stay as
 * they were.
 */
using System;
using System.Windows.Forms;
using JalleNix.Properties;

namespace JalleNix
{
    /// <summary>
    /// Edits the tool's own settings. OK stores and saves them; Cancel leaves them as they were.
    /// </summary>
    public class ToolOptionsForm : Dratavex.Theme.Form
    {
        private Dratavex.Theme.CheckBox checkBoxEditSceneOnJourneyLoad;
        private Dratavex.Theme.CheckBox checkBoxAdditionalInteractionReporting;
        private Dratavex.Theme.CheckBox checkBoxLocalStartPage;
        private Dratavex.Theme.Button buttonOK;
        private Dratavex.Theme.Button buttonCancel;

        public ToolOptionsForm()
        {
            InitializeComponent();
            checkBoxEditSceneOnJourneyLoad.Checked = Settings.Default.EditSceneOnJourneyLoad;
            checkBoxAdditionalInteractionReporting.Checked = Settings.Default.AdditionalInteractionReporting;
            // The "local start page" box is tied to WebSplashScreenDisabled: a checked box means
            // that setting is true.
            checkBoxLocalStartPage.Checked = Settings.Default.WebSplashScreenDisabled;
        }

        private void InitializeComponent()
        {
            this.checkBoxEditSceneOnJourneyLoad = new Dratavex.Theme.CheckBox();
            this.checkBoxAdditionalInteractionReporting = new Dratavex.Theme.CheckBox();
            this.checkBoxLocalStartPage = new Dratavex.Theme.CheckBox();
            this.buttonOK = new Dratavex.Theme.Button();
            this.buttonCancel = new Dratavex.Theme.Button();
            this.SuspendLayout();
            this.checkBoxEditSceneOnJourneyLoad.AutoSize = true;
            this.checkBoxEditSceneOnJourneyLoad.Location = new System.Drawing.Point(12, 12);
            this.checkBoxEditSceneOnJourneyLoad.Name = "checkBoxEditSceneOnJourneyLoad";
            this.checkBoxEditSceneOnJourneyLoad.TabIndex = 0;
            this.checkBoxEditSceneOnJourneyLoad.Text = "Edit the last edited scene when a journey is opened";
            this.checkBoxAdditionalInteractionReporting.AutoSize = true;
            this.checkBoxAdditionalInteractionReporting.Location = new System.Drawing.Point(12, 35);
            this.checkBoxAdditionalInteractionReporting.Name = "checkBoxAdditionalInteractionReporting";
            this.checkBoxAdditionalInteractionReporting.TabIndex = 1;
            this.checkBoxAdditionalInteractionReporting.Text = "Additional interaction reporting for new interactions";
            this.checkBoxLocalStartPage.AutoSize = true;
            this.checkBoxLocalStartPage.Location = new System.Drawing.Point(12, 58);
            this.checkBoxLocalStartPage.Name = "checkBoxLocalStartPage";
            this.checkBoxLocalStartPage.TabIndex = 2;
            this.checkBoxLocalStartPage.Text = "Use the local start page";
            this.buttonOK.Location = new System.Drawing.Point(196, 90);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 3;
            this.buttonOK.Text = "OK";
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(277, 90);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 4;
            this.buttonCancel.Text = "Cancel";
            this.AcceptButton = this.buttonOK;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(364, 125);
            this.Controls.Add(this.checkBoxEditSceneOnJourneyLoad);
            this.Controls.Add(this.checkBoxAdditionalInteractionReporting);
            this.Controls.Add(this.checkBoxLocalStartPage);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Name = "ToolOptionsForm";
            this.Text = "Tool Options";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            Settings.Default.EditSceneOnJourneyLoad = checkBoxEditSceneOnJourneyLoad.Checked;
            Settings.Default.AdditionalInteractionReporting = checkBoxAdditionalInteractionReporting.Checked;
            Settings.Default.WebSplashScreenDisabled = checkBoxLocalStartPage.Checked;
            // Save writes the values to the user settings store. Without it, the changes would
            // last only as long as the running process.
            Settings.Default.Save();
            this.DialogResult = DialogResult.OK;
        }
    }
}
