/*
 * Publishes a whole journey or the selected scene, and opens a scene for editing. All three paths
 * run through ScenePublisher.PublishSceneFile with a fresh or caller-supplied dependency
 * collection and font handler, and create fonts after publishing. Publishing temporarily repoints
 * shared state (currentSceneFile, interactionManager.InteractionData and the thread culture) and
 * must put it back afterwards. The order is: save dirty files, check for broken scenes, switch to
 * en-GB, publish, create fonts, restore the culture. Editing publishes into a temporary journey
 * and then builds the World and scene graph from the directory named after it.
 */
using System;
using System.IO;
using System.Drawing;
using System.Globalization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading;
using System.Runtime.CompilerServices;
using System.Collections.Generic;
using System.Windows.Forms;
using Dratavex.Engine;
using Dratavex.IO;
using Dratavex.Maths;
using Dratavex.Text;
using Dratavex.Theme;
using Dratavex.Error;
using Dratavex.Progress;
using Dratavex.Resource;
using Dratavex.Utils;

namespace JalleNix
{
    public partial class MainForm : Dratavex.Theme.Form
    {
        #region PublishJourney

        /// <summary>
        /// Returns true only when every scene publish returned true, nothing threw, and the error
        /// report holds no errors. Errors are collected silently and shown once at the end.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool PublishJourney(JourneyExporter.Platform platform, Guid locale,
            DependencyCollection dependancyCollection, ScenePublisher.PublishContext publishContext, FontHandler fontHandler)
        {
            IProgressReport progressReport = null;
            // A scene publish that fails or throws makes the whole publish fail, even when it
            // reported no error.
            bool published = true;
            SceneFile savedSceneFile = null;

            errorReport.Clear();
            errorReport.AutoShowOnNewMessage(false);
            logicEditorForm.Hide();
            logicEditorForm.GotoRootLogic();

            BuildExplorerViewFromJourneyFile();

            try
            {
                // Four steps run outside the scene loop. Each scene is budgeted 13 steps, two of
                // which the loop reports itself; the report is also handed to the publisher. For
                // example, three scenes give 13*3 + 4 = 43.
                progressReport =
                    ProgressTask.Start("Publishing journey...", 13*journeyTreeNode.Nodes.Count + 4);

                progressReport.Step("Saving Journey");

                if (currentJourneyFile.IsDirty)
                    currentJourneyFile.Save(currentJourneyFile.PathName);

                // Saving first means the broken-scene check and the publish below see what is on
                // disk for scenes that are not open.
                SaveCurrentSceneIfDirty();

                progressReport.Step("Checking for broken scenes");

                for (int step = 0; step < this.journeyTreeNode.Nodes.Count; step++)
                {
                    SceneInfo sceneInfo = (SceneInfo)journeyTreeNode.Nodes[step].Tag;
                    // Passing the open scene lets the check reuse it instead of reloading it from
                    // disk.
                    SceneFile sceneFile = GetSceneFileFromSceneInfo(sceneInfo, currentSceneFile);

                    ReportBrokenScene(sceneFile);

                    // Errors accumulate in errorReport, so the first scene that leaves any error
                    // aborts the publish. Messages are shown again before returning, because
                    // auto-show was turned off above.
                    if (!errorReport.HasErrors()) continue;

                    errorReport.AutoShowOnNewMessage(true);
                    errorReport.ShowIfNotEmpty();
                    progressReport.End();

                    return false;
                }

                // Numbers written while publishing must use a decimal point whatever the user's
                // culture is. This must be paired with RestoreLocale, which the catch below calls
                // if a scene throws in the loop.
                SetBritishLocale();

                // The loop repoints currentSceneFile at each scene in turn. The scene open before
                // publishing is kept here so it can be reused from memory by
                // GetSceneFileFromSceneInfo and restored afterwards.
                savedSceneFile = currentSceneFile;
                // Reference validation stays off for the whole loop and is only turned back on
                // after it, or by the catch below if a scene throws in it.
                LogicDatabase.ValidateReferencesOnLoad = false;

                // Scenes are published from the last tree node to the first.
                for (int sceneIndex = journeyTreeNode.Nodes.Count - 1; sceneIndex >= 0; sceneIndex--)
                {
                    SceneInfo sceneInfo = (SceneInfo)journeyTreeNode.Nodes[sceneIndex].Tag;
                    SceneFile sceneFile = GetSceneFileFromSceneInfo(sceneInfo, savedSceneFile);
                    currentSceneFile = sceneFile;

                    // The logic manager and interaction data are switched to this scene before it
                    // is published, and the publisher receives interactionManager.
                    UpdateLogicManager(sceneFile);

                    progressReport.Step(string.Format("Cloning scene \"{0}\" interactions", sceneInfo.SceneName));
                    interactionManager.InteractionData = CloneInteractionData(sceneFile.InteractionData);

                    progressReport.Step(string.Format("Publishing scene \"{0}\"", sceneInfo.SceneName));

                    // The &= keeps one failing scene from being masked by later successes, while
                    // the loop still publishes every remaining scene.
                    published &= ScenePublisher.PublishSceneFile(
                        publishContext,
                        platform, 
                        locale,
                        sceneInfo,
                        sceneFile,
                        currentJourneyFile.Name,
                        currentJourneyFile,
                        interactionManager,
                        dependancyCollection,
                        fontHandler,
                        errorReport,
                        progressReport);
                }

                LogicDatabase.ValidateReferencesOnLoad = true;

                progressReport.Step("Restoring scene");

                // restore the scene that was being edited before publishing
                if (savedSceneFile != null)
                {
                    // This puts back the logic and a fresh copy of the interactions of the scene
                    // that was open, since the loop left them pointing at the last scene
                    // published.
                    currentSceneFile = savedSceneFile;
                    UpdateLogicManager(savedSceneFile);
                    interactionManager.InteractionData = CloneInteractionData(savedSceneFile.InteractionData);
                }
                else
                {
                    currentSceneFile = null;
                }

                progressReport.Step("Creating required fonts");

                // Fonts gathered by the handler across all scenes are created once, after the
                // loop.
                fontHandler.CreateFonts();

                RestoreLocale();

                progressReport.End();
            }
            catch (Exception ex)
            {
                // A scene that throws in the loop skips the restore after it, so what the loop set
                // is put back here as that restore does: reference validation, the scene being
                // edited with its logic and interactions, and the culture.
                if (!LogicDatabase.ValidateReferencesOnLoad)
                {
                    // ValidateReferencesOnLoad being false is the sign that the loop was entered
                    // and not finished. Only in that case do the scene and the culture need
                    // putting back.
                    LogicDatabase.ValidateReferencesOnLoad = true;

                    currentSceneFile = savedSceneFile;
                    if (savedSceneFile != null)
                    {
                        UpdateLogicManager(savedSceneFile);
                        interactionManager.InteractionData = CloneInteractionData(savedSceneFile.InteractionData);
                    }

                    RestoreLocale();
                }

                MessageBox.Show(ex.ToString());
                progressReport.End();

                LogFile.Add("Exception on journey publish \r\n {0}", ex.ToString());

                published = false;
            }

            errorReport.AutoShowOnNewMessage(true);
            errorReport.ShowIfNotEmpty();

            // Errors reported by the publisher count as failure even when every PublishSceneFile
            // call returned true.
            return published && !errorReport.HasErrors();
        }

