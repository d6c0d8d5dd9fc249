/*
 * Runs the main window's lifetime and its journey file commands. The constructor creates the
 * managers, then InitForm builds the controls, the system and user resource package pairs, the
 * mouse-wheel forwarding, the logic database and editor, and an error report that stays hidden for
 * now. OnLoad starts the engine, restores the saved window placement, chooses the start page and
 * creates the engine-level objects. MainForm_Shown closes the splash, lets the error report show
 * itself and opens any journey named on the command line. On closing, the user is asked about
 * unsaved files, and once the form has closed, history, recent files and window placement are
 * saved.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using Dratavex.Engine;
using Dratavex.Error;
using static Dratavex.IO.LogicData;
using Dratavex.Maths;
using Dratavex.Progress;
using Dratavex.Resource;
using Dratavex.Theme;
using Dratavex.Utils;

using JalleNix.Properties;
using Dratavex.IO;

namespace JalleNix
{
    public partial class MainForm : Dratavex.Theme.Form
    {
        //
        // General GUI.
        //

        [MethodImpl(MethodImplOptions.NoInlining)]
        public
        MainForm() : this(null)
        {
        }

        /// <summary>
        /// Builds the main window; journeyPath is the journey named on the command line, or null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public
        MainForm(string journeyPath)
        {
            // The managers are created before InitForm because InitForm subscribes to
            // commandManager and passes interactionManager and nodeColourManager into the
            // LogicDatabase; created afterwards, those fields would still be null there.
            commandManager = new CommandManager();
            interactionManager = new InteractionManager();
            nodeColourManager = new NodeColourManager();
            entityConstructionData = new EntityConstructionData();
            // Only stored here; MainForm_Shown opens it later, once the engine is up and the
            // splash screen is closed.
            initialJourneyPath = journeyPath;

            // Every control, resource and handler setup lives in InitForm, so both constructors
            // end in the same state.
            InitForm();
        }

        /// <summary>
        /// theMainForm is assigned first so any code that reaches the main form during
        /// InitializeComponent or the steps below finds this instance.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void
        InitForm()
        {
            //
            // Set as the main form.
            //
            theMainForm = this;

            // InitializeComponent has to run before the lines below, because they use designer
            // fields such as contextMRU, treeViewLJExplorer, viewport and errorReport.
            InitializeComponent();
            // The Evaluate menu item is disposed as soon as the designer creates it, so that entry
            // is not offered in this window.
            evaluateToolStripMenuItem.Dispose();

            //
            //Initialise the MRUContainer
            //
            mruContainer = new MRUContainer(mruSize,
                contextMRU, new EventHandler(OnMRUItemClick));

            //
            // Construct the resource packages that control the resources we work with.
            // Construct after the container form has been setup so we know what directory we are in.
            //

            audioPackagePair = new ResourcePackagePair(
                Path.Combine(Application.StartupPath, "Resources", "SystemAudio.resindex"),
                Path.Combine(Application.StartupPath, "Resources", "UserAudio.resindex"));

            // Each pair takes the system index first and the user index second, both under
            // Resources beside the executable; OnSaveAs passes these pairs to SceneFile.Load in a
            // fixed order.
            animationPackagePair = new ResourcePackagePair(
                Path.Combine(Application.StartupPath, "Resources", "SystemAnimations.resindex"),
                Path.Combine(Application.StartupPath, "Resources", "UserAnimations.resindex"));

            collectionLayoutPackagePair = new ResourcePackagePair(
                Path.Combine(Application.StartupPath, "Resources", "SystemCollectionLayouts.resindex"),
                Path.Combine(Application.StartupPath, "Resources", "UserCollectionLayouts.resindex"));

            communicationLayoutPackagePair = new ResourcePackagePair(
                Path.Combine(Application.StartupPath, "Resources", "SystemCommunicationLayouts.resindex"),
                Path.Combine(Application.StartupPath, "Resources", "UserCommunicationLayouts.resindex"));

            conversationLayoutPackagePair = new ResourcePackagePair(
                Path.Combine(Application.StartupPath, "Resources", "SystemConversationLayouts.resindex"),
                Path.Combine(Application.StartupPath, "Resources", "UserConversationLayouts.resindex"));

            hudPackagePair = new ResourcePackagePair(
                Path.Combine(Application.StartupPath, "Resources", "SystemHUDs.resindex"),
                Path.Combine(Application.StartupPath, "Resources", "UserHUDs.resindex"));

            loadingScreenPackagePair = new ResourcePackagePair(
                Path.Combine(Application.StartupPath, "Resources", "SystemLoadingScreens.resindex"),
                Path.Combine(Application.StartupPath, "Resources", "UserLoadingScreens.resindex"));

            inventoryPackagePair = new ResourcePackagePair(
                Path.Combine(Application.StartupPath, "Resources", "SystemInventorys.resindex"),
                Path.Combine(Application.StartupPath, "Resources", "UserInventorys.resindex"));

            videoPackagePair = new ResourcePackagePair(
                Path.Combine(Application.StartupPath, "Resources", "SystemVideo.resindex"),
                Path.Combine(Application.StartupPath, "Resources", "UserVideo.resindex"));

            flashPackagePair = new ResourcePackagePair(
                Path.Combine(Application.StartupPath, "Resources", "SystemFlash.resindex"),
                Path.Combine(Application.StartupPath, "Resources", "UserFlash.resindex"));

            //
            // Install overflow handlers for the treeview, the viewport panel and the buttonMouseWheel.
            // This is necessary in .NET because when the mouse enters a new windows control hierarchy
            // the main window stops receiving events.  Each AppFrame must keep track of this control
            // and appropriately repost the event to the main form if using the elevator.
            //
            MouseWheel += new MouseEventHandler(OnMouseWheel);
            // The wheel event goes to the control under the mouse, so the tree view, viewport and
            // wheel button each route it to the same OnMouseWheel as the form.
            treeViewLJExplorer.MouseWheel += new MouseEventHandler(OnMouseWheel);
            viewport.MouseWheel += new MouseEventHandler(OnMouseWheel);
            buttonMouseWheel.MouseWheel += new MouseEventHandler(OnMouseWheel);

            // From here on, each command added to commandManager calls OnCommandAdded on this
            // form.
            commandManager.OnCommandAdded += new CommandManager.CommandAdded(OnCommandAdded);


            //
            // Make sure the journeys directory exists.
            //
            Directory.CreateDirectory(SpecialFolders.JourneysDirectory);

            //
            // Setup the logic infrastructure.
            //

            //
            // Construct the LogicDatabase object, which holds all the LogicScripts
            // that the Logic Editor operates on.
            //

            logicDatabase = new LogicDatabase(interactionManager, nodeColourManager, Context.RootLogic);

            //
            // Construct the Logic Editor Form.
            //

            logicEditorForm = new LogicEditorForm(logicDatabase);

            // The Recent list starts as the visible side panel; opening a journey, whether from
            // the menu or the command line, switches to the Explorer panel.
            UpdateRecentListView();

            ShowSideBarPanel(SideBarPanel.RecentList, false);

            //
            // Lastly clear the Slavanator Messages and show it only if message come to the report.
            //
            errorReport.Clear();
            // Auto-show is off while the splash is up, so messages gathered during startup pile up
            // quietly; MainForm_Shown turns it back on and shows them together.
            errorReport.AutoShowOnNewMessage(false);

            AssetManager assetManager = new AssetManager();
            // Asset loading problems go into the error report rather than stopping startup.
            assetManager.LoadAndReportErrors(errorReport);
        }

        /// <summary>
        /// Runs only after OnFormClosing let the close go ahead, so the user has already dealt with
        /// any unsaved files.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void
        MainForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            HistoryFileWriter.Save();
            mruContainer.Save();

            // While maximised, Location and Size describe the maximised window, so RestoreBounds
            // is saved instead and the maximised state is kept only in the flag.
            if (WindowState == FormWindowState.Maximized)
            {
                Settings.Default.WindowMainMaximised = true;
                Settings.Default.WindowMainPos = RestoreBounds.Location;
                Settings.Default.WindowMainSize = RestoreBounds.Size;
            }
            else
            {
                Settings.Default.WindowMainMaximised = false;
                Settings.Default.WindowMainPos = Location;
                // OnLoad reads this back into Size on the next start.
                Settings.Default.WindowMainSize = this.ClientSize;
            }

            // The logic editor window follows the same rule: RestoreBounds when maximised, its own
            // bounds otherwise.
            if (this.logicEditorForm.WindowState == FormWindowState.Maximized)
            {
                Settings.Default.WindowLogicMaximised = true;
                Settings.Default.WindowLogicPos = logicEditorForm.RestoreBounds.Location;
                Settings.Default.WindowLogicSize = logicEditorForm.RestoreBounds.Size;
            }
            else
            {
                Settings.Default.WindowLogicMaximised = false;
                Settings.Default.WindowLogicPos = logicEditorForm.Location;
                Settings.Default.WindowLogicSize = logicEditorForm.Size;
            }  

            Settings.Default.SidebarSplitterHeight = this.sideBarSplit.SplitterDistance;
            // Save writes every Settings.Default value set above to disk; without it, the changes
            // would last only until the process exits.
            Settings.Default.Save();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void
        OnPaint(PaintEventArgs e)
        {
            // base.OnPaint raises the Paint event for any subscribed handlers; this override draws
            // nothing of its own.
            base.OnPaint(e);

            Graphics g = e.Graphics;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void
        MainForm_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void
        OnFormClosing(object sender, FormClosingEventArgs e)
        {
            // CheckDirtyFilesAndContinue returns true when closing may go ahead; false leaves
            // e.Cancel true, so the window stays open and FormClosed does not run.
            if (CheckDirtyFilesAndContinue())
            {
                e.Cancel = false;

                return;
            }

            e.Cancel = true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void
        OnLoad(object sender, EventArgs e)
        {
            //
            // Store the icon for use later on.
            //
            Icon = Icon.FromHandle(JalleNix.Properties.Resources.DratavexLogo.GetHicon());

            //
            // Display splash screen image.
            //
            pictureBoxSplash.BackgroundImage = JalleNix.Properties.Resources.splashscreen;

            //
            // Startup.
            //
            try
            {
                // The engine must start before the engine-level objects created later in this
                // method, such as InteractionHandler and ToolCamera; on failure the method returns
                // before reaching them.
                EngineInit();

                errorReport.AddInfo("Created engine OK");
            }
            catch (EngineException exception)
            {
                // The splash is closed first so the message box is not left behind it.
                SplashScreenForm.CloseForm();
                string caption =
                    string.Format("{0} failed to start up", ThemeManager.ProductName);
                string text =
                    string.Format(
                    "{0} cannot start because it was unable to initialise the underlying game engine."
                    + "  The error reported was \"{1}\".  Please contact Northwind Support for further assistance.  Email: {2}.",
                    ThemeManager.ProductName, exception.Message, ThemeManager.SupportEmailAddress);

                MessageBox.Show(this, text, caption);
                // Close ends the form, and the return keeps the rest of startup from running
                // without an engine.
                this.Close();

                return;
            }

            //
            // Hide the script editor option where the feature is not available.
            //
            if (!FeatureSetManager.TheFeatureSetManager.IsCustomCScriptAvailable)
            {
                // The C# script editor menu entry is hidden whenever the feature set does not
                // offer custom scripts.
                menuViewCScriptEditor.Visible = false;
            }

            // The designer text works as a format string, and any {0} in it becomes the product
            // name; running this a second time would find no placeholder left.
            Text = string.Format(Text, ThemeManager.ProductName);
            aboutJalleNixToolStripMenuItem.Text =
                string.Format(aboutJalleNixToolStripMenuItem.Text, ThemeManager.ProductName);

            //
            // Restore the window position.
            //
            Location = Settings.Default.WindowMainPos;
            // Position and size are set before maximising, so restoring the window later returns
            // to the saved normal bounds.
            Size = Settings.Default.WindowMainSize;

            if (Settings.Default.WindowMainMaximised)
            {
                WindowState = FormWindowState.Maximized;
            }

            // Example: a saved position of (100, 50) with size (800, 600) gives 100 - 800 < 0, so
            // Location becomes (0, 0); the saved spot is kept only when X is at least the width
            // and Y at least the height, such as (900, 700).
            if (Settings.Default.WindowMainPos.X - Settings.Default.WindowMainSize.Width < 0
                || Settings.Default.WindowMainPos.Y - Settings.Default.WindowMainSize.Height < 0)
            {
                Location = new Point(0, 0);
            }

            // The form starts in entity mode.
            SetFormMode(FormMode.EntityMode);

            // With the web splash disabled, the local HTML/index.htm under the startup folder is
            // shown and the picture box is hidden.
            if (JalleNix.Properties.Settings.Default.WebSplashScreenDisabled)
            {
                webBrowserMain.Url =
                    new Uri("file://" + Application.StartupPath + @"/HTML/index.htm");
                vbsOnlyPictureBox.Visible = false;
            }
            else
            {
                try
                {
                    // The host lookup acts as a network check: if it throws, the catch below shows
                    // the local page instead of the remote one.
                    System.Net.Dns.GetHostEntry("www.google.com");

                    webBrowserMain.Url = new Uri("http://www.authoringtool.example/3.5/splash/index.html");

                    // The main form is made visible once the remote start page has been set.
                    if (System.Windows.Forms.Form.ActiveForm != null)
                    {
                        TheMainForm.Visible = true;
                    }
                    else if (TheMainForm != null)
                    {
                        TheMainForm.Visible = true;
                    }
                }
                catch
                {
                    // Any failure in the lookup or the remote setup lands here and falls back to
                    // the same local page as the disabled case.
                    webBrowserMain.Url =
                        new Uri("file://" + Application.StartupPath + @"/HTML/index.htm");
                }
            }

            //
            // Hide the splashscreen before Edit Mode appears.
            //
            pictureBoxSplash.Visible = false;

            //
            // Setup the interaction handler, which is an engine level object.
            //
            interactionHandler = new InteractionHandler(interactionManager);

            // From here on, InteractionHandler and ToolCamera are created after EngineInit
            // succeeded, and the UI state is refreshed to match.
            RefreshUndoRedoStatus();

            userCamera = new ToolCamera();

            // update components
            UpdateFileMenuStatus();
            UpdateDialogTitle();
            ResetSelectedNodeDetails();
            UpdateMouseModeButtons();
            UpdateSceneButtons();
            UpdateEntityCreationButtons();
            // BuildList fills the recent-files menu from the MRU container created in InitForm.
            mruContainer.BuildList();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void
        MainForm_Shown(object sender, EventArgs e)
        {
            // Activate brings this window to the front while the splash form is still open.
            Activate();

            SplashScreenForm.CloseForm();
            // Auto-show is turned back on before ShowIfNotEmpty, so the messages collected since
            // InitForm cleared the report are shown now and new ones appear as they arrive.
            errorReport.AutoShowOnNewMessage(true);
            errorReport.ShowIfNotEmpty();

            // A journey named on the command line opens as File > Open would open it.
            if (initialJourneyPath != null)
            {
                // The command-line journey goes through the same LoadJourney and Explorer panel
                // switch as OnOpenLearningJourney.
                LoadJourney(initialJourneyPath);
                ShowSideBarPanel(SideBarPanel.Explorer, true);
            }

            if (JalleNix.Properties.Settings.Default.ShowGettingStartedWizard)
            {
                // The wizard opens after any command-line journey has loaded.
                ShowGettingStartedWizard();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void
        OnNewLearningJourney(object sender, EventArgs e)
        {
            CreateNewJourney();
        }

        //
        // The user has asked to open a LearningJourney file.
        //
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void
        OnOpenLearningJourney(object sender, EventArgs e)
        {
            // If there have been any changes, prompt before carrying on
            if (!CheckDirtyFilesAndContinue())
            {
                // The user chose not to continue at the unsaved-changes prompt, so nothing is
                // opened.
                return;
            }

            string fileName = "";
            string path = SpecialFolders.JourneysDirectory;

            // The last journey folder is used only when it is non-null and non-empty; otherwise
            // browsing starts in the journeys directory.
            if (JalleNix.Properties.Settings.Default.LastJourneyDirectory != null
                && JalleNix.Properties.Settings.Default.LastJourneyDirectory.Length > 0)
            {
                path = JalleNix.Properties.Settings.Default.LastJourneyDirectory;
            }

            // A false result means the browser was dismissed; when it returns true, fileName holds
            // the chosen file.
            if (!FileBrowser.OpenBrowseForLearningJourneyFile(path, ref fileName))
            {
                return;
            }

            // Reload window contents
            LoadJourney(fileName);
            ShowSideBarPanel(SideBarPanel.Explorer, true);
        }

        //
        // The user has selected SaveAll from the File menu.
        //
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void
        OnSaveAll(object sender, EventArgs e)
        {
            // The journey file is written only when it is dirty, and always to its current path.
            if (currentJourneyFile.IsDirty)
            {
                currentJourneyFile.Save(currentJourneyFile.PathName);
            }

            // After the scene is saved, the title and tree are refreshed to clear the dirty
            // markers, and the journey moves to the top of the recent list.
            SaveCurrentSceneIfDirty();
            UpdateDialogTitle();
            UpdateTreeViewDirtyStatus();
            mruContainer.SetMostRecentFile(currentJourneyFile.PathName);
            UpdateRecentListView();
        }

        //
        // The user wants to take a copy of an existing journey and give it a new name and save it
        // somewhere.  In reality this just means take all of the files in the journey and save them
        // into a new directory structure.  We need to change the guids of all the scene resources
        // to prevent invalid references where we share a guid between different files.
        //
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void
        OnSaveAs(object sender, EventArgs e)
        {
            // Any exception during the whole copy is caught by the outer catch and reported;
            // nothing is rethrown.
            try
            {
                // Pending changes are settled first, because the scenes that are not open are
                // copied from their files on disk.
                if (CheckDirtyFilesAndContinue())
                {
                    using (NewFileForm form = new NewFileForm(FileSystem.LastUsedJourneyDirectory,
                        @"Save Learning Journey As", "LearningJourney", @"journey", false))
                    {
                        if (form.ShowDialog() == DialogResult.OK)
                        {
                            // oldDirectory resolves the existing scenes' relative paths;
                            // newDirectory is the root for the copies.
                            string oldDirectory = Path.GetDirectoryName(currentJourneyFile.PathName);
                            string newDirectory = Path.GetDirectoryName(form.NewFilePath);
                            Guid newCurrentSceneGuid = Guid.Empty;

                            // The scene list is rebuilt from the explorer tree's first root node,
                            // whose children each carry a SceneInfo in Tag.
                            currentJourneyFile.SceneFileInfo.Clear();                           
                            foreach (TreeNode node in this.treeViewLJExplorer.Nodes[0].Nodes)
                            {
                                
                                SceneInfo sceneInfo = (SceneInfo)node.Tag;

                                SceneFile sceneFile;

                                //
                                // If this scene has been modified in memory we need to force a save (which
                                // will use current state) to ensure we move the current scene to a new directory.
                                //
                                if (currentSceneInfo != null && currentSceneInfo.SceneGuid == sceneInfo.SceneGuid)
                                {
                                    // The open scene is written from in-memory state into
                                    // currentSceneFile, so the copy includes edits that are not
                                    // yet on disk.
                                    UpdateCurrentSceneFile();

                                    sceneFile = currentSceneFile;
                                }
                                else
                                {
                                    // Every other scene is loaded from its current file using the
                                    // same package pairs the editor uses.
                                    sceneFile = SceneFile.Load(Path.Combine(oldDirectory, sceneInfo.RelativePathName),
                                        audioPackagePair, animationPackagePair, collectionLayoutPackagePair,
                                        communicationLayoutPackagePair, conversationLayoutPackagePair, hudPackagePair, inventoryPackagePair, videoPackagePair, flashPackagePair);
                                }

                                //
                                // We can't currently get duplicate guids now because of the editing asset
                                // and duplicating logic data.  This code is in place for when we do allow
                                // that.
                                //
                                sceneFile.SceneGuid = Guid.NewGuid();
                                // Each copy goes to newDirectory\NewFileName\SceneName.scene; for
                                // example, a scene named Intro with NewFileName N under D becomes
                                // D\N\Intro.scene.
                                string fileName = Path.Combine(newDirectory, form.NewFileName, sceneInfo.SceneName + ".scene");

                                // This path is relative from the new journey's folder to the
                                // scene's folder, and the line below joins it directly with the
                                // scene name.
                                string sceneFileRelative = Dratavex.IO.RelativePath.DetermineRelativePath(Path.GetDirectoryName(fileName), Path.GetDirectoryName(form.NewFilePath));

                                SceneInfo newSceneFileInfo =
                                    new SceneInfo(string.Format(@"{0}{1}.scene", sceneFileRelative, sceneInfo.SceneName), sceneInfo.SceneName, sceneFile.SceneGuid);

                                currentJourneyFile.SceneFileInfo.Add(newSceneFileInfo);
                                
                                // CreateDirectory makes the scene subfolder if it is missing and
                                // does nothing if it already exists.
                                Directory.CreateDirectory(Path.GetDirectoryName(fileName));
                                sceneFile.Save(fileName);

                                // The open scene's new guid is kept, because its old guid no
                                // longer appears in the rebuilt scene list.
                                if (currentSceneInfo != null && currentSceneInfo.SceneGuid == sceneInfo.SceneGuid)
                                {
                                    newCurrentSceneGuid = sceneFile.SceneGuid;
                                }
                            }

                            // PathName is updated before Save, so the journey and its relative
                            // scene paths refer to the new location; LoadJourney then reloads the
                            // window from the copy.
                            currentJourneyFile.PathName = form.NewFilePath;
                            currentJourneyFile.Save(form.NewFilePath);
                            LoadJourney(form.NewFilePath);

                            //
                            // If the scene that was being edited is part of the journey, reload it.
                            //
                            if (newCurrentSceneGuid != Guid.Empty)
                            {
                                // This stays null until Start succeeds, so ProgressTask.End in
                                // finally can be called both when Start has run and when it has
                                // not.
                                IProgressReport progressDialog = null;

                                try
                                {
                                    Dratavex.IO.SceneInfo newSceneInfo = null;

                                    // The scene that was open is found again by the new guid
                                    // recorded during the copy.
                                    foreach (Dratavex.IO.SceneInfo sceneInfo in currentJourneyFile.SceneFileInfo)
                                    {
                                        if (sceneInfo.SceneGuid == newCurrentSceneGuid)
                                        {
                                            newSceneInfo = sceneInfo;

                                            break;
                                        }
                                    }

                                    progressDialog = ProgressTask.Start(string.Format(@"Preparing scene ""{0}""...", newSceneInfo.SceneName), 21);
                                    progressDialog.Step(@"Loading scene");

                                    // The scene's absolute folder comes from its relative path and
                                    // the new journey's folder, and its file name is then joined
                                    // back on.
                                    string sceneDir = Dratavex.IO.RelativePath.RelativePathToAbsolutePath(
                                        Path.GetDirectoryName(newSceneInfo.RelativePathName),
                                        Path.GetDirectoryName(currentJourneyFile.PathName));
                                    string scenePathName = Path.Combine(sceneDir, Path.GetFileName(newSceneInfo.RelativePathName));

                                    SceneFile newSceneFile = SceneFile.Load(scenePathName,
                                        audioPackagePair, animationPackagePair, collectionLayoutPackagePair,
                                        communicationLayoutPackagePair, conversationLayoutPackagePair, hudPackagePair, inventoryPackagePair, videoPackagePair, flashPackagePair);

                                    progressDialog.Step(@"Prepare scene for editing");
                                    // EditScene receives the same progress dialog so it can report
                                    // its own steps.
                                    EditScene(newSceneInfo, newSceneFile, progressDialog);

                                    progressDialog.End();
                                }
                                catch (Exception exception)
                                {
                                    ReportStandardException(exception);
                                }
                                finally
                                {
                                    // Runs on success and on failure, so the progress dialog is
                                    // ended even when loading or editing throws.
                                    ProgressTask.End(progressDialog);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                this.ReportStandardException(exception);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void
        OnPublishJourney(object sender, EventArgs e)
        {
            FontHandler fontHandler = null;

            try
            {
                DependencyCollection dependencies = new DependencyCollection(false);
                // The font handler is built from the current journey's name and passed on to the
                // publish step.
                fontHandler = new FontHandler(currentJourneyFile.Name);

                // The journey is published for the standalone platform with a new dependency
                // collection.
                PublishJourney(JourneyExporter.Platform.Standalone, dependencies, fontHandler);
            }
            catch (ApplicationException exception)
            {
                // Only ApplicationException is caught here: the user sees a short message while
                // the full exception text goes to the log file.
                MessageBox.Show("Journey publish failed", "Failed");
                LogFile.Add("Failed to publish journey \r\n {0}", exception.ToString());
            }
        }
    }
}
