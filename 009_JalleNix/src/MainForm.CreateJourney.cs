/*
 * Manages the learning-journey explorer tree and the creation and opening of journeys and scenes.
 * Each child of journeyTreeNode carries a SceneInfo in its Tag; the reorder handlers change the
 * tree first and then rebuild the scene list from it, and UpdateSceneButtons enables actions from
 * the selected node's neighbours. CreateNewJourney saves a new journey file, resets the form's
 * state around it, creates the locale folder, and can add or import a first scene and open it
 * through EditScene. EditScene turns the scene's journey-relative path into an absolute one, loads
 * it, hands it to its overload, and lifts an unset player start onto the terrain. The methods
 * share currentJourneyFile, currentSceneFile and theWorld.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Dratavex.Error;
using Dratavex.Forms;
using Dratavex.IO;
using Dratavex.Progress;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using JalleNix.Properties;
using System.IO;
using Dratavex.Engine;
using Dratavex.Maths;
using ICSharpCode.SharpZipLib.Zip;
using TalraTec;
using Dratavex.Resource;
using Dratavex.Theme;
using Dratavex.Utils;

namespace JalleNix
{
    public partial class MainForm : Dratavex.Theme.Form
    {
        #region OnMoveSceneDown
        /// <summary>
        /// Swaps the selected scene with its next sibling and selects the node SwapChildNodes
        /// returns. It relies on UpdateSceneButtons enabling Down only when the next sibling holds
        /// a SceneInfo.
        /// </summary>
        void OnMoveSceneDown(object sender, EventArgs e)
        {
            TreeNode selectedNode = (TreeNode)treeViewLJExplorer.SelectedNode;
            TreeNode nextNode = selectedNode.NextNode;

            treeViewLJExplorer.SelectedNode =
                Dratavex.Forms.TreeView.SwapChildNodes(selectedNode.Parent, selectedNode, nextNode);

            // The tree order is treated as the master copy, so the journey's scene list is rebuilt
            // after every move.
            UpdateSceneInfoListFromTreeControl();
        }
        #endregion
        #region OnMoveSceneToBottom

        /// <summary>
        /// Moves the scene to the end of its parent by removing it and adding a new node. Only
        /// Text, used as both key and label, and Tag carry over to the new node, so the SceneInfo
        /// travels with it.
        /// </summary>
        void OnMoveSceneToBottom(object sender, EventArgs e)
        {
            TreeNode sceneNode = (TreeNode)treeViewLJExplorer.SelectedNode;
            TreeNode parentNode = (TreeNode)sceneNode.Parent;

            // Removing first means the following Add appends after all remaining siblings. For
            // scenes A, B, C with A selected, the order becomes B, C, A.
            sceneNode.Remove();

            TreeNode newNode = parentNode.Nodes.Add(sceneNode.Text, sceneNode.Text);
            newNode.Tag = sceneNode.Tag;
            treeViewLJExplorer.SelectedNode = newNode;

            UpdateSceneInfoListFromTreeControl();
        }
        #endregion
        #region treeViewLJExplorer_AfterSelect

        private void treeViewLJExplorer_AfterSelect(object sender, TreeViewEventArgs e)
        {
            UpdateSceneButtons();
        }
 
        #endregion
        #region UpdateSceneButtons

        /// <summary>
        /// Top and Up follow whether the previous sibling holds a SceneInfo, Down and Bottom
        /// whether the next one does, so the first scene cannot move up and the last cannot move
        /// down.
        /// </summary>
        private void UpdateSceneButtons()
        {
            bool sceneSelected = false;

            if (TreeNodeTagIsOfType(treeViewLJExplorer.SelectedNode, typeof(SceneInfo)))
                sceneSelected = true;

            if (sceneSelected)
            {
                TreeNode sceneNode = (TreeNode)treeViewLJExplorer.SelectedNode;
                
                buttonTop.Enabled = TreeNodeTagIsOfType(sceneNode.PrevNode, typeof(SceneInfo));
                buttonUp.Enabled = TreeNodeTagIsOfType(sceneNode.PrevNode, typeof(SceneInfo));
                buttonDown.Enabled = TreeNodeTagIsOfType(sceneNode.NextNode, typeof(SceneInfo));
                buttonBottom.Enabled = TreeNodeTagIsOfType(sceneNode.NextNode, typeof(SceneInfo));
                // Edit and Publish repeat the test that set sceneSelected, so they are enabled
                // whenever this branch runs.
                btnEditScene.Enabled = TreeNodeTagIsOfType(sceneNode, typeof(SceneInfo));
                btnPublishScene.Enabled = TreeNodeTagIsOfType(sceneNode, typeof(SceneInfo));
            }
            else
            {
                buttonBottom.Enabled = buttonDown.Enabled = buttonUp.Enabled = buttonTop.Enabled =
                    btnEditScene.Enabled = btnPublishScene.Enabled = false;
            }

            // New Scene depends only on a journey being open, whatever is selected.
            buttonNewScene.Enabled = currentJourneyFile != null;
        }
        #endregion
        #region UpdateTreeViewDirtyStatus

        /// <summary>
        /// Prefixes "*" to unsaved items. A dirty journey named "Intro" shows "*Intro". A scene
        /// named "Lobby" gets "*Lobby" only if it is the loaded scene (matching SceneGuid) and that
        /// scene is dirty. Needs currentJourneyFile set, and the cast throws if a child's Tag is
        /// not a SceneInfo.
        /// </summary>
        private void UpdateTreeViewDirtyStatus()
        {
            string dirtyStatusString = "";

            if (currentJourneyFile.IsDirty)
                dirtyStatusString = "*";

            dirtyStatusString = dirtyStatusString + currentJourneyFile.Name;

            journeyTreeNode.Text = dirtyStatusString;

            foreach (TreeNode node in journeyTreeNode.Nodes)
            {
                dirtyStatusString = "";
                SceneInfo sceneInfo = (SceneInfo)node.Tag;

                if (currentSceneFile != null)
                {
                    if (currentSceneFile.IsDirty && sceneInfo.SceneGuid == currentSceneFile.SceneGuid)
                    {
                        dirtyStatusString = "*";
                    }
                }

                dirtyStatusString += sceneInfo.SceneName;
                node.Text = dirtyStatusString;
            }
        }
        #endregion
        #region CreateNewJourney

        internal bool CreateNewJourney()
        {
            return CreateNewJourney(true);
        }

        /// <summary>
        /// Returns true only when the dirty-file check allows it, the dialog ends with OK and the
        /// save succeeds. In every other case the current journey is left as it was.
        /// </summary>
        internal bool CreateNewJourney(bool showSceneOptions)
        {
            if (CheckDirtyFilesAndContinue())
            {
                using (NewFileForm newJourneyDlg = new NewFileForm(FileSystem.LastUsedJourneyDirectory, "New Learning Journey",
                    "LearningJourney", "journey", showSceneOptions))
                {
                    if (newJourneyDlg.ShowDialog() == DialogResult.OK)
                    {
                        // The default layout, inventory and HUD GUIDs come from application
                        // settings, so each new journey starts with the same package choices.
                        LearningJourneyFile newJourneyFile = new LearningJourneyFile(
                            newJourneyDlg.NewFilePath,
                            Settings.Default.CollectionLayoutGuid,
                            Settings.Default.CommunicationLayoutGuid,
                            Settings.Default.ConversationLayoutGuid,
                            Settings.Default.InventoryGuid,
                            Settings.Default.HUDGuid,
                            Settings.Default.MapLayoutGuid);

                        // Only access-denied errors are caught here; other save failures propagate
                        // to the caller. currentJourneyFile is not yet replaced, so a failed save
                        // leaves the old journey active.
                        try
                        {
                            newJourneyFile.Save(newJourneyFile.PathName);
                        }
                        catch (System.UnauthorizedAccessException unAuthEx)
                        {
                            LogFile.Add(unAuthEx.ToString());

                            MessageBox.Show(string.Format("Could not create journey at specified location due to the following reason: \r\n\r\n\"{0}\"", unAuthEx.Message),
                               "Unable to create journey");
                            return false;
                        }
                        // Assigned before the UI refresh calls below, since they read
                        // currentJourneyFile.
                        currentJourneyFile = newJourneyFile;
                        UpdateFileMenuStatus();
                        UpdateDialogTitle();
                        BuildExplorerViewFromJourneyFile();
                        SetJourneyDirtyStatus(false);
                        mruContainer.SetMostRecentFile(currentJourneyFile.PathName);
                        UpdateRecentListView();

                        // The locale folder sits beside the journey file. A journey at
                        // C:\J\a.journey with locale name "en" gets C:\J\en. CreateDirectory does
                        // nothing if the folder already exists.
                        String languageDirPath = Path.GetDirectoryName(currentJourneyFile.PathName);
                        languageDirPath = Path.Combine(languageDirPath, currentJourneyFile.CurrentLocale.LocaleName);

                        Directory.CreateDirectory(languageDirPath);

                        // Only the last path segment, the locale name itself, is passed on for the
                        // script directory check.
                        String localeDirName = Path.GetFileName(languageDirPath);
                        CScriptPublisher.ValidateCScriptDirectory(localeDirName);

                        ResetWorld();
                        UpdateEntityCreationButtons();
                        
                        Settings.Default.MostRecentProjectDirectory = Path.GetDirectoryName(currentJourneyFile.PathName);
                        if (showSceneOptions)
                        {
                            switch (newJourneyDlg.SceneOption)
                            {
                                case NewFileForm.SceneOptionType.DoNotCreate:
                                    break;
                                case NewFileForm.SceneOptionType.CreateNew:
                                    // After a scene is created or imported, the first scene node
                                    // under the journey is opened for editing.
                                    if (CreateNewScene())
                                    {
                                        TreeNode sceneNode = (TreeNode)journeyTreeNode.Nodes[0];

                                        EditScene((SceneInfo)sceneNode.Tag);
                                    }
                                    break;
                                case NewFileForm.SceneOptionType.Import:
                                    if (ImportScene())
                                    {
                                        TreeNode sceneNode = (TreeNode)journeyTreeNode.Nodes[0];
                                        
                                        EditScene((SceneInfo)sceneNode.Tag);
                                    }
                                    break;
                            }
                        }

                        ShowSideBarPanel(MainForm.SideBarPanel.Explorer, true);
                        UpdateRecentListView();
                        return true;
                    }
                }
            }

            return false;
        }
        #endregion
        #region CreateNewScene

        /// <summary>
        /// Returns true only when the wizard ends with OK and the new scene is saved and added.
        /// Access-denied errors show a message, all other exceptions go to ReportStandardException,
        /// and both cases return false.
        /// </summary>
        internal bool CreateNewScene()
        {
            try
            {
                if (!File.Exists(currentJourneyFile.PathName))
                {
                    MessageBox.Show(string.Format("The journey you are modifying is missing or corrupt."),
                        "Unable to create scene");

                    return false;
                }

                // Any unsaved changes in the open scene are written before the wizard starts.
                SaveCurrentSceneIfDirty();

                string defaultSceneDir = FileSystem.GetDefaultSceneDirectory(currentJourneyFile);

                using (NewSceneWizardForm newSceneWizard = new NewSceneWizardForm(defaultSceneDir))
                {
                    if (newSceneWizard.ShowDialog() == DialogResult.OK)
                    {
                        SceneFile newSceneFile = new SceneFile(currentJourneyFile.CurrentLocaleGuid, newSceneWizard.NewFilePath, newSceneWizard.EnvironmentPathName, newSceneWizard.CharacterPathName);

                        List<Wire> emptyWires = new List<Wire>();

                        // Every new scene is seeded with a start node at (0, -300) and an end node
                        // at (0, 300), 600 units apart vertically, with no wires between them.
                        LogicNode startNode = new LogicStartNode(logicDatabase, new Point(0, -300), "Scene start");
                        LogicNode endNode = new EndCurrentSceneNode(logicDatabase, new Point(0, 300), "Scene end");

                        newSceneFile.NodeData.Add(startNode.BuildSaveData(emptyWires));
                        newSceneFile.NodeData.Add(endNode.BuildSaveData(emptyWires));

                        // The scene is written to disk before it is registered with the journey,
                        // so the journey entry points to a file that already exists.
                        newSceneFile.Save(newSceneFile.PathName);

                        AddSceneToCurrentJourney(newSceneFile.PathName, newSceneFile.Name, newSceneFile.SceneGuid);
                        UpdateFileMenuStatus();

                        return true;
                    }
                }
            }
            catch (UnauthorizedAccessException ex)
            {
                LogFile.Add(ex.ToString());

                MessageBox.Show(string.Format("Could not create scene at specified location due to the following reason. \r\n\r\n\"{0}\"", ex.Message),
                               "Unable to create scene");
            }
            catch (Exception ex)
            {
                this.ReportStandardException(ex);
            }

            return false;
        }
        #endregion
        #region EditScene
        /// <summary>
        /// Checks that the journey file still exists before the null check on sceneInfo. The
        /// progress object, sized for 21 steps, is passed on to the overload that prepares the
        /// scene.
        /// </summary>
        private void EditScene(SceneInfo sceneInfo)
        {
            if (!File.Exists(currentJourneyFile.PathName))
            {
                MessageBox.Show(string.Format("The journey you are modifying is missing or corrupt."),
                    "Unable to create scene");

                return;
            }

            if (sceneInfo == null)
                throw new System.ArgumentNullException("sceneInfo can not be null");

            IProgressReport progress = null;
            try
            {
                errorReport.Clear();
                progress = ProgressTask.Start(string.Format("Preparing scene \"{0}\"...", sceneInfo.SceneName), 21);

                progress.Step("Loading scene");

                string relativePath = Path.GetDirectoryName(currentJourneyFile.PathName);
                // The directory part of the relative path is resolved against the journey's
                // folder, and the file name is then joined by plain concatenation with no
                // separator added, so it relies on the returned directory ending in one.
                string journeyToEditDirectory = RelativePath.RelativePathToAbsolutePath(Path.GetDirectoryName(sceneInfo.RelativePathName), relativePath);
                string absolutePath = journeyToEditDirectory + Path.GetFileName(sceneInfo.RelativePathName);

                // A missing scene file is dropped from the journey's list and the currently
                // selected tree node is removed. The journey is marked dirty so the removal gets
                // saved.
                if (!File.Exists(absolutePath))
                {
                    LogFile.Add(string.Format("Unable to load scene at {0}", absolutePath));
                    currentJourneyFile.SceneFileInfo.Remove(sceneInfo);
                    treeViewLJExplorer.SelectedNode.Remove();
                    SetJourneyDirtyStatus(true);

                    return;
                }

                SceneFile sceneFile = SceneFile.Load(absolutePath, audioPackagePair, animationPackagePair, collectionLayoutPackagePair,
                    communicationLayoutPackagePair, conversationLayoutPackagePair, hudPackagePair, inventoryPackagePair,
                    videoPackagePair, flashPackagePair);

                progress.Step("Prepare scene for editing");

                EditScene(sceneInfo, sceneFile, progress);

                if (theWorld != null)
                {
                    // A start point of exactly (0, 0, 0) is treated as unset.
                    if (sceneFile.PlayerCharacterData.PlayerStartX == 0f && sceneFile.PlayerCharacterData.PlayerStartY == 0f && sceneFile.PlayerCharacterData.PlayerStartZ == 0f)
                    {
                        // Time to recalculate the default from the terrain, since one wasn't set

                        List<IntersectionResult> intersections = theWorld.XZPlaneIntersectionTest(10000f);

                        if (intersections.Count > 0)
                        {
                            // Height is 10000 minus the hit distance. A squared distance of
                            // 98010000 gives a distance of 9900 and a start Y of 100. Only Y
                            // changes; X and Z are kept.
                            float intersect = 10000f - (float)Math.Sqrt(intersections[0].SquaredDistance);

                            Entity playerEntity = EntityContainer.GetEntity(playerStartPointEntityName);

                            playerEntity.Translation = new Position(playerEntity.Translation.X, intersect, playerEntity.Translation.Z);

                            sceneFile.PlayerCharacterData.PlayerStartY = intersect;
                            MarkCurrentSceneDirty(true);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ReportStandardException(ex);
            }
            finally
            {
                // Runs on every exit, including the early return for a missing file. It swaps the
                // browser and splash out for the 3D viewport, disposes them, and closes the
                // progress display.
                webBrowserMain.Visible = false;
                pictureBoxSplash.Visible = false;
                viewport.Visible = true;
                webBrowserMain.Dispose();
                pictureBoxSplash.Dispose();
                progress.End();
            }
        }
        #endregion
        #region ShowGettingStartedWizard

        /// <summary>
        /// After the wizard ends with OK, opens the first scene node under the journey.
        /// </summary>
        private void ShowGettingStartedWizard()
        {
            if (!CheckDirtyFilesAndContinue())
                return;

            using (FirstTimeUseWizardForm firstTimeForm = new FirstTimeUseWizardForm())
            {
                if (firstTimeForm.ShowDialog() == DialogResult.OK)
                {
                    TreeNode sceneNode = (TreeNode)journeyTreeNode.Nodes[0];
                    EditScene((SceneInfo)sceneNode.Tag);
                }
            }
        }
        #endregion
        #region MarkSceneDirtyAndUpdateUI

        /// <summary>
        /// The label refresh shows a star only when sceneFile is the loaded scene, because
        /// UpdateTreeViewDirtyStatus matches on currentSceneFile's GUID.
        /// </summary>
        public void MarkSceneDirtyAndUpdateUI(SceneFile sceneFile)
        {
            sceneFile.IsDirty = true;
            UpdateTreeViewDirtyStatus();
        }
        #endregion
        #region GetVariableData

        /// <summary>
        /// Journey variables are searched before scene variables, so a journey variable wins over a
        /// scene variable of the same name. Names are compared with ordinal, case-sensitive
        /// equality. Throws if no match is found, including when neither file is open.
        /// </summary>
        public LogicVariableData GetVariableData(string newVariableName)
        {
            if (currentJourneyFile != null)
            {
                foreach (LogicVariableData data in currentJourneyFile.LogicVariables)
                {
                    if (data.Name == newVariableName)
                        return data;
                }
            }

            if (currentSceneFile != null)
            {
                foreach (LogicVariableData data in currentSceneFile.LogicVariables)
                {
                    if (data.Name == newVariableName)
                            return data;
                }
            }

            throw new ApplicationException("Variable not found");
        }
        #endregion
        #region OnCommandAdded

        private void OnCommandAdded()
        {
            RefreshUndoRedoStatus();
        }
        #endregion
        #region UpdateEntityCreationButtons

        /// <summary>
        /// The Create, Tools and Transform menus are enabled only while a world is loaded.
        /// </summary>
        private void UpdateEntityCreationButtons()
        {
            SetCreateMenuItemStatus(theWorld != null);
            SetToolsMenuItemStatus(theWorld != null);
            SetTransformEntityMenuItemStatus(theWorld != null);
        }
        #endregion
    }
}