        #endregion

        #region PublishScene

        /// <summary>
        /// Publishes only the scene selected in the explorer tree, for the standalone platform and
        /// the journey's current locale. Afterwards the previously open scene and a fresh copy of
        /// its interactions are put back.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void PublishScene()
        {
            // The selected scene may differ from the open one, and currentSceneFile is pointed at
            // it while publishing.
            SceneFile originalSceneFile = currentSceneFile;

            IProgressReport progressReport = null;

            try
            {
                // A node whose Tag is not a SceneInfo, or having no selected node, throws here and
                // is reported by the catch below.
                SceneInfo sceneInfo = (SceneInfo)this.treeViewLJExplorer.SelectedNode.Tag;

                errorReport.Clear();
                progressReport = ProgressTask.Start(string.Format("Publishing Scene \"{0}\"...", sceneInfo.SceneName), 17);

                logicEditorForm.Hide();
                logicEditorForm.GotoRootLogic();
                SetBritishLocale();

                SaveCurrentSceneIfDirty();

                progressReport.Step("Getting scene");
                // If the selected scene is the open one, the in-memory object is used; otherwise
                // the scene is loaded from disk.
                SceneFile sceneFile = GetSceneFileFromSceneInfo(sceneInfo, currentSceneFile);

                currentSceneFile = sceneFile;

                progressReport.Step("Checking for broken scene");

                // This early return skips the restore at the end of the method, so it restores the
                // open scene itself. Interaction data has not been replaced yet at this point.
                if (ReportBrokenScene(sceneFile))
                {
                    progressReport.End();
                    currentSceneFile = originalSceneFile;
                    return;
                }

                progressReport.Step("Cloning interaction data");
                // The publisher gets its own copy of the interactions, so anything it changes does
                // not reach the scene file's dictionary.
                interactionManager.InteractionData =  CloneInteractionData(sceneFile.InteractionData);

                DependencyCollection dependancyCollection = new DependencyCollection(false);

                FontHandler fontHandler = new FontHandler(currentJourneyFile.Name);

                progressReport.Step("Publishing scene");

                // The return value is not used here; problems reach the user through errorReport.
                ScenePublisher.PublishSceneFile(
                    ScenePublisher.PublishContext.Normal,
                    JourneyExporter.Platform.Standalone,
                    currentJourneyFile.CurrentLocaleGuid,
                    sceneInfo,
                    sceneFile,
                    currentJourneyFile.Name,
                    currentJourneyFile,
                    interactionManager,
                    dependancyCollection,
                    fontHandler,
                    errorReport,
                    progressReport);

                progressReport.Step("Creating required fonts");
                fontHandler.CreateFonts();
                progressReport.Step("");

                RestoreLocale();

                progressReport.End();
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.ToString(), "Exception!");

                if (progressReport != null)
                    progressReport.End();
            }

