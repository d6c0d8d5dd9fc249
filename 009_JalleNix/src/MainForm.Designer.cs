namespace JalleNix
{
    partial class MainForm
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
            if( disposing == true && components != null )
            {
                components.Dispose( );
            }
            base.Dispose( disposing );
        }

        private Dratavex.Theme.ToolStrip toolStripMain;
        private Dratavex.Theme.ToolStripButton toolStripNewLJ;
        private Dratavex.Theme.ToolStripButton toolStripOpenLJ;
        private Dratavex.Theme.ToolStripButton toolStripSaveAll;
        private Dratavex.Theme.ToolStripSeparator toolStripSeparator3;
        private Dratavex.Theme.MenuStrip menuMain;
        private Dratavex.Theme.ToolStripMenuItem menuFile;
        private Dratavex.Theme.ToolStripMenuItem menuFileNewLJ;
        private Dratavex.Theme.ToolStripMenuItem menuFileOpenLJ;
        private Dratavex.Theme.ToolStripMenuItem menuFileSaveAll;
        private Dratavex.Theme.ToolStripMenuItem menuFileExit;
        private Dratavex.Theme.GroupBox groupBoxLJExplorer;
        private Dratavex.Theme.PictureBox viewport;
        private Dratavex.Theme.ContextMenuStrip contextMenuJourney;
        private Dratavex.Theme.ToolStripMenuItem contextJourneyPublish;
        private Dratavex.Theme.ToolStripMenuItem contextJourneyExport;
        private Dratavex.Theme.ToolStripSeparator toolStripSeparator4;
        private Dratavex.Theme.ToolStripMenuItem addToolStripMenuItem;
        private Dratavex.Theme.ToolStripMenuItem contextJourneyAddNewScene;
        private Dratavex.Theme.ToolStripMenuItem contextJourneyAddImportedScene;
        private Dratavex.Theme.ToolStripSeparator toolStripSeparator5;
        private Dratavex.Theme.ToolStripMenuItem contextJourneyProperties;
        private Dratavex.Theme.ContextMenuStrip contextMenuScene;
        private Dratavex.Theme.ToolStripMenuItem contextScenePublish;
        private Dratavex.Theme.ToolStripSeparator toolStripSeparator7;
        private Dratavex.Theme.ToolStripMenuItem contextSceneRename;
        private Dratavex.Theme.ToolStripSeparator toolStripSeparator8;
        private Dratavex.Theme.ToolStripMenuItem contextJourneySaveAll;
        private Dratavex.Theme.ToolStripMenuItem contextJourneySave;
        private Dratavex.Theme.ToolStripSeparator toolStripSeparator9;
        private Dratavex.Theme.ToolStripMenuItem contextSceneSave;
        private Dratavex.Theme.ToolStripMenuItem contextSceneRemove;
        private Dratavex.Theme.Label label1;
        private Dratavex.Theme.TextBox textBoxObjectName;
        private Dratavex.Theme.Label label2;
        private Dratavex.Theme.NumericUpDown numericRotZ;
        private Dratavex.Theme.NumericUpDown numericRotY;
        private Dratavex.Theme.NumericUpDown numericRotX;
        private Dratavex.Theme.Label labelRotation;
        private Dratavex.Theme.NumericUpDown numericPosZ;
        private Dratavex.Theme.NumericUpDown numericPosY;
        private Dratavex.Theme.NumericUpDown numericPosX;
        private Dratavex.Theme.Label labelObjectPosition;
        private Dratavex.Theme.ToolStripMenuItem menuEdit;
        private Dratavex.Theme.ToolStripMenuItem menuEditUndo;
        private Dratavex.Theme.ToolStripMenuItem menuEditRedo;
        private Dratavex.Theme.ToolStripMenuItem menuEditDelete;
        private Dratavex.Theme.ToolStripMenuItem menuEditClone;
        private Dratavex.Theme.ToolStripButton toolStripButtonUndo;
        private Dratavex.Theme.ToolStripButton toolStripButtonRedo;
        private Dratavex.Theme.ToolStripSeparator toolStripSeparator14;
        private Dratavex.Theme.ToolStripButton toolStripButtonSelect;
        private Dratavex.Theme.ToolStripButton toolStripButtonMove;
        private Dratavex.Theme.ToolStripButton toolStripButtonRotate;
        private Dratavex.Theme.ToolStripButton toolStripButtonScale;
        private Dratavex.Theme.ContextMenuStrip contextMenuRenderTarget;
        private Dratavex.Theme.ToolStripMenuItem contextWorldDeleteSelected;
        private Dratavex.Theme.ToolStripMenuItem contextWorldCloneSelected;
        private Dratavex.Theme.ToolStripMenuItem contextWorldSelect;
        private Dratavex.Theme.ToolStripMenuItem contextWorldMove;
        private Dratavex.Theme.ToolStripMenuItem contextWorldRotate;
        private Dratavex.Theme.ToolStripMenuItem contextWorldScale;
        private Dratavex.Theme.ToolStripButton toolStripButtonCreateNPC;
        private Dratavex.Theme.ToolStripMenuItem menuCreate;
        private Dratavex.Theme.ToolStripMenuItem menuCreateNPC;
        private Dratavex.Theme.ToolStripSeparator toolStripSeparator19;
        private Dratavex.Theme.ToolStripSeparator toolStripSeparator20;
        private Dratavex.Theme.ToolStripButton toolStripButtonLogicEditor;
        private Dratavex.Theme.ToolStripMenuItem menuView;
        private Dratavex.Theme.ToolStripMenuItem menuViewLogicEditor;
        private Dratavex.Theme.ToolStripButton toolStripButtonInteractionEditor;
        private Dratavex.Theme.ToolStripButton toolStripButtonCreateObject;
        private Dratavex.Theme.ToolStripMenuItem menuCreateObject;
        private Dratavex.Theme.ToolStripMenuItem contextWorldEditSelected;
        private Dratavex.Theme.ToolStripMenuItem menuEditEdit;
        private Dratavex.Theme.ToolStripSeparator toolStripSeparator21;
        private Dratavex.Theme.ToolStripMenuItem contextWorldSnapDown;
        private Dratavex.Theme.ToolStripSeparator toolStripSeparator22;
        private Dratavex.Theme.ToolStripMenuItem menuFilePublishLJ;
        private Dratavex.Theme.ToolStripButton toolStripPublishLJ;
        private Dratavex.Theme.ToolStripMenuItem contextMRU;
        private Dratavex.Theme.ToolStripButton toolStripButtonEntityList;
        private Dratavex.Theme.ToolStripMenuItem menuViewEntityList;
        private Dratavex.Theme.ToolStripButton toolStripButtonSettings;
        private Dratavex.Theme.ToolStripMenuItem menuViewSettings;
        private Dratavex.Theme.ToolStripMenuItem helpToolStripMenuItem;
        private Dratavex.Theme.ToolStripMenuItem aboutJalleNixToolStripMenuItem;
        private Dratavex.Theme.ToolStripMenuItem toolStripMenuItemCloneScene;
        private Dratavex.Theme.ToolStripButton toolStripButtonCreateMarker;
        private Dratavex.Theme.ToolStripMenuItem menuCreateMarker;
        private Dratavex.Theme.ToolStripButton toolStripButtonCreateCamera;
        private Dratavex.Theme.ToolStripMenuItem menuCreateCamera;
        private Dratavex.Theme.ToolStripButton toolStripButtonCreateSpline;
        private Dratavex.Theme.ToolStripMenuItem menuCreateSpline;
        private Dratavex.Theme.Button buttonMouseWheel;
        private Dratavex.Theme.ToolStripButton toolStripButtonSnap;
        private Dratavex.Theme.ToolStripSeparator toolStripSeparator11;
        private Dratavex.Theme.ToolStripMenuItem menuFileExportLJ;
        private Dratavex.Theme.ToolStripButton toolStripExportLJ;
        private Dratavex.Theme.ToolStripMenuItem menuCreateInteraction;
        private Dratavex.Theme.ToolStripButton toolStripButtonCreateInteraction;
        private Dratavex.Theme.ToolStripMenuItem menuCreateMarkerAtCurrentCamera;
        private Dratavex.Theme.NumericUpDown numericScale;
        private Dratavex.Theme.ToolStripSeparator toolStripSeparator12;
        private Dratavex.Theme.ToolStripMenuItem contextWorldCentreCamera;
        private Dratavex.Theme.ToolStripMenuItem contextWorldZoomCamera;
        private Dratavex.Theme.ToolStripButton toolStripButtonVariableEditor;
        private Dratavex.Theme.ToolStripMenuItem menuViewVariableEditor;
        private Dratavex.Theme.ToolStripMenuItem menuImport;
        private Dratavex.Theme.ToolStripMenuItem menuImportInteractions;
        private Dratavex.Theme.ToolStripMenuItem onlineHelpToolStripMenuItem;
        private Dratavex.Theme.TreeView treeViewLJExplorer;
        private Dratavex.Theme.ToolStripMenuItem contextSceneEdit;
        private Dratavex.Theme.ToolStripSeparator toolStripSeparator17;
        private Dratavex.Theme.ToolStripMenuItem menuTools;
        private Dratavex.Theme.ToolStripMenuItem menuToolsOptions;
        private Dratavex.Theme.ToolStripMenuItem menuImportAssets;
        private Dratavex.Theme.ToolStripMenuItem menuExportAssets;
        private Dratavex.Theme.ToolStripButton toolStripButtonRunPlayer;
        private Dratavex.Theme.GroupBox groupBox2;
        private Dratavex.Theme.ToolStripMenuItem menuViewCScriptEditor;
        private Dratavex.Theme.ToolStripMenuItem menuViewUserDependencies;
        private Dratavex.Theme.ToolStripMenuItem licenseToolStripMenuItem;
        private Dratavex.Theme.ToolStripMenuItem informationToolStripMenuItem;
        private Dratavex.Theme.ToolStripMenuItem purchaseToolStripMenuItem;
        private Dratavex.Theme.ToolStripMenuItem evaluateToolStripMenuItem;
        private Dratavex.Theme.ToolStripMenuItem contextWorldCameraView;
        private Dratavex.Theme.ToolStripMenuItem contextWorldMatchEntityTransform;
        private Dratavex.Theme.ToolStripButton toolStripButtonCameraMode;
        private Dratavex.Theme.ContextMenuStrip contextMenuCameraMode;
        private Dratavex.Theme.ToolStripMenuItem contextCameraSetCameraTransform;
        private Dratavex.Theme.ToolStripMenuItem contextCameraSetCameraToCurrentView;
        private Dratavex.Theme.ToolStripMenuItem menuFileSaveAs;
        private Dratavex.Theme.ToolStripMenuItem contextWorldEntityDisplayOptions;
        private Dratavex.Theme.ToolStripMenuItem menuViewEntityDisplayOptions;
        private Dratavex.Theme.ToolStripMenuItem menuViewInteractionEditor;
        private Dratavex.Theme.ToolStripSeparator toolStripSeparator6;
        private Dratavex.Theme.ToolStripMenuItem contextWorldShowHideEntity;
        private Dratavex.Theme.ToolStripMenuItem menuViewShowAllEntities;
        private Dratavex.Theme.ToolStripMenuItem menuViewHideAllEntities;
        private Dratavex.Theme.ToolStripMenuItem menuViewShowAllOfType;
        private Dratavex.Theme.ToolStripMenuItem menuViewShowAllCharacters;
        private Dratavex.Theme.ToolStripMenuItem menuViewShowAllObjects;
        private Dratavex.Theme.ToolStripMenuItem menuViewShowAllMarkers;
        private Dratavex.Theme.ToolStripMenuItem menuViewShowAllCameras;
        private Dratavex.Theme.ToolStripMenuItem menuViewShowAllPaths;
        private Dratavex.Theme.ToolStripMenuItem menuViewHideAllOfType;
        private Dratavex.Theme.ToolStripMenuItem menuViewHideAllCharacters;
        private Dratavex.Theme.ToolStripMenuItem menuViewHideAllObjects;
        private Dratavex.Theme.ToolStripMenuItem menuViewHideAllMarkers;
        private Dratavex.Theme.ToolStripMenuItem menuViewHideAllCameras;
        private Dratavex.Theme.ToolStripMenuItem menuViewHideAllPaths;
        private Dratavex.Theme.ToolStripButton toolStripButtonCreateTriggerVolume;
        private Dratavex.Theme.ToolStripMenuItem menuCreateTriggerVolume;
        private Dratavex.Theme.ToolStripMenuItem menuViewShowAllTriggerVolumes;
        private Dratavex.Theme.ToolStripMenuItem menuViewHideAllTriggerVolumes;
        private Dratavex.Theme.ToolStripSeparator toolStripSeparator1;
        private Dratavex.Theme.ToolStripSeparator toolStripSeparator2;
        private Dratavex.Theme.ToolStripSeparator toolStripSeparator15;
        private Dratavex.Theme.ToolStripSeparator toolStripSeparator18;
        private Dratavex.Theme.ToolStripSeparator toolStripSeparator16;
        private Dratavex.Theme.ToolStripSeparator toolStripSeparator13;
        private Dratavex.Theme.GroupBox groupBox1;
        private System.Windows.Forms.WebBrowser webBrowserMain;
        private System.Windows.Forms.ToolStripMenuItem menuPublishCleanUp;
        private System.Windows.Forms.ToolStripMenuItem getContentToolStripMenuItem;
        private System.Windows.Forms.SplitContainer sideBarSplit;
        private Dratavex.Theme.GroupBox groupJourneyBrowser;
        private Dratavex.Theme.Button btnOpen;
        private Dratavex.Theme.Button btnCreate;
        private Dratavex.Theme.ToolTip toolTip;
        private Dratavex.Theme.ListView listViewRecentJourneys;
        private System.IO.FileSystemWatcher ExampleJourneyWatch;
        private Dratavex.Theme.Label label3;
        private Dratavex.Theme.Button btnOpenSelected;
        private System.Windows.Forms.ColumnHeader Title;
        private System.Windows.Forms.ToolStripMenuItem getingStartedWizardToolStripMenuItem;
        private Dratavex.Theme.Button buttonNewScene;
        private Dratavex.Theme.Button btnPublishScene;
        private Dratavex.Theme.Button buttonBottom;
        private Dratavex.Theme.Button btnEditScene;
        private Dratavex.Theme.Button buttonDown;
        private Dratavex.Theme.Button buttonTop;
        private Dratavex.Theme.Button buttonUp;
        private System.Windows.Forms.ToolStripMenuItem menuCreateBillboard;
        private System.Windows.Forms.ToolStripButton toolStripButtonCreateBillboard;
        private Dratavex.Theme.PictureBox vbsOnlyPictureBox;
        private Dratavex.Theme.PictureBox pictureBoxSplash;
    }
}
