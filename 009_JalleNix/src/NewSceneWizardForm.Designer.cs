namespace JalleNix
{
    partial class NewSceneWizardForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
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
            this.buttonCancel = new Dratavex.Theme.Button();
            this.page1 = new System.Windows.Forms.Panel();
            this.labelWarning = new Dratavex.Theme.Label();
            this.buttonBrowseLocation = new Dratavex.Theme.Button();
            this.textBoxName = new Dratavex.Theme.TextBox();
            this.textBoxLocation = new Dratavex.Theme.TextBox();
            this.labelName = new Dratavex.Theme.Label();
            this.labelLocation = new Dratavex.Theme.Label();
            this.page2 = new System.Windows.Forms.Panel();
            this.groupBoxEnvironments = new Dratavex.Theme.GroupBox();
            this.tabControlEnvironments = new Dratavex.Theme.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.listBoxEnvironments = new System.Windows.Forms.ListBox();
            this.tabPageVBSEnvironments = new System.Windows.Forms.TabPage();
            this.listBoxVbsEnvironments = new System.Windows.Forms.ListBox();
            this.groupBoxThumbnailEnvironments = new Dratavex.Theme.GroupBox();
            this.buttonNewEnviroThumbnail = new System.Windows.Forms.Button();
            this.pictureBoxThumbnail = new System.Windows.Forms.PictureBox();
            this.groupBoxDecsriptionEnvironments = new Dratavex.Theme.GroupBox();
            this.textBoxDescription = new Dratavex.Theme.TextBox();
            this.page3 = new System.Windows.Forms.Panel();
            this.groupBoxCharacters = new Dratavex.Theme.GroupBox();
            this.tabControlCharacters = new Dratavex.Theme.TabControl();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.listBoxCharacters = new System.Windows.Forms.ListBox();
            this.tabPageVBSCharacters = new System.Windows.Forms.TabPage();
            this.buttonNewModels = new System.Windows.Forms.Button();
            this.listBoxVbsCharacters = new System.Windows.Forms.ListBox();
            this.groupBoxThumbnailCharacters = new Dratavex.Theme.GroupBox();
            this.buttonNewNPCThumbnail = new System.Windows.Forms.Button();
            this.pictureBoxCharacterThumbnail = new System.Windows.Forms.PictureBox();
            this.groupBoxDescriptionCharacter = new Dratavex.Theme.GroupBox();
            this.textBoxCharacterDescription = new Dratavex.Theme.TextBox();
            this.buttonFindNewEnvironment = new System.Windows.Forms.Button();
            this.panelFooter = new System.Windows.Forms.Panel();
            this.buttonBack = new Dratavex.Theme.Button();
            this.buttonNext = new Dratavex.Theme.Button();
            this.label1 = new Dratavex.Theme.Label();
            this.panelHeader = new System.Windows.Forms.Panel();
            this.labelSubHeading = new Dratavex.Theme.Label();
            this.labelHeading = new Dratavex.Theme.Label();
            this.page1.SuspendLayout();
            this.page2.SuspendLayout();
            this.groupBoxEnvironments.SuspendLayout();
            this.tabControlEnvironments.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPageVBSEnvironments.SuspendLayout();
            this.groupBoxThumbnailEnvironments.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxThumbnail)).BeginInit();
            this.groupBoxDecsriptionEnvironments.SuspendLayout();
            this.page3.SuspendLayout();
            this.groupBoxCharacters.SuspendLayout();
            this.tabControlCharacters.SuspendLayout();
            this.tabPage3.SuspendLayout();
            this.tabPageVBSCharacters.SuspendLayout();
            this.groupBoxThumbnailCharacters.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxCharacterThumbnail)).BeginInit();
            this.groupBoxDescriptionCharacter.SuspendLayout();
            this.panelFooter.SuspendLayout();
            this.panelHeader.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonFinish
            // 
            this.buttonFinish.FlatAppearance.BorderSize = 0;
            this.buttonFinish.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonFinish.ForeColor = System.Drawing.Color.Ivory;
            this.buttonFinish.Location = new System.Drawing.Point(479, 531);
            this.buttonFinish.Margin = new System.Windows.Forms.Padding(0);
            this.buttonFinish.Name = "buttonFinish";
            this.buttonFinish.Size = new System.Drawing.Size(75, 23);
            this.buttonFinish.TabIndex = 4;
            this.buttonFinish.Text = "Finish";
            this.buttonFinish.UseVisualStyleBackColor = true;
            this.buttonFinish.Click += new System.EventHandler(this.buttonFinish_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.FlatAppearance.BorderSize = 0;
            this.buttonCancel.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonCancel.ForeColor = System.Drawing.Color.Ivory;
            this.buttonCancel.Location = new System.Drawing.Point(560, 531);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 5;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // page1
            // 
            this.page1.BackColor = System.Drawing.Color.Transparent;
            this.page1.Controls.Add(this.labelWarning);
            this.page1.Controls.Add(this.buttonBrowseLocation);
            this.page1.Controls.Add(this.textBoxName);
            this.page1.Controls.Add(this.textBoxLocation);
            this.page1.Controls.Add(this.labelName);
            this.page1.Controls.Add(this.labelLocation);
            this.page1.Location = new System.Drawing.Point(12, 83);
            this.page1.Name = "page1";
            this.page1.Size = new System.Drawing.Size(635, 426);
            this.page1.TabIndex = 1;
            // 
            // labelWarning
            // 
            this.labelWarning.AutoSize = true;
            this.labelWarning.BackColor = System.Drawing.Color.Transparent;
            this.labelWarning.ForeColor = System.Drawing.Color.Ivory;
            this.labelWarning.Location = new System.Drawing.Point(76, 74);
            this.labelWarning.Name = "labelWarning";
            this.labelWarning.Size = new System.Drawing.Size(120, 13);
            this.labelWarning.TabIndex = 1015;
            this.labelWarning.Text = "warning text will go here";
            // 
            // buttonBrowseLocation
            // 
            this.buttonBrowseLocation.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonBrowseLocation.Location = new System.Drawing.Point(548, 39);
            this.buttonBrowseLocation.Name = "buttonBrowseLocation";
            this.buttonBrowseLocation.Size = new System.Drawing.Size(75, 23);
            this.buttonBrowseLocation.TabIndex = 21;
            this.buttonBrowseLocation.Text = "Browse...";
            this.buttonBrowseLocation.UseVisualStyleBackColor = true;
            this.buttonBrowseLocation.Click += new System.EventHandler(this.buttonBrowseLocation_Click);
            // 
            // textBoxName
            // 
            this.textBoxName.Location = new System.Drawing.Point(79, 15);
            this.textBoxName.MaxLength = 128;
            this.textBoxName.Name = "textBoxName";
            this.textBoxName.Size = new System.Drawing.Size(463, 20);
            this.textBoxName.TabIndex = 0;
            this.textBoxName.TextChanged += new System.EventHandler(this.textBoxName_TextChanged);
            // 
            // textBoxLocation
            // 
            this.textBoxLocation.Location = new System.Drawing.Point(79, 41);
            this.textBoxLocation.MaxLength = 100;
            this.textBoxLocation.Name = "textBoxLocation";
            this.textBoxLocation.Size = new System.Drawing.Size(463, 20);
            this.textBoxLocation.TabIndex = 1;
            this.textBoxLocation.TextChanged += new System.EventHandler(this.textBoxLocation_TextChanged);
            // 
            // labelName
            // 
            this.labelName.AutoSize = true;
            this.labelName.BackColor = System.Drawing.Color.Transparent;
            this.labelName.Location = new System.Drawing.Point(9, 18);
            this.labelName.Name = "labelName";
            this.labelName.Size = new System.Drawing.Size(38, 13);
            this.labelName.TabIndex = 1010;
            this.labelName.Text = "Name:";
            // 
            // labelLocation
            // 
            this.labelLocation.AutoSize = true;
            this.labelLocation.Location = new System.Drawing.Point(9, 44);
            this.labelLocation.Name = "labelLocation";
            this.labelLocation.Size = new System.Drawing.Size(51, 13);
            this.labelLocation.TabIndex = 1012;
            this.labelLocation.Text = "Location:";
            // 
            // page2
            // 
            this.page2.BackColor = System.Drawing.Color.Transparent;
            this.page2.Controls.Add(this.groupBoxThumbnailEnvironments);
            this.page2.Controls.Add(this.groupBoxDecsriptionEnvironments);
            this.page2.Controls.Add(this.groupBoxEnvironments);
            this.page2.Location = new System.Drawing.Point(12, 83);
            this.page2.Name = "page2";
            this.page2.Size = new System.Drawing.Size(635, 434);
            this.page2.TabIndex = 1010;
            // 
            // groupBoxEnvironments
            // 
            this.groupBoxEnvironments.Controls.Add(this.tabControlEnvironments);
            this.groupBoxEnvironments.ForeColor = System.Drawing.Color.Ivory;
            this.groupBoxEnvironments.Location = new System.Drawing.Point(12, 15);
            this.groupBoxEnvironments.Name = "groupBoxEnvironments";
            this.groupBoxEnvironments.Size = new System.Drawing.Size(269, 419);
            this.groupBoxEnvironments.TabIndex = 0;
            this.groupBoxEnvironments.TabStop = false;
            this.groupBoxEnvironments.Text = "Available environments";
            // 
            // tabControlEnvironments
            // 
            this.tabControlEnvironments.Controls.Add(this.tabPageVBSEnvironments);
            this.tabControlEnvironments.Controls.Add(this.tabPage1);
            this.tabControlEnvironments.Location = new System.Drawing.Point(6, 15);
            this.tabControlEnvironments.Name = "tabControlEnvironments";
            this.tabControlEnvironments.SelectedIndex = 0;
            this.tabControlEnvironments.Size = new System.Drawing.Size(256, 393);
            this.tabControlEnvironments.TabIndex = 102;
            this.tabControlEnvironments.SelectedIndexChanged += new System.EventHandler(this.tabControlEnvironments_SelectedIndexChanged);
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.listBoxEnvironments);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(248, 367);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "TW";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // listBoxEnvironments
            // 
            this.listBoxEnvironments.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.listBoxEnvironments.FormattingEnabled = true;
            this.listBoxEnvironments.Location = new System.Drawing.Point(0, 0);
            this.listBoxEnvironments.Name = "listBoxEnvironments";
            this.listBoxEnvironments.Size = new System.Drawing.Size(248, 364);
            this.listBoxEnvironments.TabIndex = 101;
            this.listBoxEnvironments.SelectedIndexChanged += new System.EventHandler(this.listBoxEnvironments_SelectedIndexChanged);
            // 
            // tabPageVBSEnvironments
            // 
            this.tabPageVBSEnvironments.Controls.Add(this.buttonFindNewEnvironment);
            this.tabPageVBSEnvironments.Controls.Add(this.listBoxVbsEnvironments);
            this.tabPageVBSEnvironments.Location = new System.Drawing.Point(4, 22);
            this.tabPageVBSEnvironments.Name = "tabPageVBSEnvironments";
            this.tabPageVBSEnvironments.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageVBSEnvironments.Size = new System.Drawing.Size(248, 367);
            this.tabPageVBSEnvironments.TabIndex = 1;
            this.tabPageVBSEnvironments.Text = "VBS";
            this.tabPageVBSEnvironments.UseVisualStyleBackColor = true;
            // 
            // listBoxVbsEnvironments
            // 
            this.listBoxVbsEnvironments.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.listBoxVbsEnvironments.FormattingEnabled = true;
            this.listBoxVbsEnvironments.Location = new System.Drawing.Point(-1, 0);
            this.listBoxVbsEnvironments.Name = "listBoxVbsEnvironments";
            this.listBoxVbsEnvironments.Size = new System.Drawing.Size(249, 351);
            this.listBoxVbsEnvironments.TabIndex = 0;
            this.listBoxVbsEnvironments.SelectedIndexChanged += new System.EventHandler(this.listBoxVbsEnvironments_SelectedIndexChanged);
            // 
            // groupBoxThumbnailEnvironments
            // 
            this.groupBoxThumbnailEnvironments.Controls.Add(this.buttonNewEnviroThumbnail);
            this.groupBoxThumbnailEnvironments.Controls.Add(this.pictureBoxThumbnail);
            this.groupBoxThumbnailEnvironments.ForeColor = System.Drawing.Color.Ivory;
            this.groupBoxThumbnailEnvironments.Location = new System.Drawing.Point(287, 15);
            this.groupBoxThumbnailEnvironments.Name = "groupBoxThumbnailEnvironments";
            this.groupBoxThumbnailEnvironments.Size = new System.Drawing.Size(336, 268);
            this.groupBoxThumbnailEnvironments.TabIndex = 2;
            this.groupBoxThumbnailEnvironments.TabStop = false;
            this.groupBoxThumbnailEnvironments.Text = "Thumbnail";
            // 
            // buttonNewEnviroThumbnail
            // 
            this.buttonNewEnviroThumbnail.Enabled = false;
            this.buttonNewEnviroThumbnail.ForeColor = System.Drawing.Color.Black;
            this.buttonNewEnviroThumbnail.Location = new System.Drawing.Point(227, 236);
            this.buttonNewEnviroThumbnail.Name = "buttonNewEnviroThumbnail";
            this.buttonNewEnviroThumbnail.Size = new System.Drawing.Size(99, 23);
            this.buttonNewEnviroThumbnail.TabIndex = 3;
            this.buttonNewEnviroThumbnail.Text = "New thumbnail...";
            this.buttonNewEnviroThumbnail.UseVisualStyleBackColor = true;
            this.buttonNewEnviroThumbnail.Click += new System.EventHandler(this.buttonNewEnviroThumbnail_Click);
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
            // groupBoxDecsriptionEnvironments
            // 
            this.groupBoxDecsriptionEnvironments.Controls.Add(this.textBoxDescription);
            this.groupBoxDecsriptionEnvironments.ForeColor = System.Drawing.Color.Ivory;
            this.groupBoxDecsriptionEnvironments.Location = new System.Drawing.Point(287, 289);
            this.groupBoxDecsriptionEnvironments.Name = "groupBoxDecsriptionEnvironments";
            this.groupBoxDecsriptionEnvironments.Size = new System.Drawing.Size(336, 145);
            this.groupBoxDecsriptionEnvironments.TabIndex = 1;
            this.groupBoxDecsriptionEnvironments.TabStop = false;
            this.groupBoxDecsriptionEnvironments.Text = "Description";
            // 
            // textBoxDescription
            // 
            this.textBoxDescription.Location = new System.Drawing.Point(6, 19);
            this.textBoxDescription.Multiline = true;
            this.textBoxDescription.Name = "textBoxDescription";
            this.textBoxDescription.ReadOnly = true;
            this.textBoxDescription.Size = new System.Drawing.Size(320, 118);
            this.textBoxDescription.TabIndex = 103;
            this.textBoxDescription.TabStop = false;
            // 
            // page3
            // 
            this.page3.BackColor = System.Drawing.Color.Transparent;
            this.page3.Controls.Add(this.groupBoxThumbnailCharacters);
            this.page3.Controls.Add(this.groupBoxDescriptionCharacter);
            this.page3.Controls.Add(this.groupBoxCharacters);
            this.page3.Location = new System.Drawing.Point(12, 83);
            this.page3.Name = "page3";
            this.page3.Size = new System.Drawing.Size(635, 434);
            this.page3.TabIndex = 0;
            // 
            // groupBoxCharacters
            // 
            this.groupBoxCharacters.Controls.Add(this.tabControlCharacters);
            this.groupBoxCharacters.ForeColor = System.Drawing.Color.Ivory;
            this.groupBoxCharacters.Location = new System.Drawing.Point(12, 15);
            this.groupBoxCharacters.Name = "groupBoxCharacters";
            this.groupBoxCharacters.Size = new System.Drawing.Size(269, 405);
            this.groupBoxCharacters.TabIndex = 0;
            this.groupBoxCharacters.TabStop = false;
            this.groupBoxCharacters.Text = "Available characters";
            // 
            // tabControlCharacters
            // 
            this.tabControlCharacters.Controls.Add(this.tabPageVBSCharacters);
            this.tabControlCharacters.Controls.Add(this.tabPage3);
            this.tabControlCharacters.Location = new System.Drawing.Point(6, 15);
            this.tabControlCharacters.Name = "tabControlCharacters";
            this.tabControlCharacters.SelectedIndex = 0;
            this.tabControlCharacters.Size = new System.Drawing.Size(256, 384);
            this.tabControlCharacters.TabIndex = 1;
            this.tabControlCharacters.SelectedIndexChanged += new System.EventHandler(this.tabControlCharacters_SelectedIndexChanged);
            // 
            // tabPage3
            // 
            this.tabPage3.Controls.Add(this.listBoxCharacters);
            this.tabPage3.Location = new System.Drawing.Point(4, 22);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage3.Size = new System.Drawing.Size(248, 358);
            this.tabPage3.TabIndex = 0;
            this.tabPage3.Text = "TW";
            this.tabPage3.UseVisualStyleBackColor = true;
            // 
            // listBoxCharacters
            // 
            this.listBoxCharacters.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.listBoxCharacters.FormattingEnabled = true;
            this.listBoxCharacters.Location = new System.Drawing.Point(-2, 0);
            this.listBoxCharacters.Name = "listBoxCharacters";
            this.listBoxCharacters.Size = new System.Drawing.Size(247, 351);
            this.listBoxCharacters.TabIndex = 0;
            this.listBoxCharacters.SelectedIndexChanged += new System.EventHandler(this.listBoxCharacters_SelectedIndexChanged);
            // 
            // tabPageVBSCharacters
            // 
            this.tabPageVBSCharacters.Controls.Add(this.buttonNewModels);
            this.tabPageVBSCharacters.Controls.Add(this.listBoxVbsCharacters);
            this.tabPageVBSCharacters.Location = new System.Drawing.Point(4, 22);
            this.tabPageVBSCharacters.Name = "tabPageVBSCharacters";
            this.tabPageVBSCharacters.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageVBSCharacters.Size = new System.Drawing.Size(248, 358);
            this.tabPageVBSCharacters.TabIndex = 1;
            this.tabPageVBSCharacters.Text = "VBS";
            this.tabPageVBSCharacters.UseVisualStyleBackColor = true;
            // 
            // buttonNewModels
            // 
            this.buttonNewModels.ForeColor = System.Drawing.Color.Black;
            this.buttonNewModels.Location = new System.Drawing.Point(-4, 333);
            this.buttonNewModels.Name = "buttonNewModels";
            this.buttonNewModels.Size = new System.Drawing.Size(257, 27);
            this.buttonNewModels.TabIndex = 1014;
            this.buttonNewModels.Text = "Find new models...";
            this.buttonNewModels.UseVisualStyleBackColor = true;
            this.buttonNewModels.Visible = false;
            this.buttonNewModels.Click += new System.EventHandler(this.buttonFindNewModels_Click);
            // 
            // listBoxVbsCharacters
            // 
            this.listBoxVbsCharacters.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.listBoxVbsCharacters.FormattingEnabled = true;
            this.listBoxVbsCharacters.Location = new System.Drawing.Point(0, 0);
            this.listBoxVbsCharacters.Name = "listBoxVbsCharacters";
            this.listBoxVbsCharacters.Size = new System.Drawing.Size(242, 338);
            this.listBoxVbsCharacters.TabIndex = 0;
            this.listBoxVbsCharacters.SelectedIndexChanged += new System.EventHandler(this.listBoxVbsCharacters_SelectedIndexChanged);
            // 
            // groupBoxThumbnailCharacters
            // 
            this.groupBoxThumbnailCharacters.Controls.Add(this.buttonNewNPCThumbnail);
            this.groupBoxThumbnailCharacters.Controls.Add(this.pictureBoxCharacterThumbnail);
            this.groupBoxThumbnailCharacters.ForeColor = System.Drawing.Color.Ivory;
            this.groupBoxThumbnailCharacters.Location = new System.Drawing.Point(287, 15);
            this.groupBoxThumbnailCharacters.Name = "groupBoxThumbnailCharacters";
            this.groupBoxThumbnailCharacters.Size = new System.Drawing.Size(336, 266);
            this.groupBoxThumbnailCharacters.TabIndex = 2;
            this.groupBoxThumbnailCharacters.TabStop = false;
            this.groupBoxThumbnailCharacters.Text = "Thumbnail";
            // 
            // buttonNewNPCThumbnail
            // 
            this.buttonNewNPCThumbnail.Enabled = false;
            this.buttonNewNPCThumbnail.ForeColor = System.Drawing.Color.Black;
            this.buttonNewNPCThumbnail.Location = new System.Drawing.Point(227, 236);
            this.buttonNewNPCThumbnail.Name = "buttonNewNPCThumbnail";
            this.buttonNewNPCThumbnail.Size = new System.Drawing.Size(99, 23);
            this.buttonNewNPCThumbnail.TabIndex = 1016;
            this.buttonNewNPCThumbnail.Text = "New thumbnail...";
            this.buttonNewNPCThumbnail.UseVisualStyleBackColor = true;
            this.buttonNewNPCThumbnail.Click += new System.EventHandler(this.buttonNewNPCThumbnail_Click);
            // 
            // pictureBoxCharacterThumbnail
            // 
            this.pictureBoxCharacterThumbnail.Location = new System.Drawing.Point(6, 19);
            this.pictureBoxCharacterThumbnail.Name = "pictureBoxCharacterThumbnail";
            this.pictureBoxCharacterThumbnail.Size = new System.Drawing.Size(320, 240);
            this.pictureBoxCharacterThumbnail.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxCharacterThumbnail.TabIndex = 0;
            this.pictureBoxCharacterThumbnail.TabStop = false;
            // 
            // groupBoxDescriptionCharacter
            // 
            this.groupBoxDescriptionCharacter.Controls.Add(this.textBoxCharacterDescription);
            this.groupBoxDescriptionCharacter.ForeColor = System.Drawing.Color.Ivory;
            this.groupBoxDescriptionCharacter.Location = new System.Drawing.Point(287, 289);
            this.groupBoxDescriptionCharacter.Name = "groupBoxDescriptionCharacter";
            this.groupBoxDescriptionCharacter.Size = new System.Drawing.Size(336, 131);
            this.groupBoxDescriptionCharacter.TabIndex = 1;
            this.groupBoxDescriptionCharacter.TabStop = false;
            this.groupBoxDescriptionCharacter.Text = "Description";
            // 
            // textBoxCharacterDescription
            // 
            this.textBoxCharacterDescription.Location = new System.Drawing.Point(6, 19);
            this.textBoxCharacterDescription.Multiline = true;
            this.textBoxCharacterDescription.Name = "textBoxCharacterDescription";
            this.textBoxCharacterDescription.ReadOnly = true;
            this.textBoxCharacterDescription.Size = new System.Drawing.Size(320, 107);
            this.textBoxCharacterDescription.TabIndex = 103;
            this.textBoxCharacterDescription.TabStop = false;
            // 
            // buttonFindNewEnvironment
            // 
            this.buttonFindNewEnvironment.ForeColor = System.Drawing.Color.Black;
            this.buttonFindNewEnvironment.Location = new System.Drawing.Point(-3, 348);
            this.buttonFindNewEnvironment.Name = "buttonFindNewEnvironment";
            this.buttonFindNewEnvironment.Size = new System.Drawing.Size(262, 23);
            this.buttonFindNewEnvironment.TabIndex = 4;
            this.buttonFindNewEnvironment.Text = "Find new models...";
            this.buttonFindNewEnvironment.UseVisualStyleBackColor = true;
            this.buttonFindNewEnvironment.Click += new System.EventHandler(this.buttonFindNewEnviro_Click);
            // 
            // panelFooter
            // 
            this.panelFooter.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelFooter.BackgroundImage = global::JalleNix.Properties.Resources.DialogFooter;
            this.panelFooter.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.panelFooter.Controls.Add(this.label1);
            this.panelFooter.Location = new System.Drawing.Point(0, 523);
            this.panelFooter.Name = "panelFooter";
            this.panelFooter.Size = new System.Drawing.Size(663, 43);
            this.panelFooter.TabIndex = 1020;
            // 
            // buttonBack
            // 
            this.buttonBack.FlatAppearance.BorderSize = 0;
            this.buttonBack.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonBack.ForeColor = System.Drawing.Color.Ivory;
            this.buttonBack.Location = new System.Drawing.Point(317, 531);
            this.buttonBack.Margin = new System.Windows.Forms.Padding(0);
            this.buttonBack.Name = "buttonBack";
            this.buttonBack.Size = new System.Drawing.Size(75, 23);
            this.buttonBack.TabIndex = 2;
            this.buttonBack.Text = "< Back";
            this.buttonBack.UseVisualStyleBackColor = true;
            this.buttonBack.Click += new System.EventHandler(this.buttonBack_Click);
            // 
            // buttonNext
            // 
            this.buttonNext.FlatAppearance.BorderSize = 0;
            this.buttonNext.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonNext.ForeColor = System.Drawing.Color.Ivory;
            this.buttonNext.Location = new System.Drawing.Point(398, 531);
            this.buttonNext.Name = "buttonNext";
            this.buttonNext.Size = new System.Drawing.Size(75, 23);
            this.buttonNext.TabIndex = 3;
            this.buttonNext.Text = "Next >";
            this.buttonNext.UseVisualStyleBackColor = true;
            this.buttonNext.Click += new System.EventHandler(this.buttonNext_Click);
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 16);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(85, 13);
            this.label1.TabIndex = 7;
            this.label1.Text = "                          ";
            // 
            // panelHeader
            // 
            this.panelHeader.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelHeader.BackgroundImage = global::JalleNix.Properties.Resources.DialogBanner;
            this.panelHeader.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.panelHeader.Controls.Add(this.labelSubHeading);
            this.panelHeader.Controls.Add(this.labelHeading);
            this.panelHeader.Location = new System.Drawing.Point(0, -2);
            this.panelHeader.Name = "panelHeader";
            this.panelHeader.Size = new System.Drawing.Size(663, 79);
            this.panelHeader.TabIndex = 1021;
            // 
            // labelSubHeading
            // 
            this.labelSubHeading.AutoSize = true;
            this.labelSubHeading.BackColor = System.Drawing.Color.Transparent;
            this.labelSubHeading.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelSubHeading.ForeColor = System.Drawing.Color.Ivory;
            this.labelSubHeading.Location = new System.Drawing.Point(31, 52);
            this.labelSubHeading.Name = "labelSubHeading";
            this.labelSubHeading.Size = new System.Drawing.Size(89, 14);
            this.labelSubHeading.TabIndex = 1013;
            this.labelSubHeading.Text = "pageSubHeading";
            // 
            // labelHeading
            // 
            this.labelHeading.AutoSize = true;
            this.labelHeading.BackColor = System.Drawing.Color.Transparent;
            this.labelHeading.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Bold);
            this.labelHeading.ForeColor = System.Drawing.Color.Ivory;
            this.labelHeading.Location = new System.Drawing.Point(20, 24);
            this.labelHeading.Name = "labelHeading";
            this.labelHeading.Size = new System.Drawing.Size(142, 24);
            this.labelHeading.TabIndex = 1012;
            this.labelHeading.Text = "pageHeading";
            // 
            // NewSceneWizardForm
            // 
            this.AcceptButton = this.buttonFinish;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(233)))), ((int)(((byte)(238)))));
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(661, 563);
            this.Controls.Add(this.panelHeader);
            this.Controls.Add(this.buttonFinish);
            this.Controls.Add(this.buttonBack);
            this.Controls.Add(this.buttonNext);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.panelFooter);
            this.Controls.Add(this.page1);
            this.Controls.Add(this.page2);
            this.Controls.Add(this.page3);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "NewSceneWizardForm";
            this.Padding = new System.Windows.Forms.Padding(3);
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "New Scene Wizard";
            this.Load += new System.EventHandler(this.NewSceneWizardForm_Load);
            this.page1.ResumeLayout(false);
            this.page1.PerformLayout();
            this.page2.ResumeLayout(false);
            this.groupBoxEnvironments.ResumeLayout(false);
            this.tabControlEnvironments.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPageVBSEnvironments.ResumeLayout(false);
            this.groupBoxThumbnailEnvironments.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxThumbnail)).EndInit();
            this.groupBoxDecsriptionEnvironments.ResumeLayout(false);
            this.groupBoxDecsriptionEnvironments.PerformLayout();
            this.page3.ResumeLayout(false);
            this.groupBoxCharacters.ResumeLayout(false);
            this.tabControlCharacters.ResumeLayout(false);
            this.tabPage3.ResumeLayout(false);
            this.tabPageVBSCharacters.ResumeLayout(false);
            this.groupBoxThumbnailCharacters.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxCharacterThumbnail)).EndInit();
            this.groupBoxDescriptionCharacter.ResumeLayout(false);
            this.groupBoxDescriptionCharacter.PerformLayout();
            this.panelFooter.ResumeLayout(false);
            this.panelFooter.PerformLayout();
            this.panelHeader.ResumeLayout(false);
            this.panelHeader.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private Dratavex.Theme.Button buttonFinish;
        private Dratavex.Theme.Button buttonBack;
        private Dratavex.Theme.Button buttonNext;
        private Dratavex.Theme.Button buttonCancel;
        private System.Windows.Forms.Panel page1;
        private Dratavex.Theme.Button buttonBrowseLocation;
        private Dratavex.Theme.TextBox textBoxName;
        private Dratavex.Theme.TextBox textBoxLocation;
        private Dratavex.Theme.Label labelName;
        private Dratavex.Theme.Label labelLocation;
        private Dratavex.Theme.Label labelWarning;
        private System.Windows.Forms.Panel page2;
        private System.Windows.Forms.Panel page3;
        private Dratavex.Theme.GroupBox groupBoxThumbnailEnvironments;
        private System.Windows.Forms.PictureBox pictureBoxThumbnail;
        private System.Windows.Forms.PictureBox pictureBoxCharacterThumbnail;
        private Dratavex.Theme.GroupBox groupBoxDecsriptionEnvironments;
        private Dratavex.Theme.TextBox textBoxDescription;
        private Dratavex.Theme.TextBox textBoxCharacterDescription;
        private Dratavex.Theme.GroupBox groupBoxEnvironments;
        private System.Windows.Forms.ListBox listBoxEnvironments;
        private Dratavex.Theme.GroupBox groupBoxCharacters;
        private Dratavex.Theme.GroupBox groupBoxDescriptionCharacter;
        private Dratavex.Theme.GroupBox groupBoxThumbnailCharacters;
        private System.Windows.Forms.ListBox listBoxCharacters;
        private Dratavex.Theme.TabControl tabControlEnvironments;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TabPage tabPageVBSEnvironments;
        private System.Windows.Forms.ListBox listBoxVbsEnvironments;
        private Dratavex.Theme.TabControl tabControlCharacters;
        private System.Windows.Forms.TabPage tabPage3;
        private System.Windows.Forms.TabPage tabPageVBSCharacters;
        private System.Windows.Forms.ListBox listBoxVbsCharacters;
        private System.Windows.Forms.Button buttonNewNPCThumbnail;
        private System.Windows.Forms.Button buttonNewModels;
        private System.Windows.Forms.Button buttonNewEnviroThumbnail;
        private System.Windows.Forms.Button buttonFindNewEnvironment;
        private System.Windows.Forms.Panel panelFooter;
        private Dratavex.Theme.Label label1;
        private System.Windows.Forms.Panel panelHeader;
        private Dratavex.Theme.Label labelSubHeading;
        private Dratavex.Theme.Label labelHeading;
    }
}
