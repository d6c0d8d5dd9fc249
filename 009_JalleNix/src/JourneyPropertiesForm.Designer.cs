using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Dratavex.Resource;
using Dratavex.Forms;

namespace JalleNix
{
    partial class JourneyPropertiesForm
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void InitializeComponent()
        {
            this.tabPageLocales = new System.Windows.Forms.TabPage();
            this.buttonExportCSV = new System.Windows.Forms.Button();
            this.buttonCSVImport = new System.Windows.Forms.Button();
            this.buttonEdit = new System.Windows.Forms.Button();
            this.buttonSetAsCurrent = new System.Windows.Forms.Button();
            this.buttonDelete = new System.Windows.Forms.Button();
            this.buttonAdd = new System.Windows.Forms.Button();
            this.buttonRename = new System.Windows.Forms.Button();
            this.listViewLocales = new System.Windows.Forms.ListView();
            this.columnHeaderName = new System.Windows.Forms.ColumnHeader();
            this.tabControl = new System.Windows.Forms.TabControl();
            this.tabPageGeneral = new System.Windows.Forms.TabPage();
            this.groupBoxMobileSettings = new System.Windows.Forms.GroupBox();
            this.comboBoxOrientation = new System.Windows.Forms.ComboBox();
            this.label7 = new System.Windows.Forms.Label();
            this.comboBoxPlayerControl = new System.Windows.Forms.ComboBox();
            this.labelPlayerControl = new System.Windows.Forms.Label();
            this.groupBoxDefaultSettings = new System.Windows.Forms.GroupBox();
            this.comboBoxCamera = new System.Windows.Forms.ComboBox();
            this.labelCamera = new System.Windows.Forms.Label();
            this.groupBoxPlayer = new System.Windows.Forms.GroupBox();
            this.comboBoxRunKey = new System.Windows.Forms.ComboBox();
            this.labelBackwardKey = new System.Windows.Forms.Label();
            this.labelRunKey = new System.Windows.Forms.Label();
            this.comboBoxBackwardKey = new System.Windows.Forms.ComboBox();
            this.comboBoxRightKey = new System.Windows.Forms.ComboBox();
            this.labelLeftKey = new System.Windows.Forms.Label();
            this.labelRightKey = new System.Windows.Forms.Label();
            this.comboBoxLeftKey = new System.Windows.Forms.ComboBox();
            this.groupBoxWorldPlayer = new System.Windows.Forms.GroupBox();
            this.checkBoxVDPad = new System.Windows.Forms.CheckBox();
            this.checkBoxCScriptDebug = new System.Windows.Forms.CheckBox();
            this.checkBoxVSyncLock = new System.Windows.Forms.CheckBox();
            this.checkBoxFullScreen = new System.Windows.Forms.CheckBox();
            this.labelHeight = new System.Windows.Forms.Label();
            this.numericHeight = new Dratavex.Forms.DratavexNumericTextBox();
            this.numericWidth = new Dratavex.Forms.DratavexNumericTextBox();
            this.labelWidth = new System.Windows.Forms.Label();
            this.labelForwardKey = new System.Windows.Forms.Label();
            this.comboBoxForwardKey = new System.Windows.Forms.ComboBox();
            this.tabPageTheme = new System.Windows.Forms.TabPage();
            this.buttonSelectInventory = new System.Windows.Forms.Button();
            this.textBoxInventory = new System.Windows.Forms.TextBox();
            this.labelDefaultInventoryLayout = new System.Windows.Forms.Label();
            this.buttonSelectLoadingScreen = new System.Windows.Forms.Button();
            this.textBoxLoadingScreen = new System.Windows.Forms.TextBox();
            this.labelLoadingScreen = new System.Windows.Forms.Label();
            this.buttonSelectHUD = new System.Windows.Forms.Button();
            this.textBoxHUD = new System.Windows.Forms.TextBox();
            this.labelDefaultHUDLayout = new System.Windows.Forms.Label();
            this.buttonSelectConversationLayout = new System.Windows.Forms.Button();
            this.textBoxConversation = new System.Windows.Forms.TextBox();
            this.labelDefaultConversationLayout = new System.Windows.Forms.Label();
            this.buttonSelectCommunicationLayout = new System.Windows.Forms.Button();
            this.textBoxCommunication = new System.Windows.Forms.TextBox();
            this.labelDefaultCommunicationLayout = new System.Windows.Forms.Label();
            this.buttonSelectColletionLayout = new System.Windows.Forms.Button();
            this.textBoxCollection = new System.Windows.Forms.TextBox();
            this.labelDefaultCollectionLayout = new System.Windows.Forms.Label();
            this.buttonCancel = new Dratavex.Theme.Button();
            this.buttonOK = new Dratavex.Theme.Button();
            this.tabPageLocales.SuspendLayout();
            this.tabControl.SuspendLayout();
            this.tabPageGeneral.SuspendLayout();
            this.groupBoxMobileSettings.SuspendLayout();
            this.groupBoxDefaultSettings.SuspendLayout();
            this.groupBoxPlayer.SuspendLayout();
            this.groupBoxWorldPlayer.SuspendLayout();
            this.tabPageTheme.SuspendLayout();
            this.SuspendLayout();
            //
            // tabPageLocales
            //
            this.tabPageLocales.Controls.Add(this.buttonExportCSV);
            this.tabPageLocales.Controls.Add(this.buttonCSVImport);
            this.tabPageLocales.Controls.Add(this.buttonEdit);
            this.tabPageLocales.Controls.Add(this.buttonSetAsCurrent);
            this.tabPageLocales.Controls.Add(this.buttonDelete);
            this.tabPageLocales.Controls.Add(this.buttonAdd);
            this.tabPageLocales.Controls.Add(this.buttonRename);
            this.tabPageLocales.Controls.Add(this.listViewLocales);
            this.tabPageLocales.Location = new System.Drawing.Point(4, 22);
            this.tabPageLocales.Name = "tabPageLocales";
            this.tabPageLocales.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageLocales.Size = new System.Drawing.Size(501, 364);
            this.tabPageLocales.TabIndex = 0;
            this.tabPageLocales.Text = "Locales";
            this.tabPageLocales.UseVisualStyleBackColor = true;
            //
            // buttonExportCSV
            //
            this.buttonExportCSV.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.buttonExportCSV.ForeColor = System.Drawing.SystemColors.ControlText;
            this.buttonExportCSV.Location = new System.Drawing.Point(397, 183);
            this.buttonExportCSV.Name = "buttonExportCSV";
            this.buttonExportCSV.Size = new System.Drawing.Size(98, 23);
            this.buttonExportCSV.TabIndex = 9;
            this.buttonExportCSV.Text = "Export CSV";
            this.buttonExportCSV.UseVisualStyleBackColor = true;
            this.buttonExportCSV.Click += new System.EventHandler(this.buttonExportCSV_Click);
            //
            // buttonCSVImport
            //
            this.buttonCSVImport.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.buttonCSVImport.ForeColor = System.Drawing.SystemColors.ControlText;
            this.buttonCSVImport.Location = new System.Drawing.Point(397, 212);
            this.buttonCSVImport.Name = "buttonCSVImport";
            this.buttonCSVImport.Size = new System.Drawing.Size(98, 23);
            this.buttonCSVImport.TabIndex = 8;
            this.buttonCSVImport.Text = "Import CSV";
            this.buttonCSVImport.UseVisualStyleBackColor = true;
            this.buttonCSVImport.Click += new System.EventHandler(this.buttonCSVImport_Click);
            //
            // buttonEdit
            //
            this.buttonEdit.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.buttonEdit.ForeColor = System.Drawing.SystemColors.ControlText;
            this.buttonEdit.Location = new System.Drawing.Point(397, 64);
            this.buttonEdit.Name = "buttonEdit";
            this.buttonEdit.Size = new System.Drawing.Size(98, 23);
            this.buttonEdit.TabIndex = 6;
            this.buttonEdit.Text = "Edit";
            this.buttonEdit.UseVisualStyleBackColor = true;
            this.buttonEdit.Click += new System.EventHandler(this.buttonEdit_Click);
            //
            // buttonSetAsCurrent
            //
            this.buttonSetAsCurrent.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.buttonSetAsCurrent.ForeColor = System.Drawing.SystemColors.ControlText;
            this.buttonSetAsCurrent.Location = new System.Drawing.Point(397, 93);
            this.buttonSetAsCurrent.Name = "buttonSetAsCurrent";
            this.buttonSetAsCurrent.Size = new System.Drawing.Size(98, 23);
            this.buttonSetAsCurrent.TabIndex = 4;
            this.buttonSetAsCurrent.Text = "Set as current";
            this.buttonSetAsCurrent.UseVisualStyleBackColor = true;
            this.buttonSetAsCurrent.Click += new System.EventHandler(this.buttonSetAsCurrent_Click);
            //
            // buttonDelete
            //
            this.buttonDelete.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.buttonDelete.ForeColor = System.Drawing.SystemColors.ControlText;
            this.buttonDelete.Location = new System.Drawing.Point(397, 122);
            this.buttonDelete.Name = "buttonDelete";
            this.buttonDelete.Size = new System.Drawing.Size(98, 23);
            this.buttonDelete.TabIndex = 5;
            this.buttonDelete.Text = "Delete";
            this.buttonDelete.UseVisualStyleBackColor = true;
            this.buttonDelete.Click += new System.EventHandler(this.buttonDelete_Click);
            //
            // buttonAdd
            //
            this.buttonAdd.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.buttonAdd.ForeColor = System.Drawing.SystemColors.ControlText;
            this.buttonAdd.Location = new System.Drawing.Point(397, 35);
            this.buttonAdd.Name = "buttonAdd";
            this.buttonAdd.Size = new System.Drawing.Size(98, 23);
            this.buttonAdd.TabIndex = 2;
            this.buttonAdd.Text = "Add";
            this.buttonAdd.UseVisualStyleBackColor = true;
            this.buttonAdd.Click += new System.EventHandler(this.buttonAdd_Click);
            //
            // buttonRename
            //
            this.buttonRename.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.buttonRename.ForeColor = System.Drawing.SystemColors.ControlText;
            this.buttonRename.Location = new System.Drawing.Point(397, 6);
            this.buttonRename.Name = "buttonRename";
            this.buttonRename.Size = new System.Drawing.Size(98, 23);
            this.buttonRename.TabIndex = 1;
            this.buttonRename.Text = "Rename";
            this.buttonRename.UseVisualStyleBackColor = true;
            this.buttonRename.Click += new System.EventHandler(this.buttonRename_Click);
            //
            // listViewLocales
            //
            this.listViewLocales.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.listViewLocales.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderName});
            this.listViewLocales.Location = new System.Drawing.Point(6, 6);
            this.listViewLocales.MultiSelect = false;
            this.listViewLocales.Name = "listViewLocales";
            this.listViewLocales.Size = new System.Drawing.Size(385, 352);
            this.listViewLocales.TabIndex = 0;
            this.listViewLocales.UseCompatibleStateImageBehavior = false;
            this.listViewLocales.View = System.Windows.Forms.View.Details;
            this.listViewLocales.SelectedIndexChanged += new System.EventHandler(this.listViewLocales_SelectedIndexChanged);
            //
            // columnHeaderName
            //
            this.columnHeaderName.Text = "Name";
            this.columnHeaderName.Width = 227;
            //
            // tabControl
            //
            this.tabControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControl.Controls.Add(this.tabPageGeneral);
            this.tabControl.Controls.Add(this.tabPageLocales);
            this.tabControl.Controls.Add(this.tabPageTheme);
            this.tabControl.Location = new System.Drawing.Point(12, 12);
            this.tabControl.MinimumSize = new System.Drawing.Size(421, 283);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.Size = new System.Drawing.Size(509, 390);
            this.tabControl.TabIndex = 0;
            //
            // tabPageGeneral
            //
            this.tabPageGeneral.Controls.Add(this.groupBoxMobileSettings);
            this.tabPageGeneral.Controls.Add(this.groupBoxDefaultSettings);
            this.tabPageGeneral.Controls.Add(this.groupBoxPlayer);
            this.tabPageGeneral.Controls.Add(this.groupBoxWorldPlayer);
            this.tabPageGeneral.Location = new System.Drawing.Point(4, 22);
            this.tabPageGeneral.Name = "tabPageGeneral";
            this.tabPageGeneral.Size = new System.Drawing.Size(501, 364);
            this.tabPageGeneral.TabIndex = 2;
            this.tabPageGeneral.Text = "General";
            this.tabPageGeneral.UseVisualStyleBackColor = true;
            //
            // groupBoxMobileSettings
            //
            this.groupBoxMobileSettings.Controls.Add(this.comboBoxOrientation);
            this.groupBoxMobileSettings.Controls.Add(this.label7);
            this.groupBoxMobileSettings.Controls.Add(this.comboBoxPlayerControl);
            this.groupBoxMobileSettings.Controls.Add(this.labelPlayerControl);
            this.groupBoxMobileSettings.ForeColor = System.Drawing.SystemColors.ControlText;
            this.groupBoxMobileSettings.Location = new System.Drawing.Point(2, 224);
            this.groupBoxMobileSettings.Name = "groupBoxMobileSettings";
            this.groupBoxMobileSettings.Size = new System.Drawing.Size(495, 69);
            this.groupBoxMobileSettings.TabIndex = 17;
            this.groupBoxMobileSettings.TabStop = false;
            this.groupBoxMobileSettings.Text = "Mobile Device Settings";
            //
            // comboBoxOrientation
            //
            this.comboBoxOrientation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxOrientation.Enabled = false;
            this.comboBoxOrientation.FormattingEnabled = true;
            this.comboBoxOrientation.Items.AddRange(new object[] {
            "Landscape",
            "Portrait"});
            this.comboBoxOrientation.Location = new System.Drawing.Point(334, 20);
            this.comboBoxOrientation.Name = "comboBoxOrientation";
            this.comboBoxOrientation.Size = new System.Drawing.Size(121, 21);
            this.comboBoxOrientation.TabIndex = 16;
            //
            // label7
            //
            this.label7.AutoSize = true;
            this.label7.Enabled = false;
            this.label7.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label7.Location = new System.Drawing.Point(251, 23);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(61, 13);
            this.label7.TabIndex = 15;
            this.label7.Text = "Orientation:";
            //
            // comboBoxPlayerControl
            //
            this.comboBoxPlayerControl.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxPlayerControl.Enabled = false;
            this.comboBoxPlayerControl.FormattingEnabled = true;
            this.comboBoxPlayerControl.Items.AddRange(new object[] {
            "Virtual D-Pad",
            "Accelerometer"});
            this.comboBoxPlayerControl.Location = new System.Drawing.Point(107, 20);
            this.comboBoxPlayerControl.Name = "comboBoxPlayerControl";
            this.comboBoxPlayerControl.Size = new System.Drawing.Size(121, 21);
            this.comboBoxPlayerControl.TabIndex = 14;
            //
            // labelPlayerControl
            //
            this.labelPlayerControl.AutoSize = true;
            this.labelPlayerControl.Enabled = false;
            this.labelPlayerControl.ForeColor = System.Drawing.SystemColors.ControlText;
            this.labelPlayerControl.Location = new System.Drawing.Point(7, 23);
            this.labelPlayerControl.Name = "labelPlayerControl";
            this.labelPlayerControl.Size = new System.Drawing.Size(75, 13);
            this.labelPlayerControl.TabIndex = 0;
            this.labelPlayerControl.Text = "Player Control:";
            //
            // groupBoxDefaultSettings
            //
            this.groupBoxDefaultSettings.Controls.Add(this.comboBoxCamera);
            this.groupBoxDefaultSettings.Controls.Add(this.labelCamera);
            this.groupBoxDefaultSettings.ForeColor = System.Drawing.SystemColors.ControlText;
            this.groupBoxDefaultSettings.Location = new System.Drawing.Point(3, 299);
            this.groupBoxDefaultSettings.Name = "groupBoxDefaultSettings";
            this.groupBoxDefaultSettings.Size = new System.Drawing.Size(495, 64);
            this.groupBoxDefaultSettings.TabIndex = 16;
            this.groupBoxDefaultSettings.TabStop = false;
            this.groupBoxDefaultSettings.Text = "Default Settings";
            //
            // comboBoxCamera
            //
            this.comboBoxCamera.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxCamera.FormattingEnabled = true;
            this.comboBoxCamera.Location = new System.Drawing.Point(106, 19);
            this.comboBoxCamera.Name = "comboBoxCamera";
            this.comboBoxCamera.Size = new System.Drawing.Size(348, 21);
            this.comboBoxCamera.TabIndex = 1;
            //
            // labelCamera
            //
            this.labelCamera.AutoSize = true;
            this.labelCamera.ForeColor = System.Drawing.SystemColors.WindowText;
            this.labelCamera.Location = new System.Drawing.Point(6, 22);
            this.labelCamera.Name = "labelCamera";
            this.labelCamera.Size = new System.Drawing.Size(83, 13);
            this.labelCamera.TabIndex = 0;
            this.labelCamera.Text = "Default Camera:";
            //
            // groupBoxPlayer
            //
            this.groupBoxPlayer.Controls.Add(this.labelForwardKey);
            this.groupBoxPlayer.Controls.Add(this.comboBoxForwardKey);
            this.groupBoxPlayer.Controls.Add(this.comboBoxRunKey);
            this.groupBoxPlayer.Controls.Add(this.labelBackwardKey);
            this.groupBoxPlayer.Controls.Add(this.labelRunKey);
            this.groupBoxPlayer.Controls.Add(this.comboBoxBackwardKey);
            this.groupBoxPlayer.Controls.Add(this.comboBoxRightKey);
            this.groupBoxPlayer.Controls.Add(this.labelLeftKey);
            this.groupBoxPlayer.Controls.Add(this.labelRightKey);
            this.groupBoxPlayer.Controls.Add(this.comboBoxLeftKey);
            this.groupBoxPlayer.ForeColor = System.Drawing.SystemColors.WindowText;
            this.groupBoxPlayer.Location = new System.Drawing.Point(3, 108);
            this.groupBoxPlayer.Name = "groupBoxPlayer";
            this.groupBoxPlayer.Size = new System.Drawing.Size(495, 108);
            this.groupBoxPlayer.TabIndex = 15;
            this.groupBoxPlayer.TabStop = false;
            this.groupBoxPlayer.Text = "Player Controls (Standalone and Internet exports)";
            //
            // comboBoxRunKey
            //
            this.comboBoxRunKey.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxRunKey.FormattingEnabled = true;
            this.comboBoxRunKey.Location = new System.Drawing.Point(106, 73);
            this.comboBoxRunKey.Name = "comboBoxRunKey";
            this.comboBoxRunKey.Size = new System.Drawing.Size(121, 21);
            this.comboBoxRunKey.TabIndex = 13;
            //
            // labelBackwardKey
            //
            this.labelBackwardKey.AutoSize = true;
            this.labelBackwardKey.ForeColor = System.Drawing.SystemColors.WindowText;
            this.labelBackwardKey.Location = new System.Drawing.Point(233, 22);
            this.labelBackwardKey.Name = "labelBackwardKey";
            this.labelBackwardKey.Size = new System.Drawing.Size(78, 13);
            this.labelBackwardKey.TabIndex = 6;
            this.labelBackwardKey.Text = "Backward key:";
            //
            // labelRunKey
            //
            this.labelRunKey.AutoSize = true;
            this.labelRunKey.ForeColor = System.Drawing.SystemColors.ControlText;
            this.labelRunKey.Location = new System.Drawing.Point(6, 76);
            this.labelRunKey.Name = "labelRunKey";
            this.labelRunKey.Size = new System.Drawing.Size(50, 13);
            this.labelRunKey.TabIndex = 12;
            this.labelRunKey.Text = "Run key:";
            //
            // comboBoxBackwardKey
            //
            this.comboBoxBackwardKey.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxBackwardKey.FormattingEnabled = true;
            this.comboBoxBackwardKey.Location = new System.Drawing.Point(333, 19);
            this.comboBoxBackwardKey.Name = "comboBoxBackwardKey";
            this.comboBoxBackwardKey.Size = new System.Drawing.Size(121, 21);
            this.comboBoxBackwardKey.TabIndex = 7;
            //
            // comboBoxRightKey
            //
            this.comboBoxRightKey.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxRightKey.FormattingEnabled = true;
            this.comboBoxRightKey.Location = new System.Drawing.Point(333, 46);
            this.comboBoxRightKey.Name = "comboBoxRightKey";
            this.comboBoxRightKey.Size = new System.Drawing.Size(121, 21);
            this.comboBoxRightKey.TabIndex = 11;
            //
            // labelLeftKey
            //
            this.labelLeftKey.AutoSize = true;
            this.labelLeftKey.ForeColor = System.Drawing.SystemColors.ControlText;
            this.labelLeftKey.Location = new System.Drawing.Point(6, 49);
            this.labelLeftKey.Name = "labelLeftKey";
            this.labelLeftKey.Size = new System.Drawing.Size(48, 13);
            this.labelLeftKey.TabIndex = 8;
            this.labelLeftKey.Text = "Left key:";
            //
            // labelRightKey
            //
            this.labelRightKey.AutoSize = true;
            this.labelRightKey.ForeColor = System.Drawing.SystemColors.ControlText;
            this.labelRightKey.Location = new System.Drawing.Point(233, 49);
            this.labelRightKey.Name = "labelRightKey";
            this.labelRightKey.Size = new System.Drawing.Size(55, 13);
            this.labelRightKey.TabIndex = 10;
            this.labelRightKey.Text = "Right key:";
            //
            // comboBoxLeftKey
            //
            this.comboBoxLeftKey.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxLeftKey.FormattingEnabled = true;
            this.comboBoxLeftKey.Location = new System.Drawing.Point(106, 46);
            this.comboBoxLeftKey.Name = "comboBoxLeftKey";
            this.comboBoxLeftKey.Size = new System.Drawing.Size(121, 21);
            this.comboBoxLeftKey.TabIndex = 9;
            //
            // groupBoxWorldPlayer
            //
            this.groupBoxWorldPlayer.Controls.Add(this.checkBoxVDPad);
            this.groupBoxWorldPlayer.Controls.Add(this.checkBoxCScriptDebug);
            this.groupBoxWorldPlayer.Controls.Add(this.checkBoxVSyncLock);
            this.groupBoxWorldPlayer.Controls.Add(this.checkBoxFullScreen);
            this.groupBoxWorldPlayer.Controls.Add(this.labelHeight);
            this.groupBoxWorldPlayer.Controls.Add(this.numericWidth);
            this.groupBoxWorldPlayer.Controls.Add(this.labelWidth);
            this.groupBoxWorldPlayer.Controls.Add(this.numericHeight);
            this.groupBoxWorldPlayer.ForeColor = System.Drawing.SystemColors.ControlText;
            this.groupBoxWorldPlayer.Location = new System.Drawing.Point(3, 3);
            this.groupBoxWorldPlayer.Name = "groupBoxWorldPlayer";
            this.groupBoxWorldPlayer.Size = new System.Drawing.Size(495, 99);
            this.groupBoxWorldPlayer.TabIndex = 14;
            this.groupBoxWorldPlayer.TabStop = false;
            this.groupBoxWorldPlayer.Text = "World Player Properties";
            //
            // checkBoxVDPad
            //
            this.checkBoxVDPad.AutoSize = true;
            this.checkBoxVDPad.ForeColor = System.Drawing.SystemColors.ControlText;
            this.checkBoxVDPad.Location = new System.Drawing.Point(333, 68);
            this.checkBoxVDPad.Name = "checkBoxVDPad";
            this.checkBoxVDPad.Size = new System.Drawing.Size(88, 17);
            this.checkBoxVDPad.TabIndex = 7;
            this.checkBoxVDPad.Text = "Virtual D-Pad";
            this.checkBoxVDPad.UseVisualStyleBackColor = true;
            this.checkBoxVDPad.Visible = false;
            //
            // checkBoxCScriptDebug
            //
            this.checkBoxCScriptDebug.AutoSize = true;
            this.checkBoxCScriptDebug.ForeColor = System.Drawing.SystemColors.ControlText;
            this.checkBoxCScriptDebug.Location = new System.Drawing.Point(106, 68);
            this.checkBoxCScriptDebug.Name = "checkBoxCScriptDebug";
            this.checkBoxCScriptDebug.Size = new System.Drawing.Size(95, 17);
            this.checkBoxCScriptDebug.TabIndex = 6;
            this.checkBoxCScriptDebug.Text = "CScript Debug";
            this.checkBoxCScriptDebug.UseVisualStyleBackColor = true;
            this.checkBoxCScriptDebug.CheckedChanged += new System.EventHandler(this.checkBoxCScriptDebug_CheckedChanged);
            //
            // checkBoxVSyncLock
            //
            this.checkBoxVSyncLock.AutoSize = true;
            this.checkBoxVSyncLock.ForeColor = System.Drawing.SystemColors.ControlText;
            this.checkBoxVSyncLock.Location = new System.Drawing.Point(333, 19);
            this.checkBoxVSyncLock.Name = "checkBoxVSyncLock";
            this.checkBoxVSyncLock.Size = new System.Drawing.Size(84, 17);
            this.checkBoxVSyncLock.TabIndex = 5;
            this.checkBoxVSyncLock.Text = "VSync Lock";
            this.checkBoxVSyncLock.UseVisualStyleBackColor = true;
            //
            // checkBoxFullScreen
            //
            this.checkBoxFullScreen.AutoSize = true;
            this.checkBoxFullScreen.ForeColor = System.Drawing.SystemColors.ControlText;
            this.checkBoxFullScreen.Location = new System.Drawing.Point(106, 19);
            this.checkBoxFullScreen.Name = "checkBoxFullScreen";
            this.checkBoxFullScreen.Size = new System.Drawing.Size(79, 17);
            this.checkBoxFullScreen.TabIndex = 4;
            this.checkBoxFullScreen.Text = "Full Screen";
            this.checkBoxFullScreen.UseVisualStyleBackColor = true;
            this.checkBoxFullScreen.CheckedChanged += new System.EventHandler(this.checkBoxFullScreen_CheckedChanged);
            //
            // labelHeight
            //
            this.labelHeight.AutoSize = true;
            this.labelHeight.ForeColor = System.Drawing.SystemColors.ControlText;
            this.labelHeight.Location = new System.Drawing.Point(233, 45);
            this.labelHeight.Name = "labelHeight";
            this.labelHeight.Size = new System.Drawing.Size(78, 13);
            this.labelHeight.TabIndex = 2;
            this.labelHeight.Text = "Display Height:";
            //
            // numericHeight
            //
            this.numericHeight.AllowDecimal = false;
            this.numericHeight.Location = new System.Drawing.Point(333, 42);
            this.numericHeight.MaxValue = 10000F;
            this.numericHeight.MinValue = 0F;
            this.numericHeight.Name = "numericHeight";
            this.numericHeight.NumericValue = 768F;
            this.numericHeight.Size = new System.Drawing.Size(121, 20);
            this.numericHeight.TabIndex = 3;
            this.numericHeight.Text = "768";
            this.numericHeight.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            //
            // numericWidth
            //
            this.numericWidth.AllowDecimal = false;
            this.numericWidth.Location = new System.Drawing.Point(106, 42);
            this.numericWidth.MaxValue = 10000F;
            this.numericWidth.MinValue = 0F;
            this.numericWidth.Name = "numericWidth";
            this.numericWidth.NumericValue = 1024F;
            this.numericWidth.Size = new System.Drawing.Size(121, 20);
            this.numericWidth.TabIndex = 1;
            this.numericWidth.Text = "1,024";
            this.numericWidth.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            //
            // labelWidth
            //
            this.labelWidth.AutoSize = true;
            this.labelWidth.ForeColor = System.Drawing.SystemColors.ControlText;
            this.labelWidth.Location = new System.Drawing.Point(6, 45);
            this.labelWidth.Name = "labelWidth";
            this.labelWidth.Size = new System.Drawing.Size(75, 13);
            this.labelWidth.TabIndex = 0;
            this.labelWidth.Text = "Display Width:";
            //
            // labelForwardKey
            //
            this.labelForwardKey.AutoSize = true;
            this.labelForwardKey.ForeColor = System.Drawing.SystemColors.ControlText;
            this.labelForwardKey.Location = new System.Drawing.Point(6, 22);
            this.labelForwardKey.Name = "labelForwardKey";
            this.labelForwardKey.Size = new System.Drawing.Size(68, 13);
            this.labelForwardKey.TabIndex = 4;
            this.labelForwardKey.Text = "Forward key:";
            //
            // comboBoxForwardKey
            //
            this.comboBoxForwardKey.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxForwardKey.FormattingEnabled = true;
            this.comboBoxForwardKey.Location = new System.Drawing.Point(106, 22);
            this.comboBoxForwardKey.Name = "comboBoxForwardKey";
            this.comboBoxForwardKey.Size = new System.Drawing.Size(121, 21);
            this.comboBoxForwardKey.TabIndex = 5;
            //
            // tabPageTheme
            //
            this.tabPageTheme.Controls.Add(this.buttonSelectInventory);
            this.tabPageTheme.Controls.Add(this.textBoxInventory);
            this.tabPageTheme.Controls.Add(this.labelDefaultInventoryLayout);
            this.tabPageTheme.Controls.Add(this.buttonSelectLoadingScreen);
            this.tabPageTheme.Controls.Add(this.textBoxLoadingScreen);
            this.tabPageTheme.Controls.Add(this.labelLoadingScreen);
            this.tabPageTheme.Controls.Add(this.buttonSelectHUD);
            this.tabPageTheme.Controls.Add(this.textBoxHUD);
            this.tabPageTheme.Controls.Add(this.labelDefaultHUDLayout);
            this.tabPageTheme.Controls.Add(this.buttonSelectConversationLayout);
            this.tabPageTheme.Controls.Add(this.textBoxConversation);
            this.tabPageTheme.Controls.Add(this.labelDefaultConversationLayout);
            this.tabPageTheme.Controls.Add(this.buttonSelectCommunicationLayout);
            this.tabPageTheme.Controls.Add(this.textBoxCommunication);
            this.tabPageTheme.Controls.Add(this.labelDefaultCommunicationLayout);
            this.tabPageTheme.Controls.Add(this.buttonSelectColletionLayout);
            this.tabPageTheme.Controls.Add(this.textBoxCollection);
            this.tabPageTheme.Controls.Add(this.labelDefaultCollectionLayout);
            this.tabPageTheme.Location = new System.Drawing.Point(4, 22);
            this.tabPageTheme.Name = "tabPageTheme";
            this.tabPageTheme.Size = new System.Drawing.Size(501, 364);
            this.tabPageTheme.TabIndex = 1;
            this.tabPageTheme.Text = "Theme";
            this.tabPageTheme.UseVisualStyleBackColor = true;
            //
            // buttonSelectInventory
            //
            this.buttonSelectInventory.ForeColor = System.Drawing.SystemColors.ControlText;
            this.buttonSelectInventory.Location = new System.Drawing.Point(366, 152);
            this.buttonSelectInventory.Name = "buttonSelectInventory";
            this.buttonSelectInventory.Size = new System.Drawing.Size(42, 23);
            this.buttonSelectInventory.TabIndex = 29;
            this.buttonSelectInventory.Text = "...";
            this.buttonSelectInventory.UseVisualStyleBackColor = true;
            this.buttonSelectInventory.Click += new System.EventHandler(this.OnSelectInventory);
            //
            // textBoxInventory
            //
            this.textBoxInventory.Location = new System.Drawing.Point(158, 154);
            this.textBoxInventory.Name = "textBoxInventory";
            this.textBoxInventory.ReadOnly = true;
            this.textBoxInventory.Size = new System.Drawing.Size(202, 20);
            this.textBoxInventory.TabIndex = 28;
            //
            // labelDefaultInventoryLayout
            //
            this.labelDefaultInventoryLayout.AutoSize = true;
            this.labelDefaultInventoryLayout.ForeColor = System.Drawing.SystemColors.ControlText;
            this.labelDefaultInventoryLayout.Location = new System.Drawing.Point(3, 157);
            this.labelDefaultInventoryLayout.Name = "labelDefaultInventoryLayout";
            this.labelDefaultInventoryLayout.Size = new System.Drawing.Size(121, 13);
            this.labelDefaultInventoryLayout.TabIndex = 27;
            this.labelDefaultInventoryLayout.Text = "Default inventory layout:";
            //
            // buttonSelectLoadingScreen
            //
            this.buttonSelectLoadingScreen.ForeColor = System.Drawing.SystemColors.ControlText;
            this.buttonSelectLoadingScreen.Location = new System.Drawing.Point(366, 123);
            this.buttonSelectLoadingScreen.Name = "buttonSelectLoadingScreen";
            this.buttonSelectLoadingScreen.Size = new System.Drawing.Size(42, 23);
            this.buttonSelectLoadingScreen.TabIndex = 26;
            this.buttonSelectLoadingScreen.Text = "...";
            this.buttonSelectLoadingScreen.UseVisualStyleBackColor = true;
            this.buttonSelectLoadingScreen.Click += new System.EventHandler(this.OnSelectLoadingScreen);
            //
            // textBoxLoadingScreen
            //
            this.textBoxLoadingScreen.Location = new System.Drawing.Point(158, 125);
            this.textBoxLoadingScreen.Name = "textBoxLoadingScreen";
            this.textBoxLoadingScreen.ReadOnly = true;
            this.textBoxLoadingScreen.Size = new System.Drawing.Size(202, 20);
            this.textBoxLoadingScreen.TabIndex = 25;
            //
            // labelLoadingScreen
            //
            this.labelLoadingScreen.AutoSize = true;
            this.labelLoadingScreen.ForeColor = System.Drawing.SystemColors.ControlText;
            this.labelLoadingScreen.Location = new System.Drawing.Point(3, 128);
            this.labelLoadingScreen.Name = "labelLoadingScreen";
            this.labelLoadingScreen.Size = new System.Drawing.Size(85, 13);
            this.labelLoadingScreen.TabIndex = 24;
            this.labelLoadingScreen.Text = "Loading Screen:";
            //
            // buttonSelectHUD
            //
            this.buttonSelectHUD.ForeColor = System.Drawing.SystemColors.ControlText;
            this.buttonSelectHUD.Location = new System.Drawing.Point(366, 94);
            this.buttonSelectHUD.Name = "buttonSelectHUD";
            this.buttonSelectHUD.Size = new System.Drawing.Size(42, 23);
            this.buttonSelectHUD.TabIndex = 23;
            this.buttonSelectHUD.Text = "...";
            this.buttonSelectHUD.UseVisualStyleBackColor = true;
            this.buttonSelectHUD.Click += new System.EventHandler(this.OnSelectHUD);
            //
            // textBoxHUD
            //
            this.textBoxHUD.Location = new System.Drawing.Point(158, 96);
            this.textBoxHUD.Name = "textBoxHUD";
            this.textBoxHUD.ReadOnly = true;
            this.textBoxHUD.Size = new System.Drawing.Size(202, 20);
            this.textBoxHUD.TabIndex = 22;
            //
            // labelDefaultHUDLayout
            //
            this.labelDefaultHUDLayout.AutoSize = true;
            this.labelDefaultHUDLayout.ForeColor = System.Drawing.SystemColors.ControlText;
            this.labelDefaultHUDLayout.Location = new System.Drawing.Point(3, 99);
            this.labelDefaultHUDLayout.Name = "labelDefaultHUDLayout";
            this.labelDefaultHUDLayout.Size = new System.Drawing.Size(71, 13);
            this.labelDefaultHUDLayout.TabIndex = 21;
            this.labelDefaultHUDLayout.Text = "Default HUD:";
            //
            // buttonSelectConversationLayout
            //
            this.buttonSelectConversationLayout.ForeColor = System.Drawing.SystemColors.ControlText;
            this.buttonSelectConversationLayout.Location = new System.Drawing.Point(366, 65);
            this.buttonSelectConversationLayout.Name = "buttonSelectConversationLayout";
            this.buttonSelectConversationLayout.Size = new System.Drawing.Size(42, 23);
            this.buttonSelectConversationLayout.TabIndex = 20;
            this.buttonSelectConversationLayout.Text = "...";
            this.buttonSelectConversationLayout.UseVisualStyleBackColor = true;
            this.buttonSelectConversationLayout.Click += new System.EventHandler(this.OnSelectConversationLayout);
            //
            // textBoxConversation
            //
            this.textBoxConversation.Location = new System.Drawing.Point(158, 67);
            this.textBoxConversation.Name = "textBoxConversation";
            this.textBoxConversation.ReadOnly = true;
            this.textBoxConversation.Size = new System.Drawing.Size(202, 20);
            this.textBoxConversation.TabIndex = 19;
            //
            // labelDefaultConversationLayout
            //
            this.labelDefaultConversationLayout.AutoSize = true;
            this.labelDefaultConversationLayout.ForeColor = System.Drawing.SystemColors.ControlText;
            this.labelDefaultConversationLayout.Location = new System.Drawing.Point(3, 70);
            this.labelDefaultConversationLayout.Name = "labelDefaultConversationLayout";
            this.labelDefaultConversationLayout.Size = new System.Drawing.Size(139, 13);
            this.labelDefaultConversationLayout.TabIndex = 18;
            this.labelDefaultConversationLayout.Text = "Default conversation layout:";
            //
            // buttonSelectCommunicationLayout
            //
            this.buttonSelectCommunicationLayout.ForeColor = System.Drawing.SystemColors.ControlText;
            this.buttonSelectCommunicationLayout.Location = new System.Drawing.Point(366, 36);
            this.buttonSelectCommunicationLayout.Name = "buttonSelectCommunicationLayout";
            this.buttonSelectCommunicationLayout.Size = new System.Drawing.Size(42, 23);
            this.buttonSelectCommunicationLayout.TabIndex = 17;
            this.buttonSelectCommunicationLayout.Text = "...";
            this.buttonSelectCommunicationLayout.UseVisualStyleBackColor = true;
            this.buttonSelectCommunicationLayout.Click += new System.EventHandler(this.OnSelectCommunicationLayout);
            //
            // textBoxCommunication
            //
            this.textBoxCommunication.Location = new System.Drawing.Point(158, 38);
            this.textBoxCommunication.Name = "textBoxCommunication";
            this.textBoxCommunication.ReadOnly = true;
            this.textBoxCommunication.Size = new System.Drawing.Size(202, 20);
            this.textBoxCommunication.TabIndex = 16;
            //
            // labelDefaultCommunicationLayout
            //
            this.labelDefaultCommunicationLayout.AutoSize = true;
            this.labelDefaultCommunicationLayout.ForeColor = System.Drawing.SystemColors.ControlText;
            this.labelDefaultCommunicationLayout.Location = new System.Drawing.Point(3, 41);
            this.labelDefaultCommunicationLayout.Name = "labelDefaultCommunicationLayout";
            this.labelDefaultCommunicationLayout.Size = new System.Drawing.Size(149, 13);
            this.labelDefaultCommunicationLayout.TabIndex = 15;
            this.labelDefaultCommunicationLayout.Text = "Default communication layout:";
            //
            // buttonSelectColletionLayout
            //
            this.buttonSelectColletionLayout.ForeColor = System.Drawing.SystemColors.ControlText;
            this.buttonSelectColletionLayout.Location = new System.Drawing.Point(366, 7);
            this.buttonSelectColletionLayout.Name = "buttonSelectColletionLayout";
            this.buttonSelectColletionLayout.Size = new System.Drawing.Size(42, 23);
            this.buttonSelectColletionLayout.TabIndex = 14;
            this.buttonSelectColletionLayout.Text = "...";
            this.buttonSelectColletionLayout.UseVisualStyleBackColor = true;
            this.buttonSelectColletionLayout.Click += new System.EventHandler(this.OnSelectCollectionLayout);
            //
            // textBoxCollection
            //
            this.textBoxCollection.Location = new System.Drawing.Point(158, 9);
            this.textBoxCollection.Name = "textBoxCollection";
            this.textBoxCollection.ReadOnly = true;
            this.textBoxCollection.Size = new System.Drawing.Size(202, 20);
            this.textBoxCollection.TabIndex = 13;
            //
            // labelDefaultCollectionLayout
            //
            this.labelDefaultCollectionLayout.AutoSize = true;
            this.labelDefaultCollectionLayout.ForeColor = System.Drawing.SystemColors.ControlText;
            this.labelDefaultCollectionLayout.Location = new System.Drawing.Point(3, 12);
            this.labelDefaultCollectionLayout.Name = "labelDefaultCollectionLayout";
            this.labelDefaultCollectionLayout.Size = new System.Drawing.Size(123, 13);
            this.labelDefaultCollectionLayout.TabIndex = 12;
            this.labelDefaultCollectionLayout.Text = "Default collection layout:";
            //
            // buttonCancel
            //
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.ForeColor = System.Drawing.Color.Black;
            this.buttonCancel.Location = new System.Drawing.Point(446, 408);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 5;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            //
            // buttonOK
            //
            this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOK.ForeColor = System.Drawing.Color.Black;
            this.buttonOK.Location = new System.Drawing.Point(365, 408);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 6;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            //
            // JourneyPropertiesForm
            //
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.ClientSize = new System.Drawing.Size(531, 445);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.tabControl);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(451, 372);
            this.Name = "JourneyPropertiesForm";
            this.Text = "Journey Properties";
            this.Load += new System.EventHandler(this.JourneyPropertiesForm_Load);
            this.tabPageLocales.ResumeLayout(false);
            this.tabControl.ResumeLayout(false);
            this.tabPageGeneral.ResumeLayout(false);
            this.groupBoxMobileSettings.ResumeLayout(false);
            this.groupBoxMobileSettings.PerformLayout();
            this.groupBoxDefaultSettings.ResumeLayout(false);
            this.groupBoxDefaultSettings.PerformLayout();
            this.groupBoxPlayer.ResumeLayout(false);
            this.groupBoxPlayer.PerformLayout();
            this.groupBoxWorldPlayer.ResumeLayout(false);
            this.groupBoxWorldPlayer.PerformLayout();
            this.tabPageTheme.ResumeLayout(false);
            this.tabPageTheme.PerformLayout();
            this.ResumeLayout(false);

        }
    }
}
