/*
 * Handlers for the main form's Tools menu and toolbar. The export handler walks every scene of the
 * current journey and the logic database. It gathers the paths of compiled character, object,
 * billboard and environment assets into one set, then builds an asset package at a path the user
 * chooses, with results reported through errorReport. Other handlers switch between camera and
 * entity editing modes or delete working folders left by publishing. The rest open modal editors
 * and apply their results to currentSceneFile, currentJourneyFile and logicDatabase. Scene changes
 * are saved and the scene graph is rebuilt.
 */
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.ComponentModel;
using System.IO;
using System.IO.Compression;
using System.Diagnostics;
using System.Windows.Forms;
using Dratavex.Collections.Generic;
using Dratavex.Engine;
using Dratavex.Maths;
using Dratavex.Error;
using Dratavex.IO;
using Dratavex.Theme;
using Microsoft.Win32;
using JalleNix.Properties;
using ICSharpCode.SharpZipLib;
using ICSharpCode.SharpZipLib.Zip;
using Dratavex.Resource;


namespace JalleNix
{
    public partial class MainForm : Dratavex.Theme.Form {

        #region Private methods

        private void OnExportAssets(object sender, EventArgs e) {
            // Auto-show is turned off so that messages from the whole export pile up and are shown
            // once by ShowIfNotEmpty at the end; it is turned back on as the last step.
            errorReport.AutoShowOnNewMessage(false);

            // In the case of this load, these resources must go in the directory of the main executable
            Set<String> gameAssetsToPackage = new Set<String>();

            // Get a list of unique scene npcs
            //
            foreach (SceneInfo sceneInfo in currentJourneyFile.SceneFileInfo) {
                // Every scene in the journey is read here, not just the one being edited, so
                // assets from scenes that are not open also end up in the package.
                SceneFile sceneFile = GetSceneFileFromSceneInfo(sceneInfo, currentSceneFile);

                // Player data  
                if (sceneFile.PlayerCharacterData.CharacterFilePath.EndsWith(".compiledcharacter")) {
                    // Only paths ending in the compiled extension are packaged, and the test is
                    // case-sensitive. Each relative path is made absolute against the executable's
                    // folder. For example, "Characters/Hero.compiledcharacter" becomes StartupPath
                    // joined with that path.
                    gameAssetsToPackage.Add(Path.Combine(Application.StartupPath, ((PlayerCharacterData)sceneFile.PlayerCharacterData).CharacterFilePath));
                }

                // NPC data
                foreach (KeyValuePair<String, NPCData> item in sceneFile.NPCData) {
                    NPCData npcData = item.Value;

                    // Only compiled character (.compiledcharacter) files
                    //
                    if (npcData.CharacterFilePath.EndsWith(".compiledcharacter")) {
                        // NPCs whose character file is in any other format are left out of the
                        // package without any message.
                        gameAssetsToPackage.Add(Path.Combine(Application.StartupPath, npcData.CharacterFilePath));
                    }                            
                }

                // Object data
                foreach (KeyValuePair<String, ObjectData> item in sceneFile.ObjectData) {
                    ObjectData objectData = item.Value;

                    if (objectData.ObjectFilePath.EndsWith(".compiledobject")){
                        // Objects use their own extension, ".compiledobject"; the same
                        // absolute-path rule as for characters applies.
                        gameAssetsToPackage.Add(Path.Combine(Application.StartupPath, objectData.ObjectFilePath));
                    }
                }

                // Billboard Data
                foreach (KeyValuePair<String, BillboardData> item in sceneFile.BillboardData) {
                    BillboardData billboardData = item.Value;

                    if (billboardData.BillboardFilePath.EndsWith(".compiledbillboard"))
                    {
                        // Billboards are kept only when they end in ".compiledbillboard".
                        gameAssetsToPackage.Add(Path.Combine(Application.StartupPath, billboardData.BillboardFilePath));
                    }
                }
                
                // Environments (only if compiledenvironment)
                if (sceneFile.EnvironmentData.EnvironmentFilePath.EndsWith(".compiledenvironment")){
                    // Each scene has one environment, so at most one environment path is added per
                    // scene.
                    gameAssetsToPackage.Add(Path.Combine(Application.StartupPath, sceneFile.EnvironmentData.EnvironmentFilePath));
                }
            }

            // Find the files listed in the logic
            //
            List<LogicNode> changeEntityModelNodes = new List<LogicNode>();
            // Models swapped in by ChangeEntityModelNode are found by searching the whole logic
            // database, because these paths do not show up in the scene data read above. The list
            // is filled through the ref argument.
            this.logicDatabase.GetNodesOfTypeRecursive(typeof(ChangeEntityModelNode), ref changeEntityModelNodes);

            // process the Logic files
            foreach (ChangeEntityModelNode cemn in changeEntityModelNodes){
                // Nodes with no model set are skipped; without this check, reading AssetFilePath
                // would throw.
                if (cemn.ModelProperty == null) {
                    continue;
                }
                
                string modelPath = cemn.ModelProperty.AssetFilePath;
                // Only the three model extensions are accepted from logic nodes. A path with any
                // other ending, such as an environment, is ignored.
                if (modelPath.EndsWith(".compiledcharacter")){
                    gameAssetsToPackage.Add(Path.Combine(Application.StartupPath, modelPath));
                }
                else if (modelPath.EndsWith(".compiledobject")){
                    gameAssetsToPackage.Add(Path.Combine(Application.StartupPath, modelPath));
                }
                else if (modelPath.EndsWith(".compiledbillboard")){
                    gameAssetsToPackage.Add(Path.Combine(Application.StartupPath, modelPath));
                }
            }

            // If we have some files to package, do it!
            //
            if (gameAssetsToPackage.Count > 0) {

                // Make sure we are using slash as a path separator
                String gameResourceSource = Application.StartupPath + Path.DirectorySeparatorChar ;

                // Select the folder and ensure that we have an existing file location specified
                //
                string destinationPathName = string.Empty;
                // The loop runs at most once because of the break below. If the user cancels the
                // browser, it returns false and nothing is built. destinationPathName starts out
                // empty and is filled through ref with the chosen file. The chosen path is also
                // stored as the starting location for the next browse.
                while (FileBrowser.SaveBrowseForAssetPackageFile(Settings.Default.LastAssetDirectory, ref destinationPathName)) {
                    Settings.Default.LastAssetDirectory = destinationPathName;
                    // Build and publish the asset package, reports any errors
                    Dratavex.Asset.AssetPackageBuilder.Build(errorReport, gameResourceSource, gameAssetsToPackage, destinationPathName);
                    // Build writes its own errors into errorReport. The success note is added only
                    // when no error of any kind has been reported up to this point.
                    if (!errorReport.HasErrors()) {
                        errorReport.AddInfo("Success!", String.Format("Asset package created successfully at \"{0}\"", destinationPathName));
                    }
                    break;
                }
            }
            else {
                // This runs when no scene or logic node refers to a compiled asset, so the user
                // still gets feedback instead of a silent no-op.
                errorReport.AddInfo("No assets to export", "There are no compiled assets in the current journey to export.");
            }
            // Restores auto-show after the collected messages have been displayed.
            errorReport.ShowIfNotEmpty();
            errorReport.AutoShowOnNewMessage(true);
        }

