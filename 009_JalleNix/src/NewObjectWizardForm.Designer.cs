namespace JalleNix
{
    partial class NewObjectWizardForm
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
            this.labelSubHeading = new System.Windows.Forms.Label();
            this.labelHeading = new System.Windows.Forms.Label();
            this.pictureBoxHeading = new System.Windows.Forms.PictureBox();
            this.groupBoxModels = new Dratavex.Theme.GroupBox();
            this.tabControlObjects = new Dratavex.Theme.TabControl();
            this.tabVbsAssets = new System.Windows.Forms.TabPage();
            this.listBoxVbsObjects = new System.Windows.Forms.ListBox();
            this.tabTwObjects = new System.Windows.Forms.TabPage();
            this.listBoxObjects = new System.Windows.Forms.ListBox();
            this.buttonFinish = new Dratavex.Theme.Button();
            this.buttonBack = new Dratavex.Theme.Button();
            this.buttonNext = new Dratavex.Theme.Button();
            this.buttonCancel = new Dratavex.Theme.Button();
            this.page2 = new Dratavex.Theme.Panel();
            this.labelPage1Warning = new Dratavex.Theme.Label();
            this.textBoxDisplayName = new Dratavex.Theme.TextBox();
            this.labelDisplayName = new Dratavex.Theme.Label();
            this.textBoxName = new Dratavex.Theme.TextBox();
            this.labelName = new Dratavex.Theme.Label();
            this.page1 = new Dratavex.Theme.Panel();
            this.groupBoxThumbnail = new Dratavex.Theme.GroupBox();
            this.buttonNewThumbnail = new System.Windows.Forms.Button();
            this.pictureBoxThumbnail = new System.Windows.Forms.PictureBox();
            this.groupBoxDescription = new Dratavex.Theme.GroupBox();
            this.textBoxDescription = new Dratavex.Theme.TextBox();
            this.page3 = new Dratavex.Theme.Panel();
            this.labelMetres = new Dratavex.Theme.Label();
            this.labelInteractionDistance = new Dratavex.Theme.Label();
            this.numericTextBoxInteractionDistance = new Dratavex.Forms.DratavexNumericTextBox();
            this.buttonResetVideo = new Dratavex.Theme.Button();
            this.buttonSelectVideoResource = new Dratavex.Theme.Button();
            this.textBoxVideoResource = new Dratavex.Theme.TextBox();
            this.labelVideo = new Dratavex.Theme.Label();
            this.labelRadar = new Dratavex.Theme.Label();
            this.comboBoxRadarDisplay = new System.Windows.Forms.ComboBox();
            this.checkBoxVisible = new Dratavex.Theme.CheckBox();
            this.checkBoxCollidable = new Dratavex.Theme.CheckBox();
            this.checkBoxCollectable = new Dratavex.Theme.CheckBox();
            this.textBoxObjectInventoryDescription = new Dratavex.Theme.TextBox();
            this.labelInventoryDescription = new Dratavex.Theme.Label();
            this.textBoxObjectDescription = new Dratavex.Theme.TextBox();
            this.labelDescription = new Dratavex.Theme.Label();
            this.labelPage3Warning = new Dratavex.Theme.Label();
            this.buttonFindNewModels = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxHeading)).BeginInit();
            this.groupBoxModels.SuspendLayout();
            this.tabControlObjects.SuspendLayout();
            this.tabVbsAssets.SuspendLayout();
            this.tabTwObjects.SuspendLayout();
            this.page2.SuspendLayout();
            this.page1.SuspendLayout();
            this.groupBoxThumbnail.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxThumbnail)).BeginInit();
            this.groupBoxDescription.SuspendLayout();
            this.page3.SuspendLayout();
            this.SuspendLayout();
            // 
            // labelSubHeading
            // 
            this.labelSubHeading.AutoSize = true;
            this.labelSubHeading.BackColor = System.Drawing.SystemColors.Window;
            this.labelSubHeading.ForeColor = System.Drawing.SystemColors.ControlText;
            this.labelSubHeading.Location = new System.Drawing.Point(28, 49);
            this.labelSubHeading.Name = "labelSubHeading";
            this.labelSubHeading.Size = new System.Drawing.Size(90, 13);
            this.labelSubHeading.TabIndex = 1013;
            this.labelSubHeading.Text = "pageSubHeading";
            // 
            // labelHeading
            // 
            this.labelHeading.AutoSize = true;
            this.labelHeading.BackColor = System.Drawing.SystemColors.Window;
            this.labelHeading.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelHeading.ForeColor = System.Drawing.SystemColors.ControlText;
            this.labelHeading.Location = new System.Drawing.Point(17, 21);
            this.labelHeading.Name = "labelHeading";
            this.labelHeading.Size = new System.Drawing.Size(105, 18);
            this.labelHeading.TabIndex = 1012;
            this.labelHeading.Text = "pageHeading";
            // 
            // pictureBoxHeading
            // 
            this.pictureBoxHeading.BackColor = System.Drawing.SystemColors.Window;
            this.pictureBoxHeading.Location = new System.Drawing.Point(12, 12);
            this.pictureBoxHeading.Name = "pictureBoxHeading";
            this.pictureBoxHeading.Size = new System.Drawing.Size(746, 65);
            this.pictureBoxHeading.TabIndex = 1011;
            this.pictureBoxHeading.TabStop = false;
            // 
            // groupBoxModels
            // 
            this.groupBoxModels.BackColor = System.Drawing.Color.Transparent;
            this.groupBoxModels.Controls.Add(this.tabControlObjects);
            this.groupBoxModels.ForeColor = System.Drawing.Color.Ivory;
            this.groupBoxModels.Location = new System.Drawing.Point(12, 15);
            this.groupBoxModels.Name = "groupBoxModels";
            this.groupBoxModels.Size = new System.Drawing.Size(269, 417);
            this.groupBoxModels.TabIndex = 0;
            this.groupBoxModels.TabStop = false;
            this.groupBoxModels.Text = "Available object models";
            // 
            // tabControlObjects
            // 
            this.tabControlObjects.Controls.Add(this.tabVbsAssets);
            this.tabControlObjects.Controls.Add(this.tabTwObjects);
            this.tabControlObjects.Location = new System.Drawing.Point(6, 18);
            this.tabControlObjects.Name = "tabControlObjects";
            this.tabControlObjects.SelectedIndex = 0;
            this.tabControlObjects.Size = new System.Drawing.Size(256, 393);
            this.tabControlObjects.TabIndex = 1;
            this.tabControlObjects.SelectedIndexChanged += new System.EventHandler(this.tabControlObjects_SelectedIndexChanged);
            // 
            // tabVbsAssets
            // 
            this.tabVbsAssets.Controls.Add(this.buttonFindNewModels);
            this.tabVbsAssets.Controls.Add(this.listBoxVbsObjects);
            this.tabVbsAssets.Location = new System.Drawing.Point(4, 22);
            this.tabVbsAssets.Name = "tabVbsAssets";
            this.tabVbsAssets.Padding = new System.Windows.Forms.Padding(3);
            this.tabVbsAssets.Size = new System.Drawing.Size(248, 367);
            this.tabVbsAssets.TabIndex = 1;
            this.tabVbsAssets.Text = "VBS";
            this.tabVbsAssets.UseVisualStyleBackColor = true;
            // 
            // listBoxVbsObjects
            // 
            this.listBoxVbsObjects.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.listBoxVbsObjects.FormattingEnabled = true;
            this.listBoxVbsObjects.Location = new System.Drawing.Point(0, 0);
            this.listBoxVbsObjects.Name = "listBoxVbsObjects";
            this.listBoxVbsObjects.Size = new System.Drawing.Size(248, 364);
            this.listBoxVbsObjects.TabIndex = 0;
            this.listBoxVbsObjects.SelectedIndexChanged += new System.EventHandler(this.listBoxVbsObjects_SelectedIndexChanged);
            // 
            // tabTwObjects
            // 
            this.tabTwObjects.Controls.Add(this.listBoxObjects);
            this.tabTwObjects.Location = new System.Drawing.Point(4, 22);
            this.tabTwObjects.Name = "tabTwObjects";
            this.tabTwObjects.Padding = new System.Windows.Forms.Padding(3);
            this.tabTwObjects.Size = new System.Drawing.Size(248, 367);
            this.tabTwObjects.TabIndex = 0;
            this.tabTwObjects.Text = "TW";
            this.tabTwObjects.UseVisualStyleBackColor = true;
            // 
            // listBoxObjects
            // 
            this.listBoxObjects.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.listBoxObjects.FormattingEnabled = true;
            this.listBoxObjects.Location = new System.Drawing.Point(-1, 0);
            this.listBoxObjects.Name = "listBoxObjects";
            this.listBoxObjects.Size = new System.Drawing.Size(249, 364);
            this.listBoxObjects.TabIndex = 0;
            this.listBoxObjects.SelectedIndexChanged += new System.EventHandler(this.listBoxObjects_SelectedIndexChanged);
            // 
            // buttonFinish
            // 
            this.buttonFinish.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonFinish.Location = new System.Drawing.Point(485, 540);
            this.buttonFinish.Name = "buttonFinish";
            this.buttonFinish.Size = new System.Drawing.Size(75, 23);
            this.buttonFinish.TabIndex = 4;
            this.buttonFinish.Text = "Finish";
            this.buttonFinish.UseVisualStyleBackColor = true;
            this.buttonFinish.Click += new System.EventHandler(this.buttonFinish_Click);
            // 
            // buttonBack
            // 
            this.buttonBack.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonBack.Location = new System.Drawing.Point(323, 540);
            this.buttonBack.Name = "buttonBack";
            this.buttonBack.Size = new System.Drawing.Size(75, 23);
            this.buttonBack.TabIndex = 2;
            this.buttonBack.Text = "< Back";
            this.buttonBack.UseVisualStyleBackColor = true;
            this.buttonBack.Click += new System.EventHandler(this.buttonBack_Click);
            // 
            // buttonNext
            // 
            this.buttonNext.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonNext.Location = new System.Drawing.Point(404, 540);
            this.buttonNext.Name = "buttonNext";
            this.buttonNext.Size = new System.Drawing.Size(75, 23);
            this.buttonNext.TabIndex = 3;
            this.buttonNext.Text = "Next >";
            this.buttonNext.UseVisualStyleBackColor = true;
            this.buttonNext.Click += new System.EventHandler(this.buttonNext_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonCancel.Location = new System.Drawing.Point(566, 540);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 5;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // page2
            // 
            this.page2.Controls.Add(this.labelPage1Warning);
            this.page2.Controls.Add(this.textBoxDisplayName);
            this.page2.Controls.Add(this.labelDisplayName);
            this.page2.Controls.Add(this.textBoxName);
            this.page2.Controls.Add(this.labelName);
            this.page2.Location = new System.Drawing.Point(14, 85);
            this.page2.Name = "page2";
            this.page2.Size = new System.Drawing.Size(629, 440);
            this.page2.TabIndex = 0;
            // 
            // labelPage1Warning
            // 
            this.labelPage1Warning.AutoSize = true;
            this.labelPage1Warning.Location = new System.Drawing.Point(122, 82);
            this.labelPage1Warning.Name = "labelPage1Warning";
            this.labelPage1Warning.Size = new System.Drawing.Size(120, 13);
            this.labelPage1Warning.TabIndex = 1038;
            this.labelPage1Warning.Text = "warning text will go here";
            // 
            // textBoxDisplayName
            // 
            this.textBoxDisplayName.Location = new System.Drawing.Point(125, 41);
            this.textBoxDisplayName.MaxLength = 100;
            this.textBoxDisplayName.Name = "textBoxDisplayName";
            this.textBoxDisplayName.Size = new System.Drawing.Size(489, 20);
            this.textBoxDisplayName.TabIndex = 1;
            // 
            // labelDisplayName
            // 
            this.labelDisplayName.AutoSize = true;
            this.labelDisplayName.Location = new System.Drawing.Point(9, 44);
            this.labelDisplayName.Name = "labelDisplayName";
            this.labelDisplayName.Size = new System.Drawing.Size(75, 13);
            this.labelDisplayName.TabIndex = 1017;
            this.labelDisplayName.Text = "Display Name:";
            // 
            // textBoxName
            // 
            this.textBoxName.Location = new System.Drawing.Point(125, 15);
            this.textBoxName.MaxLength = 128;
            this.textBoxName.Name = "textBoxName";
            this.textBoxName.Size = new System.Drawing.Size(489, 20);
            this.textBoxName.TabIndex = 0;
            this.textBoxName.TextChanged += new System.EventHandler(this.textBoxName_TextChanged);
            // 
            // labelName
            // 
            this.labelName.AutoSize = true;
            this.labelName.Location = new System.Drawing.Point(9, 18);
            this.labelName.Name = "labelName";
            this.labelName.Size = new System.Drawing.Size(38, 13);
            this.labelName.TabIndex = 1010;
            this.labelName.Text = "Name:";
            // 
            // page1
            // 
            this.page1.Controls.Add(this.groupBoxThumbnail);
            this.page1.Controls.Add(this.groupBoxDescription);
            this.page1.Controls.Add(this.groupBoxModels);
            this.page1.Location = new System.Drawing.Point(14, 85);
            this.page1.Name = "page1";
            this.page1.Size = new System.Drawing.Size(629, 440);
            this.page1.TabIndex = 1;
            // 
            // groupBoxThumbnail
            // 
            this.groupBoxThumbnail.BackColor = System.Drawing.Color.Transparent;
            this.groupBoxThumbnail.Controls.Add(this.buttonNewThumbnail);
            this.groupBoxThumbnail.Controls.Add(this.pictureBoxThumbnail);
            this.groupBoxThumbnail.ForeColor = System.Drawing.Color.Ivory;
            this.groupBoxThumbnail.Location = new System.Drawing.Point(287, 15);
            this.groupBoxThumbnail.Name = "groupBoxThumbnail";
            this.groupBoxThumbnail.Size = new System.Drawing.Size(333, 266);
            this.groupBoxThumbnail.TabIndex = 2;
            this.groupBoxThumbnail.TabStop = false;
            this.groupBoxThumbnail.Text = "Thumbnail";
            // 
            // buttonNewThumbnail
            // 
            this.buttonNewThumbnail.BackColor = System.Drawing.Color.Transparent;
            this.buttonNewThumbnail.Enabled = false;
            this.buttonNewThumbnail.ForeColor = System.Drawing.SystemColors.ControlText;
            this.buttonNewThumbnail.Location = new System.Drawing.Point(227, 236);
            this.buttonNewThumbnail.Name = "buttonNewThumbnail";
            this.buttonNewThumbnail.Size = new System.Drawing.Size(99, 23);
            this.buttonNewThumbnail.TabIndex = 1015;
            this.buttonNewThumbnail.Text = "New thumbnail...";
            this.buttonNewThumbnail.UseVisualStyleBackColor = false;
            this.buttonNewThumbnail.Click += new System.EventHandler(this.OnNewThumbnailClicked);
            // 
            // pictureBoxThumbnail
            // 
            this.pictureBoxThumbnail.BackColor = System.Drawing.Color.Transparent;
            this.pictureBoxThumbnail.Location = new System.Drawing.Point(6, 19);
            this.pictureBoxThumbnail.Name = "pictureBoxThumbnail";
            this.pictureBoxThumbnail.Size = new System.Drawing.Size(320, 240);
            this.pictureBoxThumbnail.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxThumbnail.TabIndex = 0;
            this.pictureBoxThumbnail.TabStop = false;
            // 
            // groupBoxDescription
            // 
            this.groupBoxDescription.BackColor = System.Drawing.Color.Transparent;
            this.groupBoxDescription.Controls.Add(this.textBoxDescription);
            this.groupBoxDescription.ForeColor = System.Drawing.Color.Ivory;
            this.groupBoxDescription.Location = new System.Drawing.Point(287, 287);
            this.groupBoxDescription.Name = "groupBoxDescription";
            this.groupBoxDescription.Size = new System.Drawing.Size(333, 145);
            this.groupBoxDescription.TabIndex = 1;
            this.groupBoxDescription.TabStop = false;
            this.groupBoxDescription.Text = "Description";
            // 
            // textBoxDescription
            // 
            this.textBoxDescription.Location = new System.Drawing.Point(6, 19);
            this.textBoxDescription.Multiline = true;
            this.textBoxDescription.Name = "textBoxDescription";
            this.textBoxDescription.ReadOnly = true;
            this.textBoxDescription.Size = new System.Drawing.Size(320, 120);
            this.textBoxDescription.TabIndex = 103;
            this.textBoxDescription.TabStop = false;
            // 
            // page3
            // 
            this.page3.Controls.Add(this.labelMetres);
            this.page3.Controls.Add(this.labelInteractionDistance);
            this.page3.Controls.Add(this.numericTextBoxInteractionDistance);
            this.page3.Controls.Add(this.buttonResetVideo);
            this.page3.Controls.Add(this.buttonSelectVideoResource);
            this.page3.Controls.Add(this.textBoxVideoResource);
            this.page3.Controls.Add(this.labelVideo);
            this.page3.Controls.Add(this.labelRadar);
            this.page3.Controls.Add(this.comboBoxRadarDisplay);
            this.page3.Controls.Add(this.checkBoxVisible);
            this.page3.Controls.Add(this.checkBoxCollidable);
            this.page3.Controls.Add(this.checkBoxCollectable);
            this.page3.Controls.Add(this.textBoxObjectInventoryDescription);
            this.page3.Controls.Add(this.labelInventoryDescription);
            this.page3.Controls.Add(this.textBoxObjectDescription);
            this.page3.Controls.Add(this.labelDescription);
            this.page3.Controls.Add(this.labelPage3Warning);
            this.page3.Location = new System.Drawing.Point(14, 85);
            this.page3.Name = "page3";
            this.page3.Size = new System.Drawing.Size(629, 440);
            this.page3.TabIndex = 1014;
            // 
            // labelMetres
            // 
            this.labelMetres.AutoSize = true;
            this.labelMetres.Location = new System.Drawing.Point(290, 152);
            this.labelMetres.Name = "labelMetres";
            this.labelMetres.Size = new System.Drawing.Size(38, 13);
            this.labelMetres.TabIndex = 1046;
            this.labelMetres.Text = "metres";
            // 
            // labelInteractionDistance
            // 
            this.labelInteractionDistance.AutoSize = true;
            this.labelInteractionDistance.Location = new System.Drawing.Point(9, 152);
            this.labelInteractionDistance.Name = "labelInteractionDistance";
            this.labelInteractionDistance.Size = new System.Drawing.Size(105, 13);
            this.labelInteractionDistance.TabIndex = 1045;
            this.labelInteractionDistance.Text = "Interaction Distance:";
            // 
            // numericTextBoxInteractionDistance
            // 
            this.numericTextBoxInteractionDistance.AllowDecimal = true;
            this.numericTextBoxInteractionDistance.Location = new System.Drawing.Point(126, 149);
            this.numericTextBoxInteractionDistance.MaxValue = 3.402823E+38F;
            this.numericTextBoxInteractionDistance.MinValue = 0F;
            this.numericTextBoxInteractionDistance.Name = "numericTextBoxInteractionDistance";
            this.numericTextBoxInteractionDistance.NumericValue = 0F;
            this.numericTextBoxInteractionDistance.Size = new System.Drawing.Size(161, 20);
            this.numericTextBoxInteractionDistance.TabIndex = 1044;
            this.numericTextBoxInteractionDistance.Text = "0";
            this.numericTextBoxInteractionDistance.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // buttonResetVideo
            // 
            this.buttonResetVideo.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonResetVideo.Location = new System.Drawing.Point(332, 200);
            this.buttonResetVideo.Name = "buttonResetVideo";
            this.buttonResetVideo.Size = new System.Drawing.Size(75, 23);
            this.buttonResetVideo.TabIndex = 1043;
            this.buttonResetVideo.Text = "Reset";
            this.buttonResetVideo.UseVisualStyleBackColor = true;
            this.buttonResetVideo.Click += new System.EventHandler(this.OnResetVideo);
            // 
            // buttonSelectVideoResource
            // 
            this.buttonSelectVideoResource.Enabled = false;
            this.buttonSelectVideoResource.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonSelectVideoResource.Location = new System.Drawing.Point(293, 200);
            this.buttonSelectVideoResource.Name = "buttonSelectVideoResource";
            this.buttonSelectVideoResource.Size = new System.Drawing.Size(33, 23);
            this.buttonSelectVideoResource.TabIndex = 7;
            this.buttonSelectVideoResource.Text = "...";
            this.buttonSelectVideoResource.UseVisualStyleBackColor = true;
            this.buttonSelectVideoResource.Click += new System.EventHandler(this.OnSelectVideoResource);
            // 
            // textBoxVideoResource
            // 
            this.textBoxVideoResource.Location = new System.Drawing.Point(126, 202);
            this.textBoxVideoResource.Name = "textBoxVideoResource";
            this.textBoxVideoResource.ReadOnly = true;
            this.textBoxVideoResource.Size = new System.Drawing.Size(161, 20);
            this.textBoxVideoResource.TabIndex = 6;
            // 
            // labelVideo
            // 
            this.labelVideo.AutoSize = true;
            this.labelVideo.Location = new System.Drawing.Point(10, 205);
            this.labelVideo.Name = "labelVideo";
            this.labelVideo.Size = new System.Drawing.Size(37, 13);
            this.labelVideo.TabIndex = 1042;
            this.labelVideo.Text = "Video:";
            // 
            // labelRadar
            // 
            this.labelRadar.AutoSize = true;
            this.labelRadar.Location = new System.Drawing.Point(10, 178);
            this.labelRadar.Name = "labelRadar";
            this.labelRadar.Size = new System.Drawing.Size(76, 13);
            this.labelRadar.TabIndex = 1040;
            this.labelRadar.Text = "Radar Display:";
            // 
            // comboBoxRadarDisplay
            // 
            this.comboBoxRadarDisplay.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxRadarDisplay.FormattingEnabled = true;
            this.comboBoxRadarDisplay.Location = new System.Drawing.Point(126, 175);
            this.comboBoxRadarDisplay.Name = "comboBoxRadarDisplay";
            this.comboBoxRadarDisplay.Size = new System.Drawing.Size(161, 21);
            this.comboBoxRadarDisplay.TabIndex = 5;
            // 
            // checkBoxVisible
            // 
            this.checkBoxVisible.AllowDrop = true;
            this.checkBoxVisible.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.checkBoxVisible.Checked = true;
            this.checkBoxVisible.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxVisible.FlatAppearance.CheckedBackColor = System.Drawing.Color.Black;
            this.checkBoxVisible.Location = new System.Drawing.Point(11, 119);
            this.checkBoxVisible.Name = "checkBoxVisible";
            this.checkBoxVisible.Size = new System.Drawing.Size(131, 24);
            this.checkBoxVisible.TabIndex = 4;
            this.checkBoxVisible.Text = "Is Visible:";
            this.checkBoxVisible.UseVisualStyleBackColor = false;
            // 
            // checkBoxCollidable
            // 
            this.checkBoxCollidable.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.checkBoxCollidable.Checked = true;
            this.checkBoxCollidable.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxCollidable.FlatAppearance.CheckedBackColor = System.Drawing.Color.Black;
            this.checkBoxCollidable.Location = new System.Drawing.Point(11, 89);
            this.checkBoxCollidable.Name = "checkBoxCollidable";
            this.checkBoxCollidable.Size = new System.Drawing.Size(131, 24);
            this.checkBoxCollidable.TabIndex = 3;
            this.checkBoxCollidable.Text = "Is Collidable:";
            this.checkBoxCollidable.UseVisualStyleBackColor = false;
            // 
            // checkBoxCollectable
            // 
            this.checkBoxCollectable.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.checkBoxCollectable.FlatAppearance.CheckedBackColor = System.Drawing.Color.Black;
            this.checkBoxCollectable.Location = new System.Drawing.Point(11, 59);
            this.checkBoxCollectable.Name = "checkBoxCollectable";
            this.checkBoxCollectable.Size = new System.Drawing.Size(131, 24);
            this.checkBoxCollectable.TabIndex = 2;
            this.checkBoxCollectable.Text = "Is Collectable:";
            this.checkBoxCollectable.UseVisualStyleBackColor = false;
            // 
            // textBoxObjectInventoryDescription
            // 
            this.textBoxObjectInventoryDescription.Location = new System.Drawing.Point(128, 33);
            this.textBoxObjectInventoryDescription.MaxLength = 100;
            this.textBoxObjectInventoryDescription.Name = "textBoxObjectInventoryDescription";
            this.textBoxObjectInventoryDescription.Size = new System.Drawing.Size(489, 20);
            this.textBoxObjectInventoryDescription.TabIndex = 1;
            // 
            // labelInventoryDescription
            // 
            this.labelInventoryDescription.AutoSize = true;
            this.labelInventoryDescription.Location = new System.Drawing.Point(12, 36);
            this.labelInventoryDescription.Name = "labelInventoryDescription";
            this.labelInventoryDescription.Size = new System.Drawing.Size(110, 13);
            this.labelInventoryDescription.TabIndex = 1039;
            this.labelInventoryDescription.Text = "Inventory Description:";
            // 
            // textBoxObjectDescription
            // 
            this.textBoxObjectDescription.Location = new System.Drawing.Point(128, 7);
            this.textBoxObjectDescription.MaxLength = 100;
            this.textBoxObjectDescription.Name = "textBoxObjectDescription";
            this.textBoxObjectDescription.Size = new System.Drawing.Size(489, 20);
            this.textBoxObjectDescription.TabIndex = 0;
            // 
            // labelDescription
            // 
            this.labelDescription.AutoSize = true;
            this.labelDescription.Location = new System.Drawing.Point(12, 10);
            this.labelDescription.Name = "labelDescription";
            this.labelDescription.Size = new System.Drawing.Size(63, 13);
            this.labelDescription.TabIndex = 1038;
            this.labelDescription.Text = "Description:";
            // 
            // labelPage3Warning
            // 
            this.labelPage3Warning.AutoSize = true;
            this.labelPage3Warning.Location = new System.Drawing.Point(123, 232);
            this.labelPage3Warning.Name = "labelPage3Warning";
            this.labelPage3Warning.Size = new System.Drawing.Size(120, 13);
            this.labelPage3Warning.TabIndex = 1037;
            this.labelPage3Warning.Text = "warning text will go here";
            // 
            // buttonFindNewModels
            // 
            this.buttonFindNewModels.ForeColor = System.Drawing.SystemColors.ControlText;
            this.buttonFindNewModels.Location = new System.Drawing.Point(-4, 347);
            this.buttonFindNewModels.Name = "buttonFindNewModels";
            this.buttonFindNewModels.Size = new System.Drawing.Size(256, 23);
            this.buttonFindNewModels.TabIndex = 1;
            this.buttonFindNewModels.Text = "Find new models...";
            this.buttonFindNewModels.UseVisualStyleBackColor = true;
            this.buttonFindNewModels.Visible = false;
            this.buttonFindNewModels.Click += new System.EventHandler(this.OnFindNewModelsClicked);
            // 
            // NewObjectWizardForm
            // 
            this.AcceptButton = this.buttonFinish;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(59)))), ((int)(((byte)(59)))), ((int)(((byte)(59)))));
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(658, 578);
            this.Controls.Add(this.labelSubHeading);
            this.Controls.Add(this.labelHeading);
            this.Controls.Add(this.pictureBoxHeading);
            this.Controls.Add(this.buttonFinish);
            this.Controls.Add(this.buttonBack);
            this.Controls.Add(this.buttonNext);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.page1);
            this.Controls.Add(this.page3);
            this.Controls.Add(this.page2);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "NewObjectWizardForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "New Object Wizard";
            this.Load += new System.EventHandler(this.NewObjectWizardForm_Load_1);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxHeading)).EndInit();
            this.groupBoxModels.ResumeLayout(false);
            this.tabControlObjects.ResumeLayout(false);
            this.tabVbsAssets.ResumeLayout(false);
            this.tabTwObjects.ResumeLayout(false);
            this.page2.ResumeLayout(false);
            this.page2.PerformLayout();
            this.page1.ResumeLayout(false);
            this.groupBoxThumbnail.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxThumbnail)).EndInit();
            this.groupBoxDescription.ResumeLayout(false);
            this.groupBoxDescription.PerformLayout();
            this.page3.ResumeLayout(false);
            this.page3.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Dratavex.Theme.Button buttonFinish;
        private Dratavex.Theme.Button buttonBack;
        private Dratavex.Theme.Button buttonNext;
        private Dratavex.Theme.Button buttonCancel;
        private Dratavex.Theme.Panel page2;
        private Dratavex.Theme.TextBox textBoxName;
        private Dratavex.Theme.Label labelName;
        private Dratavex.Theme.Panel page1;
        private System.Windows.Forms.Label labelSubHeading;
        private System.Windows.Forms.Label labelHeading;
        private System.Windows.Forms.PictureBox pictureBoxHeading;
        private Dratavex.Theme.GroupBox groupBoxThumbnail;
        private System.Windows.Forms.PictureBox pictureBoxThumbnail;
        private Dratavex.Theme.GroupBox groupBoxDescription;
        private Dratavex.Theme.TextBox textBoxDescription;
        private Dratavex.Theme.GroupBox groupBoxModels;
        private System.Windows.Forms.ListBox listBoxObjects;
        private Dratavex.Theme.TextBox textBoxDisplayName;
        private Dratavex.Theme.Label labelDisplayName;
        private Dratavex.Theme.Panel page3;
        private Dratavex.Theme.Label labelRadar;
        private System.Windows.Forms.ComboBox comboBoxRadarDisplay;
        private Dratavex.Theme.CheckBox checkBoxVisible;
        private Dratavex.Theme.CheckBox checkBoxCollidable;
        private Dratavex.Theme.CheckBox checkBoxCollectable;
        private Dratavex.Theme.TextBox textBoxObjectInventoryDescription;
        private Dratavex.Theme.Label labelInventoryDescription;
        private Dratavex.Theme.TextBox textBoxObjectDescription;
        private Dratavex.Theme.Label labelDescription;
        private Dratavex.Theme.Label labelPage3Warning;
        private Dratavex.Theme.Label labelPage1Warning;
        private Dratavex.Theme.Label labelVideo;
        private Dratavex.Theme.Button buttonSelectVideoResource;
        private Dratavex.Theme.TextBox textBoxVideoResource;
        private Dratavex.Theme.Button buttonResetVideo;
        private Dratavex.Theme.Label labelMetres;
        private Dratavex.Theme.Label labelInteractionDistance;
        private Dratavex.Forms.DratavexNumericTextBox numericTextBoxInteractionDistance;
        private Dratavex.Theme.TabControl tabControlObjects;
        private System.Windows.Forms.TabPage tabTwObjects;
        private System.Windows.Forms.TabPage tabVbsAssets;
        private System.Windows.Forms.ListBox listBoxVbsObjects;
        private System.Windows.Forms.Button buttonNewThumbnail;
        private System.Windows.Forms.Button buttonFindNewModels;
    }
}
