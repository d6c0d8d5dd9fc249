namespace JalleNix
{
    partial class SceneSettingsForm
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

        private void InitializeComponent()
        {
            this.tabPagePlayer = new System.Windows.Forms.TabPage();
            this.groupBoxPlayerProperties = new System.Windows.Forms.GroupBox();
            this.labelPlayerWarning = new System.Windows.Forms.Label();
            this.textBoxPlayerName = new System.Windows.Forms.TextBox();
            this.labelPlayerName = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.tabControlCharacter = new System.Windows.Forms.TabControl();
            this.tabPageVBSCharacters = new System.Windows.Forms.TabPage();
            this.buttonBrowseForModels = new System.Windows.Forms.Button();
            this.listBoxVbsCharacters = new System.Windows.Forms.ListBox();
            this.tabPageTWCharacters = new System.Windows.Forms.TabPage();
            this.listBoxCharacters = new System.Windows.Forms.ListBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.pictureBoxThumbnail = new System.Windows.Forms.PictureBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.textBoxDescription = new System.Windows.Forms.TextBox();
            this.tabControlSettings = new System.Windows.Forms.TabControl();
            this.tabPageEnvironment = new System.Windows.Forms.TabPage();
            this.groupBox6 = new System.Windows.Forms.GroupBox();
            this.textBoxEnvDescription = new System.Windows.Forms.TextBox();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.pictureBoxEnvThumbnail = new System.Windows.Forms.PictureBox();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.tabControlEnvironment = new System.Windows.Forms.TabControl();
            this.tabPageVBSEnvironments = new System.Windows.Forms.TabPage();
            this.buttonAddNewEnviro = new System.Windows.Forms.Button();
            this.listBoxVbsEnvironments = new System.Windows.Forms.ListBox();
            this.tabPageTWEnvironments = new System.Windows.Forms.TabPage();
            this.listBoxEnvironments = new System.Windows.Forms.ListBox();
            this.tabPageTheme = new System.Windows.Forms.TabPage();
            this.buttonResetInventory = new System.Windows.Forms.Button();
            this.buttonSelectInventory = new System.Windows.Forms.Button();
            this.textBoxInventory = new System.Windows.Forms.TextBox();
            this.labelInventory = new System.Windows.Forms.Label();
            this.checkBoxCommunicationBackButton = new System.Windows.Forms.CheckBox();
            this.buttonResetHUD = new System.Windows.Forms.Button();
            this.buttonResetConversationLayout = new System.Windows.Forms.Button();
            this.buttonResetCommunicationLayout = new System.Windows.Forms.Button();
            this.buttonResetCollectionLayout = new System.Windows.Forms.Button();
            this.buttonSelectCollectionLayout = new System.Windows.Forms.Button();
            this.textBoxCollectionLayout = new System.Windows.Forms.TextBox();
            this.buttonSelectConversationLayout = new System.Windows.Forms.Button();
            this.textBoxConversationLayout = new System.Windows.Forms.TextBox();
            this.buttonSelectCommunicationLayout = new System.Windows.Forms.Button();
            this.textBoxCommunicationLayout = new System.Windows.Forms.TextBox();
            this.buttonSelectHUD = new System.Windows.Forms.Button();
            this.textBoxHUD = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.buttonCancel = new Dratavex.Theme.Button();
            this.buttonOK = new Dratavex.Theme.Button();
            this.tabPagePlayer.SuspendLayout();
            this.groupBoxPlayerProperties.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.tabControlCharacter.SuspendLayout();
            this.tabPageVBSCharacters.SuspendLayout();
            this.tabPageTWCharacters.SuspendLayout();
            this.groupBox3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxThumbnail)).BeginInit();
            this.groupBox2.SuspendLayout();
            this.tabControlSettings.SuspendLayout();
            this.tabPageEnvironment.SuspendLayout();
            this.groupBox6.SuspendLayout();
            this.groupBox5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxEnvThumbnail)).BeginInit();
            this.groupBox4.SuspendLayout();
            this.tabControlEnvironment.SuspendLayout();
            this.tabPageVBSEnvironments.SuspendLayout();
            this.tabPageTWEnvironments.SuspendLayout();
            this.tabPageTheme.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabPagePlayer
            // 
            this.tabPagePlayer.Controls.Add(this.groupBoxPlayerProperties);
            this.tabPagePlayer.Controls.Add(this.groupBox1);
            this.tabPagePlayer.Controls.Add(this.groupBox3);
            this.tabPagePlayer.Controls.Add(this.groupBox2);
            this.tabPagePlayer.Location = new System.Drawing.Point(4, 22);
            this.tabPagePlayer.Name = "tabPagePlayer";
            this.tabPagePlayer.Padding = new System.Windows.Forms.Padding(3);
            this.tabPagePlayer.Size = new System.Drawing.Size(629, 423);
            this.tabPagePlayer.TabIndex = 0;
            this.tabPagePlayer.Text = "Player";
            this.tabPagePlayer.UseVisualStyleBackColor = true;
            // 
            // groupBoxPlayerProperties
            // 
            this.groupBoxPlayerProperties.Controls.Add(this.labelPlayerWarning);
            this.groupBoxPlayerProperties.Controls.Add(this.textBoxPlayerName);
            this.groupBoxPlayerProperties.Controls.Add(this.labelPlayerName);
            this.groupBoxPlayerProperties.Location = new System.Drawing.Point(6, 361);
            this.groupBoxPlayerProperties.Name = "groupBoxPlayerProperties";
            this.groupBoxPlayerProperties.Size = new System.Drawing.Size(279, 51);
            this.groupBoxPlayerProperties.TabIndex = 6;
            this.groupBoxPlayerProperties.TabStop = false;
            this.groupBoxPlayerProperties.Text = "Player Properties";
            // 
            // labelPlayerWarning
            // 
            this.labelPlayerWarning.AutoSize = true;
            this.labelPlayerWarning.Location = new System.Drawing.Point(47, 52);
            this.labelPlayerWarning.Name = "labelPlayerWarning";
            this.labelPlayerWarning.Size = new System.Drawing.Size(0, 13);
            this.labelPlayerWarning.TabIndex = 2;
            // 
            // textBoxPlayerName
            // 
            this.textBoxPlayerName.Location = new System.Drawing.Point(52, 19);
            this.textBoxPlayerName.MaxLength = 128;
            this.textBoxPlayerName.Name = "textBoxPlayerName";
            this.textBoxPlayerName.Size = new System.Drawing.Size(223, 20);
            this.textBoxPlayerName.TabIndex = 1;
            this.textBoxPlayerName.TextChanged += new System.EventHandler(this.textBoxPlayerName_TextChanged);
            // 
            // labelPlayerName
            // 
            this.labelPlayerName.AutoSize = true;
            this.labelPlayerName.ForeColor = System.Drawing.Color.Black;
            this.labelPlayerName.Location = new System.Drawing.Point(8, 22);
            this.labelPlayerName.Name = "labelPlayerName";
            this.labelPlayerName.Size = new System.Drawing.Size(38, 13);
            this.labelPlayerName.TabIndex = 0;
            this.labelPlayerName.Text = "Name:";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.tabControlCharacter);
            this.groupBox1.Location = new System.Drawing.Point(6, 6);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(279, 349);
            this.groupBox1.TabIndex = 3;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Available character models";
            // 
            // tabControlCharacter
            // 
            this.tabControlCharacter.Controls.Add(this.tabPageVBSCharacters);
            this.tabControlCharacter.Controls.Add(this.tabPageTWCharacters);
            this.tabControlCharacter.Location = new System.Drawing.Point(0, 19);
            this.tabControlCharacter.Name = "tabControlCharacter";
            this.tabControlCharacter.SelectedIndex = 0;
            this.tabControlCharacter.Size = new System.Drawing.Size(279, 330);
            this.tabControlCharacter.TabIndex = 102;
            this.tabControlCharacter.SelectedIndexChanged += new System.EventHandler(this.tabControlCharacter_SelectedIndexChanged);
            // 
            // tabPageVBSCharacters
            // 
            this.tabPageVBSCharacters.Controls.Add(this.buttonBrowseForModels);
            this.tabPageVBSCharacters.Controls.Add(this.listBoxVbsCharacters);
            this.tabPageVBSCharacters.Location = new System.Drawing.Point(4, 22);
            this.tabPageVBSCharacters.Name = "tabPageVBSCharacters";
            this.tabPageVBSCharacters.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageVBSCharacters.Size = new System.Drawing.Size(271, 304);
            this.tabPageVBSCharacters.TabIndex = 1;
            this.tabPageVBSCharacters.Text = "VBS";
            this.tabPageVBSCharacters.UseVisualStyleBackColor = true;
            // 
            // buttonBrowseForModels
            // 
            this.buttonBrowseForModels.ForeColor = System.Drawing.Color.Black;
            this.buttonBrowseForModels.Location = new System.Drawing.Point(-3, 276);
            this.buttonBrowseForModels.Name = "buttonBrowseForModels";
            this.buttonBrowseForModels.Size = new System.Drawing.Size(274, 23);
            this.buttonBrowseForModels.TabIndex = 1;
            this.buttonBrowseForModels.Text = "Browse for models";
            this.buttonBrowseForModels.UseVisualStyleBackColor = true;
            this.buttonBrowseForModels.Visible = false;
            this.buttonBrowseForModels.Click += new System.EventHandler(this.buttonBrowseForModels_Click);
            // 
            // listBoxVbsCharacters
            // 
            this.listBoxVbsCharacters.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.listBoxVbsCharacters.FormattingEnabled = true;
            this.listBoxVbsCharacters.Location = new System.Drawing.Point(0, 0);
            this.listBoxVbsCharacters.Name = "listBoxVbsCharacters";
            this.listBoxVbsCharacters.Size = new System.Drawing.Size(268, 299);
            this.listBoxVbsCharacters.TabIndex = 0;
            this.listBoxVbsCharacters.SelectedIndexChanged += new System.EventHandler(this.listBoxVbsCharacters_SelectedIndexChanged);
            // 
            // tabPageTWCharacters
            // 
            this.tabPageTWCharacters.Controls.Add(this.listBoxCharacters);
            this.tabPageTWCharacters.Location = new System.Drawing.Point(4, 22);
            this.tabPageTWCharacters.Name = "tabPageTWCharacters";
            this.tabPageTWCharacters.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageTWCharacters.Size = new System.Drawing.Size(271, 304);
            this.tabPageTWCharacters.TabIndex = 0;
            this.tabPageTWCharacters.Text = "TW";
            this.tabPageTWCharacters.UseVisualStyleBackColor = true;
            // 
            // listBoxCharacters
            // 
            this.listBoxCharacters.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.listBoxCharacters.FormattingEnabled = true;
            this.listBoxCharacters.Location = new System.Drawing.Point(0, 0);
            this.listBoxCharacters.Name = "listBoxCharacters";
            this.listBoxCharacters.Size = new System.Drawing.Size(266, 299);
            this.listBoxCharacters.TabIndex = 101;
            this.listBoxCharacters.SelectedIndexChanged += new System.EventHandler(this.listBoxCharacters_SelectedIndexChanged);
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.pictureBoxThumbnail);
            this.groupBox3.Location = new System.Drawing.Point(291, 6);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(332, 266);
            this.groupBox3.TabIndex = 5;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Thumbnail";
            // 
            // pictureBoxThumbnail
            // 
            this.pictureBoxThumbnail.Location = new System.Drawing.Point(6, 19);
            this.pictureBoxThumbnail.Name = "pictureBoxThumbnail";
            this.pictureBoxThumbnail.Size = new System.Drawing.Size(320, 240);
            this.pictureBoxThumbnail.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxThumbnail.TabIndex = 0;
            this.pictureBoxThumbnail.TabStop = false;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.textBoxDescription);
            this.groupBox2.Location = new System.Drawing.Point(291, 278);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(332, 134);
            this.groupBox2.TabIndex = 4;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Description";
            // 
            // textBoxDescription
            // 
            this.textBoxDescription.Location = new System.Drawing.Point(6, 19);
            this.textBoxDescription.Multiline = true;
            this.textBoxDescription.Name = "textBoxDescription";
            this.textBoxDescription.ReadOnly = true;
            this.textBoxDescription.Size = new System.Drawing.Size(320, 109);
            this.textBoxDescription.TabIndex = 103;
            this.textBoxDescription.TabStop = false;
            // 
            // tabControlSettings
            // 
            this.tabControlSettings.Controls.Add(this.tabPageEnvironment);
            this.tabControlSettings.Controls.Add(this.tabPagePlayer);
            this.tabControlSettings.Controls.Add(this.tabPageTheme);
            this.tabControlSettings.Location = new System.Drawing.Point(12, 12);
            this.tabControlSettings.Name = "tabControlSettings";
            this.tabControlSettings.SelectedIndex = 0;
            this.tabControlSettings.Size = new System.Drawing.Size(637, 449);
            this.tabControlSettings.TabIndex = 0;
            // 
            // tabPageEnvironment
            // 
            this.tabPageEnvironment.Controls.Add(this.groupBox6);
            this.tabPageEnvironment.Controls.Add(this.groupBox5);
            this.tabPageEnvironment.Controls.Add(this.groupBox4);
            this.tabPageEnvironment.Location = new System.Drawing.Point(4, 22);
            this.tabPageEnvironment.Name = "tabPageEnvironment";
            this.tabPageEnvironment.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageEnvironment.Size = new System.Drawing.Size(629, 423);
            this.tabPageEnvironment.TabIndex = 2;
            this.tabPageEnvironment.Text = "Environment";
            this.tabPageEnvironment.UseVisualStyleBackColor = true;
            // 
            // groupBox6
            // 
            this.groupBox6.Controls.Add(this.textBoxEnvDescription);
            this.groupBox6.Location = new System.Drawing.Point(293, 278);
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.Size = new System.Drawing.Size(330, 136);
            this.groupBox6.TabIndex = 2;
            this.groupBox6.TabStop = false;
            this.groupBox6.Text = "Description";
            // 
            // textBoxEnvDescription
            // 
            this.textBoxEnvDescription.BackColor = System.Drawing.SystemColors.Control;
            this.textBoxEnvDescription.Location = new System.Drawing.Point(6, 20);
            this.textBoxEnvDescription.Multiline = true;
            this.textBoxEnvDescription.Name = "textBoxEnvDescription";
            this.textBoxEnvDescription.ReadOnly = true;
            this.textBoxEnvDescription.Size = new System.Drawing.Size(320, 109);
            this.textBoxEnvDescription.TabIndex = 0;
            this.textBoxEnvDescription.TabStop = false;
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.pictureBoxEnvThumbnail);
            this.groupBox5.Location = new System.Drawing.Point(291, 6);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(332, 266);
            this.groupBox5.TabIndex = 1;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "Thumbnail";
            // 
            // pictureBoxEnvThumbnail
            // 
            this.pictureBoxEnvThumbnail.Location = new System.Drawing.Point(6, 19);
            this.pictureBoxEnvThumbnail.Name = "pictureBoxEnvThumbnail";
            this.pictureBoxEnvThumbnail.Size = new System.Drawing.Size(320, 241);
            this.pictureBoxEnvThumbnail.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxEnvThumbnail.TabIndex = 0;
            this.pictureBoxEnvThumbnail.TabStop = false;
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.tabControlEnvironment);
            this.groupBox4.Location = new System.Drawing.Point(6, 6);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(279, 406);
            this.groupBox4.TabIndex = 0;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "Available environment models";
            // 
            // tabControlEnvironment
            // 
            this.tabControlEnvironment.Controls.Add(this.tabPageVBSEnvironments);
            this.tabControlEnvironment.Controls.Add(this.tabPageTWEnvironments);
            this.tabControlEnvironment.Location = new System.Drawing.Point(0, 19);
            this.tabControlEnvironment.Name = "tabControlEnvironment";
            this.tabControlEnvironment.SelectedIndex = 0;
            this.tabControlEnvironment.Size = new System.Drawing.Size(279, 387);
            this.tabControlEnvironment.TabIndex = 1;
            this.tabControlEnvironment.SelectedIndexChanged += new System.EventHandler(this.tabControlEnvironment_SelectedIndexChanged);
            // 
            // tabPageVBSEnvironments
            // 
            this.tabPageVBSEnvironments.Controls.Add(this.buttonAddNewEnviro);
            this.tabPageVBSEnvironments.Controls.Add(this.listBoxVbsEnvironments);
            this.tabPageVBSEnvironments.Location = new System.Drawing.Point(4, 22);
            this.tabPageVBSEnvironments.Name = "tabPageVBSEnvironments";
            this.tabPageVBSEnvironments.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageVBSEnvironments.Size = new System.Drawing.Size(271, 361);
            this.tabPageVBSEnvironments.TabIndex = 1;
            this.tabPageVBSEnvironments.Text = "VBS";
            this.tabPageVBSEnvironments.UseVisualStyleBackColor = true;
            // 
            // buttonAddNewEnviro
            // 
            this.buttonAddNewEnviro.ForeColor = System.Drawing.Color.Black;
            this.buttonAddNewEnviro.Location = new System.Drawing.Point(0, 337);
            this.buttonAddNewEnviro.Name = "buttonAddNewEnviro";
            this.buttonAddNewEnviro.Size = new System.Drawing.Size(271, 23);
            this.buttonAddNewEnviro.TabIndex = 1;
            this.buttonAddNewEnviro.Text = "Add new environments";
            this.buttonAddNewEnviro.UseVisualStyleBackColor = true;
            this.buttonAddNewEnviro.Click += new System.EventHandler(this.buttonAddNewEnviro_Click);
            // 
            // listBoxVbsEnvironments
            // 
            this.listBoxVbsEnvironments.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.listBoxVbsEnvironments.FormattingEnabled = true;
            this.listBoxVbsEnvironments.Location = new System.Drawing.Point(0, 0);
            this.listBoxVbsEnvironments.Name = "listBoxVbsEnvironments";
            this.listBoxVbsEnvironments.Size = new System.Drawing.Size(269, 364);
            this.listBoxVbsEnvironments.TabIndex = 0;
            this.listBoxVbsEnvironments.SelectedIndexChanged += new System.EventHandler(this.listBoxVbsEnvironments_SelectedIndexChanged);
            // 
            // tabPageTWEnvironments
            // 
            this.tabPageTWEnvironments.Controls.Add(this.listBoxEnvironments);
            this.tabPageTWEnvironments.Location = new System.Drawing.Point(4, 22);
            this.tabPageTWEnvironments.Name = "tabPageTWEnvironments";
            this.tabPageTWEnvironments.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageTWEnvironments.Size = new System.Drawing.Size(271, 361);
            this.tabPageTWEnvironments.TabIndex = 0;
            this.tabPageTWEnvironments.Text = "TW";
            this.tabPageTWEnvironments.UseVisualStyleBackColor = true;
            // 
            // listBoxEnvironments
            // 
            this.listBoxEnvironments.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.listBoxEnvironments.FormattingEnabled = true;
            this.listBoxEnvironments.Location = new System.Drawing.Point(0, 0);
            this.listBoxEnvironments.Name = "listBoxEnvironments";
            this.listBoxEnvironments.Size = new System.Drawing.Size(271, 364);
            this.listBoxEnvironments.TabIndex = 0;
            this.listBoxEnvironments.SelectedIndexChanged += new System.EventHandler(this.listBoxEnvironments_SelectedIndexChanged);
            // 
            // tabPageTheme
            // 
            this.tabPageTheme.Controls.Add(this.buttonResetInventory);
            this.tabPageTheme.Controls.Add(this.buttonSelectInventory);
            this.tabPageTheme.Controls.Add(this.textBoxInventory);
            this.tabPageTheme.Controls.Add(this.labelInventory);
            this.tabPageTheme.Controls.Add(this.checkBoxCommunicationBackButton);
            this.tabPageTheme.Controls.Add(this.buttonResetHUD);
            this.tabPageTheme.Controls.Add(this.buttonResetConversationLayout);
            this.tabPageTheme.Controls.Add(this.buttonResetCommunicationLayout);
            this.tabPageTheme.Controls.Add(this.buttonResetCollectionLayout);
            this.tabPageTheme.Controls.Add(this.buttonSelectCollectionLayout);
            this.tabPageTheme.Controls.Add(this.textBoxCollectionLayout);
            this.tabPageTheme.Controls.Add(this.buttonSelectConversationLayout);
            this.tabPageTheme.Controls.Add(this.textBoxConversationLayout);
            this.tabPageTheme.Controls.Add(this.buttonSelectCommunicationLayout);
            this.tabPageTheme.Controls.Add(this.textBoxCommunicationLayout);
            this.tabPageTheme.Controls.Add(this.buttonSelectHUD);
            this.tabPageTheme.Controls.Add(this.textBoxHUD);
            this.tabPageTheme.Controls.Add(this.label4);
            this.tabPageTheme.Controls.Add(this.label3);
            this.tabPageTheme.Controls.Add(this.label2);
            this.tabPageTheme.Controls.Add(this.label1);
            this.tabPageTheme.Location = new System.Drawing.Point(4, 22);
            this.tabPageTheme.Name = "tabPageTheme";
            this.tabPageTheme.Size = new System.Drawing.Size(629, 423);
            this.tabPageTheme.TabIndex = 1;
            this.tabPageTheme.Text = "Theme";
            this.tabPageTheme.UseVisualStyleBackColor = true;
            // 
            // buttonResetInventory
            // 
            this.buttonResetInventory.ForeColor = System.Drawing.Color.Black;
            this.buttonResetInventory.Location = new System.Drawing.Point(382, 114);
            this.buttonResetInventory.Name = "buttonResetInventory";
            this.buttonResetInventory.Size = new System.Drawing.Size(118, 23);
            this.buttonResetInventory.TabIndex = 20;
            this.buttonResetInventory.Text = "Use journey default";
            this.buttonResetInventory.UseVisualStyleBackColor = true;
            this.buttonResetInventory.Click += new System.EventHandler(this.OnResetInventory);
            // 
            // buttonSelectInventory
            // 
            this.buttonSelectInventory.ForeColor = System.Drawing.Color.Black;
            this.buttonSelectInventory.Location = new System.Drawing.Point(338, 114);
            this.buttonSelectInventory.Name = "buttonSelectInventory";
            this.buttonSelectInventory.Size = new System.Drawing.Size(38, 23);
            this.buttonSelectInventory.TabIndex = 19;
            this.buttonSelectInventory.Text = "...";
            this.buttonSelectInventory.UseVisualStyleBackColor = true;
            this.buttonSelectInventory.Click += new System.EventHandler(this.OnSelectInventory);
            // 
            // textBoxInventory
            // 
            this.textBoxInventory.Location = new System.Drawing.Point(122, 116);
            this.textBoxInventory.Name = "textBoxInventory";
            this.textBoxInventory.ReadOnly = true;
            this.textBoxInventory.Size = new System.Drawing.Size(210, 20);
            this.textBoxInventory.TabIndex = 18;
            // 
            // labelInventory
            // 
            this.labelInventory.AutoSize = true;
            this.labelInventory.ForeColor = System.Drawing.Color.Black;
            this.labelInventory.Location = new System.Drawing.Point(3, 119);
            this.labelInventory.Name = "labelInventory";
            this.labelInventory.Size = new System.Drawing.Size(54, 13);
            this.labelInventory.TabIndex = 17;
            this.labelInventory.Text = "Inventory:";
            // 
            // checkBoxCommunicationBackButton
            // 
            this.checkBoxCommunicationBackButton.AutoSize = true;
            this.checkBoxCommunicationBackButton.ForeColor = System.Drawing.Color.Black;
            this.checkBoxCommunicationBackButton.Location = new System.Drawing.Point(506, 40);
            this.checkBoxCommunicationBackButton.Name = "checkBoxCommunicationBackButton";
            this.checkBoxCommunicationBackButton.Size = new System.Drawing.Size(115, 17);
            this.checkBoxCommunicationBackButton.TabIndex = 16;
            this.checkBoxCommunicationBackButton.Text = "Show Back Button";
            this.checkBoxCommunicationBackButton.UseVisualStyleBackColor = true;
            // 
            // buttonResetHUD
            // 
            this.buttonResetHUD.ForeColor = System.Drawing.Color.Black;
            this.buttonResetHUD.Location = new System.Drawing.Point(382, 88);
            this.buttonResetHUD.Name = "buttonResetHUD";
            this.buttonResetHUD.Size = new System.Drawing.Size(118, 23);
            this.buttonResetHUD.TabIndex = 15;
            this.buttonResetHUD.Text = "Use journey default";
            this.buttonResetHUD.UseVisualStyleBackColor = true;
            this.buttonResetHUD.Click += new System.EventHandler(this.OnResetHUD);
            // 
            // buttonResetConversationLayout
            // 
            this.buttonResetConversationLayout.ForeColor = System.Drawing.Color.Black;
            this.buttonResetConversationLayout.Location = new System.Drawing.Point(382, 62);
            this.buttonResetConversationLayout.Name = "buttonResetConversationLayout";
            this.buttonResetConversationLayout.Size = new System.Drawing.Size(118, 23);
            this.buttonResetConversationLayout.TabIndex = 11;
            this.buttonResetConversationLayout.Text = "Use journey default";
            this.buttonResetConversationLayout.UseVisualStyleBackColor = true;
            this.buttonResetConversationLayout.Click += new System.EventHandler(this.OnResetConversationLayout);
            // 
            // buttonResetCommunicationLayout
            // 
            this.buttonResetCommunicationLayout.ForeColor = System.Drawing.Color.Black;
            this.buttonResetCommunicationLayout.Location = new System.Drawing.Point(382, 36);
            this.buttonResetCommunicationLayout.Name = "buttonResetCommunicationLayout";
            this.buttonResetCommunicationLayout.Size = new System.Drawing.Size(118, 23);
            this.buttonResetCommunicationLayout.TabIndex = 7;
            this.buttonResetCommunicationLayout.Text = "Use journey default";
            this.buttonResetCommunicationLayout.UseVisualStyleBackColor = true;
            this.buttonResetCommunicationLayout.Click += new System.EventHandler(this.OnResetCommunicationLayout);
            // 
            // buttonResetCollectionLayout
            // 
            this.buttonResetCollectionLayout.ForeColor = System.Drawing.Color.Black;
            this.buttonResetCollectionLayout.Location = new System.Drawing.Point(382, 10);
            this.buttonResetCollectionLayout.Name = "buttonResetCollectionLayout";
            this.buttonResetCollectionLayout.Size = new System.Drawing.Size(118, 23);
            this.buttonResetCollectionLayout.TabIndex = 3;
            this.buttonResetCollectionLayout.Text = "Use journey default";
            this.buttonResetCollectionLayout.UseVisualStyleBackColor = true;
            this.buttonResetCollectionLayout.Click += new System.EventHandler(this.OnResetCollectionLayout);
            // 
            // buttonSelectCollectionLayout
            // 
            this.buttonSelectCollectionLayout.ForeColor = System.Drawing.Color.Black;
            this.buttonSelectCollectionLayout.Location = new System.Drawing.Point(338, 10);
            this.buttonSelectCollectionLayout.Name = "buttonSelectCollectionLayout";
            this.buttonSelectCollectionLayout.Size = new System.Drawing.Size(38, 23);
            this.buttonSelectCollectionLayout.TabIndex = 2;
            this.buttonSelectCollectionLayout.Text = "...";
            this.buttonSelectCollectionLayout.UseVisualStyleBackColor = true;
            this.buttonSelectCollectionLayout.Click += new System.EventHandler(this.OnSelectCollectionLayout);
            // 
            // textBoxCollectionLayout
            // 
            this.textBoxCollectionLayout.Location = new System.Drawing.Point(122, 12);
            this.textBoxCollectionLayout.Name = "textBoxCollectionLayout";
            this.textBoxCollectionLayout.ReadOnly = true;
            this.textBoxCollectionLayout.Size = new System.Drawing.Size(210, 20);
            this.textBoxCollectionLayout.TabIndex = 1;
            // 
            // buttonSelectConversationLayout
            // 
            this.buttonSelectConversationLayout.ForeColor = System.Drawing.Color.Black;
            this.buttonSelectConversationLayout.Location = new System.Drawing.Point(338, 62);
            this.buttonSelectConversationLayout.Name = "buttonSelectConversationLayout";
            this.buttonSelectConversationLayout.Size = new System.Drawing.Size(38, 23);
            this.buttonSelectConversationLayout.TabIndex = 10;
            this.buttonSelectConversationLayout.Text = "...";
            this.buttonSelectConversationLayout.UseVisualStyleBackColor = true;
            this.buttonSelectConversationLayout.Click += new System.EventHandler(this.OnSelectConversationLayout);
            // 
            // textBoxConversationLayout
            // 
            this.textBoxConversationLayout.Location = new System.Drawing.Point(122, 64);
            this.textBoxConversationLayout.Name = "textBoxConversationLayout";
            this.textBoxConversationLayout.ReadOnly = true;
            this.textBoxConversationLayout.Size = new System.Drawing.Size(210, 20);
            this.textBoxConversationLayout.TabIndex = 9;
            // 
            // buttonSelectCommunicationLayout
            // 
            this.buttonSelectCommunicationLayout.ForeColor = System.Drawing.Color.Black;
            this.buttonSelectCommunicationLayout.Location = new System.Drawing.Point(338, 36);
            this.buttonSelectCommunicationLayout.Name = "buttonSelectCommunicationLayout";
            this.buttonSelectCommunicationLayout.Size = new System.Drawing.Size(38, 23);
            this.buttonSelectCommunicationLayout.TabIndex = 6;
            this.buttonSelectCommunicationLayout.Text = "...";
            this.buttonSelectCommunicationLayout.UseVisualStyleBackColor = true;
            this.buttonSelectCommunicationLayout.Click += new System.EventHandler(this.OnSelectCommunicationLayout);
            // 
            // textBoxCommunicationLayout
            // 
            this.textBoxCommunicationLayout.Location = new System.Drawing.Point(122, 38);
            this.textBoxCommunicationLayout.Name = "textBoxCommunicationLayout";
            this.textBoxCommunicationLayout.ReadOnly = true;
            this.textBoxCommunicationLayout.Size = new System.Drawing.Size(210, 20);
            this.textBoxCommunicationLayout.TabIndex = 5;
            // 
            // buttonSelectHUD
            // 
            this.buttonSelectHUD.ForeColor = System.Drawing.Color.Black;
            this.buttonSelectHUD.Location = new System.Drawing.Point(338, 88);
            this.buttonSelectHUD.Name = "buttonSelectHUD";
            this.buttonSelectHUD.Size = new System.Drawing.Size(38, 23);
            this.buttonSelectHUD.TabIndex = 14;
            this.buttonSelectHUD.Text = "...";
            this.buttonSelectHUD.UseVisualStyleBackColor = true;
            this.buttonSelectHUD.Click += new System.EventHandler(this.OnSelectHUD);
            // 
            // textBoxHUD
            // 
            this.textBoxHUD.Location = new System.Drawing.Point(122, 90);
            this.textBoxHUD.Name = "textBoxHUD";
            this.textBoxHUD.ReadOnly = true;
            this.textBoxHUD.Size = new System.Drawing.Size(210, 20);
            this.textBoxHUD.TabIndex = 13;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.ForeColor = System.Drawing.Color.Black;
            this.label4.Location = new System.Drawing.Point(3, 93);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(34, 13);
            this.label4.TabIndex = 12;
            this.label4.Text = "HUD:";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.ForeColor = System.Drawing.Color.Black;
            this.label3.Location = new System.Drawing.Point(3, 15);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(87, 13);
            this.label3.TabIndex = 0;
            this.label3.Text = "Collection layout:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.ForeColor = System.Drawing.Color.Black;
            this.label2.Location = new System.Drawing.Point(3, 67);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(103, 13);
            this.label2.TabIndex = 8;
            this.label2.Text = "Conversation layout:";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.ForeColor = System.Drawing.Color.Black;
            this.label1.Location = new System.Drawing.Point(3, 41);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(113, 13);
            this.label1.TabIndex = 4;
            this.label1.Text = "Communication layout:";
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(569, 479);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 2;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonOK
            // 
            this.buttonOK.Location = new System.Drawing.Point(488, 479);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 1;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // SceneSettingsForm
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(656, 514);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.tabControlSettings);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SceneSettingsForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Scene Settings";
            this.Load += new System.EventHandler(this.SceneSettingsForm_Load);
            this.tabPagePlayer.ResumeLayout(false);
            this.groupBoxPlayerProperties.ResumeLayout(false);
            this.groupBoxPlayerProperties.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.tabControlCharacter.ResumeLayout(false);
            this.tabPageVBSCharacters.ResumeLayout(false);
            this.tabPageTWCharacters.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxThumbnail)).EndInit();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.tabControlSettings.ResumeLayout(false);
            this.tabPageEnvironment.ResumeLayout(false);
            this.groupBox6.ResumeLayout(false);
            this.groupBox6.PerformLayout();
            this.groupBox5.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxEnvThumbnail)).EndInit();
            this.groupBox4.ResumeLayout(false);
            this.tabControlEnvironment.ResumeLayout(false);
            this.tabPageVBSEnvironments.ResumeLayout(false);
            this.tabPageTWEnvironments.ResumeLayout(false);
            this.tabPageTheme.ResumeLayout(false);
            this.tabPageTheme.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.TabPage tabPagePlayer;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.ListBox listBoxCharacters;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.PictureBox pictureBoxThumbnail;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.TextBox textBoxDescription;
        private System.Windows.Forms.TabControl tabControlSettings;
        private Dratavex.Theme.Button buttonCancel;
        private Dratavex.Theme.Button buttonOK;
        private System.Windows.Forms.TabPage tabPageTheme;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TabPage tabPageEnvironment;
        private System.Windows.Forms.GroupBox groupBox5;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.ListBox listBoxEnvironments;
        private System.Windows.Forms.GroupBox groupBox6;
        private System.Windows.Forms.TextBox textBoxEnvDescription;
        private System.Windows.Forms.PictureBox pictureBoxEnvThumbnail;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.GroupBox groupBoxPlayerProperties;
        private System.Windows.Forms.TextBox textBoxPlayerName;
        private System.Windows.Forms.Label labelPlayerName;
        private System.Windows.Forms.Label labelPlayerWarning;
        private System.Windows.Forms.Button buttonSelectHUD;
        private System.Windows.Forms.TextBox textBoxHUD;
        private System.Windows.Forms.Button buttonSelectCollectionLayout;
        private System.Windows.Forms.TextBox textBoxCollectionLayout;
        private System.Windows.Forms.Button buttonSelectConversationLayout;
        private System.Windows.Forms.TextBox textBoxConversationLayout;
        private System.Windows.Forms.Button buttonSelectCommunicationLayout;
        private System.Windows.Forms.TextBox textBoxCommunicationLayout;
        private System.Windows.Forms.Button buttonResetHUD;
        private System.Windows.Forms.Button buttonResetConversationLayout;
        private System.Windows.Forms.Button buttonResetCommunicationLayout;
        private System.Windows.Forms.Button buttonResetCollectionLayout;
        private System.Windows.Forms.CheckBox checkBoxCommunicationBackButton;
        private System.Windows.Forms.Button buttonResetInventory;
        private System.Windows.Forms.Button buttonSelectInventory;
        private System.Windows.Forms.TextBox textBoxInventory;
        private System.Windows.Forms.Label labelInventory;
        private System.Windows.Forms.TabControl tabControlEnvironment;
        private System.Windows.Forms.TabPage tabPageTWEnvironments;
        private System.Windows.Forms.TabPage tabPageVBSEnvironments;
        private System.Windows.Forms.ListBox listBoxVbsEnvironments;
        private System.Windows.Forms.TabControl tabControlCharacter;
        private System.Windows.Forms.TabPage tabPageTWCharacters;
        private System.Windows.Forms.TabPage tabPageVBSCharacters;
        private System.Windows.Forms.ListBox listBoxVbsCharacters;
        private System.Windows.Forms.Button buttonAddNewEnviro;
        private System.Windows.Forms.Button buttonBrowseForModels;
    }
}
