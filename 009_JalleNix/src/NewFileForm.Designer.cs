using Dratavex.Theme;
using JalleNix.Properties;

namespace JalleNix
{
    partial class NewFileForm
    {
        private global::System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.labelName = new Dratavex.Theme.Label();
            this.textBoxName = new Dratavex.Theme.TextBox();
            this.textBoxLocation = new Dratavex.Theme.TextBox();
            this.labelLocation = new Dratavex.Theme.Label();
            this.buttonBrowseLocation = new Dratavex.Theme.Button();
            this.buttonOK = new Dratavex.Theme.Button();
            this.buttonCancel = new Dratavex.Theme.Button();
            this.labelWarning = new Dratavex.Theme.Label();
            this.lblJourneyInfo = new Dratavex.Theme.Label();
            this.lblContinue = new Dratavex.Theme.Label();
            this.groupBox1 = new Dratavex.Theme.GroupBox();
            this.radioBlankJourney = new Dratavex.Theme.RadioButton();
            this.radioImportScene = new Dratavex.Theme.RadioButton();
            this.radioCreateNewScene = new Dratavex.Theme.RadioButton();
            this.labelAfterCreate = new Dratavex.Theme.Label();
            this.panelSceneOptions = new Dratavex.Theme.Panel();
            this.panelHeader = new Dratavex.Theme.Panel();
            this.labelSubHeading = new Dratavex.Theme.Label();
            this.labelHeading = new Dratavex.Theme.Label();
            this.panelInfo = new Dratavex.Theme.Panel();
            this.panelFooter = new Dratavex.Theme.Panel();
            this.groupBox1.SuspendLayout();
            this.panelSceneOptions.SuspendLayout();
            this.panelHeader.SuspendLayout();
            this.panelInfo.SuspendLayout();
            this.panelFooter.SuspendLayout();
            this.SuspendLayout();
            this.labelName.AutoSize = true;
            this.labelName.Location = new System.Drawing.Point(12, 178);
            this.labelName.Name = "labelName";
            this.labelName.Size = new System.Drawing.Size(38, 13);
            this.labelName.TabIndex = 0;
            this.labelName.Text = "Name:";
            this.textBoxName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right));
            this.textBoxName.Location = new System.Drawing.Point(82, 175);
            this.textBoxName.MaxLength = 128;
            this.textBoxName.Name = "textBoxName";
            this.textBoxName.Size = new System.Drawing.Size(493, 20);
            this.textBoxName.TabIndex = 0;
            this.textBoxName.TextChanged += new System.EventHandler(this.textBoxName_TextChanged);
            this.textBoxLocation.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxLocation.AutoCompleteMode = global::System.Windows.Forms.AutoCompleteMode.Suggest;
            this.textBoxLocation.AutoCompleteSource = global::System.Windows.Forms.AutoCompleteSource.FileSystemDirectories;
            this.textBoxLocation.Location = new System.Drawing.Point(82, 201);
            this.textBoxLocation.MaxLength = 128;
            this.textBoxLocation.Name = "textBoxLocation";
            this.textBoxLocation.Size = new System.Drawing.Size(493, 20);
            this.textBoxLocation.TabIndex = 1;
            this.textBoxLocation.TextChanged += new System.EventHandler(this.textBoxLocation_TextChanged);
            this.labelLocation.AutoSize = true;
            this.labelLocation.Location = new System.Drawing.Point(12, 204);
            this.labelLocation.Name = "labelLocation";
            this.labelLocation.Size = new System.Drawing.Size(51, 13);
            this.labelLocation.TabIndex = 2;
            this.labelLocation.Text = "Location:";
            this.buttonBrowseLocation.Anchor = global::System.Windows.Forms.AnchorStyles.Top | global::System.Windows.Forms.AnchorStyles.Right;
            this.buttonBrowseLocation.FlatStyle = global::System.Windows.Forms.FlatStyle.Popup;
            this.buttonBrowseLocation.Location = new System.Drawing.Point(581, 198);
            this.buttonBrowseLocation.Name = "buttonBrowseLocation";
            this.buttonBrowseLocation.Size = new System.Drawing.Size(75, 23);
            this.buttonBrowseLocation.TabIndex = 2;
            this.buttonBrowseLocation.Text = "Browse...";
            this.buttonBrowseLocation.UseVisualStyleBackColor = true;
            this.buttonBrowseLocation.Click += new System.EventHandler(this.buttonBrowseLocation_Click);
            this.buttonOK.Anchor = (global::System.Windows.Forms.AnchorStyles)(global::System.Windows.Forms.AnchorStyles.Bottom | global::System.Windows.Forms.AnchorStyles.Right);
            this.buttonOK.FlatStyle = global::System.Windows.Forms.FlatStyle.Popup;
            this.buttonOK.Location = new System.Drawing.Point(500, 451);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 3;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            this.buttonCancel.Anchor = (global::System.Windows.Forms.AnchorStyles)(global::System.Windows.Forms.AnchorStyles.Bottom | global::System.Windows.Forms.AnchorStyles.Right);
            this.buttonCancel.DialogResult = global::System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.FlatStyle = global::System.Windows.Forms.FlatStyle.Popup;
            this.buttonCancel.Location = new System.Drawing.Point(581, 451);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 4;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            this.labelWarning.Anchor = (global::System.Windows.Forms.AnchorStyles)(global::System.Windows.Forms.AnchorStyles.Bottom | global::System.Windows.Forms.AnchorStyles.Left);
            this.labelWarning.AutoSize = true;
            this.labelWarning.Location = new System.Drawing.Point(12, 16);
            this.labelWarning.Name = "labelWarning";
            this.labelWarning.Size = new System.Drawing.Size(85, 13);
            this.labelWarning.TabIndex = 7;
            this.labelWarning.Text = "                          ";
            this.lblJourneyInfo.Location = new System.Drawing.Point(15, 9);
            this.lblJourneyInfo.Name = "lblJourneyInfo";
            this.lblJourneyInfo.Size = new System.Drawing.Size(547, 31);
            this.lblJourneyInfo.TabIndex = 8;
            this.lblJourneyInfo.Text = "Journeys are the main project file for Thinking Worlds. A journey is comprised of a collection of scenes which can be thought of as equivalent to movie sets or levels.";
            this.lblContinue.Location = new System.Drawing.Point(52, 404);
            this.lblContinue.Name = "lblContinue";
            this.lblContinue.Size = new System.Drawing.Size(544, 31);
            this.lblContinue.TabIndex = 8;
            this.lblContinue.Text = "To continue, please enter a name for your journey and the location where you wish to keep it and your scenes.";
            this.groupBox1.Controls.Add(this.radioBlankJourney);
            this.groupBox1.Controls.Add(this.radioImportScene);
            this.groupBox1.Controls.Add(this.radioCreateNewScene);
            this.groupBox1.Location = new System.Drawing.Point(114, 31);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(353, 109);
            this.groupBox1.TabIndex = 9;
            this.groupBox1.TabStop = false;
            this.radioBlankJourney.AutoSize = true;
            this.radioBlankJourney.Location = new System.Drawing.Point(38, 65);
            this.radioBlankJourney.Name = "radioBlankJourney";
            this.radioBlankJourney.Size = new System.Drawing.Size(272, 17);
            this.radioBlankJourney.TabIndex = 2;
            this.radioBlankJourney.Text = "Create a blank journey and I will add my scenes later";
            this.radioBlankJourney.UseVisualStyleBackColor = true;
            this.radioImportScene.AutoSize = true;
            this.radioImportScene.Location = new System.Drawing.Point(38, 42);
            this.radioImportScene.Name = "radioImportScene";
            this.radioImportScene.Size = new System.Drawing.Size(205, 17);
            this.radioImportScene.TabIndex = 1;
            this.radioImportScene.Text = "Import a scene from a different journey";
            this.radioImportScene.UseVisualStyleBackColor = true;
            this.radioCreateNewScene.AutoSize = true;
            this.radioCreateNewScene.BackColor = global::System.Drawing.Color.Transparent;
            this.radioCreateNewScene.Checked = true;
            this.radioCreateNewScene.Location = new System.Drawing.Point(38, 19);
            this.radioCreateNewScene.Name = "radioCreateNewScene";
            this.radioCreateNewScene.Size = new System.Drawing.Size(120, 17);
            this.radioCreateNewScene.TabIndex = 0;
            this.radioCreateNewScene.TabStop = true;
            this.radioCreateNewScene.Text = "Create a new scene";
            this.radioCreateNewScene.UseVisualStyleBackColor = false;
            this.labelAfterCreate.AutoSize = true;
            this.labelAfterCreate.Location = new System.Drawing.Point(45, 15);
            this.labelAfterCreate.Name = "labelAfterCreate";
            this.labelAfterCreate.Size = new System.Drawing.Size(197, 13);
            this.labelAfterCreate.TabIndex = 10;
            this.labelAfterCreate.Text = "After creating my journey, I would like to:";
            this.panelSceneOptions.BackColor = global::System.Drawing.Color.Transparent;
            this.panelSceneOptions.Controls.Add(this.labelAfterCreate);
            this.panelSceneOptions.Controls.Add(this.groupBox1);
            this.panelSceneOptions.Location = new System.Drawing.Point(34, 237);
            this.panelSceneOptions.Name = "panelSceneOptions";
            this.panelSceneOptions.Size = new System.Drawing.Size(579, 143);
            this.panelSceneOptions.TabIndex = 11;
            this.panelHeader.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.panelHeader.BackgroundImage = global::JalleNix.Properties.Resources.DialogBanner;
            this.panelHeader.BackgroundImageLayout = global::System.Windows.Forms.ImageLayout.Stretch;
            this.panelHeader.Controls.Add(this.labelSubHeading);
            this.panelHeader.Controls.Add(this.labelHeading);
            this.panelHeader.Location = new System.Drawing.Point(0, 0);
            this.panelHeader.Name = "panelHeader";
            this.panelHeader.Size = new System.Drawing.Size(663, 79);
            this.panelHeader.TabIndex = 1016;
            this.labelSubHeading.AutoSize = true;
            this.labelSubHeading.BackColor = global::System.Drawing.Color.Transparent;
            this.labelSubHeading.Font = new System.Drawing.Font("Arial", 8.25F, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelSubHeading.ForeColor = System.Drawing.Color.Ivory;
            this.labelSubHeading.Location = new System.Drawing.Point(31, 52);
            this.labelSubHeading.Name = "labelSubHeading";
            this.labelSubHeading.Size = new System.Drawing.Size(89, 14);
            this.labelSubHeading.TabIndex = 1013;
            this.labelSubHeading.Text = "pageSubHeading";
            this.labelHeading.AutoSize = true;
            this.labelHeading.BackColor = global::System.Drawing.Color.Transparent;
            this.labelHeading.Font = new System.Drawing.Font("Arial", 15.75F, global::System.Drawing.FontStyle.Bold);
            this.labelHeading.ForeColor = global::System.Drawing.Color.Ivory;
            this.labelHeading.Location = new System.Drawing.Point(20, 24);
            this.labelHeading.Name = "labelHeading";
            this.labelHeading.Size = new System.Drawing.Size(142, 24);
            this.labelHeading.TabIndex = 1012;
            this.labelHeading.Text = "pageHeading";
            this.panelInfo.BackColor = global::System.Drawing.Color.Transparent;
            this.panelInfo.Controls.Add(this.lblJourneyInfo);
            this.panelInfo.ForeColor = global::System.Drawing.Color.Ivory;
            this.panelInfo.Location = new System.Drawing.Point(34, 101);
            this.panelInfo.Name = "panelInfo";
            this.panelInfo.Size = new System.Drawing.Size(579, 51);
            this.panelInfo.TabIndex = 1018;
            this.panelFooter.Anchor = (global::System.Windows.Forms.AnchorStyles)(((global::System.Windows.Forms.AnchorStyles.Bottom | global::System.Windows.Forms.AnchorStyles.Left) | global::System.Windows.Forms.AnchorStyles.Right));
            this.panelFooter.BackgroundImage = global::JalleNix.Properties.Resources.DialogFooter;
            this.panelFooter.BackgroundImageLayout = global::System.Windows.Forms.ImageLayout.Stretch;
            this.panelFooter.Controls.Add(this.labelWarning);
            this.panelFooter.Location = new System.Drawing.Point(0, 440);
            this.panelFooter.Name = "panelFooter";
            this.panelFooter.Size = new System.Drawing.Size(663, 43);
            this.panelFooter.TabIndex = 1019;
            base.AcceptButton = this.buttonOK;
            base.AutoScaleMode = global::System.Windows.Forms.AutoScaleMode.Inherit;
            this.BackColor = global::System.Drawing.Color.FromArgb(59, 59, 59);
            this.BackgroundImageLayout = global::System.Windows.Forms.ImageLayout.Stretch;
            base.CancelButton = this.buttonCancel;
            base.ClientSize = new System.Drawing.Size(662, 483);
            base.Controls.Add(this.panelInfo);
            base.Controls.Add(this.panelHeader);
            base.Controls.Add(this.panelSceneOptions);
            base.Controls.Add(this.lblContinue);
            base.Controls.Add(this.buttonCancel);
            base.Controls.Add(this.buttonOK);
            base.Controls.Add(this.buttonBrowseLocation);
            base.Controls.Add(this.textBoxLocation);
            base.Controls.Add(this.labelLocation);
            base.Controls.Add(this.textBoxName);
            base.Controls.Add(this.labelName);
            base.Controls.Add(this.panelFooter);
            base.FormBorderStyle = global::System.Windows.Forms.FormBorderStyle.FixedSingle;
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "NewFileForm";
            base.ShowIcon = false;
            base.ShowInTaskbar = false;
            base.StartPosition = global::System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "NewFileForm";
            base.Load += new global::System.EventHandler(this.NewFileForm_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.panelSceneOptions.ResumeLayout(false);
            this.panelSceneOptions.PerformLayout();
            this.panelHeader.ResumeLayout(false);
            this.panelHeader.PerformLayout();
            this.panelInfo.ResumeLayout(false);
            this.panelFooter.ResumeLayout(false);
            this.panelFooter.PerformLayout();
            base.ResumeLayout(false);
            this.PerformLayout();
        }

        private Label labelName;

        private TextBox textBoxName;

        private TextBox textBoxLocation;

        private Label labelLocation;

        private Button buttonBrowseLocation;

        private Button buttonOK;

        private Button buttonCancel;

        private Label labelWarning;

        private Label lblJourneyInfo;

        private Label lblContinue;

        private GroupBox groupBox1;

        private RadioButton radioBlankJourney;

        private RadioButton radioImportScene;

        private RadioButton radioCreateNewScene;

        private Label labelAfterCreate;

        private Panel panelSceneOptions;

        private Panel panelHeader;

        private Label labelSubHeading;

        private Label labelHeading;

        private Panel panelInfo;

        private Panel panelFooter;
    }
}