        /// <summary>
        /// The button's Checked state is flipped here by hand, and the new value decides the mode.
        /// Unchecked means entity mode and checked means camera mode.
        /// </summary>
        private void OnCameraModeChange(object sender, EventArgs e) {
            // Toggle the state!
            //
            toolStripButtonCameraMode.Checked = !toolStripButtonCameraMode.Checked;
            if ( !toolStripButtonCameraMode.Checked ) {
                // Switch to entity mode
                SetFormMode(FormMode.EntityMode);
                // Leaving camera mode turns the UI and menus back on and restores the edit context
                // menu on the viewport. Undo and redo are refreshed because
                // SetToolStripMenuEnabled may have changed their enabled state.
                EnableMainUI();
                SetToolStripMenuEnabled(true);
                RefreshUndoRedoStatus();
                viewport.ContextMenuStrip = contextMenuRenderTarget;
            } else {
                // Switch to Camera mode
                SetFormMode(FormMode.CameraMode);
                // DisableMainUI has to run first. The main tool strip and this button are then
                // re-enabled, so the user can still leave camera mode while everything else stays
                // locked.
                DisableMainUI();
                toolStripMain.Enabled = true;
                SetToolStripMenuEnabled(false);
                toolStripButtonCameraMode.Enabled = true;
                RefreshUndoRedoStatus();
                // While in camera mode, the viewport shows its own context menu in place of the
                // entity one.
                viewport.ContextMenuStrip = contextMenuCameraMode;
            }
        }