            // This runs after both success and exception, undoing the repointing above and
            // replacing the interactions the publisher worked on with a new copy of the open
            // scene's.
            currentSceneFile = originalSceneFile;

            if (currentSceneFile != null)
                interactionManager.InteractionData = CloneInteractionData(currentSceneFile.InteractionData);
        }

        #endregion

        #region SetBritishLocale

        /// <summary>
        /// Remembers the current thread culture and switches the thread to
        /// British English, so that numbers are produced with a decimal point
        /// rather than a comma.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void SetBritishLocale()
        {
            // The culture is stored in a field rather than returned. A second call before
            // RestoreLocale would store en-GB here and lose the user's culture, so calls must be
            // paired one to one.
            currentCulture = Thread.CurrentThread.CurrentCulture;

            CultureInfo locale = new CultureInfo("en-GB");
            Thread.CurrentThread.CurrentCulture = locale;
        }

        #endregion

        #region RestoreLocale

        /// <summary>
        /// Sets the thread culture back to the one saved by the most recent SetBritishLocale call.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void RestoreLocale()
        {
            Thread.CurrentThread.CurrentCulture = currentCulture;
        }

        #endregion

        #region GetSceneFileFromSceneInfo

        /// <summary>
        /// Returns the loaded scene when its Guid matches sceneInfo; otherwise it loads the scene
        /// from disk. A null loaded scene always causes a load. Each load yields a new object, so
        /// changes to it are not shared with the open scene.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static SceneFile GetSceneFileFromSceneInfo(SceneInfo sceneInfo, SceneFile currentlyLoadedSceneFile)
        {
            string scenePathName;

            if (currentlyLoadedSceneFile == null || sceneInfo.SceneGuid != currentlyLoadedSceneFile.SceneGuid)
            {
                // Scene paths are stored relative to the journey file and are resolved against its
                // path.
                scenePathName = FileSystem.GetAbsoluteScenePathNameFromRelative(currentJourneyFile.PathName,
                    sceneInfo.RelativePathName);

                return SceneFile.Load(scenePathName, audioPackagePair, animationPackagePair, collectionLayoutPackagePair,
                    communicationLayoutPackagePair, conversationLayoutPackagePair, hudPackagePair, inventoryPackagePair,
                    videoPackagePair, flashPackagePair);
            }

            return currentlyLoadedSceneFile;
        }

        #endregion

        #region EditScene

        /// <summary>
        /// Wraps the three-argument overload with its own progress report. Any exception, including
        /// a missing "User" camera entry, ends the report and is passed to ReportStandardException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void EditScene(SceneInfo sceneInfo, SceneFile sceneFile)
        {
            IProgressReport progressReport = null;

            try
            {
                progressReport = ProgressTask.Start(string.Format("Preparing scene \"{0}\"...",
                    sceneInfo.SceneName), EDIT_SCENE_PROGRESS_STEPS);

                EditScene(sceneInfo, sceneFile, progressReport);

                progressReport.End();
            }
            catch (Exception ex)
            {
                progressReport.End();
                ReportStandardException(ex);
            }
        }

        /// <summary>
        /// Checks the scene, publishes it in Edit context, and rebuilds the world, entities and
        /// camera from the output. On any failed check it returns before changing the open scene,
        /// leaving the previous scene's world in place.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void EditScene(SceneInfo sceneInfo, SceneFile sceneFile, IProgressReport progressReport)
        {
            // This is set before any check, so it names the requested scene even when opening is
            // abandoned below.
            editingSceneInfo = sceneInfo;

            List<BrokenSceneDependency> brokenDependencies;

            // This is a global flag in the text library, taken from the scene being opened, and
            // affects all later text rendering.
            Dratavex.Text.StringHelper.UseOldFontRendering = sceneFile.UseHackedFontRendering;

            progressReport.Step("Checking scene dependencies");

            // The scene is never opened while dependencies are broken. Answering Yes resolves them
            // and returns as well, so the user has to open the scene again.
            if (!SceneDependencyChecker.CheckDependencies(sceneFile, out brokenDependencies))
            {
                string message = string.Format(
                    "Unable to publish scene {0} due to broken dependencies. Would you like to resolve Dependencies now?",
                    sceneFile.Name);
                DialogResult result = MessageBox.Show(message, "Missing Dependencies", MessageBoxButtons.YesNo);

                if (result != DialogResult.Yes)
                {
                    ReportBrokenDependencies(sceneFile, brokenDependencies);
                    return;
                }

                bool updateTree = ResolveBrokenDependencies(sceneInfo, sceneFile, brokenDependencies);

                if (updateTree)
                    UpdateTreeViewDirtyStatus();

                return;
            }

            if (HandleInvalidInteractionNames(sceneFile) == false)
            {
                MessageBox.Show("Scene could not be opened due to invalid interaction names", "Could not open scene");
                return;
            }

            if (!HandleVariableNameConflicts(sceneFile))
            {
                MessageBox.Show("Scene could not be opened due to variable name conflicts", "Could not open scene");
                return;
            }

            if (!HandleInvalidVariableNames(sceneFile))
            {
                MessageBox.Show("Scene could not be opened due to invalid variable names", "Could not open scene");
                return;
            }

            // The open scene is saved before the shared interaction data and logic database are
            // cleared for the new scene.
            if (currentSceneFile != null)
                SaveCurrentSceneIfDirty();

            interactionManager.InteractionData.Clear();

            logicDatabase.Reset();

            DependencyCollection dependancyCollection = new DependencyCollection(false);

            FontHandler fontHandler = new FontHandler(currentJourneyFile.Name);

            SetBritishLocale();
            progressReport.Step("Generating script");

            // The scene is published under TempLearningJourneyName rather than the journey's own
            // name. For example, if that name were "T" and the scene were "Hall", the world below
            // is built from "T/Hall".
            ScenePublisher.PublishSceneFile(
                ScenePublisher.PublishContext.Edit,
                JourneyExporter.Platform.Standalone,
                currentJourneyFile.CurrentLocaleGuid,
                sceneInfo,
                sceneFile,
                TempLearningJourneyName, 
                currentJourneyFile,
                interactionManager,
                dependancyCollection,
                fontHandler,
                errorReport,
                progressReport);

            progressReport.Step("Creating required fonts");

            fontHandler.CreateFonts();
            
            RestoreLocale();

            // Undo history belongs to the scene being left, so it is dropped before the new world
            // is built.
            commandManager.Reset();

            RefreshUndoRedoStatus();

            selectedEntityNode = null;

            progressReport.Step("Loading world");

            logicEditorForm.ResetDatabase(logicDatabase);
            ResetWorld();

            string sceneDir = TempLearningJourneyName + "/" + sceneFile.Name;

            theWorld = new World(sceneDir);

            // Only direct children of the scene graph root are scanned. Each NPC is wrapped in a
            // ToolNPC and registered with EntityMonitor.
            foreach (Entity entity in theWorld.SceneGraph.Children)
            {
                NPC npc = entity as NPC;

                if (npc == null)
                    continue;

                ToolNPC toolNpc = new ToolNPC(npc);
                EntityMonitor.AddNpcEntity(toolNpc);
            }

            // The indexer throws if the scene has no "User" entry. The catch in the two-argument
            // overload reports this.
            UpdateCameraFromLoadedData(userCamera, sceneFile.CameraData["User"]);
            currentCamera = userCamera;

            // start scene graph creation phase
            AddRenderableEntityToSceneGraph(
                playerStartPointEntityName,
                playerStartPointAssetName,
                playerStartPointAssetName,
                new Position(
                    sceneFile.PlayerCharacterData.PlayerStartX,
                    sceneFile.PlayerCharacterData.PlayerStartY,
                    sceneFile.PlayerCharacterData.PlayerStartZ), new Vector3(0, sceneFile.PlayerCharacterData.PlayerAngle, 0), new Vector3(1, 1, 1));

            foreach (KeyValuePair<string, MarkerData> pair in sceneFile.MarkerData)
            {
                AddRenderableEntityToSceneGraph(
                    pair.Key,
                    markerAssetName,
                    markerAssetName,
                    pair.Value.Translation,
                    pair.Value.RotationAngles,
                    pair.Value.Scale);
            }

            foreach (KeyValuePair<string, TriggerVolumeData> pair in sceneFile.TriggerVolumeData)
            {
                // A Cube shape selects the cube asset and any other shape selects the cylinder.
                // Both are placed with zero rotation, whatever the data holds.
                if (pair.Value.Shape == TriggerVolumeData.TriggerVolumeShape.Cube)
                {
                    AddRenderableEntityToSceneGraph(
                        pair.Key,
                        triggerVolumeCubeAssetName,
                        triggerVolumeCubeAssetName,
                        pair.Value.Translation,
                        new Vector3(0),
                        pair.Value.Scale);
                }
                else
                {
                    AddRenderableEntityToSceneGraph(
                        pair.Key,
                        triggerVolumeCylinderAssetName,
                        triggerVolumeCylinderAssetName,
                        pair.Value.Translation,
                        new Vector3(0),
                        pair.Value.Scale);
                }
            }

            foreach (KeyValuePair<string, CameraData> pair in sceneFile.CameraData)
            {
                CameraData cameraData = pair.Value;

                // The user camera was applied to userCamera above, so it is not also drawn as an
                // entity.
                if (cameraData.Type == CameraData.CameraType.User)
                    continue;

                AddRenderableEntityToSceneGraph(
                    pair.Key,
                    cameraAssetName,
                    cameraAssetName,
                    cameraData.Translation,
                    cameraData.AbsoluteRotation,
                    new Vector3(1, 1, 1));
            }

            foreach (KeyValuePair<string, SplineData> pair in sceneFile.SplineData)
            {
                AddSplineEntityToSceneGraph(
                    pair.Key,
                    splineAssetName,
                    splineAssetName,
                    pair.Value);
            }

            // The octree is rebuilt once, after every entity has been added, rather than per
            // entity.
            theWorld.SceneGraph.RebuildOctree();

            // end scene graph creation phase

            currentSceneInfo = sceneInfo;
            currentSceneFile = sceneFile;

            currentJourneyFile.LastEditedScene = currentSceneInfo.SceneGuid;

            progressReport.Step("Updating logic");

            UpdateLogicManager(sceneFile);

            progressReport.Step("Cloning interactions");

            // The manager works on a copy, so interaction edits do not reach the scene file's
            // dictionary until they are copied back.
            interactionManager.InteractionData = CloneInteractionData(currentSceneFile.InteractionData);

            progressReport.Step("Checking embedded resources");

            HandleMissingEmbeddedResources(sceneFile);

            progressReport.Step("");

            UpdateEntityCreationButtons();
            // Start and end are both at the origin, so this runs the viewport drag handling with
            // no movement.
            OnMouseMoveOverViewportWithMiddleButtonDown(new Point(0, 0), new Point(0, 0));
            // The loading steps above must not leave the newly opened scene marked as changed.
            MarkCurrentSceneDirty(false);
            UpdateFileMenuStatus();
        }

        #endregion

        #region CloneInteractionData

        /// <summary>
        /// A binary serialize and deserialize round trip gives a deep copy, sharing no objects with
        /// the source. Every type reachable from the dictionary must be serializable, or Serialize
        /// throws.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static Dictionary<string, InteractionData> CloneInteractionData(
            Dictionary<string, InteractionData> source)
        {
            BinaryFormatter formatter = new BinaryFormatter();

            using (MemoryStream memoryStream = new MemoryStream())
            {
                formatter.Serialize(memoryStream, source);
                // The stream must be rewound after writing, or Deserialize would start reading at
                // its end.
                memoryStream.Seek(0, SeekOrigin.Begin);
                Dictionary<string, InteractionData> clone =
                        (Dictionary<string, InteractionData>)formatter.Deserialize(memoryStream);

                return clone;
            }
        }

        #endregion
    }
}
