/*
 * Runs a four-page getting-started wizard that walks the user through creating a journey and then
 * a scene by calling the main form. Each page is a full-size panel, and all four sit at the same
 * spot. HideAllPages hides them all, then a ShowPageN method makes one visible and stores its
 * number in currentPage. The Continue, Finish and Skip handlers act on that stored number. Page 1
 * always advances, while pages 2 and 3 advance only when the main form's creation call returns
 * true. The "don't show again" checkbox is loaded from the ShowGettingStartedWizard setting on
 * load and written back on close.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace JalleNix
{
    public class FirstTimeUseWizardForm : Dratavex.Theme.Form
    {
        /// <summary>
        /// Both the page count and the number of the last page; buttonFinish_Click and
        /// ValidateButtons compare currentPage against it, so a new page also needs a case in
        /// buttonContinue_Click.
        /// </summary>
        private const int PAGE_NUMBER = 4;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private Dratavex.Theme.Button buttonContinue;
        private Dratavex.Theme.Button buttonFinish;
        private Dratavex.Theme.Panel panelPage1;
        private Dratavex.Theme.Panel panelPage2;
        private Dratavex.Theme.Panel panelPage3;
        private Dratavex.Theme.Panel panelPage4;
        private Dratavex.Theme.CheckBox checkBoxDontShowAgain;
        private Dratavex.Theme.Label labelPage2Info;
        private Dratavex.Theme.Label labelPage1Info;
        private Dratavex.Theme.Label labelPage3Info;
        private Dratavex.Theme.Label labelPage4Info;
        private Dratavex.Theme.Label labelPage1Title;
        private Dratavex.Theme.Label labelPage2Title;
        private Dratavex.Theme.Label labelPage3Title;
        private Dratavex.Theme.Label labelPage4Title;
        private System.Windows.Forms.Panel panelInfo;
        private System.Windows.Forms.Label lblJourneyInfo;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.buttonFinish = new Dratavex.Theme.Button();
            this.buttonContinue = new Dratavex.Theme.Button();
            this.panelPage1 = new Dratavex.Theme.Panel();
            this.panelInfo = new System.Windows.Forms.Panel();
            this.lblJourneyInfo = new System.Windows.Forms.Label();
            this.labelPage1Title = new Dratavex.Theme.Label();
            this.labelPage1Info = new Dratavex.Theme.Label();
            this.labelPage2Title = new Dratavex.Theme.Label();
            this.labelPage2Info = new Dratavex.Theme.Label();
            this.panelPage2 = new Dratavex.Theme.Panel();
            this.panelPage3 = new Dratavex.Theme.Panel();
            this.labelPage3Title = new Dratavex.Theme.Label();
            this.labelPage3Info = new Dratavex.Theme.Label();
            this.panelPage4 = new Dratavex.Theme.Panel();
            this.labelPage4Title = new Dratavex.Theme.Label();
            this.labelPage4Info = new Dratavex.Theme.Label();
            this.checkBoxDontShowAgain = new Dratavex.Theme.CheckBox();
            this.panelPage1.SuspendLayout();
            this.panelInfo.SuspendLayout();
            this.panelPage2.SuspendLayout();
            this.panelPage3.SuspendLayout();
            this.panelPage4.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonFinish
            // 
            this.buttonFinish.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.buttonFinish.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonFinish.Location = new System.Drawing.Point(609, 383);
            this.buttonFinish.Name = "buttonFinish";
            this.buttonFinish.Size = new System.Drawing.Size(75, 23);
            this.buttonFinish.TabIndex = 1;
            this.buttonFinish.Text = "Finish";
            this.buttonFinish.UseVisualStyleBackColor = true;
            this.buttonFinish.Click += new System.EventHandler(this.buttonFinish_Click);
            // 
            // buttonContinue
            // 
            this.buttonContinue.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.buttonContinue.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonContinue.Location = new System.Drawing.Point(528, 383);
            this.buttonContinue.Name = "buttonContinue";
            this.buttonContinue.Size = new System.Drawing.Size(75, 23);
            this.buttonContinue.TabIndex = 0;
            this.buttonContinue.Text = "Continue";
            this.buttonContinue.UseVisualStyleBackColor = true;
            this.buttonContinue.Click += new System.EventHandler(this.buttonContinue_Click);
            // 
            // panelPage1
            // 
            this.panelPage1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelPage1.BackColor = System.Drawing.Color.Transparent;
            this.panelPage1.Controls.Add(this.panelInfo);
            this.panelPage1.Controls.Add(this.labelPage1Title);
            this.panelPage1.Controls.Add(this.labelPage1Info);
            this.panelPage1.Location = new System.Drawing.Point(0, 0);
            this.panelPage1.Name = "panelPage1";
            this.panelPage1.Size = new System.Drawing.Size(695, 366);
            this.panelPage1.TabIndex = 4;
            // 
            // panelInfo
            // 
            this.panelInfo.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(223)))), ((int)(((byte)(168)))));
            this.panelInfo.Controls.Add(this.lblJourneyInfo);
            this.panelInfo.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(124)))));
            this.panelInfo.Location = new System.Drawing.Point(300, 157);
            this.panelInfo.Name = "panelInfo";
            this.panelInfo.Size = new System.Drawing.Size(382, 46);
            this.panelInfo.TabIndex = 1019;
            // 
            // lblJourneyInfo
            // 
            this.lblJourneyInfo.BackColor = System.Drawing.Color.Transparent;
            this.lblJourneyInfo.ForeColor = System.Drawing.Color.Black;
            this.lblJourneyInfo.Location = new System.Drawing.Point(15, 9);
            this.lblJourneyInfo.Name = "lblJourneyInfo";
            this.lblJourneyInfo.Size = new System.Drawing.Size(352, 31);
            this.lblJourneyInfo.TabIndex = 8;
            this.lblJourneyInfo.Text = "A Journey is the container for your game. Think of it as being like a folder that" +
                " will contain all parts of your game.";
            // 
            // labelPage1Title
            // 
            this.labelPage1Title.AutoSize = true;
            this.labelPage1Title.BackColor = System.Drawing.Color.Transparent;
            this.labelPage1Title.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelPage1Title.Location = new System.Drawing.Point(12, 18);
            this.labelPage1Title.Name = "labelPage1Title";
            this.labelPage1Title.Size = new System.Drawing.Size(104, 24);
            this.labelPage1Title.TabIndex = 17;
            this.labelPage1Title.Text = "Welcome";
            // 
            // labelPage1Info
            // 
            this.labelPage1Info.Location = new System.Drawing.Point(297, 70);
            this.labelPage1Info.Name = "labelPage1Info";
            this.labelPage1Info.Size = new System.Drawing.Size(385, 72);
            this.labelPage1Info.TabIndex = 3;
            this.labelPage1Info.Text = "Page1";
            // 
            // labelPage2Title
            // 
            this.labelPage2Title.AutoSize = true;
            this.labelPage2Title.BackColor = System.Drawing.Color.Transparent;
            this.labelPage2Title.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelPage2Title.Location = new System.Drawing.Point(12, 18);
            this.labelPage2Title.Name = "labelPage2Title";
            this.labelPage2Title.Size = new System.Drawing.Size(104, 24);
            this.labelPage2Title.TabIndex = 18;
            this.labelPage2Title.Text = "Welcome";
            // 
            // labelPage2Info
            // 
            this.labelPage2Info.Location = new System.Drawing.Point(297, 70);
            this.labelPage2Info.Name = "labelPage2Info";
            this.labelPage2Info.Size = new System.Drawing.Size(385, 280);
            this.labelPage2Info.TabIndex = 2;
            this.labelPage2Info.Text = "Page2";
            // 
            // panelPage2
            // 
            this.panelPage2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelPage2.BackColor = System.Drawing.Color.Transparent;
            this.panelPage2.Controls.Add(this.labelPage2Title);
            this.panelPage2.Controls.Add(this.labelPage2Info);
            this.panelPage2.Location = new System.Drawing.Point(0, 0);
            this.panelPage2.Name = "panelPage2";
            this.panelPage2.Size = new System.Drawing.Size(695, 366);
            this.panelPage2.TabIndex = 5;
            // 
            // panelPage3
            // 
            this.panelPage3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelPage3.BackColor = System.Drawing.Color.Transparent;
            this.panelPage3.Controls.Add(this.labelPage3Title);
            this.panelPage3.Controls.Add(this.labelPage3Info);
            this.panelPage3.Location = new System.Drawing.Point(0, 0);
            this.panelPage3.Name = "panelPage3";
            this.panelPage3.Size = new System.Drawing.Size(695, 366);
            this.panelPage3.TabIndex = 6;
            // 
            // labelPage3Title
            // 
            this.labelPage3Title.AutoSize = true;
            this.labelPage3Title.BackColor = System.Drawing.Color.Transparent;
            this.labelPage3Title.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelPage3Title.Location = new System.Drawing.Point(12, 18);
            this.labelPage3Title.Name = "labelPage3Title";
            this.labelPage3Title.Size = new System.Drawing.Size(104, 24);
            this.labelPage3Title.TabIndex = 18;
            this.labelPage3Title.Text = "Welcome";
            // 
            // labelPage3Info
            // 
            this.labelPage3Info.BackColor = System.Drawing.Color.Transparent;
            this.labelPage3Info.Location = new System.Drawing.Point(297, 70);
            this.labelPage3Info.Name = "labelPage3Info";
            this.labelPage3Info.Size = new System.Drawing.Size(385, 280);
            this.labelPage3Info.TabIndex = 3;
            this.labelPage3Info.Text = "Page3";
            // 
            // panelPage4
            // 
            this.panelPage4.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelPage4.BackColor = System.Drawing.Color.Transparent;
            this.panelPage4.Controls.Add(this.labelPage4Title);
            this.panelPage4.Controls.Add(this.labelPage4Info);
            this.panelPage4.Location = new System.Drawing.Point(0, 0);
            this.panelPage4.Name = "panelPage4";
            this.panelPage4.Size = new System.Drawing.Size(695, 366);
            this.panelPage4.TabIndex = 7;
            // 
            // labelPage4Title
            // 
            this.labelPage4Title.AutoSize = true;
            this.labelPage4Title.BackColor = System.Drawing.Color.Transparent;
            this.labelPage4Title.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelPage4Title.Location = new System.Drawing.Point(12, 18);
            this.labelPage4Title.Name = "labelPage4Title";
            this.labelPage4Title.Size = new System.Drawing.Size(104, 24);
            this.labelPage4Title.TabIndex = 18;
            this.labelPage4Title.Text = "Welcome";
            // 
            // labelPage4Info
            // 
            this.labelPage4Info.Location = new System.Drawing.Point(297, 70);
            this.labelPage4Info.Name = "labelPage4Info";
            this.labelPage4Info.Size = new System.Drawing.Size(385, 280);
            this.labelPage4Info.TabIndex = 3;
            this.labelPage4Info.Text = "Page4";
            // 
            // checkBoxDontShowAgain
            // 
            this.checkBoxDontShowAgain.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.checkBoxDontShowAgain.AutoSize = true;
            this.checkBoxDontShowAgain.BackColor = System.Drawing.Color.Transparent;
            this.checkBoxDontShowAgain.FlatAppearance.CheckedBackColor = System.Drawing.Color.Black;
            this.checkBoxDontShowAgain.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.checkBoxDontShowAgain.Location = new System.Drawing.Point(12, 389);
            this.checkBoxDontShowAgain.Name = "checkBoxDontShowAgain";
            this.checkBoxDontShowAgain.Size = new System.Drawing.Size(140, 17);
            this.checkBoxDontShowAgain.TabIndex = 8;
            this.checkBoxDontShowAgain.Text = "Don\'t show me this again";
            this.checkBoxDontShowAgain.UseVisualStyleBackColor = false;
            // 
            // FirstTimeUseWizardForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = global::JalleNix.Properties.Resources.LoginScreen;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ClientSize = new System.Drawing.Size(694, 418);
            this.Controls.Add(this.checkBoxDontShowAgain);
            this.Controls.Add(this.buttonFinish);
            this.Controls.Add(this.buttonContinue);
            this.Controls.Add(this.panelPage1);
            this.Controls.Add(this.panelPage3);
            this.Controls.Add(this.panelPage4);
            this.Controls.Add(this.panelPage2);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FirstTimeUseWizardForm";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Getting Started";
            this.Load += new System.EventHandler(this.FirstTimeUseWizardForm_Load);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FirstTimeUseWizardForm_FormClosed);
            this.panelPage1.ResumeLayout(false);
            this.panelPage1.PerformLayout();
            this.panelInfo.ResumeLayout(false);
            this.panelPage2.ResumeLayout(false);
            this.panelPage2.PerformLayout();
            this.panelPage3.ResumeLayout(false);
            this.panelPage3.PerformLayout();
            this.panelPage4.ResumeLayout(false);
            this.panelPage4.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        public FirstTimeUseWizardForm()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }

        private void FirstTimeUseWizardForm_Load(object sender, EventArgs e)
        {
            this.BackgroundImage = Properties.Resources.LoginScreen;

            // The checkbox holds the inverse of the setting, so a true ShowGettingStartedWizard
            // leaves it unchecked.
            checkBoxDontShowAgain.Checked = !Properties.Settings.Default.ShowGettingStartedWizard;

            this.SetupPageText();

            // Before the last page the second button reads "Skip"; ShowPage4 relabels it "Finish".
            this.buttonFinish.Text = "Skip";

            // This runs before ShowPage1 sets currentPage, so currentPage is still 0 here, which
            // differs from PAGE_NUMBER and leaves Continue enabled.
            this.ValidateButtons();

            this.HideAllPages();

            ShowPage1();
        }

        private void FirstTimeUseWizardForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Written on every close path, whether Skip, Finish or a failed scene creation.
            Properties.Settings.Default.ShowGettingStartedWizard = !checkBoxDontShowAgain.Checked;
        }

        private void buttonContinue_Click(object sender, EventArgs e)
        {
            // Values outside 1 to 4 fall through to default and do nothing; the page 4 handler is
            // empty, and Continue is disabled on that page anyway.
            switch (currentPage)
            {
                case 1:
                    Page1Continue();
                    break;

                case 2:
                    Page2Continue();
                    break;

                case 3:
                    Page3Continue();
                    break;

                case 4:
                    Page4Continue();
                    break;

                default:
                    break;
            }

            // Checked again after each step so that Continue turns off once page 4 is shown; if a
            // step failed, currentPage is unchanged and so is the button.
            ValidateButtons();
        }

        private void buttonFinish_Click(object sender, EventArgs e)
        {
            // On any page before the last, this button acts as Skip and closes the modal dialog
            // with Cancel.
            if (currentPage != PAGE_NUMBER)
            {
                this.DialogResult = DialogResult.Cancel;

                return;
            }

            // Reached only on page 4, after both the journey and the scene were created.
            this.DialogResult = DialogResult.OK;
        }

        #region Pages
        /// <summary>
        /// Zero until ShowPage1 runs, then 1 to 4.
        /// </summary>
        private int currentPage;

        private void ShowPage1()
        {
            HideAllPages();

            panelPage1.Visible = true;

            currentPage = 1;
        }

        private void Page1Continue()
        {
            ShowPage2();
        }

        private void ShowPage2()
        {
            // Now show the page
            HideAllPages();

            panelPage2.Visible = true;

            currentPage = 2;
        }

        private void Page2Continue()
        {
            // The base line is we can not continue until we have a place to save our game
            if (MainForm.TheMainForm.CreateNewJourney(false))
            {
                this.ShowPage3();
            }
        }

        private void ShowPage3()
        {
            HideAllPages();

            panelPage3.Visible = true;

            currentPage = 3;
        }

        private void Page3Continue()
        {
            // Unlike the journey step, a failed scene creation ends the whole wizard with Cancel
            // instead of staying on page 3.
            if (!MainForm.TheMainForm.CreateNewScene())
            {
                this.DialogResult = DialogResult.Cancel;
                return;
            }

            ShowPage4();
        }
    
        private void ShowPage4()
        {
            HideAllPages();

            panelPage4.Visible = true;

            this.buttonFinish.Text = "Finish";

            currentPage = 4;
        }

        private void Page4Continue()
        {
        }
        #endregion

        #region Helpers
        /// <summary>
        /// Every page panel shares location (0,0) and the same size, so each ShowPageN calls this
        /// first to keep only one page visible.
        /// </summary>
        private void HideAllPages()
        {
            panelPage1.Visible = false;
            panelPage2.Visible = false;
            panelPage3.Visible = false;
            panelPage4.Visible = false;
        }

        private void ValidateButtons()
        {
            buttonContinue.Enabled = currentPage != PAGE_NUMBER;
        }

        private void SetupPageText()
        {
            // Titles and body text are replaced at load, overriding the "Welcome" and "PageN"
            // placeholders set in InitializeComponent.
            this.labelPage1Title.Text = String.Format("Getting Started - Welcome to {0}", this.ProductName);
            this.labelPage1Info.Text = String.Format("Welcome to {0}, this wizard will guide you through the creation of a new journey file and your first scene.", base.ProductName);

            this.labelPage2Title.Text = "Creating a new journey";
            this.labelPage2Info.Text = "First we must specify a name for our new journey file and select a location to save the newly created journey.";

            this.labelPage3Title.Text = "Creating a new scene";
            this.labelPage3Info.Text = "Now we have our journey we need to add a scene. We will need to give our new scene a name, select which environment we want to use as our world and then select the character to use for the player.";

            this.labelPage4Title.Text = "What is next";
            this.labelPage4Info.Text = "We now have a journey and scene in that journey. We can now either publish and play our journey or edit the scene within the journey.";
        }
        #endregion
    }
}
