/*
 * Builds the main editor window: creates every menu, toolbar button, context menu, panel and
 * viewport, sets their layout, and wires clicks and mouse events to the form's handlers.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Dratavex.Resource;
using Dratavex.Engine;
using Dratavex.Maths;
using Dratavex.Asset;
using JalleNix.Properties;
using System.Collections.Generic;

namespace JalleNix
{
	public partial class MainForm : Dratavex.Theme.Form
	{
		/// <summary>
		/// Layout stays suspended and the numeric boxes stay in BeginInit until every property is
		/// set, so each box's minimum and maximum are applied together with its value.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
			this.toolStripMain = new Dratavex.Theme.ToolStrip();
			this.toolStripNewLJ = new Dratavex.Theme.ToolStripButton();
			this.toolStripOpenLJ = new Dratavex.Theme.ToolStripButton();
			this.toolStripSaveAll = new Dratavex.Theme.ToolStripButton();
			this.toolStripPublishLJ = new Dratavex.Theme.ToolStripButton();
			this.toolStripExportLJ = new Dratavex.Theme.ToolStripButton();
			this.toolStripButtonRunPlayer = new Dratavex.Theme.ToolStripButton();
			this.toolStripSeparator3 = new Dratavex.Theme.ToolStripSeparator();
			this.toolStripButtonUndo = new Dratavex.Theme.ToolStripButton();
			this.toolStripButtonRedo = new Dratavex.Theme.ToolStripButton();
			this.toolStripSeparator22 = new Dratavex.Theme.ToolStripSeparator();
			this.toolStripButtonSelect = new Dratavex.Theme.ToolStripButton();
			this.toolStripButtonMove = new Dratavex.Theme.ToolStripButton();
			this.toolStripButtonRotate = new Dratavex.Theme.ToolStripButton();
			this.toolStripButtonScale = new Dratavex.Theme.ToolStripButton();
			this.toolStripSeparator14 = new Dratavex.Theme.ToolStripSeparator();
			this.toolStripButtonSnap = new Dratavex.Theme.ToolStripButton();
			this.toolStripSeparator11 = new Dratavex.Theme.ToolStripSeparator();
			this.toolStripButtonCreateInteraction = new Dratavex.Theme.ToolStripButton();
			this.toolStripButtonCreateNPC = new Dratavex.Theme.ToolStripButton();
			this.toolStripButtonCreateObject = new Dratavex.Theme.ToolStripButton();
			this.toolStripButtonCreateMarker = new Dratavex.Theme.ToolStripButton();
			this.toolStripButtonCreateCamera = new Dratavex.Theme.ToolStripButton();
			this.toolStripButtonCreateSpline = new Dratavex.Theme.ToolStripButton();
			this.toolStripButtonCreateTriggerVolume = new Dratavex.Theme.ToolStripButton();
			this.toolStripButtonCreateBillboard = new ToolStripButton();
			this.toolStripSeparator20 = new Dratavex.Theme.ToolStripSeparator();
			this.toolStripButtonInteractionEditor = new Dratavex.Theme.ToolStripButton();
			this.toolStripButtonLogicEditor = new Dratavex.Theme.ToolStripButton();
			this.toolStripButtonEntityList = new Dratavex.Theme.ToolStripButton();
			this.toolStripButtonSettings = new Dratavex.Theme.ToolStripButton();
			this.toolStripButtonVariableEditor = new Dratavex.Theme.ToolStripButton();
			this.toolStripSeparator6 = new Dratavex.Theme.ToolStripSeparator();
			this.toolStripButtonCameraMode = new Dratavex.Theme.ToolStripButton();
			this.menuMain = new Dratavex.Theme.MenuStrip();
			this.menuFile = new Dratavex.Theme.ToolStripMenuItem();
			this.menuFileNewLJ = new Dratavex.Theme.ToolStripMenuItem();
			this.menuFileOpenLJ = new Dratavex.Theme.ToolStripMenuItem();
			this.toolStripSeparator1 = new Dratavex.Theme.ToolStripSeparator();
			this.menuFileSaveAll = new Dratavex.Theme.ToolStripMenuItem();
			this.menuFileSaveAs = new Dratavex.Theme.ToolStripMenuItem();
			this.toolStripSeparator2 = new Dratavex.Theme.ToolStripSeparator();
			this.menuFilePublishLJ = new Dratavex.Theme.ToolStripMenuItem();
			this.menuFileExportLJ = new Dratavex.Theme.ToolStripMenuItem();
			this.toolStripSeparator15 = new Dratavex.Theme.ToolStripSeparator();
			this.contextMRU = new Dratavex.Theme.ToolStripMenuItem();
			this.toolStripSeparator18 = new Dratavex.Theme.ToolStripSeparator();
			this.menuImport = new Dratavex.Theme.ToolStripMenuItem();
			this.menuImportInteractions = new Dratavex.Theme.ToolStripMenuItem();
			this.toolStripSeparator16 = new Dratavex.Theme.ToolStripSeparator();
			this.menuFileExit = new Dratavex.Theme.ToolStripMenuItem();
			this.menuEdit = new Dratavex.Theme.ToolStripMenuItem();
			this.menuEditUndo = new Dratavex.Theme.ToolStripMenuItem();
			this.menuEditRedo = new Dratavex.Theme.ToolStripMenuItem();
			this.toolStripSeparator13 = new Dratavex.Theme.ToolStripSeparator();
			this.menuEditClone = new Dratavex.Theme.ToolStripMenuItem();
			this.menuEditEdit = new Dratavex.Theme.ToolStripMenuItem();
			this.menuEditDelete = new Dratavex.Theme.ToolStripMenuItem();
			this.menuCreate = new Dratavex.Theme.ToolStripMenuItem();
			this.menuCreateInteraction = new Dratavex.Theme.ToolStripMenuItem();
			this.menuCreateNPC = new Dratavex.Theme.ToolStripMenuItem();
			this.menuCreateObject = new Dratavex.Theme.ToolStripMenuItem();
			this.menuCreateMarker = new Dratavex.Theme.ToolStripMenuItem();
			this.menuCreateMarkerAtCurrentCamera = new Dratavex.Theme.ToolStripMenuItem();
			this.menuCreateCamera = new Dratavex.Theme.ToolStripMenuItem();
			this.menuCreateSpline = new Dratavex.Theme.ToolStripMenuItem();
			this.menuCreateTriggerVolume = new Dratavex.Theme.ToolStripMenuItem();
			this.menuCreateBillboard = new System.Windows.Forms.ToolStripMenuItem();
			this.menuTools = new Dratavex.Theme.ToolStripMenuItem();
			this.menuToolsOptions = new Dratavex.Theme.ToolStripMenuItem();
			this.menuImportAssets = new Dratavex.Theme.ToolStripMenuItem();
			this.menuExportAssets = new Dratavex.Theme.ToolStripMenuItem();
			this.menuPublishCleanUp = new System.Windows.Forms.ToolStripMenuItem();
			this.getContentToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.menuView = new Dratavex.Theme.ToolStripMenuItem();
			this.menuViewInteractionEditor = new Dratavex.Theme.ToolStripMenuItem();
			this.menuViewLogicEditor = new Dratavex.Theme.ToolStripMenuItem();
			this.menuViewEntityList = new Dratavex.Theme.ToolStripMenuItem();
			this.menuViewSettings = new Dratavex.Theme.ToolStripMenuItem();
			this.menuViewVariableEditor = new Dratavex.Theme.ToolStripMenuItem();
			this.menuViewCScriptEditor = new Dratavex.Theme.ToolStripMenuItem();
			this.menuViewUserDependencies = new Dratavex.Theme.ToolStripMenuItem();
			this.menuViewEntityDisplayOptions = new Dratavex.Theme.ToolStripMenuItem();
			this.menuViewShowAllEntities = new Dratavex.Theme.ToolStripMenuItem();
			this.menuViewHideAllEntities = new Dratavex.Theme.ToolStripMenuItem();
			this.menuViewShowAllOfType = new Dratavex.Theme.ToolStripMenuItem();
			this.menuViewShowAllCharacters = new Dratavex.Theme.ToolStripMenuItem();
			this.menuViewShowAllObjects = new Dratavex.Theme.ToolStripMenuItem();
			this.menuViewShowAllMarkers = new Dratavex.Theme.ToolStripMenuItem();
			this.menuViewShowAllCameras = new Dratavex.Theme.ToolStripMenuItem();
			this.menuViewShowAllPaths = new Dratavex.Theme.ToolStripMenuItem();
			this.menuViewShowAllTriggerVolumes = new Dratavex.Theme.ToolStripMenuItem();
			this.menuViewHideAllOfType = new Dratavex.Theme.ToolStripMenuItem();
			this.menuViewHideAllCharacters = new Dratavex.Theme.ToolStripMenuItem();
			this.menuViewHideAllObjects = new Dratavex.Theme.ToolStripMenuItem();
			this.menuViewHideAllMarkers = new Dratavex.Theme.ToolStripMenuItem();
			this.menuViewHideAllCameras = new Dratavex.Theme.ToolStripMenuItem();
			this.menuViewHideAllPaths = new Dratavex.Theme.ToolStripMenuItem();
			this.menuViewHideAllTriggerVolumes = new Dratavex.Theme.ToolStripMenuItem();
			this.licenseToolStripMenuItem = new Dratavex.Theme.ToolStripMenuItem();
			this.informationToolStripMenuItem = new Dratavex.Theme.ToolStripMenuItem();
			this.purchaseToolStripMenuItem = new Dratavex.Theme.ToolStripMenuItem();
			this.evaluateToolStripMenuItem = new Dratavex.Theme.ToolStripMenuItem();
			this.helpToolStripMenuItem = new Dratavex.Theme.ToolStripMenuItem();
			this.aboutJalleNixToolStripMenuItem = new Dratavex.Theme.ToolStripMenuItem();
			this.onlineHelpToolStripMenuItem = new Dratavex.Theme.ToolStripMenuItem();
			this.getingStartedWizardToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.contextMenuCameraMode = new Dratavex.Theme.ContextMenuStrip(this.components);
			this.contextCameraSetCameraTransform = new Dratavex.Theme.ToolStripMenuItem();
			this.contextCameraSetCameraToCurrentView = new Dratavex.Theme.ToolStripMenuItem();
			this.sideBarSplit = new System.Windows.Forms.SplitContainer();
			this.groupBoxLJExplorer = new Dratavex.Theme.GroupBox();
			this.buttonNewScene = new Dratavex.Theme.Button();
			this.btnPublishScene = new Dratavex.Theme.Button();
			this.buttonBottom = new Dratavex.Theme.Button();
			this.treeViewLJExplorer = new Dratavex.Theme.TreeView();
			this.contextMenuJourney = new Dratavex.Theme.ContextMenuStrip(this.components);
			this.contextJourneyPublish = new Dratavex.Theme.ToolStripMenuItem();
			this.contextJourneyExport = new Dratavex.Theme.ToolStripMenuItem();
			this.toolStripSeparator4 = new Dratavex.Theme.ToolStripSeparator();
			this.addToolStripMenuItem = new Dratavex.Theme.ToolStripMenuItem();
			this.contextJourneyAddNewScene = new Dratavex.Theme.ToolStripMenuItem();
			this.contextJourneyAddImportedScene = new Dratavex.Theme.ToolStripMenuItem();
			this.toolStripSeparator5 = new Dratavex.Theme.ToolStripSeparator();
			this.contextJourneySave = new Dratavex.Theme.ToolStripMenuItem();
			this.contextJourneySaveAll = new Dratavex.Theme.ToolStripMenuItem();
			this.toolStripSeparator9 = new Dratavex.Theme.ToolStripSeparator();
			this.contextJourneyProperties = new Dratavex.Theme.ToolStripMenuItem();
			this.btnEditScene = new Dratavex.Theme.Button();
			this.buttonUp = new Dratavex.Theme.Button();
			this.buttonDown = new Dratavex.Theme.Button();
			this.buttonTop = new Dratavex.Theme.Button();
			this.groupJourneyBrowser = new Dratavex.Theme.GroupBox();
			this.btnOpenSelected = new Dratavex.Theme.Button();
			this.label3 = new Dratavex.Theme.Label();
			this.listViewRecentJourneys = new Dratavex.Theme.ListView();
			this.Title = new System.Windows.Forms.ColumnHeader();
			this.btnOpen = new Dratavex.Theme.Button();
			this.btnCreate = new Dratavex.Theme.Button();
			this.contextMenuRenderTarget = new Dratavex.Theme.ContextMenuStrip(this.components);
			this.contextWorldEditSelected = new Dratavex.Theme.ToolStripMenuItem();
			this.contextWorldCloneSelected = new Dratavex.Theme.ToolStripMenuItem();
			this.contextWorldDeleteSelected = new Dratavex.Theme.ToolStripMenuItem();
			this.toolStripSeparator19 = new Dratavex.Theme.ToolStripSeparator();
			this.contextWorldSelect = new Dratavex.Theme.ToolStripMenuItem();
			this.contextWorldMove = new Dratavex.Theme.ToolStripMenuItem();
			this.contextWorldRotate = new Dratavex.Theme.ToolStripMenuItem();
			this.contextWorldScale = new Dratavex.Theme.ToolStripMenuItem();
			this.contextWorldMatchEntityTransform = new Dratavex.Theme.ToolStripMenuItem();
			this.toolStripSeparator21 = new Dratavex.Theme.ToolStripSeparator();
			this.contextWorldSnapDown = new Dratavex.Theme.ToolStripMenuItem();
			this.toolStripSeparator12 = new Dratavex.Theme.ToolStripSeparator();
			this.contextWorldCentreCamera = new Dratavex.Theme.ToolStripMenuItem();
			this.contextWorldZoomCamera = new Dratavex.Theme.ToolStripMenuItem();
			this.contextWorldCameraView = new Dratavex.Theme.ToolStripMenuItem();
			this.contextWorldEntityDisplayOptions = new Dratavex.Theme.ToolStripMenuItem();
			this.contextWorldShowHideEntity = new Dratavex.Theme.ToolStripMenuItem();
			this.contextMenuScene = new Dratavex.Theme.ContextMenuStrip(this.components);
			this.contextSceneEdit = new Dratavex.Theme.ToolStripMenuItem();
			this.toolStripSeparator7 = new Dratavex.Theme.ToolStripSeparator();
			this.contextScenePublish = new Dratavex.Theme.ToolStripMenuItem();
			this.toolStripSeparator8 = new Dratavex.Theme.ToolStripSeparator();
			this.toolStripMenuItemCloneScene = new Dratavex.Theme.ToolStripMenuItem();
			this.contextSceneRemove = new Dratavex.Theme.ToolStripMenuItem();
			this.contextSceneRename = new Dratavex.Theme.ToolStripMenuItem();
			this.toolStripSeparator17 = new Dratavex.Theme.ToolStripSeparator();
			this.contextSceneSave = new Dratavex.Theme.ToolStripMenuItem();
			this.groupBox1 = new Dratavex.Theme.GroupBox();
			this.numericScale = new Dratavex.Theme.NumericUpDown();
			this.label2 = new Dratavex.Theme.Label();
			this.numericRotZ = new Dratavex.Theme.NumericUpDown();
			this.numericRotY = new Dratavex.Theme.NumericUpDown();
			this.numericRotX = new Dratavex.Theme.NumericUpDown();
			this.labelRotation = new Dratavex.Theme.Label();
			this.numericPosZ = new Dratavex.Theme.NumericUpDown();
			this.numericPosY = new Dratavex.Theme.NumericUpDown();
			this.numericPosX = new Dratavex.Theme.NumericUpDown();
			this.labelObjectPosition = new Dratavex.Theme.Label();
			this.label1 = new Dratavex.Theme.Label();
			this.textBoxObjectName = new Dratavex.Theme.TextBox();
			this.buttonMouseWheel = new Dratavex.Theme.Button();
			this.groupBox2 = new Dratavex.Theme.GroupBox();
			this.pictureBoxSplash = new Dratavex.Theme.PictureBox();
			this.viewport = new Dratavex.Theme.PictureBox();
			this.vbsOnlyPictureBox = new Dratavex.Theme.PictureBox();
			this.webBrowserMain = new System.Windows.Forms.WebBrowser();
			this.ExampleJourneyWatch = new System.IO.FileSystemWatcher();
			this.toolTip = new Dratavex.Theme.ToolTip(this.components);
			this.toolStripMain.SuspendLayout();
			this.menuMain.SuspendLayout();
			this.groupBoxLJExplorer.SuspendLayout();
			this.contextMenuJourney.SuspendLayout();
			this.contextMenuRenderTarget.SuspendLayout();
			this.contextMenuScene.SuspendLayout();
			this.groupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numericPosX)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericPosY)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericPosZ)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericRotX)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericRotY)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericRotZ)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericScale)).BeginInit();
			this.groupBox2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxSplash)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.viewport)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.vbsOnlyPictureBox)).BeginInit();
			this.contextMenuCameraMode.SuspendLayout();
			this.sideBarSplit.Panel1.SuspendLayout();
			this.sideBarSplit.Panel2.SuspendLayout();
			this.sideBarSplit.SuspendLayout();
			this.groupJourneyBrowser.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.ExampleJourneyWatch)).BeginInit();
			this.SuspendLayout();
			// 
			// toolStripMain
			// 
			this.toolStripMain.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(59)))), ((int)(((byte)(59)))), ((int)(((byte)(59)))));
			this.toolStripMain.ForeColor = System.Drawing.Color.Ivory;
			this.toolStripMain.Items.AddRange(new ToolStripItem[] {
            this.toolStripNewLJ,
            this.toolStripOpenLJ,
            this.toolStripSaveAll,
            this.toolStripPublishLJ,
            this.toolStripExportLJ,
            this.toolStripButtonRunPlayer,
            this.toolStripSeparator3,
            this.toolStripButtonUndo,
            this.toolStripButtonRedo,
            this.toolStripSeparator22,
            this.toolStripButtonSelect,
            this.toolStripButtonMove,
            this.toolStripButtonRotate,
            this.toolStripButtonScale,
            this.toolStripSeparator14,
            this.toolStripButtonSnap,
            this.toolStripSeparator11,
            this.toolStripButtonCreateInteraction,
            this.toolStripButtonCreateNPC,
            this.toolStripButtonCreateObject,
            this.toolStripButtonCreateMarker,
            this.toolStripButtonCreateCamera,
            this.toolStripButtonCreateSpline,
            this.toolStripButtonCreateTriggerVolume,
            this.toolStripButtonCreateBillboard,
            this.toolStripSeparator20,
            this.toolStripButtonInteractionEditor,
            this.toolStripButtonLogicEditor,
            this.toolStripButtonEntityList,
            this.toolStripButtonSettings,
            this.toolStripButtonVariableEditor,
            this.toolStripSeparator6,
            this.toolStripButtonCameraMode});
			this.toolStripMain.ImageScalingSize = new System.Drawing.Size(32, 32);
			this.toolStripMain.Location = new System.Drawing.Point(0, 24);
			this.toolStripMain.Name = "toolStripMain";
			this.toolStripMain.Size = new System.Drawing.Size(1016, 39);
			this.toolStripMain.TabIndex = 1;
			this.toolStripMain.Text = "Tools";
			// 
			// toolStripNewLJ
			// 
			this.toolStripNewLJ.AutoSize = false;
			this.toolStripNewLJ.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripNewLJ.Image = ((System.Drawing.Image)(resources.GetObject("toolStripNewLJ.Image")));
			this.toolStripNewLJ.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.toolStripNewLJ.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripNewLJ.Name = "toolStripNewLJ";
			this.toolStripNewLJ.Size = new System.Drawing.Size(36, 34);
			this.toolStripNewLJ.Text = "New Journey File";
			this.toolStripNewLJ.Click += new System.EventHandler(this.OnNewLearningJourney);
			// 
			// toolStripOpenLJ
			// 
			this.toolStripOpenLJ.AutoSize = false;
			this.toolStripOpenLJ.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripOpenLJ.Image = ((System.Drawing.Image)(resources.GetObject("toolStripOpenLJ.Image")));
			this.toolStripOpenLJ.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.toolStripOpenLJ.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripOpenLJ.Name = "toolStripOpenLJ";
			this.toolStripOpenLJ.Size = new System.Drawing.Size(36, 34);
			this.toolStripOpenLJ.Text = "Open Journey File";
			this.toolStripOpenLJ.Click += new System.EventHandler(this.OnOpenLearningJourney);
			// 
			// toolStripSaveAll
			// 
			this.toolStripSaveAll.AutoSize = false;
			this.toolStripSaveAll.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripSaveAll.Image = ((System.Drawing.Image)(resources.GetObject("toolStripSaveAll.Image")));
			this.toolStripSaveAll.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.toolStripSaveAll.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripSaveAll.Name = "toolStripSaveAll";
			this.toolStripSaveAll.Size = new System.Drawing.Size(36, 34);
			this.toolStripSaveAll.Text = "Save All";
			this.toolStripSaveAll.Click += new System.EventHandler(this.OnSaveAll);
			// 
			// toolStripPublishLJ
			// 
			this.toolStripPublishLJ.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripPublishLJ.Enabled = false;
			this.toolStripPublishLJ.Image = ((System.Drawing.Image)(resources.GetObject("toolStripPublishLJ.Image")));
			this.toolStripPublishLJ.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripPublishLJ.Name = "toolStripPublishLJ";
			this.toolStripPublishLJ.Size = new System.Drawing.Size(36, 36);
			this.toolStripPublishLJ.Text = "Publish Journey File";
			this.toolStripPublishLJ.Click += new System.EventHandler(this.OnPublishJourney);
			// 
			// toolStripExportLJ
			// 
			this.toolStripExportLJ.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripExportLJ.Enabled = false;
			this.toolStripExportLJ.Image = ((System.Drawing.Image)(resources.GetObject("toolStripExportLJ.Image")));
			this.toolStripExportLJ.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripExportLJ.Name = "toolStripExportLJ";
			this.toolStripExportLJ.Size = new System.Drawing.Size(36, 36);
			this.toolStripExportLJ.Text = "Export Journey";
			this.toolStripExportLJ.Click += new System.EventHandler(this.OnExportJourney);
			// 
			// toolStripButtonRunPlayer
			// 
			this.toolStripButtonRunPlayer.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripButtonRunPlayer.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.toolStripButtonRunPlayer.ForeColor = System.Drawing.Color.ForestGreen;
			this.toolStripButtonRunPlayer.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonRunPlayer.Image")));
			this.toolStripButtonRunPlayer.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButtonRunPlayer.Name = "toolStripButtonRunPlayer";
			this.toolStripButtonRunPlayer.Size = new System.Drawing.Size(36, 36);
			this.toolStripButtonRunPlayer.ToolTipText = "Run Player";
			this.toolStripButtonRunPlayer.Click += new System.EventHandler(this.toolStripButtonRunPlayer_Click);
			// 
			// toolStripSeparator3
			// 
			this.toolStripSeparator3.Name = "toolStripSeparator3";
			this.toolStripSeparator3.Size = new System.Drawing.Size(6, 39);
			// 
			// toolStripButtonUndo
			// 
			this.toolStripButtonUndo.AutoSize = false;
			this.toolStripButtonUndo.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripButtonUndo.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonUndo.Image")));
			this.toolStripButtonUndo.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.toolStripButtonUndo.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButtonUndo.Name = "toolStripButtonUndo";
			this.toolStripButtonUndo.Size = new System.Drawing.Size(36, 34);
			this.toolStripButtonUndo.Text = "Undo";
			this.toolStripButtonUndo.Click += new System.EventHandler(this.OnUndo);
			// 
			// toolStripButtonRedo
			// 
			this.toolStripButtonRedo.AutoSize = false;
			this.toolStripButtonRedo.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripButtonRedo.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonRedo.Image")));
			this.toolStripButtonRedo.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.toolStripButtonRedo.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButtonRedo.Name = "toolStripButtonRedo";
			this.toolStripButtonRedo.Size = new System.Drawing.Size(36, 34);
			this.toolStripButtonRedo.Text = "Redo";
			this.toolStripButtonRedo.Click += new System.EventHandler(this.OnRedo);
			// 
			// toolStripSeparator22
			// 
			this.toolStripSeparator22.Name = "toolStripSeparator22";
			this.toolStripSeparator22.Size = new System.Drawing.Size(6, 39);
			// 
			// toolStripButtonSelect
			// 
			this.toolStripButtonSelect.AutoSize = false;
			this.toolStripButtonSelect.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripButtonSelect.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonSelect.Image")));
			this.toolStripButtonSelect.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.toolStripButtonSelect.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButtonSelect.Name = "toolStripButtonSelect";
			this.toolStripButtonSelect.Size = new System.Drawing.Size(36, 34);
			this.toolStripButtonSelect.Text = "Select";
			this.toolStripButtonSelect.Click += new System.EventHandler(this.OnMouseModeSelect);
			// 
			// toolStripButtonMove
			// 
			this.toolStripButtonMove.AutoSize = false;
			this.toolStripButtonMove.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripButtonMove.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonMove.Image")));
			this.toolStripButtonMove.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.toolStripButtonMove.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButtonMove.Name = "toolStripButtonMove";
			this.toolStripButtonMove.Size = new System.Drawing.Size(36, 34);
			this.toolStripButtonMove.Text = "Move";
			this.toolStripButtonMove.Click += new System.EventHandler(this.OnMouseModeMove);
			// 
			// toolStripButtonRotate
			// 
			this.toolStripButtonRotate.AutoSize = false;
			this.toolStripButtonRotate.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripButtonRotate.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonRotate.Image")));
			this.toolStripButtonRotate.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.toolStripButtonRotate.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButtonRotate.Name = "toolStripButtonRotate";
			this.toolStripButtonRotate.Size = new System.Drawing.Size(36, 34);
			this.toolStripButtonRotate.Text = "Rotate";
			this.toolStripButtonRotate.Click += new System.EventHandler(this.OnMouseModeRotate);
			// 
			// toolStripButtonScale
			// 
			this.toolStripButtonScale.AutoSize = false;
			this.toolStripButtonScale.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripButtonScale.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonScale.Image")));
			this.toolStripButtonScale.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.toolStripButtonScale.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButtonScale.Name = "toolStripButtonScale";
			this.toolStripButtonScale.Size = new System.Drawing.Size(36, 34);
			this.toolStripButtonScale.Text = "Scale";
			this.toolStripButtonScale.Click += new System.EventHandler(this.OnMouseModeScale);
			// 
			// toolStripSeparator14
			// 
			this.toolStripSeparator14.Name = "toolStripSeparator14";
			this.toolStripSeparator14.Size = new System.Drawing.Size(6, 39);
			// 
			// toolStripButtonSnap
			// 
			this.toolStripButtonSnap.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripButtonSnap.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonSnap.Image")));
			this.toolStripButtonSnap.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.toolStripButtonSnap.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButtonSnap.Name = "toolStripButtonSnap";
			this.toolStripButtonSnap.Size = new System.Drawing.Size(36, 36);
			this.toolStripButtonSnap.Text = "Snap to World";
			this.toolStripButtonSnap.Click += new System.EventHandler(this.OnToggleSnapToWorld);
			// 
			// toolStripSeparator11
			// 
			this.toolStripSeparator11.Name = "toolStripSeparator11";
			this.toolStripSeparator11.Size = new System.Drawing.Size(6, 39);
			// 
			// toolStripButtonCreateInteraction
			// 
			this.toolStripButtonCreateInteraction.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripButtonCreateInteraction.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonCreateInteraction.Image")));
			this.toolStripButtonCreateInteraction.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButtonCreateInteraction.Name = "toolStripButtonCreateInteraction";
			this.toolStripButtonCreateInteraction.Size = new System.Drawing.Size(36, 36);
			this.toolStripButtonCreateInteraction.Text = "Create Interaction";
			this.toolStripButtonCreateInteraction.Click += new System.EventHandler(this.OnCreateInteraction);
			// 
			// toolStripButtonCreateNPC
			// 
			this.toolStripButtonCreateNPC.AutoSize = false;
			this.toolStripButtonCreateNPC.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripButtonCreateNPC.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonCreateNPC.Image")));
			this.toolStripButtonCreateNPC.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.toolStripButtonCreateNPC.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButtonCreateNPC.Name = "toolStripButtonCreateNPC";
			this.toolStripButtonCreateNPC.Size = new System.Drawing.Size(36, 34);
			this.toolStripButtonCreateNPC.Text = "Create Character";
			this.toolStripButtonCreateNPC.Click += new System.EventHandler(this.OnCreateNPC);
			// 
			// toolStripButtonCreateObject
			// 
			this.toolStripButtonCreateObject.AutoSize = false;
			this.toolStripButtonCreateObject.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripButtonCreateObject.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonCreateObject.Image")));
			this.toolStripButtonCreateObject.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.toolStripButtonCreateObject.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButtonCreateObject.Name = "toolStripButtonCreateObject";
			this.toolStripButtonCreateObject.Size = new System.Drawing.Size(36, 34);
			this.toolStripButtonCreateObject.Text = "Create Object";
			this.toolStripButtonCreateObject.Click += new System.EventHandler(this.OnCreateObject);
			// 
			// toolStripButtonCreateMarker
			// 
			this.toolStripButtonCreateMarker.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripButtonCreateMarker.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonCreateMarker.Image")));
			this.toolStripButtonCreateMarker.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButtonCreateMarker.Name = "toolStripButtonCreateMarker";
			this.toolStripButtonCreateMarker.Size = new System.Drawing.Size(36, 36);
			this.toolStripButtonCreateMarker.Text = "Create Marker";
			this.toolStripButtonCreateMarker.Click += new System.EventHandler(this.OnCreateMarker);
			// 
			// toolStripButtonCreateCamera
			// 
			this.toolStripButtonCreateCamera.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripButtonCreateCamera.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonCreateCamera.Image")));
			this.toolStripButtonCreateCamera.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButtonCreateCamera.Name = "toolStripButtonCreateCamera";
			this.toolStripButtonCreateCamera.Size = new System.Drawing.Size(36, 36);
			this.toolStripButtonCreateCamera.Text = "Create Camera";
			this.toolStripButtonCreateCamera.Click += new System.EventHandler(this.OnCreateCamera);
			// 
			// toolStripButtonCreateSpline
			// 
			this.toolStripButtonCreateSpline.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripButtonCreateSpline.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonCreateSpline.Image")));
			this.toolStripButtonCreateSpline.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButtonCreateSpline.Name = "toolStripButtonCreateSpline";
			this.toolStripButtonCreateSpline.Size = new System.Drawing.Size(36, 36);
			this.toolStripButtonCreateSpline.Text = "Create Path";
			this.toolStripButtonCreateSpline.Click += new System.EventHandler(this.OnCreateSpline);
			// 
			// toolStripButtonCreateTriggerVolume
			// 
			this.toolStripButtonCreateTriggerVolume.AutoSize = false;
			this.toolStripButtonCreateTriggerVolume.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripButtonCreateTriggerVolume.Image = (System.Drawing.Image)Resources.ResourceManager.GetObject("IconTriggerVolume");
			this.toolStripButtonCreateTriggerVolume.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButtonCreateTriggerVolume.Name = "toolStripButtonCreateTriggerVolume";
			this.toolStripButtonCreateTriggerVolume.Size = new System.Drawing.Size(36, 36);
			this.toolStripButtonCreateTriggerVolume.Text = "Create Trigger Volume";
			this.toolStripButtonCreateTriggerVolume.Click += new System.EventHandler(this.OnCreateTriggerVolume);
			// 
			// toolStripButtonCreateBillboard
			// 
			this.toolStripButtonCreateBillboard.AutoSize = false;
			this.toolStripButtonCreateBillboard.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripButtonCreateBillboard.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonCreateBillboard.Image")));
			this.toolStripButtonCreateBillboard.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButtonCreateBillboard.Name = "toolStripButtonCreateBillboard";
			this.toolStripButtonCreateBillboard.Size = new System.Drawing.Size(36, 36);
			this.toolStripButtonCreateBillboard.Text = "Create Billboard";
			this.toolStripButtonCreateBillboard.Click += new System.EventHandler(this.OnCreateBillboard);
			// 
			// toolStripSeparator20
			// 
			this.toolStripSeparator20.Name = "toolStripSeparator20";
			this.toolStripSeparator20.Size = new System.Drawing.Size(6, 39);
			// 
			// toolStripButtonInteractionEditor
			// 
			this.toolStripButtonInteractionEditor.AutoSize = false;
			this.toolStripButtonInteractionEditor.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripButtonInteractionEditor.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonInteractionEditor.Image")));
			this.toolStripButtonInteractionEditor.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.toolStripButtonInteractionEditor.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButtonInteractionEditor.Name = "toolStripButtonInteractionEditor";
			this.toolStripButtonInteractionEditor.Size = new System.Drawing.Size(36, 34);
			this.toolStripButtonInteractionEditor.Text = "Interaction Editor";
			this.toolStripButtonInteractionEditor.Click += new System.EventHandler(this.OnShowInteractionEditor);
			// 
			// toolStripButtonLogicEditor
			// 
			this.toolStripButtonLogicEditor.AutoSize = false;
			this.toolStripButtonLogicEditor.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripButtonLogicEditor.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonLogicEditor.Image")));
			this.toolStripButtonLogicEditor.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.toolStripButtonLogicEditor.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButtonLogicEditor.Name = "toolStripButtonLogicEditor";
			this.toolStripButtonLogicEditor.Size = new System.Drawing.Size(36, 34);
			this.toolStripButtonLogicEditor.Text = "Scene Flow";
			this.toolStripButtonLogicEditor.Click += new System.EventHandler(this.OnShowLogicEditor);
			// 
			// toolStripButtonEntityList
			// 
			this.toolStripButtonEntityList.AutoSize = false;
			this.toolStripButtonEntityList.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripButtonEntityList.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonEntityList.Image")));
			this.toolStripButtonEntityList.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButtonEntityList.Name = "toolStripButtonEntityList";
			this.toolStripButtonEntityList.Size = new System.Drawing.Size(36, 34);
			this.toolStripButtonEntityList.Text = "Entity List";
			this.toolStripButtonEntityList.Click += new System.EventHandler(this.OnShowEntityList);
			// 
			// toolStripButtonSettings
			// 
			this.toolStripButtonSettings.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripButtonSettings.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonSettings.Image")));
			this.toolStripButtonSettings.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButtonSettings.Name = "toolStripButtonSettings";
			this.toolStripButtonSettings.Size = new System.Drawing.Size(36, 36);
			this.toolStripButtonSettings.Text = "Settings";
			this.toolStripButtonSettings.Click += new System.EventHandler(this.OnShowSettings);
			// 
			// toolStripButtonVariableEditor
			// 
			this.toolStripButtonVariableEditor.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripButtonVariableEditor.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonVariableEditor.Image")));
			this.toolStripButtonVariableEditor.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButtonVariableEditor.Name = "toolStripButtonVariableEditor";
			this.toolStripButtonVariableEditor.Size = new System.Drawing.Size(36, 36);
			this.toolStripButtonVariableEditor.Text = "Variable Editor";
			this.toolStripButtonVariableEditor.Click += new System.EventHandler(this.OnShowVariableEditor);
			// 
			// toolStripSeparator6
			// 
			this.toolStripSeparator6.Name = "toolStripSeparator6";
			this.toolStripSeparator6.Size = new System.Drawing.Size(6, 39);
			// 
			// toolStripButtonCameraMode
			// 
			this.toolStripButtonCameraMode.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripButtonCameraMode.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonCameraMode.Image")));
			this.toolStripButtonCameraMode.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButtonCameraMode.Name = "toolStripButtonCameraMode";
			this.toolStripButtonCameraMode.Size = new System.Drawing.Size(36, 36);
			this.toolStripButtonCameraMode.Text = "Camera mode";
			this.toolStripButtonCameraMode.Click += new System.EventHandler(this.OnCameraModeChange);
			// 
			// menuMain
			// 
			this.menuMain.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(59)))), ((int)(((byte)(59)))), ((int)(((byte)(59)))));
			this.menuMain.ForeColor = System.Drawing.Color.Ivory;
			this.menuMain.Items.AddRange(new ToolStripItem[] {
            this.menuFile,
            this.menuEdit,
            this.menuCreate,
            this.menuTools,
            this.menuView,
            this.licenseToolStripMenuItem,
            this.helpToolStripMenuItem});
			this.menuMain.Location = new System.Drawing.Point(0, 0);
			this.menuMain.Name = "menuMain";
			this.menuMain.Size = new System.Drawing.Size(1016, 24);
			this.menuMain.TabIndex = 0;
			this.menuMain.Text = "menuStrip1";
			// 
			// menuFile
			// 
			this.menuFile.DropDownItems.AddRange(new ToolStripItem[] {
            this.menuFileNewLJ,
            this.menuFileOpenLJ,
            this.toolStripSeparator1,
            this.menuFileSaveAll,
            this.menuFileSaveAs,
            this.toolStripSeparator2,
            this.menuFilePublishLJ,
            this.menuFileExportLJ,
            this.toolStripSeparator15,
            this.contextMRU,
            this.toolStripSeparator18,
            this.menuImport,
            this.toolStripSeparator16,
            this.menuFileExit});
			this.menuFile.Name = "menuFile";
			this.menuFile.Size = new System.Drawing.Size(37, 20);
			this.menuFile.Text = "File";
			// 
			// menuFileNewLJ
			// 
			this.menuFileNewLJ.Image = ((System.Drawing.Image)(resources.GetObject("menuFileNewLJ.Image")));
			this.menuFileNewLJ.Name = "menuFileNewLJ";
			this.menuFileNewLJ.Size = new System.Drawing.Size(248, 22);
			this.menuFileNewLJ.Text = "New Learning Journey...";
			this.menuFileNewLJ.Click += new System.EventHandler(this.OnNewLearningJourney);
			// 
			// menuFileOpenLJ
			// 
			this.menuFileOpenLJ.Image = ((System.Drawing.Image)(resources.GetObject("menuFileOpenLJ.Image")));
			this.menuFileOpenLJ.Name = "menuFileOpenLJ";
			this.menuFileOpenLJ.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.O)));
			this.menuFileOpenLJ.Size = new System.Drawing.Size(248, 22);
			this.menuFileOpenLJ.Text = "Open Learning Journey...";
			this.menuFileOpenLJ.Click += new System.EventHandler(this.OnOpenLearningJourney);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(245, 6);
			// 
			// menuFileSaveAll
			// 
			this.menuFileSaveAll.Image = ((System.Drawing.Image)(resources.GetObject("menuFileSaveAll.Image")));
			this.menuFileSaveAll.Name = "menuFileSaveAll";
			this.menuFileSaveAll.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S)));
			this.menuFileSaveAll.Size = new System.Drawing.Size(248, 22);
			this.menuFileSaveAll.Text = "Save All";
			this.menuFileSaveAll.Click += new System.EventHandler(this.OnSaveAll);
			// 
			// menuFileSaveAs
			// 
			this.menuFileSaveAs.Name = "menuFileSaveAs";
			this.menuFileSaveAs.Size = new System.Drawing.Size(248, 22);
			this.menuFileSaveAs.Text = "Save As...";
			this.menuFileSaveAs.Click += new System.EventHandler(this.OnSaveAs);
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			this.toolStripSeparator2.Size = new System.Drawing.Size(245, 6);
			// 
			// menuFilePublishLJ
			// 
			this.menuFilePublishLJ.Enabled = false;
			this.menuFilePublishLJ.Image = ((System.Drawing.Image)(resources.GetObject("menuFilePublishLJ.Image")));
			this.menuFilePublishLJ.Name = "menuFilePublishLJ";
			this.menuFilePublishLJ.Size = new System.Drawing.Size(248, 22);
			this.menuFilePublishLJ.Text = "Publish Journey";
			this.menuFilePublishLJ.Click += new System.EventHandler(this.OnPublishJourney);
			// 
			// menuFileExportLJ
			// 
			this.menuFileExportLJ.Enabled = false;
			this.menuFileExportLJ.Image = ((System.Drawing.Image)(resources.GetObject("menuFileExportLJ.Image")));
			this.menuFileExportLJ.Name = "menuFileExportLJ";
			this.menuFileExportLJ.Size = new System.Drawing.Size(248, 22);
			this.menuFileExportLJ.Text = "Export Journey";
			this.menuFileExportLJ.Click += new System.EventHandler(this.OnExportJourney);
			// 
			// toolStripSeparator15
			// 
			this.toolStripSeparator15.Name = "toolStripSeparator15";
			this.toolStripSeparator15.Size = new System.Drawing.Size(245, 6);
			// 
			// contextMRU
			// 
			this.contextMRU.Name = "contextMRU";
			this.contextMRU.Size = new System.Drawing.Size(248, 22);
			this.contextMRU.Text = "Recent Files";
			// 
			// toolStripSeparator18
			// 
			this.toolStripSeparator18.Name = "toolStripSeparator18";
			this.toolStripSeparator18.Size = new System.Drawing.Size(245, 6);
			// 
			// menuImport
			// 
			this.menuImport.DropDownItems.AddRange(new ToolStripItem[] {
            this.menuImportInteractions});
			this.menuImport.Name = "menuImport";
			this.menuImport.Size = new System.Drawing.Size(248, 22);
			this.menuImport.Text = "Import...";
			// 
			// menuImportInteractions
			// 
			this.menuImportInteractions.Name = "menuImportInteractions";
			this.menuImportInteractions.Size = new System.Drawing.Size(136, 22);
			this.menuImportInteractions.Text = "Interactions";
			this.menuImportInteractions.Click += new System.EventHandler(this.menuImportInteractions_Click);
			// 
			// toolStripSeparator16
			// 
			this.toolStripSeparator16.Name = "toolStripSeparator16";
			this.toolStripSeparator16.Size = new System.Drawing.Size(245, 6);
			// 
			// menuFileExit
			// 
			this.menuFileExit.Name = "menuFileExit";
			this.menuFileExit.Size = new System.Drawing.Size(248, 22);
			this.menuFileExit.Text = "Exit";
			this.menuFileExit.Click += new System.EventHandler(this.OnExit);
			// 
			// menuEdit
			// 
			this.menuEdit.DropDownItems.AddRange(new ToolStripItem[] {
            this.menuEditUndo,
            this.menuEditRedo,
            this.toolStripSeparator13,
            this.menuEditClone,
            this.menuEditEdit,
            this.menuEditDelete});
			this.menuEdit.Name = "menuEdit";
			this.menuEdit.Size = new System.Drawing.Size(39, 20);
			this.menuEdit.Text = "Edit";
			// 
			// menuEditUndo
			// 
			this.menuEditUndo.Image = ((System.Drawing.Image)(resources.GetObject("menuEditUndo.Image")));
			this.menuEditUndo.Name = "menuEditUndo";
			this.menuEditUndo.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Z)));
			this.menuEditUndo.Size = new System.Drawing.Size(155, 22);
			this.menuEditUndo.Text = "Undo";
			this.menuEditUndo.Click += new System.EventHandler(this.OnUndo);
			// 
			// menuEditRedo
			// 
			this.menuEditRedo.Image = ((System.Drawing.Image)(resources.GetObject("menuEditRedo.Image")));
			this.menuEditRedo.Name = "menuEditRedo";
			this.menuEditRedo.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Y)));
			this.menuEditRedo.Size = new System.Drawing.Size(155, 22);
			this.menuEditRedo.Text = "Redo";
			this.menuEditRedo.Click += new System.EventHandler(this.OnRedo);
			// 
			// toolStripSeparator13
			// 
			this.toolStripSeparator13.Name = "toolStripSeparator13";
			this.toolStripSeparator13.Size = new System.Drawing.Size(152, 6);
			// 
			// menuEditClone
			// 
			this.menuEditClone.Image = ((System.Drawing.Image)(resources.GetObject("menuEditClone.Image")));
			this.menuEditClone.Name = "menuEditClone";
			this.menuEditClone.ShortcutKeyDisplayString = "Ctrl+V";
			this.menuEditClone.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.V)));
			this.menuEditClone.Size = new System.Drawing.Size(155, 22);
			this.menuEditClone.Text = "Clone...";
			this.menuEditClone.Click += new System.EventHandler(this.OnCloneSelected);
			// 
			// menuEditEdit
			// 
			this.menuEditEdit.Image = ((System.Drawing.Image)(resources.GetObject("menuEditEdit.Image")));
			this.menuEditEdit.Name = "menuEditEdit";
			this.menuEditEdit.Size = new System.Drawing.Size(155, 22);
			this.menuEditEdit.Text = "Edit...";
			this.menuEditEdit.Click += new System.EventHandler(this.OnEditSelected);
			// 
			// menuEditDelete
			// 
			this.menuEditDelete.Image = ((System.Drawing.Image)(resources.GetObject("menuEditDelete.Image")));
			this.menuEditDelete.Name = "menuEditDelete";
			this.menuEditDelete.ShortcutKeyDisplayString = "Del";
			this.menuEditDelete.Size = new System.Drawing.Size(155, 22);
			this.menuEditDelete.Text = "Delete";
			this.menuEditDelete.Click += new System.EventHandler(this.OnDeleteSelected);
			// 
			// menuCreate
			// 
			this.menuCreate.DropDownItems.AddRange(new ToolStripItem[] {
            this.menuCreateInteraction,
            this.menuCreateNPC,
            this.menuCreateObject,
            this.menuCreateMarker,
            this.menuCreateMarkerAtCurrentCamera,
            this.menuCreateCamera,
            this.menuCreateSpline,
            this.menuCreateTriggerVolume,
            this.menuCreateBillboard});
			this.menuCreate.Name = "menuCreate";
			this.menuCreate.Size = new System.Drawing.Size(53, 20);
			this.menuCreate.Text = "Create";
			// 
			// menuCreateInteraction
			// 
			this.menuCreateInteraction.Image = ((System.Drawing.Image)(resources.GetObject("menuCreateInteraction.Image")));
			this.menuCreateInteraction.Name = "menuCreateInteraction";
			this.menuCreateInteraction.Size = new System.Drawing.Size(216, 22);
			this.menuCreateInteraction.Text = "Interaction...";
			this.menuCreateInteraction.Click += new System.EventHandler(this.OnCreateInteraction);
			// 
			// menuCreateNPC
			// 
			this.menuCreateNPC.Image = ((System.Drawing.Image)(resources.GetObject("menuCreateNPC.Image")));
			this.menuCreateNPC.Name = "menuCreateNPC";
			this.menuCreateNPC.Size = new System.Drawing.Size(216, 22);
			this.menuCreateNPC.Text = "Character...";
			this.menuCreateNPC.Click += new System.EventHandler(this.OnCreateNPC);
			// 
			// menuCreateObject
			// 
			this.menuCreateObject.Image = ((System.Drawing.Image)(resources.GetObject("menuCreateObject.Image")));
			this.menuCreateObject.Name = "menuCreateObject";
			this.menuCreateObject.Size = new System.Drawing.Size(216, 22);
			this.menuCreateObject.Text = "Object...";
			this.menuCreateObject.Click += new System.EventHandler(this.OnCreateObject);
			// 
			// menuCreateMarker
			// 
			this.menuCreateMarker.Image = ((System.Drawing.Image)(resources.GetObject("menuCreateMarker.Image")));
			this.menuCreateMarker.Name = "menuCreateMarker";
			this.menuCreateMarker.Size = new System.Drawing.Size(216, 22);
			this.menuCreateMarker.Text = "Marker...";
			this.menuCreateMarker.Click += new System.EventHandler(this.OnCreateMarker);
			// 
			// menuCreateMarkerAtCurrentCamera
			// 
			this.menuCreateMarkerAtCurrentCamera.Image = ((System.Drawing.Image)(resources.GetObject("menuCreateMarkerAtCurrentCamera.Image")));
			this.menuCreateMarkerAtCurrentCamera.Name = "menuCreateMarkerAtCurrentCamera";
			this.menuCreateMarkerAtCurrentCamera.Size = new System.Drawing.Size(216, 22);
			this.menuCreateMarkerAtCurrentCamera.Text = "Marker at current camera...";
			this.menuCreateMarkerAtCurrentCamera.Click += new System.EventHandler(this.OnCreateMarkerAtCurrentCamera);
			// 
			// menuCreateCamera
			// 
			this.menuCreateCamera.Image = ((System.Drawing.Image)(resources.GetObject("menuCreateCamera.Image")));
			this.menuCreateCamera.Name = "menuCreateCamera";
			this.menuCreateCamera.Size = new System.Drawing.Size(216, 22);
			this.menuCreateCamera.Text = "Camera...";
			this.menuCreateCamera.Click += new System.EventHandler(this.OnCreateCamera);
			// 
			// menuCreateSpline
			// 
			this.menuCreateSpline.Image = ((System.Drawing.Image)(resources.GetObject("menuCreateSpline.Image")));
			this.menuCreateSpline.Name = "menuCreateSpline";
			this.menuCreateSpline.Size = new System.Drawing.Size(216, 22);
			this.menuCreateSpline.Text = "Path...";
			this.menuCreateSpline.Click += new System.EventHandler(this.OnCreateSpline);
			// 
			// menuCreateTriggerVolume
			// 
			this.menuCreateTriggerVolume.Image = (System.Drawing.Image)Resources.ResourceManager.GetObject("IconTriggerVolume");
			this.menuCreateTriggerVolume.Name = "menuCreateTriggerVolume";
			this.menuCreateTriggerVolume.Size = new System.Drawing.Size(216, 22);
			this.menuCreateTriggerVolume.Text = "Trigger volume...";
			this.menuCreateTriggerVolume.Click += new System.EventHandler(this.OnCreateTriggerVolume);
			// 
			// menuCreateBillboard
			// 
			this.menuCreateBillboard.Image = ((System.Drawing.Image)(resources.GetObject("menuCreateBillboard.Image")));
			this.menuCreateBillboard.Name = "menuCreateBillboard";
			this.menuCreateBillboard.Size = new System.Drawing.Size(216, 22);
			this.menuCreateBillboard.Text = "Billboard...";
			this.menuCreateBillboard.Click += new System.EventHandler(this.OnCreateBillboard);
			// 
			// menuTools
			// 
			this.menuTools.DropDownItems.AddRange(new ToolStripItem[] {
            this.menuToolsOptions,
            this.menuImportAssets,
            this.menuExportAssets,
            this.menuPublishCleanUp,
            this.getContentToolStripMenuItem});
			this.menuTools.Name = "menuTools";
			this.menuTools.Size = new System.Drawing.Size(48, 20);
			this.menuTools.Text = "Tools";
			// 
			// menuToolsOptions
			// 
			this.menuToolsOptions.Name = "menuToolsOptions";
			this.menuToolsOptions.Size = new System.Drawing.Size(164, 22);
			this.menuToolsOptions.Text = "Options...";
			this.menuToolsOptions.Click += new System.EventHandler(this.OnToolOptions);
			// 
			// menuImportAssets
			// 
			this.menuImportAssets.Name = "menuImportAssets";
			this.menuImportAssets.Size = new System.Drawing.Size(164, 22);
			this.menuImportAssets.Text = "Import assets...";
			this.menuImportAssets.Click += new System.EventHandler(this.OnImportAssets);
			// 
			// menuExportAssets
			// 
			this.menuExportAssets.Name = "menuExportAssets";
			this.menuExportAssets.Size = new System.Drawing.Size(164, 22);
			this.menuExportAssets.Text = "Export assets...";
			this.menuExportAssets.Click += new System.EventHandler(this.OnExportAssets);
			// 
			// menuPublishCleanUp
			// 
			this.menuPublishCleanUp.Name = "menuPublishCleanUp";
			this.menuPublishCleanUp.Size = new System.Drawing.Size(164, 22);
			this.menuPublishCleanUp.Text = "Publish Clean Up";
			this.menuPublishCleanUp.Visible = false;
			this.menuPublishCleanUp.Click += new System.EventHandler(this.OnCleanUpPublish);
			// 
			// getContentToolStripMenuItem
			// 
			this.getContentToolStripMenuItem.Name = "getContentToolStripMenuItem";
			this.getContentToolStripMenuItem.Size = new System.Drawing.Size(164, 22);
			this.getContentToolStripMenuItem.Text = "Get Content";
			this.getContentToolStripMenuItem.Click += new System.EventHandler(this.getContentToolStripMenuItem_Click);
			// 
			// menuView
			// 
			this.menuView.DropDownItems.AddRange(new ToolStripItem[] {
            this.menuViewInteractionEditor,
            this.menuViewLogicEditor,
            this.menuViewEntityList,
            this.menuViewSettings,
            this.menuViewVariableEditor,
            this.menuViewCScriptEditor,
            this.menuViewUserDependencies,
            this.menuViewEntityDisplayOptions});
			this.menuView.Name = "menuView";
			this.menuView.Size = new System.Drawing.Size(44, 20);
			this.menuView.Text = "View";
			// 
			// menuViewInteractionEditor
			// 
			this.menuViewInteractionEditor.Image = ((System.Drawing.Image)(resources.GetObject("menuViewInteractionEditor.Image")));
			this.menuViewInteractionEditor.Name = "menuViewInteractionEditor";
			this.menuViewInteractionEditor.Size = new System.Drawing.Size(190, 22);
			this.menuViewInteractionEditor.Text = "Interaction Editor";
			this.menuViewInteractionEditor.Click += new System.EventHandler(this.OnShowInteractionEditor);
			// 
			// menuViewLogicEditor
			// 
			this.menuViewLogicEditor.Image = ((System.Drawing.Image)(resources.GetObject("menuViewLogicEditor.Image")));
			this.menuViewLogicEditor.Name = "menuViewLogicEditor";
			this.menuViewLogicEditor.Size = new System.Drawing.Size(190, 22);
			this.menuViewLogicEditor.Text = "Scene Flow";
			this.menuViewLogicEditor.Click += new System.EventHandler(this.OnShowLogicEditor);
			// 
			// menuViewEntityList
			// 
			this.menuViewEntityList.Image = ((System.Drawing.Image)(resources.GetObject("menuViewEntityList.Image")));
			this.menuViewEntityList.Name = "menuViewEntityList";
			this.menuViewEntityList.Size = new System.Drawing.Size(190, 22);
			this.menuViewEntityList.Text = "Entity List";
			this.menuViewEntityList.Click += new System.EventHandler(this.OnShowEntityList);
			// 
			// menuViewSettings
			// 
			this.menuViewSettings.Image = ((System.Drawing.Image)(resources.GetObject("menuViewSettings.Image")));
			this.menuViewSettings.Name = "menuViewSettings";
			this.menuViewSettings.Size = new System.Drawing.Size(190, 22);
			this.menuViewSettings.Text = "Settings";
			this.menuViewSettings.Click += new System.EventHandler(this.OnShowSettings);
			// 
			// menuViewVariableEditor
			// 
			this.menuViewVariableEditor.Image = ((System.Drawing.Image)(resources.GetObject("menuViewVariableEditor.Image")));
			this.menuViewVariableEditor.Name = "menuViewVariableEditor";
			this.menuViewVariableEditor.Size = new System.Drawing.Size(190, 22);
			this.menuViewVariableEditor.Text = "Variable Editor";
			this.menuViewVariableEditor.Click += new System.EventHandler(this.OnShowVariableEditor);
			// 
			// menuViewCScriptEditor
			// 
			this.menuViewCScriptEditor.Name = "menuViewCScriptEditor";
			this.menuViewCScriptEditor.Size = new System.Drawing.Size(190, 22);
			this.menuViewCScriptEditor.Text = "CScript Editor";
			this.menuViewCScriptEditor.Click += new System.EventHandler(this.OnCScriptEditor);
			// 
			// menuViewUserDependencies
			// 
			this.menuViewUserDependencies.Name = "menuViewUserDependencies";
			this.menuViewUserDependencies.Size = new System.Drawing.Size(190, 22);
			this.menuViewUserDependencies.Text = "User Dependencies";
			this.menuViewUserDependencies.Click += new System.EventHandler(this.OnUserDependencies);
			// 
			// menuViewEntityDisplayOptions
			// 
			this.menuViewEntityDisplayOptions.DropDownItems.AddRange(new ToolStripItem[] {
            this.menuViewShowAllEntities,
            this.menuViewHideAllEntities,
            this.menuViewShowAllOfType,
            this.menuViewHideAllOfType});
			this.menuViewEntityDisplayOptions.Name = "menuViewEntityDisplayOptions";
			this.menuViewEntityDisplayOptions.Size = new System.Drawing.Size(190, 22);
			this.menuViewEntityDisplayOptions.Text = "Entity Display Options";
			this.menuViewEntityDisplayOptions.Click += new System.EventHandler(this.OnEntityDisplayOptions);
			// 
			// menuViewShowAllEntities
			// 
			this.menuViewShowAllEntities.Name = "menuViewShowAllEntities";
			this.menuViewShowAllEntities.Size = new System.Drawing.Size(165, 22);
			this.menuViewShowAllEntities.Text = "Show All Entities";
			this.menuViewShowAllEntities.Click += new System.EventHandler(this.OnShowAllEntities);
			// 
			// menuViewHideAllEntities
			// 
			this.menuViewHideAllEntities.Name = "menuViewHideAllEntities";
			this.menuViewHideAllEntities.Size = new System.Drawing.Size(165, 22);
			this.menuViewHideAllEntities.Text = "Hide All Entities";
			this.menuViewHideAllEntities.Click += new System.EventHandler(this.OnHideAllEntities);
			// 
			// menuViewShowAllOfType
			// 
			this.menuViewShowAllOfType.DropDownItems.AddRange(new ToolStripItem[] {
            this.menuViewShowAllCharacters,
            this.menuViewShowAllObjects,
            this.menuViewShowAllMarkers,
            this.menuViewShowAllCameras,
            this.menuViewShowAllPaths,
            this.menuViewShowAllTriggerVolumes});
			this.menuViewShowAllOfType.Name = "menuViewShowAllOfType";
			this.menuViewShowAllOfType.Size = new System.Drawing.Size(165, 22);
			this.menuViewShowAllOfType.Text = "Show All Of Type";
			// 
			// menuViewShowAllCharacters
			// 
			this.menuViewShowAllCharacters.Name = "menuViewShowAllCharacters";
			this.menuViewShowAllCharacters.Size = new System.Drawing.Size(210, 22);
			this.menuViewShowAllCharacters.Text = "Show All Characters";
			this.menuViewShowAllCharacters.Click += new System.EventHandler(this.OnShowAllCharacters);
			// 
			// menuViewShowAllObjects
			// 
			this.menuViewShowAllObjects.Name = "menuViewShowAllObjects";
			this.menuViewShowAllObjects.Size = new System.Drawing.Size(210, 22);
			this.menuViewShowAllObjects.Text = "Show All Objects";
			this.menuViewShowAllObjects.Click += new System.EventHandler(this.OnShowAllObjects);
			// 
			// menuViewShowAllMarkers
			// 
			this.menuViewShowAllMarkers.Name = "menuViewShowAllMarkers";
			this.menuViewShowAllMarkers.Size = new System.Drawing.Size(210, 22);
			this.menuViewShowAllMarkers.Text = "Show All Markers";
			this.menuViewShowAllMarkers.Click += new System.EventHandler(this.OnShowAllMarkers);
			// 
			// menuViewShowAllCameras
			// 
			this.menuViewShowAllCameras.Name = "menuViewShowAllCameras";
			this.menuViewShowAllCameras.Size = new System.Drawing.Size(210, 22);
			this.menuViewShowAllCameras.Text = "Show All Cameras";
			this.menuViewShowAllCameras.Click += new System.EventHandler(this.OnShowAllCameras);
			// 
			// menuViewShowAllPaths
			// 
			this.menuViewShowAllPaths.Name = "menuViewShowAllPaths";
			this.menuViewShowAllPaths.Size = new System.Drawing.Size(210, 22);
			this.menuViewShowAllPaths.Text = "Show All Paths";
			this.menuViewShowAllPaths.Click += new System.EventHandler(this.OnShowAllPaths);
			// 
			// menuViewShowAllTriggerVolumes
			// 
			this.menuViewShowAllTriggerVolumes.Name = "menuViewShowAllTriggerVolumes";
			this.menuViewShowAllTriggerVolumes.Size = new System.Drawing.Size(210, 22);
			this.menuViewShowAllTriggerVolumes.Text = "Show All Trigger Volumes";
			this.menuViewShowAllTriggerVolumes.Click += new System.EventHandler(this.OnShowAllTriggerVolumes);
			// 
			// menuViewHideAllOfType
			// 
			this.menuViewHideAllOfType.DropDownItems.AddRange(new ToolStripItem[] {
            this.menuViewHideAllCharacters,
            this.menuViewHideAllObjects,
            this.menuViewHideAllMarkers,
            this.menuViewHideAllCameras,
            this.menuViewHideAllPaths,
            this.menuViewHideAllTriggerVolumes});
			this.menuViewHideAllOfType.Name = "menuViewHideAllOfType";
			this.menuViewHideAllOfType.Size = new System.Drawing.Size(165, 22);
			this.menuViewHideAllOfType.Text = "Hide All Of Type";
			// 
			// menuViewHideAllCharacters
			// 
			this.menuViewHideAllCharacters.Name = "menuViewHideAllCharacters";
			this.menuViewHideAllCharacters.Size = new System.Drawing.Size(206, 22);
			this.menuViewHideAllCharacters.Text = "Hide All Characters";
			this.menuViewHideAllCharacters.Click += new System.EventHandler(this.OnHideAllCharacters);
			// 
			// menuViewHideAllObjects
			// 
			this.menuViewHideAllObjects.Name = "menuViewHideAllObjects";
			this.menuViewHideAllObjects.Size = new System.Drawing.Size(206, 22);
			this.menuViewHideAllObjects.Text = "Hide All Objects";
			this.menuViewHideAllObjects.Click += new System.EventHandler(this.OnHideAllObjects);
			// 
			// menuViewHideAllMarkers
			// 
			this.menuViewHideAllMarkers.Name = "menuViewHideAllMarkers";
			this.menuViewHideAllMarkers.Size = new System.Drawing.Size(206, 22);
			this.menuViewHideAllMarkers.Text = "Hide All Markers";
			this.menuViewHideAllMarkers.Click += new System.EventHandler(this.OnHideAllMarkers);
			// 
			// menuViewHideAllCameras
			// 
			this.menuViewHideAllCameras.Name = "menuViewHideAllCameras";
			this.menuViewHideAllCameras.Size = new System.Drawing.Size(206, 22);
			this.menuViewHideAllCameras.Text = "Hide All Cameras";
			this.menuViewHideAllCameras.Click += new System.EventHandler(this.OnHideAllCameras);
			// 
			// menuViewHideAllPaths
			// 
			this.menuViewHideAllPaths.Name = "menuViewHideAllPaths";
			this.menuViewHideAllPaths.Size = new System.Drawing.Size(206, 22);
			this.menuViewHideAllPaths.Text = "Hide All Paths";
			this.menuViewHideAllPaths.Click += new System.EventHandler(this.OnHideAllPaths);
			// 
			// menuViewHideAllTriggerVolumes
			// 
			this.menuViewHideAllTriggerVolumes.Name = "menuViewHideAllTriggerVolumes";
			this.menuViewHideAllTriggerVolumes.Size = new System.Drawing.Size(206, 22);
			this.menuViewHideAllTriggerVolumes.Text = "Hide All Trigger Volumes";
			this.menuViewHideAllTriggerVolumes.Click += new System.EventHandler(this.OnHideAllTriggerVolumes);
			// 
			// licenseToolStripMenuItem
			// 
			this.licenseToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
            this.informationToolStripMenuItem,
            this.purchaseToolStripMenuItem,
            this.evaluateToolStripMenuItem});
			this.licenseToolStripMenuItem.Name = "licenseToolStripMenuItem";
			this.licenseToolStripMenuItem.Size = new System.Drawing.Size(59, 20);
			this.licenseToolStripMenuItem.Text = "Licence";
			// 
			// informationToolStripMenuItem
			// 
			this.informationToolStripMenuItem.Name = "informationToolStripMenuItem";
			this.informationToolStripMenuItem.Size = new System.Drawing.Size(178, 22);
			this.informationToolStripMenuItem.Text = "Information";
			this.informationToolStripMenuItem.Click += new System.EventHandler(this.OnLicenseInformation);
			// 
			// purchaseToolStripMenuItem
			// 
			this.purchaseToolStripMenuItem.Name = "purchaseToolStripMenuItem";
			this.purchaseToolStripMenuItem.Size = new System.Drawing.Size(178, 22);
			this.purchaseToolStripMenuItem.Text = "Purchase / Upgrade";
			this.purchaseToolStripMenuItem.Click += new System.EventHandler(this.OnPurchaseClick);
			// 
			// evaluateToolStripMenuItem
			// 
			this.evaluateToolStripMenuItem.Name = "evaluateToolStripMenuItem";
			this.evaluateToolStripMenuItem.Size = new System.Drawing.Size(178, 22);
			this.evaluateToolStripMenuItem.Text = "Update Information";
			this.evaluateToolStripMenuItem.Enabled = false;
			// 
			// helpToolStripMenuItem
			// 
			this.helpToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
            this.aboutJalleNixToolStripMenuItem,
            this.onlineHelpToolStripMenuItem,
            this.getingStartedWizardToolStripMenuItem});
			this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
			this.helpToolStripMenuItem.Size = new System.Drawing.Size(44, 20);
			this.helpToolStripMenuItem.Text = "Help";
			// 
			// aboutJalleNixToolStripMenuItem
			// 
			this.aboutJalleNixToolStripMenuItem.Name = "aboutJalleNixToolStripMenuItem";
			this.aboutJalleNixToolStripMenuItem.Size = new System.Drawing.Size(201, 22);
			this.aboutJalleNixToolStripMenuItem.Text = "About {0}...";
			this.aboutJalleNixToolStripMenuItem.Click += new System.EventHandler(this.aboutJalleNixToolStripMenuItem_Click);
			// 
			// onlineHelpToolStripMenuItem
			// 
			this.onlineHelpToolStripMenuItem.Name = "onlineHelpToolStripMenuItem";
			this.onlineHelpToolStripMenuItem.Size = new System.Drawing.Size(201, 22);
			this.onlineHelpToolStripMenuItem.Text = "Online Help";
			this.onlineHelpToolStripMenuItem.Click += new System.EventHandler(this.onlineHelpToolStripMenuItem_Click);
			// 
			// getingStartedWizardToolStripMenuItem
			// 
			this.getingStartedWizardToolStripMenuItem.Name = "getingStartedWizardToolStripMenuItem";
			this.getingStartedWizardToolStripMenuItem.Size = new System.Drawing.Size(201, 22);
			this.getingStartedWizardToolStripMenuItem.Text = "Getting Started Wizard...";
			this.getingStartedWizardToolStripMenuItem.Click += new System.EventHandler(this.getingStartedWizardToolStripMenuItem_Click);
			// 
			// contextMenuCameraMode
			// 
			this.contextMenuCameraMode.Items.AddRange(new ToolStripItem[] {
            this.contextCameraSetCameraTransform,
            this.contextCameraSetCameraToCurrentView});
			this.contextMenuCameraMode.Name = "contextMenuCameraMode";
			this.contextMenuCameraMode.Size = new System.Drawing.Size(220, 48);
			this.contextMenuCameraMode.Opening += new System.ComponentModel.CancelEventHandler(this.OnCameraModeContextMenuOpening);
			// 
			// contextCameraSetCameraTransform
			// 
			this.contextCameraSetCameraTransform.Name = "contextCameraSetCameraTransform";
			this.contextCameraSetCameraTransform.Size = new System.Drawing.Size(219, 22);
			this.contextCameraSetCameraTransform.Text = "Set Camera to Current View";
			this.contextCameraSetCameraTransform.Click += new System.EventHandler(this.OnSetCameraTransformToCurrentCameraTransform);
			// 
			// contextCameraSetCameraToCurrentView
			// 
			this.contextCameraSetCameraToCurrentView.Name = "contextCameraSetCameraToCurrentView";
			this.contextCameraSetCameraToCurrentView.Size = new System.Drawing.Size(219, 22);
			this.contextCameraSetCameraToCurrentView.Text = "Set View To Camera View";
			this.contextCameraSetCameraToCurrentView.Click += new System.EventHandler(this.OnSetCameraView);
			// 
			// sideBarSplit
			// 
			this.sideBarSplit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
			this.sideBarSplit.Location = new System.Drawing.Point(4, 66);
			this.sideBarSplit.Name = "sideBarSplit";
			this.sideBarSplit.Orientation = System.Windows.Forms.Orientation.Horizontal;
			// 
			// sideBarSplit.Panel1
			// 
			this.sideBarSplit.Panel1.Controls.Add(this.groupBoxLJExplorer);
			this.sideBarSplit.Panel1MinSize = 0;
			// 
			// sideBarSplit.Panel2
			// 
			this.sideBarSplit.Panel2.Controls.Add(this.groupJourneyBrowser);
			this.sideBarSplit.Panel2MinSize = 100;
			this.sideBarSplit.Size = new System.Drawing.Size(201, 599);
			this.sideBarSplit.SplitterDistance = 327;
			this.sideBarSplit.TabIndex = 11;
			// 
			// groupBoxLJExplorer
			// 
			this.groupBoxLJExplorer.Controls.Add(this.buttonNewScene);
			this.groupBoxLJExplorer.Controls.Add(this.btnPublishScene);
			this.groupBoxLJExplorer.Controls.Add(this.buttonBottom);
			this.groupBoxLJExplorer.Controls.Add(this.treeViewLJExplorer);
			this.groupBoxLJExplorer.Controls.Add(this.btnEditScene);
			this.groupBoxLJExplorer.Controls.Add(this.buttonUp);
			this.groupBoxLJExplorer.Controls.Add(this.buttonDown);
			this.groupBoxLJExplorer.Controls.Add(this.buttonTop);
			this.groupBoxLJExplorer.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBoxLJExplorer.ForeColor = System.Drawing.Color.Ivory;
			this.groupBoxLJExplorer.Location = new System.Drawing.Point(0, 0);
			this.groupBoxLJExplorer.Name = "groupBoxLJExplorer";
			this.groupBoxLJExplorer.Size = new System.Drawing.Size(201, 327);
			this.groupBoxLJExplorer.TabIndex = 2;
			this.groupBoxLJExplorer.TabStop = false;
			this.groupBoxLJExplorer.Text = "Journey Scenes";
			// 
			// buttonNewScene
			// 
			this.buttonNewScene.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.buttonNewScene.Location = new System.Drawing.Point(9, 16);
			this.buttonNewScene.Name = "buttonNewScene";
			this.buttonNewScene.Size = new System.Drawing.Size(57, 25);
			this.buttonNewScene.TabIndex = 5;
			this.buttonNewScene.Text = "Add";
			this.toolTip.SetToolTip(this.buttonNewScene, "Create a new scene");
			this.buttonNewScene.UseVisualStyleBackColor = true;
			this.buttonNewScene.Click += new System.EventHandler(this.buttonNewScene_Click);
			// 
			// btnPublishScene
			// 
			this.btnPublishScene.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btnPublishScene.Location = new System.Drawing.Point(135, 16);
			this.btnPublishScene.Name = "btnPublishScene";
			this.btnPublishScene.Size = new System.Drawing.Size(57, 25);
			this.btnPublishScene.TabIndex = 1;
			this.btnPublishScene.Text = "Publish";
			this.toolTip.SetToolTip(this.btnPublishScene, "Publish selected scene");
			this.btnPublishScene.UseVisualStyleBackColor = true;
			this.btnPublishScene.Click += new System.EventHandler(this.btnPublishScene_Click);
			// 
			// buttonBottom
			// 
			this.buttonBottom.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.buttonBottom.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.buttonBottom.Image = ((System.Drawing.Image)(resources.GetObject("buttonBottom.Image")));
			this.buttonBottom.Location = new System.Drawing.Point(152, 287);
			this.buttonBottom.Name = "buttonBottom";
			this.buttonBottom.Size = new System.Drawing.Size(34, 34);
			this.buttonBottom.TabIndex = 4;
			this.toolTip.SetToolTip(this.buttonBottom, "Move to bottom");
			this.buttonBottom.UseVisualStyleBackColor = true;
			this.buttonBottom.Click += new System.EventHandler(this.OnMoveSceneToBottom);
			// 
			// treeViewLJExplorer
			// 
			this.treeViewLJExplorer.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
			this.treeViewLJExplorer.ContextMenuStrip = this.contextMenuJourney;
			this.treeViewLJExplorer.DrawMode = System.Windows.Forms.TreeViewDrawMode.OwnerDrawText;
			this.treeViewLJExplorer.Location = new System.Drawing.Point(8, 47);
			this.treeViewLJExplorer.Name = "treeViewLJExplorer";
			this.treeViewLJExplorer.Size = new System.Drawing.Size(186, 234);
			this.treeViewLJExplorer.TabIndex = 0;
			this.treeViewLJExplorer.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeViewLJExplorer_AfterSelect);
			this.treeViewLJExplorer.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnMouseDownOnJourneyExplorer);
			this.treeViewLJExplorer.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.treeViewLJExplorer_MouseDoubleClick);
			// 
			// contextMenuJourney
			// 
			this.contextMenuJourney.Items.AddRange(new ToolStripItem[] {
            this.contextJourneyPublish,
            this.contextJourneyExport,
            this.toolStripSeparator4,
            this.addToolStripMenuItem,
            this.toolStripSeparator5,
            this.contextJourneySave,
            this.contextJourneySaveAll,
            this.toolStripSeparator9,
            this.contextJourneyProperties});
			this.contextMenuJourney.Name = "contextMenuJourney";
			this.contextMenuJourney.Size = new System.Drawing.Size(128, 154);
			this.contextMenuJourney.Opening += new System.ComponentModel.CancelEventHandler(this.OnJourneyContextOpening);
			// 
			// contextJourneyPublish
			// 
			this.contextJourneyPublish.Image = ((System.Drawing.Image)(resources.GetObject("contextJourneyPublish.Image")));
			this.contextJourneyPublish.Name = "contextJourneyPublish";
			this.contextJourneyPublish.Size = new System.Drawing.Size(127, 22);
			this.contextJourneyPublish.Text = "Publish";
			this.contextJourneyPublish.Click += new System.EventHandler(this.OnPublishJourney);
			// 
			// contextJourneyExport
			// 
			this.contextJourneyExport.Image = ((System.Drawing.Image)(resources.GetObject("contextJourneyExport.Image")));
			this.contextJourneyExport.Name = "contextJourneyExport";
			this.contextJourneyExport.Size = new System.Drawing.Size(127, 22);
			this.contextJourneyExport.Text = "Export";
			this.contextJourneyExport.Click += new System.EventHandler(this.OnExportJourney);
			// 
			// toolStripSeparator4
			// 
			this.toolStripSeparator4.Name = "toolStripSeparator4";
			this.toolStripSeparator4.Size = new System.Drawing.Size(124, 6);
			// 
			// addToolStripMenuItem
			// 
			this.addToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
            this.contextJourneyAddNewScene,
            this.contextJourneyAddImportedScene});
			this.addToolStripMenuItem.Name = "addToolStripMenuItem";
			this.addToolStripMenuItem.Size = new System.Drawing.Size(127, 22);
			this.addToolStripMenuItem.Text = "Add";
			// 
			// contextJourneyAddNewScene
			// 
			this.contextJourneyAddNewScene.Name = "contextJourneyAddNewScene";
			this.contextJourneyAddNewScene.Size = new System.Drawing.Size(166, 22);
			this.contextJourneyAddNewScene.Text = "New Scene...";
			this.contextJourneyAddNewScene.Click += new System.EventHandler(this.OnAddNewSceneToJourney);
			// 
			// contextJourneyAddImportedScene
			// 
			this.contextJourneyAddImportedScene.Name = "contextJourneyAddImportedScene";
			this.contextJourneyAddImportedScene.Size = new System.Drawing.Size(166, 22);
			this.contextJourneyAddImportedScene.Text = "Imported Scene...";
			this.contextJourneyAddImportedScene.Click += new System.EventHandler(this.OnAddImportedSceneToJourney);
			// 
			// toolStripSeparator5
			// 
			this.toolStripSeparator5.Name = "toolStripSeparator5";
			this.toolStripSeparator5.Size = new System.Drawing.Size(124, 6);
			// 
			// contextJourneySave
			// 
			this.contextJourneySave.Name = "contextJourneySave";
			this.contextJourneySave.Size = new System.Drawing.Size(127, 22);
			this.contextJourneySave.Text = "Save";
			this.contextJourneySave.Click += new System.EventHandler(this.OnSaveLearningJourney);
			// 
			// contextJourneySaveAll
			// 
			this.contextJourneySaveAll.Name = "contextJourneySaveAll";
			this.contextJourneySaveAll.Size = new System.Drawing.Size(127, 22);
			this.contextJourneySaveAll.Text = "Save All";
			this.contextJourneySaveAll.Click += new System.EventHandler(this.OnSaveAll);
			// 
			// toolStripSeparator9
			// 
			this.toolStripSeparator9.Name = "toolStripSeparator9";
			this.toolStripSeparator9.Size = new System.Drawing.Size(124, 6);
			// 
			// contextJourneyProperties
			// 
			this.contextJourneyProperties.Name = "contextJourneyProperties";
			this.contextJourneyProperties.Size = new System.Drawing.Size(127, 22);
			this.contextJourneyProperties.Text = "Properties";
			this.contextJourneyProperties.Click += new System.EventHandler(this.OnJourneyProperties);
			// 
			// btnEditScene
			// 
			this.btnEditScene.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btnEditScene.Location = new System.Drawing.Point(72, 16);
			this.btnEditScene.Name = "btnEditScene";
			this.btnEditScene.Size = new System.Drawing.Size(57, 25);
			this.btnEditScene.TabIndex = 0;
			this.btnEditScene.Text = "Edit";
			this.toolTip.SetToolTip(this.btnEditScene, "Edit selected scene");
			this.btnEditScene.UseVisualStyleBackColor = true;
			this.btnEditScene.Click += new System.EventHandler(this.btnEditScene_Click);
			// 
			// buttonUp
			// 
			this.buttonUp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.buttonUp.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.buttonUp.Image = ((System.Drawing.Image)(resources.GetObject("buttonUp.Image")));
			this.buttonUp.Location = new System.Drawing.Point(62, 287);
			this.buttonUp.Name = "buttonUp";
			this.buttonUp.Size = new System.Drawing.Size(34, 34);
			this.buttonUp.TabIndex = 2;
			this.toolTip.SetToolTip(this.buttonUp, "Move upwards");
			this.buttonUp.UseVisualStyleBackColor = true;
			this.buttonUp.Click += new System.EventHandler(this.OnMoveSceneUp);
			// 
			// buttonDown
			// 
			this.buttonDown.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.buttonDown.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.buttonDown.Image = ((System.Drawing.Image)(resources.GetObject("buttonDown.Image")));
			this.buttonDown.Location = new System.Drawing.Point(107, 287);
			this.buttonDown.Name = "buttonDown";
			this.buttonDown.Size = new System.Drawing.Size(34, 34);
			this.buttonDown.TabIndex = 3;
			this.toolTip.SetToolTip(this.buttonDown, "Move downwards");
			this.buttonDown.UseVisualStyleBackColor = true;
			this.buttonDown.Click += new System.EventHandler(this.OnMoveSceneDown);
			// 
			// buttonTop
			// 
			this.buttonTop.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.buttonTop.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.buttonTop.Image = ((System.Drawing.Image)(resources.GetObject("buttonTop.Image")));
			this.buttonTop.Location = new System.Drawing.Point(17, 287);
			this.buttonTop.Name = "buttonTop";
			this.buttonTop.Size = new System.Drawing.Size(34, 34);
			this.buttonTop.TabIndex = 1;
			this.toolTip.SetToolTip(this.buttonTop, "Move to top");
			this.buttonTop.UseVisualStyleBackColor = true;
			this.buttonTop.Click += new System.EventHandler(this.OnMoveSceneToTop);
			// 
			// groupJourneyBrowser
			// 
			this.groupJourneyBrowser.Controls.Add(this.btnOpenSelected);
			this.groupJourneyBrowser.Controls.Add(this.label3);
			this.groupJourneyBrowser.Controls.Add(this.listViewRecentJourneys);
			this.groupJourneyBrowser.Controls.Add(this.btnOpen);
			this.groupJourneyBrowser.Controls.Add(this.btnCreate);
			this.groupJourneyBrowser.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupJourneyBrowser.ForeColor = System.Drawing.Color.Ivory;
			this.groupJourneyBrowser.Location = new System.Drawing.Point(0, 0);
			this.groupJourneyBrowser.Name = "groupJourneyBrowser";
			this.groupJourneyBrowser.Size = new System.Drawing.Size(201, 268);
			this.groupJourneyBrowser.TabIndex = 0;
			this.groupJourneyBrowser.TabStop = false;
			this.groupJourneyBrowser.Text = "Journey Explorer";
			// 
			// btnOpenSelected
			// 
			this.btnOpenSelected.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btnOpenSelected.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btnOpenSelected.Location = new System.Drawing.Point(6, 233);
			this.btnOpenSelected.Name = "btnOpenSelected";
			this.btnOpenSelected.Size = new System.Drawing.Size(188, 26);
			this.btnOpenSelected.TabIndex = 7;
			this.btnOpenSelected.Text = "Open Selected";
			this.btnOpenSelected.UseVisualStyleBackColor = true;
			this.btnOpenSelected.Click += new System.EventHandler(this.btnOpenSelected_Click);
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(5, 69);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(95, 13);
			this.label3.TabIndex = 6;
			this.label3.Text = "Available Journeys";
			// 
			// listViewRecentJourneys
			// 
			this.listViewRecentJourneys.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
			this.listViewRecentJourneys.Columns.AddRange(new ColumnHeader[] {
            this.Title});
			this.listViewRecentJourneys.FullRowSelect = true;
			this.listViewRecentJourneys.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
			this.listViewRecentJourneys.Location = new System.Drawing.Point(6, 85);
			this.listViewRecentJourneys.MultiSelect = false;
			this.listViewRecentJourneys.Name = "listViewRecentJourneys";
			this.listViewRecentJourneys.ShowItemToolTips = true;
			this.listViewRecentJourneys.Size = new System.Drawing.Size(188, 142);
			this.listViewRecentJourneys.TabIndex = 5;
			this.listViewRecentJourneys.UseCompatibleStateImageBehavior = false;
			this.listViewRecentJourneys.View = System.Windows.Forms.View.Details;
			this.listViewRecentJourneys.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.listViewRecentJourneys_MouseDoubleClick);
			// 
			// Title
			// 
			this.Title.Text = "";
			this.Title.Width = 100;
			// 
			// btnOpen
			// 
			this.btnOpen.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btnOpen.Location = new System.Drawing.Point(107, 23);
			this.btnOpen.Name = "btnOpen";
			this.btnOpen.Size = new System.Drawing.Size(88, 34);
			this.btnOpen.TabIndex = 4;
			this.btnOpen.Text = "Open...";
			this.toolTip.SetToolTip(this.btnOpen, "Browse for journey");
			this.btnOpen.UseVisualStyleBackColor = true;
			this.btnOpen.Click += new System.EventHandler(this.btnOpen_Click);
			// 
			// btnCreate
			// 
			this.btnCreate.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btnCreate.Location = new System.Drawing.Point(6, 23);
			this.btnCreate.Name = "btnCreate";
			this.btnCreate.Size = new System.Drawing.Size(90, 34);
			this.btnCreate.TabIndex = 3;
			this.btnCreate.Text = "Create New";
			this.toolTip.SetToolTip(this.btnCreate, "Create new journey");
			this.btnCreate.UseVisualStyleBackColor = true;
			this.btnCreate.Click += new System.EventHandler(this.btnCreate_Click);
			// 
			// contextMenuRenderTarget
			// 
			this.contextMenuRenderTarget.Items.AddRange(new ToolStripItem[] {
            this.contextWorldEditSelected,
            this.contextWorldCloneSelected,
            this.contextWorldDeleteSelected,
            this.toolStripSeparator19,
            this.contextWorldSelect,
            this.contextWorldMove,
            this.contextWorldRotate,
            this.contextWorldScale,
            this.contextWorldMatchEntityTransform,
            this.toolStripSeparator21,
            this.contextWorldSnapDown,
            this.toolStripSeparator12,
            this.contextWorldCentreCamera,
            this.contextWorldZoomCamera,
            this.contextWorldCameraView,
            this.contextWorldEntityDisplayOptions});
			this.contextMenuRenderTarget.Name = "contextMenuRenderTarget";
			this.contextMenuRenderTarget.Size = new System.Drawing.Size(232, 308);
			this.contextMenuRenderTarget.Opening += new System.ComponentModel.CancelEventHandler(this.OnViewportContextMenuOpening);
			// 
			// contextWorldEditSelected
			// 
			this.contextWorldEditSelected.Enabled = false;
			this.contextWorldEditSelected.Image = ((System.Drawing.Image)(resources.GetObject("contextWorldEditSelected.Image")));
			this.contextWorldEditSelected.Name = "contextWorldEditSelected";
			this.contextWorldEditSelected.Size = new System.Drawing.Size(231, 22);
			this.contextWorldEditSelected.Text = "Edit Selected...";
			this.contextWorldEditSelected.Click += new System.EventHandler(this.OnEditSelected);
			// 
			// contextWorldCloneSelected
			// 
			this.contextWorldCloneSelected.Enabled = false;
			this.contextWorldCloneSelected.Image = ((System.Drawing.Image)(resources.GetObject("contextWorldCloneSelected.Image")));
			this.contextWorldCloneSelected.Name = "contextWorldCloneSelected";
			this.contextWorldCloneSelected.Size = new System.Drawing.Size(231, 22);
			this.contextWorldCloneSelected.Text = "Clone Selected...";
			this.contextWorldCloneSelected.Click += new System.EventHandler(this.OnCloneSelected);
			// 
			// contextWorldDeleteSelected
			// 
			this.contextWorldDeleteSelected.Enabled = false;
			this.contextWorldDeleteSelected.Image = ((System.Drawing.Image)(resources.GetObject("contextWorldDeleteSelected.Image")));
			this.contextWorldDeleteSelected.Name = "contextWorldDeleteSelected";
			this.contextWorldDeleteSelected.Size = new System.Drawing.Size(231, 22);
			this.contextWorldDeleteSelected.Text = "Delete Selected";
			this.contextWorldDeleteSelected.Click += new System.EventHandler(this.OnDeleteSelected);
			// 
			// toolStripSeparator19
			// 
			this.toolStripSeparator19.Name = "toolStripSeparator19";
			this.toolStripSeparator19.Size = new System.Drawing.Size(228, 6);
			// 
			// contextWorldSelect
			// 
			this.contextWorldSelect.Image = ((System.Drawing.Image)(resources.GetObject("contextWorldSelect.Image")));
			this.contextWorldSelect.Name = "contextWorldSelect";
			this.contextWorldSelect.ShortcutKeyDisplayString = "Q";
			this.contextWorldSelect.Size = new System.Drawing.Size(231, 22);
			this.contextWorldSelect.Text = "Select";
			this.contextWorldSelect.Click += new System.EventHandler(this.OnMouseModeSelect);
			// 
			// contextWorldMove
			// 
			this.contextWorldMove.Image = ((System.Drawing.Image)(resources.GetObject("contextWorldMove.Image")));
			this.contextWorldMove.Name = "contextWorldMove";
			this.contextWorldMove.ShortcutKeyDisplayString = "W";
			this.contextWorldMove.Size = new System.Drawing.Size(231, 22);
			this.contextWorldMove.Text = "Move";
			this.contextWorldMove.Click += new System.EventHandler(this.OnMouseModeMove);
			// 
			// contextWorldRotate
			// 
			this.contextWorldRotate.Image = ((System.Drawing.Image)(resources.GetObject("contextWorldRotate.Image")));
			this.contextWorldRotate.Name = "contextWorldRotate";
			this.contextWorldRotate.ShortcutKeyDisplayString = "E";
			this.contextWorldRotate.Size = new System.Drawing.Size(231, 22);
			this.contextWorldRotate.Text = "Rotate";
			this.contextWorldRotate.Click += new System.EventHandler(this.OnMouseModeRotate);
			// 
			// contextWorldScale
			// 
			this.contextWorldScale.Image = ((System.Drawing.Image)(resources.GetObject("contextWorldScale.Image")));
			this.contextWorldScale.Name = "contextWorldScale";
			this.contextWorldScale.ShortcutKeyDisplayString = "R";
			this.contextWorldScale.Size = new System.Drawing.Size(231, 22);
			this.contextWorldScale.Text = "Scale";
			this.contextWorldScale.Click += new System.EventHandler(this.OnMouseModeScale);
			// 
			// contextWorldMatchEntityTransform
			// 
			this.contextWorldMatchEntityTransform.Name = "contextWorldMatchEntityTransform";
			this.contextWorldMatchEntityTransform.Size = new System.Drawing.Size(231, 22);
			this.contextWorldMatchEntityTransform.Text = "Match Entity Transformations";
			this.contextWorldMatchEntityTransform.Click += new System.EventHandler(this.OnMatchEntityTransformations);
			// 
			// toolStripSeparator21
			// 
			this.toolStripSeparator21.Name = "toolStripSeparator21";
			this.toolStripSeparator21.Size = new System.Drawing.Size(228, 6);
			// 
			// contextWorldSnapDown
			// 
			this.contextWorldSnapDown.Name = "contextWorldSnapDown";
			this.contextWorldSnapDown.Size = new System.Drawing.Size(231, 22);
			this.contextWorldSnapDown.Text = "Snap Selected Down";
			this.contextWorldSnapDown.Click += new System.EventHandler(this.OnSnapSelectedDown);
			// 
			// toolStripSeparator12
			// 
			this.toolStripSeparator12.Name = "toolStripSeparator12";
			this.toolStripSeparator12.Size = new System.Drawing.Size(228, 6);
			// 
			// contextWorldCentreCamera
			// 
			this.contextWorldCentreCamera.Name = "contextWorldCentreCamera";
			this.contextWorldCentreCamera.Size = new System.Drawing.Size(231, 22);
			this.contextWorldCentreCamera.Text = "Centre Camera On Entity";
			this.contextWorldCentreCamera.Click += new System.EventHandler(this.OnCentreCamera);
			// 
			// contextWorldZoomCamera
			// 
			this.contextWorldZoomCamera.Name = "contextWorldZoomCamera";
			this.contextWorldZoomCamera.Size = new System.Drawing.Size(231, 22);
			this.contextWorldZoomCamera.Text = "Zoom Camera To Entity";
			this.contextWorldZoomCamera.Click += new System.EventHandler(this.OnZoomCamera);
			// 
			// contextWorldCameraView
			// 
			this.contextWorldCameraView.Name = "contextWorldCameraView";
			this.contextWorldCameraView.Size = new System.Drawing.Size(231, 22);
			this.contextWorldCameraView.Text = "Set View To Camera View";
			this.contextWorldCameraView.Click += new System.EventHandler(this.OnSetCameraView);
			// 
			// contextWorldEntityDisplayOptions
			// 
			this.contextWorldEntityDisplayOptions.DropDownItems.AddRange(new ToolStripItem[] {
            this.contextWorldShowHideEntity});
			this.contextWorldEntityDisplayOptions.Name = "contextWorldEntityDisplayOptions";
			this.contextWorldEntityDisplayOptions.Size = new System.Drawing.Size(231, 22);
			this.contextWorldEntityDisplayOptions.Text = "Entity Display Options";
			// 
			// contextWorldShowHideEntity
			// 
			this.contextWorldShowHideEntity.Name = "contextWorldShowHideEntity";
			this.contextWorldShowHideEntity.Size = new System.Drawing.Size(133, 22);
			this.contextWorldShowHideEntity.Text = "Show/Hide";
			this.contextWorldShowHideEntity.Click += new System.EventHandler(this.OnShowHideEntity);
			// 
			// contextMenuScene
			// 
			this.contextMenuScene.Items.AddRange(new ToolStripItem[] {
            this.contextSceneEdit,
            this.toolStripSeparator7,
            this.contextScenePublish,
            this.toolStripSeparator8,
            this.toolStripMenuItemCloneScene,
            this.contextSceneRemove,
            this.contextSceneRename,
            this.toolStripSeparator17,
            this.contextSceneSave});
			this.contextMenuScene.Name = "contextMenuScene";
			this.contextMenuScene.Size = new System.Drawing.Size(127, 154);
			// 
			// contextSceneEdit
			// 
			this.contextSceneEdit.Name = "contextSceneEdit";
			this.contextSceneEdit.Size = new System.Drawing.Size(126, 22);
			this.contextSceneEdit.Text = "Edit";
			this.contextSceneEdit.Click += new System.EventHandler(this.OnEditSceneFromContext);
			// 
			// toolStripSeparator7
			// 
			this.toolStripSeparator7.Name = "toolStripSeparator7";
			this.toolStripSeparator7.Size = new System.Drawing.Size(123, 6);
			// 
			// contextScenePublish
			// 
			this.contextScenePublish.Name = "contextScenePublish";
			this.contextScenePublish.Size = new System.Drawing.Size(126, 22);
			this.contextScenePublish.Text = "Publish";
			this.contextScenePublish.Click += new System.EventHandler(this.OnPublishScene);
			// 
			// toolStripSeparator8
			// 
			this.toolStripSeparator8.Name = "toolStripSeparator8";
			this.toolStripSeparator8.Size = new System.Drawing.Size(123, 6);
			// 
			// toolStripMenuItemCloneScene
			// 
			this.toolStripMenuItemCloneScene.Name = "toolStripMenuItemCloneScene";
			this.toolStripMenuItemCloneScene.Size = new System.Drawing.Size(126, 22);
			this.toolStripMenuItemCloneScene.Text = "Clone";
			this.toolStripMenuItemCloneScene.Click += new System.EventHandler(this.OnCloneScene);
			// 
			// contextSceneRemove
			// 
			this.contextSceneRemove.Name = "contextSceneRemove";
			this.contextSceneRemove.Size = new System.Drawing.Size(126, 22);
			this.contextSceneRemove.Text = "Remove";
			this.contextSceneRemove.Click += new System.EventHandler(this.OnRemoveScene);
			// 
			// contextSceneRename
			// 
			this.contextSceneRename.Name = "contextSceneRename";
			this.contextSceneRename.Size = new System.Drawing.Size(126, 22);
			this.contextSceneRename.Text = "Rename...";
			this.contextSceneRename.Click += new System.EventHandler(this.OnRenameScene);
			// 
			// toolStripSeparator17
			// 
			this.toolStripSeparator17.Name = "toolStripSeparator17";
			this.toolStripSeparator17.Size = new System.Drawing.Size(123, 6);
			// 
			// contextSceneSave
			// 
			this.contextSceneSave.Name = "contextSceneSave";
			this.contextSceneSave.Size = new System.Drawing.Size(126, 22);
			this.contextSceneSave.Text = "Save";
			this.contextSceneSave.Click += new System.EventHandler(this.OnSceneSave);
			// 
			// groupBox1
			// 
			this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox1.ForeColor = System.Drawing.Color.Ivory;
			this.groupBox1.Location = new System.Drawing.Point(12, 672);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(992, 48);
			this.groupBox1.TabIndex = 3;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Selected object details";
			this.groupBox1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.groupBox1.Controls.Add(this.numericScale);
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Controls.Add(this.numericRotZ);
			this.groupBox1.Controls.Add(this.numericRotY);
			this.groupBox1.Controls.Add(this.numericRotX);
			this.groupBox1.Controls.Add(this.labelRotation);
			this.groupBox1.Controls.Add(this.numericPosZ);
			this.groupBox1.Controls.Add(this.numericPosY);
			this.groupBox1.Controls.Add(this.numericPosX);
			this.groupBox1.Controls.Add(this.labelObjectPosition);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Controls.Add(this.textBoxObjectName);
			// 
			// numericScale
			// 
			this.numericScale.DecimalPlaces = 2;
			this.numericScale.Increment = new decimal(new int[] {
            5,
            0,
            0,
            131072});
			this.numericScale.Location = new System.Drawing.Point(919, 19);
			this.numericScale.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            131072});
			this.numericScale.Name = "numericScale";
			this.numericScale.Size = new System.Drawing.Size(67, 20);
			this.numericScale.TabIndex = 7;
			this.numericScale.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.numericScale.ValueChanged += new System.EventHandler(this.OnScaleChanged);
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(876, 22);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(37, 13);
			this.label2.TabIndex = 18;
			this.label2.Text = "Scale:";
			// 
			// numericRotZ
			// 
			this.numericRotZ.DecimalPlaces = 2;
			this.numericRotZ.Location = new System.Drawing.Point(803, 19);
			this.numericRotZ.Maximum = new decimal(new int[] {
            360,
            0,
            0,
            0});
			this.numericRotZ.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            -2147483648});
			this.numericRotZ.Name = "numericRotZ";
			this.numericRotZ.Size = new System.Drawing.Size(67, 20);
			this.numericRotZ.TabIndex = 6;
			this.numericRotZ.ValueChanged += new System.EventHandler(this.numericRotZ_ValueChanged);
			// 
			// numericRotY
			// 
			this.numericRotY.DecimalPlaces = 2;
			this.numericRotY.Location = new System.Drawing.Point(730, 19);
			this.numericRotY.Maximum = new decimal(new int[] {
            360,
            0,
            0,
            0});
			this.numericRotY.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            -2147483648});
			this.numericRotY.Name = "numericRotY";
			this.numericRotY.Size = new System.Drawing.Size(67, 20);
			this.numericRotY.TabIndex = 5;
			this.numericRotY.ValueChanged += new System.EventHandler(this.numericRotY_ValueChanged);
			// 
			// numericRotX
			// 
			this.numericRotX.DecimalPlaces = 2;
			this.numericRotX.Location = new System.Drawing.Point(657, 19);
			this.numericRotX.Maximum = new decimal(new int[] {
            360,
            0,
            0,
            0});
			this.numericRotX.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            -2147483648});
			this.numericRotX.Name = "numericRotX";
			this.numericRotX.Size = new System.Drawing.Size(67, 20);
			this.numericRotX.TabIndex = 4;
			this.numericRotX.ValueChanged += new System.EventHandler(this.numericRotX_ValueChanged);
			// 
			// labelRotation
			// 
			this.labelRotation.AutoSize = true;
			this.labelRotation.Location = new System.Drawing.Point(601, 22);
			this.labelRotation.Name = "labelRotation";
			this.labelRotation.Size = new System.Drawing.Size(50, 13);
			this.labelRotation.TabIndex = 14;
			this.labelRotation.Text = "Rotation:";
			// 
			// numericPosZ
			// 
			this.numericPosZ.DecimalPlaces = 2;
			this.numericPosZ.Increment = new decimal(new int[] {
            5,
            0,
            0,
            0});
			this.numericPosZ.Location = new System.Drawing.Point(518, 19);
			this.numericPosZ.Maximum = new decimal(new int[] {
            1000000,
            0,
            0,
            0});
			this.numericPosZ.Minimum = new decimal(new int[] {
            1000000,
            0,
            0,
            -2147483648});
			this.numericPosZ.Name = "numericPosZ";
			this.numericPosZ.Size = new System.Drawing.Size(77, 20);
			this.numericPosZ.TabIndex = 3;
			this.numericPosZ.ValueChanged += new System.EventHandler(this.OnNumericPositionChanged);
			// 
			// numericPosY
			// 
			this.numericPosY.DecimalPlaces = 2;
			this.numericPosY.Increment = new decimal(new int[] {
            5,
            0,
            0,
            0});
			this.numericPosY.Location = new System.Drawing.Point(435, 19);
			this.numericPosY.Maximum = new decimal(new int[] {
            1000000,
            0,
            0,
            0});
			this.numericPosY.Minimum = new decimal(new int[] {
            1000000,
            0,
            0,
            -2147483648});
			this.numericPosY.Name = "numericPosY";
			this.numericPosY.Size = new System.Drawing.Size(77, 20);
			this.numericPosY.TabIndex = 2;
			this.numericPosY.ValueChanged += new System.EventHandler(this.OnNumericPositionChanged);
			// 
			// numericPosX
			// 
			this.numericPosX.DecimalPlaces = 2;
			this.numericPosX.Increment = new decimal(new int[] {
            5,
            0,
            0,
            0});
			this.numericPosX.Location = new System.Drawing.Point(352, 19);
			this.numericPosX.Maximum = new decimal(new int[] {
            1000000,
            0,
            0,
            0});
			this.numericPosX.Minimum = new decimal(new int[] {
            1000000,
            0,
            0,
            -2147483648});
			this.numericPosX.Name = "numericPosX";
			this.numericPosX.Size = new System.Drawing.Size(77, 20);
			this.numericPosX.TabIndex = 1;
			this.numericPosX.ValueChanged += new System.EventHandler(this.OnNumericPositionChanged);
			// 
			// labelObjectPosition
			// 
			this.labelObjectPosition.AutoSize = true;
			this.labelObjectPosition.Location = new System.Drawing.Point(299, 21);
			this.labelObjectPosition.Name = "labelObjectPosition";
			this.labelObjectPosition.Size = new System.Drawing.Size(47, 13);
			this.labelObjectPosition.TabIndex = 10;
			this.labelObjectPosition.Text = "Position:";
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(6, 22);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(38, 13);
			this.label1.TabIndex = 1;
			this.label1.Text = "Name:";
			// 
			// textBoxObjectName
			// 
			this.textBoxObjectName.Location = new System.Drawing.Point(50, 19);
			this.textBoxObjectName.Name = "textBoxObjectName";
			this.textBoxObjectName.ReadOnly = true;
			this.textBoxObjectName.Size = new System.Drawing.Size(243, 20);
			this.textBoxObjectName.TabIndex = 0;
			// 
			// buttonMouseWheel
			// 
			this.buttonMouseWheel.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.buttonMouseWheel.Location = new System.Drawing.Point(282, 594);
			this.buttonMouseWheel.Name = "buttonMouseWheel";
			this.buttonMouseWheel.Size = new System.Drawing.Size(23, 23);
			this.buttonMouseWheel.TabIndex = 9;
			this.buttonMouseWheel.UseVisualStyleBackColor = true;
			this.buttonMouseWheel.YesNoImageSet = false;
			// 
			// groupBox2
			// 
			this.groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox2.Controls.Add(this.pictureBoxSplash);
			this.groupBox2.Controls.Add(this.viewport);
			this.groupBox2.Controls.Add(this.vbsOnlyPictureBox);
			this.groupBox2.Controls.Add(this.webBrowserMain);
			this.groupBox2.ForeColor = System.Drawing.Color.Ivory;
			this.groupBox2.Location = new System.Drawing.Point(207, 66);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(797, 599);
			this.groupBox2.TabIndex = 10;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Scene Display";
			// 
			// pictureBoxSplash
			// 
			this.pictureBoxSplash.BackgroundImage = (System.Drawing.Image)Resources.ResourceManager.GetObject("vbssplashscreen");
			this.pictureBoxSplash.InitialImage = (System.Drawing.Image)Resources.ResourceManager.GetObject("vbssplashscreen");
			this.pictureBoxSplash.Location = new System.Drawing.Point(6, 16);
			this.pictureBoxSplash.Name = "pictureBoxSplash";
			this.pictureBoxSplash.Size = new System.Drawing.Size(785, 575);
			this.pictureBoxSplash.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
			this.pictureBoxSplash.TabIndex = 8;
			this.pictureBoxSplash.TabStop = false;
			// 
			// viewport
			// 
			this.viewport.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.viewport.BackColor = System.Drawing.Color.DarkGray;
			this.viewport.ContextMenuStrip = this.contextMenuRenderTarget;
			this.viewport.Location = new System.Drawing.Point(6, 16);
			this.viewport.Name = "viewport";
			this.viewport.Size = new System.Drawing.Size(785, 575);
			this.viewport.TabIndex = 7;
			this.viewport.TabStop = false;
			this.viewport.Visible = false;
			this.viewport.Paint += new System.Windows.Forms.PaintEventHandler(this.viewport_Paint);
			this.viewport.MouseUp += new System.Windows.Forms.MouseEventHandler(this.OnMouseUpOverViewport);
			this.viewport.MouseClick += new System.Windows.Forms.MouseEventHandler(this.OnViewportMouseClick);
			this.viewport.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnMouseDownOverViewport);
			this.viewport.MouseLeave += new System.EventHandler(this.OnMouseLeaveViewport);
			this.viewport.MouseMove += new System.Windows.Forms.MouseEventHandler(this.OnMouseMoveOverViewport);
			// 
			// vbsOnlyPictureBox
			// 
			this.vbsOnlyPictureBox.BackgroundImage = (System.Drawing.Image)Resources.ResourceManager.GetObject("vbssplashscreen");
			this.vbsOnlyPictureBox.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.vbsOnlyPictureBox.InitialImage = (System.Drawing.Image)Resources.ResourceManager.GetObject("vbssplashscreen");
			this.vbsOnlyPictureBox.Location = new System.Drawing.Point(6, 16);
			this.vbsOnlyPictureBox.Name = "vbsOnlyPictureBox";
			this.vbsOnlyPictureBox.Size = new System.Drawing.Size(785, 575);
			this.vbsOnlyPictureBox.TabIndex = 10;
			this.vbsOnlyPictureBox.UseOpenGL = false;
			this.vbsOnlyPictureBox.Visible = false;
			// 
			// webBrowserMain
			// 
			this.webBrowserMain.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.webBrowserMain.Location = new System.Drawing.Point(6, 16);
			this.webBrowserMain.MinimumSize = new System.Drawing.Size(20, 20);
			this.webBrowserMain.Name = "webBrowserMain";
			this.webBrowserMain.ScriptErrorsSuppressed = true;
			this.webBrowserMain.Size = new System.Drawing.Size(785, 575);
			this.webBrowserMain.TabIndex = 9;
			this.webBrowserMain.Url = new System.Uri("", System.UriKind.Relative);
			this.webBrowserMain.NewWindow += new System.ComponentModel.CancelEventHandler(this.webBrowserMain_NewWindow);
			this.webBrowserMain.DocumentCompleted += new WebBrowserDocumentCompletedEventHandler(this.webBrowserMain_DocumentCompleted);
			// 
			// ExampleJourneyWatch
			// 
			this.ExampleJourneyWatch.EnableRaisingEvents = true;
			this.ExampleJourneyWatch.NotifyFilter = System.IO.NotifyFilters.FileName;
			this.ExampleJourneyWatch.SynchronizingObject = this;
			this.ExampleJourneyWatch.Created += new System.IO.FileSystemEventHandler(this.ExampleJourneyWatch_Created);
			// 
			// MainForm
			// 
			this.ClientSize = new System.Drawing.Size(1016, 730);
			this.Controls.Add(this.sideBarSplit);
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.toolStripMain);
			this.Controls.Add(this.menuMain);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.buttonMouseWheel);
			this.AcceptButton = this.buttonMouseWheel;
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.KeyPreview = true;
			this.MainMenuStrip = this.menuMain;
			this.MinimumSize = new System.Drawing.Size(600, 500);
			this.Name = "MainForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "{0}";
			this.Load += new System.EventHandler(this.OnLoad);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.MainForm_Paint);
			this.Shown += new System.EventHandler(this.MainForm_Shown);
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.MainForm_FormClosed);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OnFormClosing);
			this.toolStripMain.ResumeLayout(false);
			this.toolStripMain.PerformLayout();
			this.menuMain.ResumeLayout(false);
			this.menuMain.PerformLayout();
			this.groupBoxLJExplorer.ResumeLayout(false);
			this.contextMenuJourney.ResumeLayout(false);
			this.contextMenuRenderTarget.ResumeLayout(false);
			this.contextMenuScene.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.numericPosX)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericPosY)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericPosZ)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericRotX)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericRotY)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericRotZ)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericScale)).EndInit();
			this.groupBox2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxSplash)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.viewport)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.vbsOnlyPictureBox)).EndInit();
			this.contextMenuCameraMode.ResumeLayout(false);
			this.sideBarSplit.Panel1.ResumeLayout(false);
			this.sideBarSplit.Panel2.ResumeLayout(false);
			this.sideBarSplit.ResumeLayout(false);
			this.groupJourneyBrowser.ResumeLayout(false);
			this.groupJourneyBrowser.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.ExampleJourneyWatch)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