        /// <summary>
        ///   Delete the working folders that may have been created while doing the publish process.
        /// </summary>
        private void OnCleanUpPublish(object sender, EventArgs e) {
            // All folder names are relative, so they are resolved against the process's current
            // working directory, not StartupPath.
            String directory;

            directory = "CScripts";
            // CScripts, Particles and SceneGraphs are listed without an Exists check, so these
            // three folders must be present. Only their subfolders are removed, never the folders
            // themselves.
            String[] cFile = Directory.GetDirectories(directory);
            foreach (String file in cFile) {
                // The test looks at the end of the full subfolder path. For example,
                // "CScripts/Common" and "CScripts/.svn" are kept, while "CScripts/Scene1" is
                // deleted together with everything inside it.
                if (!file.EndsWith("Common") && !file.EndsWith(".svn")) {
                    Directory.Delete(file, true);
                }
            }

            // These top-level folders are deleted whole, with recursion, and only when they exist;
            // a missing folder is not an error.
            if (Directory.Exists("Definitions")){
                Directory.Delete("Definitions", true);    
            }
            directory = "Fonts/CustomFonts";
            if (Directory.Exists(directory)){
                Directory.Delete(directory, true);
            }

            if (Directory.Exists("Interactions")){
                Directory.Delete("Interactions", true);
            }

            // Particles keeps its Common and .svn subfolders, following the same rule as CScripts.
            directory = "Particles";
            String[] pFile = Directory.GetDirectories(directory);
            foreach (String file in pFile) {
                if (!file.EndsWith("Common") && !file.EndsWith(".svn")) {
                    Directory.Delete(file, true);
                }
            }

            // SceneGraphs keeps its Common and .svn subfolders, following the same rule as
            // CScripts.
            directory = "SceneGraphs";
            String[] files = Directory.GetDirectories(directory);
            foreach (String file in files ) {
                if (!file.EndsWith("Common") && !file.EndsWith(".svn")){
                    Directory.Delete(file, true);
                }
            }

            if (Directory.Exists("Layouts")) {
                Directory.Delete("Layouts", true);
            }

            directory = "Strings";
            if (Directory.Exists(directory)) {
                Directory.Delete(directory, true);
            }

            directory = "Worlds";
            if (Directory.Exists(directory))
            {
                Directory.Delete(directory, true);
            }
        }

        /// <summary>
        /// Show the Interaction Editor modal dialog window
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnShowInteractionEditor(object sender, EventArgs e) {
            // The interaction manager and handler are handed to the dialog directly, so its edits
            // apply to them. The using block disposes the form once the modal dialog closes.
            using ( InteractionEditorForm form = new InteractionEditorForm(currentJourneyFile, currentSceneFile, interactionManager, interactionHandler) ) {
                form.ShowDialog();
            }
        }

        private void OnShowEntityList(object sender, EventArgs e) {
            String selectedName;
            // The name of the current selection is passed so the list can show it; when nothing is
            // selected, an empty string is passed.
            if ( selectedEntityNode != null ) {
                selectedName = ((Entity)selectedEntityNode).Name;
            } else {
                selectedName = "";
            }
            using (EntityListForm entityListForm = new EntityListForm(selectedName, currentJourneyFile, CurrentSceneFile, true)) {
                if ( entityListForm.ShowDialog() == DialogResult.OK ) {
                    // The entities are searched by name without breaking on a match. If several
                    // entities share the chosen name, each one is selected and zoomed to in turn,
                    // and the last one stays selected.
                    foreach ( Entity entity in EntityContainer.Resources ) {
                        if ( entity.Name == entityListForm.SelectedEntityName ) {
                            SelectEntity(entity);
                            ZoomToSelectedEntity();
                        }
                    }
                }
            }
        }

        private void OnShowLogicEditor(object sender, EventArgs e) {
            ShowLogicEditor();
        }

        /// <summary>
        /// Show the Journey Settings Editor modal dialog window
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnShowSettings(object sender, EventArgs e) {            
            // Changes are applied only when the dialog closes with OK; on any other result the new
            // settings are thrown away.
            using (SceneSettingsForm sceneSettigsForm = new SceneSettingsForm(currentJourneyFile, currentSceneFile)) {
                if (sceneSettigsForm.ShowDialog() == DialogResult.OK) {

                    // The new character path is written to the scene data before saving, so the
                    // save and the rebuilt scene graph both use it. EditScene then reloads the
                    // scene in the viewport, and the journey is marked as changed.
                    if (sceneSettigsForm.CharacterChanged){
                        ((PlayerCharacterData)currentSceneFile.PlayerCharacterData).CharacterFilePath = sceneSettigsForm.NewCharacterPathName;

                        // A new dependency collection is created for each rebuild and is not read
                        // afterwards.
                        DependencyCollection dependencies = new DependencyCollection(false);
                        SaveCurrentSceneIfDirty();
                        // Recreate the scenegraph in all current binary data                       
                        SceneGraphPublisher.CreateSceneGraphFile(currentJourneyFile.Name,
                                                                            currentSceneFile,
                                                                            interactionManager,
                                                                            dependencies,
                                                                            ScenePublisher.PublishContext.Normal );

                        EditScene(currentSceneInfo, CurrentSceneFile);
                        SetJourneyDirtyStatus(true);
                    }
                    
                    // Replace the environment model if the new environment is set
                    if (sceneSettigsForm.EnvironmentChanged) {
                        // The user must confirm before the environment changes, because the change
                        // saves the scene. If they cancel, the new path is never written.
                        DialogResult rs = MessageBox.Show("This will perform a save on the current scene, do you want to continue?", 
                                                          "Change of Environment Model", MessageBoxButtons.OKCancel);
                        if (rs == DialogResult.OK) {

                            // If both the character and the environment changed, the scene is
                            // saved and its scene graph rebuilt twice, once for each change.
                            CurrentSceneFile.EnvironmentData.EnvironmentFilePath = sceneSettigsForm.NewEnvironmentPathName;
                            DependencyCollection dependencies = new DependencyCollection(false);
                            SaveCurrentSceneIfDirty();

                            // Recreate the scenegraph in all current binary data                            
                            SceneGraphPublisher.CreateSceneGraphFile(currentJourneyFile.Name,
                                                                                currentSceneFile,
                                                                                interactionManager,
                                                                                dependencies,
                                                                                ScenePublisher.PublishContext.Normal );

                            EditScene(currentSceneInfo, CurrentSceneFile);
                            SetJourneyDirtyStatus(true);
                        }
                    }
                }
            }
        }

        private void OnShowVariableEditor(object sender, EventArgs e) {
            using ( VariableEditorForm form = new VariableEditorForm(currentJourneyFile, currentSceneFile) ) {
                if ( form.ShowDialog() == DialogResult.OK ) {
                    // The valid names are "{None}" plus every journey-level and scene-level
                    // variable. Any VariableProperty in the logic database that names something
                    // else is reset to "{None}". For example, with journey variable "Score" and
                    // scene variable "DoorOpen", a property naming the deleted "Key" is reset,
                    // while one already set to "{None}" passes.
                    if ( form.VariablesWereDeleted ) {
                        List<String> variables = new List<String>();
                        variables.Add("{None}");
                        foreach ( LogicVariableData vData in currentJourneyFile.LogicVariables ) {
                            variables.Add(vData.Name);
                        }
                        foreach ( LogicVariableData vData in currentSceneFile.LogicVariables ) {
                            variables.Add(vData.Name);
                        }
                        List<VariableProperty> badProps = new List<VariableProperty>();
                        foreach ( LogicNode node in LogicNodeHelper.GetNodesRecursive(logicDatabase) ) {
                            foreach ( VariableProperty prop in node.GetPropertiesOfType<VariableProperty>() ) {
                                // Contains is a linear, case-sensitive search, so a name that
                                // differs only in letter case is treated as deleted.
                                if ( variables.Contains(prop.VariableName) ) {
                                    continue;
                                }
                                badProps.Add(prop);
                            }
                        }
                        // Invalid properties are gathered first and changed only after the walk
                        // over the logic nodes has finished.
                        foreach ( VariableProperty prop in badProps ) {
                            prop.VariableName = "{None}";                                
                        }
                    }
                    // The scene is saved after any OK result, whether or not any variables were
                    // deleted.
                    SaveCurrentSceneIfDirty();
                }
            }
        }

        #endregion

    }

}
