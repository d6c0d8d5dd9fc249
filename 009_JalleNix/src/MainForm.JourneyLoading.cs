/*
 * Handles the journey side of the main form: the explorer tree's right-click menus, adding a scene
 * to the open journey, loading a journey file with product, update and license checks, and
 * checking a scene's logic variable names before it joins the journey. LoadJourney replaces
 * currentJourneyFile and, only when loading, updating and the error report all succeed, rebuilds
 * the explorer, records the file as most recent, resets the world and may open a scene for
 * editing. The methods share form state (currentJourneyFile, currentSceneFile, editingSceneInfo,
 * journeyTreeNode), so the variable helpers need a journey to be loaded before they are called,
 * because they read currentJourneyFile.LogicVariables.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml.Serialization;
using ICSharpCode.SharpZipLib.Zip;
using Dratavex.Engine;
using JalleNix.Properties;
using Dratavex.Theme;
using Dratavex.Asset;
using Dratavex.Resource;
using Dratavex.Maths;
using Dratavex.Utils;
using Dratavex.IO;
using Dratavex.Error;
using Dratavex.Exceptions;

namespace JalleNix
{
    /// <summary>
    /// Primary interface of JalleNix
    /// </summary>
    public partial class MainForm : Dratavex.Theme.Form
    {
        #region Member functions

        /// <summary>
        /// Acts only on the right button: it selects the node under the cursor and picks the
        /// context menu by the node's Tag type, so the menu matches the clicked node. Left and
        /// middle clicks leave the selection and menu alone.
        /// </summary>
        private void OnMouseDownOnJourneyExplorer(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                // Find the node that the user wants to display the menu for.
                treeViewLJExplorer.SelectedNode =
                    treeViewLJExplorer.GetNodeAt(e.X, e.Y);

                // If node is valid, do the following. 
                if (treeViewLJExplorer.SelectedNode != null)
                {
                    // A journey node gets the journey menu, and the scene menu items are left in
                    // whatever state they were last given.
                    if (treeViewLJExplorer.SelectedNode.Tag is LearningJourneyFile)
                    {
                        treeViewLJExplorer.ContextMenuStrip = contextMenuJourney;
                    }
                    else if (treeViewLJExplorer.SelectedNode.Tag is SceneInfo)
                    {
                        treeViewLJExplorer.ContextMenuStrip = contextMenuScene;

                        SceneInfo sceneInfo = (SceneInfo)treeViewLJExplorer.SelectedNode.Tag;

                        // Edit and Save are always set to opposite states: Edit is enabled unless
                        // this scene is the one already open, and Save only when it is. For
                        // example, with no scene open (currentSceneFile null), Edit is enabled and
                        // Save is disabled.
                        contextMenuScene.Items["contextSceneEdit"].Enabled =
                            (currentSceneFile == null) ||
                            currentSceneFile.SceneGuid != sceneInfo.SceneGuid;

                        contextMenuScene.Items["contextSceneSave"].Enabled =
                            (currentSceneFile != null) &&
                            currentSceneFile.SceneGuid == sceneInfo.SceneGuid;
                    }
                    else
                    {
                        // Node tags must be a LearningJourneyFile or a SceneInfo; any other Tag
                        // makes this mouse handler throw.
                        throw new ApplicationException("Unhandled tree view node tag type");
                    }
                }
                else
                {
                    // Right-clicking empty space clears the menu so no menu appears there.
                    treeViewLJExplorer.ContextMenuStrip = null;
                }
            }
        }

        #region Journey handling

        /// <summary>
        /// Needs both currentJourneyFile and journeyTreeNode to be set. It adds a child node under
        /// the journey node, records the scene in the journey and then opens it for editing, so the
        /// new scene becomes both the selected node and the scene being edited.
        /// </summary>
        private void AddSceneToCurrentJourney(string pathName, String name, Guid guid)
        {
            TreeNode sceneNode = journeyTreeNode.Nodes.Add(name);
            journeyTreeNode.ExpandAll();

            // The stored path is built from the scene's directory and the journey file's
            // directory, then the scene's file name is appended. This means the journey refers to
            // its scenes by path relative to its own location rather than by full path.
            string relativePath = RelativePath.DetermineRelativePath(Path.GetDirectoryName(pathName),
                Path.GetDirectoryName(currentJourneyFile.PathName), true);
            relativePath = Path.Combine(relativePath, Path.GetFileName(pathName));

            // The same SceneInfo object goes into the journey's list and the node's Tag, so the
            // context menu handler and EditScene work on the entry the journey will save.
            SceneInfo sceneInfo = new SceneInfo(relativePath, name, guid);
            currentJourneyFile.SceneFileInfo.Add(sceneInfo);
            sceneNode.Tag = sceneInfo;

            // Marking the journey dirty before EditScene means the new entry is flagged unsaved
            // even if editing the scene fails.
            SetJourneyDirtyStatus(true);

            treeViewLJExplorer.SelectedNode = sceneNode;

            EditScene(sceneInfo);
        }

        /// <summary>
        /// Loads the learning journey into the scene.
        /// </summary>
        public LearningJourneyFile LoadExternalJourney(string filePath)
        {
            string filename = filePath;
            // Loads a journey without touching currentJourneyFile or any UI state, and without the
            // product, update or license checks that LoadJourney performs. On any failure it
            // returns null.
            LearningJourneyFile learningJourneyFile = null;

            //Try to load the learning journey file
            try
            {
                learningJourneyFile = LearningJourneyFile.Load(filename, collectionLayoutPackagePair, 
                    communicationLayoutPackagePair, conversationLayoutPackagePair, hudPackagePair,
                    loadingScreenPackagePair, inventoryPackagePair);
            }
            catch (Exception exception)
            {
                String msg =
                    string.Format(
                     "Unable to open journey file at {0}.  Is this file missing or corrupt?",
                     filename);
                // The user sees the text gathered from the exception itself, which is all that is
                // reported here; nothing is logged.
                MessageBox.Show(exception.ExceptionMessages(), "Error opening journey file", MessageBoxButtons.OK);
            }

            return learningJourneyFile;
        }


        private void LoadJourney(string filePath)
        {
            // Both flags gate the post-load work at the end. success falls on any failure or
            // refusal, and updateJourneyAccepted falls when the updater declines.
            bool success = true;
            bool updateJourneyAccepted = true;
            // Kept only so that refusing the product warning can put the earlier journey back;
            // every other failure sets currentJourneyFile to null instead.
            LearningJourneyFile previousJourneyFile = currentJourneyFile;

            try
            {
                // Hide logic editor
                logicEditorForm.Hide();

                string filename = filePath;

                // Try to load the learning journey file
                currentJourneyFile = LearningJourneyFile.Load(filename, collectionLayoutPackagePair, 
                    communicationLayoutPackagePair, conversationLayoutPackagePair, 
                    hudPackagePair, loadingScreenPackagePair, inventoryPackagePair);

                // If we're not the product that created the journey give due warning.
                if (ThemeManager.ProductName != currentJourneyFile.ProductName)
                {
                    // Joins three parts into one prompt. The first two parts run together on one
                    // line, and the question follows after a line break.
                    String msg =
                        String.Format("{0}{1}\r\n{2}",
                            string.Format(
                                "The journey file at {0} was not created with {1}. ",
                                filename, ThemeManager.ProductName),
                            "Opening this journey may prevent it from being opened in the application that created it, ",
                            "Do you still wish to proceed?");
                    DialogResult result = MessageBox.Show(msg, "Possible journey file compatibility issue", MessageBoxButtons.YesNo);
                    if (result == DialogResult.Yes)
                    {
                        // User has forced us to proceed so....
                        // Force the journey to become dirty.  This will stop us
                        // accidentally overwriting and destroying the journey we opened from
                        // another product.  This will also prevent us from publishing the journey
                        // as the current application will not understand it.  This will also force
                        // the user to save the journey under a different name.
                        currentJourneyFile.IsDirty = true;
                    }
                    else
                    {
                        // Don't continue - User doesn't want to keep the file
                        success = false;
                        // Returning from inside the try skips all later checks and the post-load
                        // block, so the previous journey stays current and the logic editor stays
                        // hidden.
                        currentJourneyFile = previousJourneyFile;
                        return;
                    }
                }
                else
                {
                    // Update the journey if need be
                    updateJourneyAccepted = JourneyFileUpdater.UpdateJourneyFile(currentJourneyFile,
                        audioPackagePair, animationPackagePair, collectionLayoutPackagePair,
                        communicationLayoutPackagePair, conversationLayoutPackagePair, 
                        hudPackagePair, loadingScreenPackagePair, inventoryPackagePair,
                        videoPackagePair, flashPackagePair);
                    // When the update is declined, the loaded journey stays in currentJourneyFile
                    // and still goes through the license check. However, the post-load block is
                    // skipped because updateJourneyAccepted is false, so the explorer and menus
                    // are not rebuilt.
                    if (!updateJourneyAccepted)
                    {
                        String msg =
                            string.Format(
                                "Unable to update journey file at {0}.",
                                filePath);
                        MessageBox.Show(msg, "Error updating journey file");
                    }
                }

                // Check the journey meets license feature requirements
                bool hasAdvancedFeatures, hasAdvancedInteractions;
                // Reports through two out flags whether the journey uses advanced nodes and
                // advanced interactions, checked against the same packages that the updater uses.
                JourneyFeatureChecker.CheckJourney(currentJourneyFile, audioPackagePair,
                    animationPackagePair, collectionLayoutPackagePair,
                    communicationLayoutPackagePair, conversationLayoutPackagePair, hudPackagePair,
                    loadingScreenPackagePair, inventoryPackagePair, videoPackagePair, flashPackagePair,
                    out hasAdvancedFeatures, out hasAdvancedInteractions);

                // The journey is refused only when advanced features are disabled by the license
                // and the journey uses at least one of them; with advanced features enabled, both
                // flags are ignored.
                bool canLicenseOpen = true;
                string result2 = "";

                if (!FeatureSetManager.TheFeatureSetManager.AreAdvancedFeaturesEnabled)
                {
                    if(hasAdvancedFeatures)
                    {
                        // Each problem is appended on its own line with a leading CRLF. For
                        // example, both flags give "\r\n- Contains advanced nodes.\r\n- Contains
                        // advanced interactions.".
                        result2 = String.Format("{0}\r\n{1}", result2, "- Contains advanced nodes.");
                        canLicenseOpen = false;
                    }
                    if(hasAdvancedInteractions)
                    {
                        result2 = String.Format("{0}\r\n{1}", result2, "- Contains advanced interactions.");
                        canLicenseOpen = false;
                    }
                }

                if (!canLicenseOpen)
                {
                    // The placeholders are in reverse order: {1} is the journey name and {0} is
                    // the list of problems built above.
                    result2 = String.Format("Journey {1} could not be opened as it contains scene(s) with the following functionality, which is unavailable with the current license\r\n{0}", 
                        result2, currentJourneyFile.Name);
                    MessageBox.Show(result2, "Could not open journey file", MessageBoxButtons.OK);
                    success = false;
                    // The refused journey is discarded, not restored to the previous one, so after
                    // this no journey is current.
                    currentJourneyFile = null;
                }
            }
            catch (System.Reflection.TargetInvocationException ex)
            {
                // Version and application failures that arrive wrapped in a reflection
                // invocation exception get specific handling here. Any other inner exception type
                // is logged and reported with the generic message, and the journey is reset.
                if (ex.InnerException is UnsupportedVersionException)
                {
                    // Failures that come wrapped in a TargetInvocationException are told apart by
                    // their inner exception. Each branch logs the error, shows a message, sets
                    // success to false and clears the journey.
                    UnsupportedVersionException unsupportedVersionException = ex.InnerException as UnsupportedVersionException;
                    LogFile.Add("Failed to load journey \r\n {0}", unsupportedVersionException.ToString());

                    String msg =
                        String.Format("Unable to open journey file at {0}.",
                        filePath);

                    // Only a file newer than expected gets the version message. For example,
                    // LoadedVersion 5 against ExpectedVersion 4 reports a later version, while 4
                    // against 4 or 3 against 4 falls back to the missing-or-corrupt wording. This
                    // message uses the form's ProductName, not ThemeManager.ProductName.
                    if (unsupportedVersionException.LoadedVersion > unsupportedVersionException.ExpectedVersion)
                    {
                        msg = String.Format("{0} The selected journey file was created with a later version of {1}",
                            msg, this.ProductName);
                    }
                    else
                    {
                        msg = String.Format("{0} Is this file missing or corrupt?",
                        msg);
                    }

                    MessageBox.Show(msg,
                     "Error opening journey file", MessageBoxButtons.OK);
                    success = false;
                    currentJourneyFile = null;
                }
                else if (ex.InnerException is ApplicationException)
                {
                    // Logs the inner exception itself, rather than the wrapper, before showing the
                    // generic message.
                    ApplicationException applicationException = ex.InnerException as ApplicationException;
                    LogFile.Add("Failed to load journey \r\n {0}", applicationException.ToString());

                    String msg =
                        String.Format(
                         "Unable to open journey file at {0}.  Is this file missing or corrupt?",
                         filePath);
                    MessageBox.Show(msg,
                     "Error opening journey file", MessageBoxButtons.OK);
                    success = false;
                    currentJourneyFile = null;
                }
                else
                {
                    // For any other inner type, the whole wrapper, including its inner exception,
                    // is written to the log.
                    LogFile.Add("Failed to load journey \r\n {0}", ex.ToString());

                    String msg =
                        String.Format(
                         "Unable to open journey file at {0}.  Is this file missing or corrupt?",
                         filePath);
                    MessageBox.Show(msg,
                     "Error opening journey file", MessageBoxButtons.OK);
                    success = false;
                    currentJourneyFile = null;
                }
            }
            catch (Exception exception)
            {
                // Catches all other failures, including exceptions from the updater or the feature
                // checker, and handles them the same way as the generic case above.
                LogFile.Add("Failed to load journey \r\n {0}", exception.ToString());

                String msg =
                    string.Format(
                     "Unable to open journey file at {0}.  Is this file missing or corrupt?",
                     filePath);
                MessageBox.Show(msg, "Error opening journey file", MessageBoxButtons.OK);
                success = false;
                currentJourneyFile = null;
            }

            // If successful open, update other settings
            if (success && updateJourneyAccepted)
            {
                // Clearing the previously edited scene stops later code from treating a scene of
                // the old journey as still being edited.
                editingSceneInfo = null;

                // Menus and title are refreshed before the explorer is built, so they reflect the
                // new journey even if the error report later rejects it.
                UpdateFileMenuStatus();
                UpdateDialogTitle();

                // Open scene - allows us to get a path name relative to the scene
                BuildExplorerViewFromJourneyFile();

                // errorReport is consulted right after the explorer is built. Any recorded error
                // sends the load to the teardown branch below instead of finishing it.
                if (!errorReport.HasErrors())
                {
                    // The file becomes the most recent entry only on a clean load, so journeys
                    // that fail to load are kept out of the recent list.
                    mruContainer.SetMostRecentFile(filePath);

                    UpdateRecentListView();

                    ResetWorld();

                    UpdateEntityCreationButtons();

                    UpdateTreeViewDirtyStatus();
                    UpdateSceneButtons();

                    // Remembers the journey's folder in the settings, so later file dialogs can
                    // start in that directory.
                    Settings.Default.LastJourneyDirectory = Path.GetDirectoryName(currentJourneyFile.PathName);

                    //If the setting "EditSceneOnJourneyLoad" is enabled, edit the last edited scene,
                    //or if a scene has not yet been edited, the first scene in the set.
                    if (Settings.Default.EditSceneOnJourneyLoad && currentJourneyFile != null)
                    {
                        //Try to edit the last edited scene...
                        if (currentJourneyFile.LastEditedScene != System.Guid.Empty)
                        {
                            // A non-empty LastEditedScene Guid reopens the scene that was last
                            // edited; otherwise the first scene in the list is opened.
                            EditScene(currentJourneyFile.GetLastEditedSceneInfo());
                        }
                        //...Otherwise, edit the first scene in the list.
                        else
                        {
                            // A journey with no scenes opens nothing for editing.
                            if (currentJourneyFile.SceneFileInfo.Count > 0)
                            {
                                EditScene(currentJourneyFile.SceneFileInfo[0]);
                            }
                        }
                    }
                }
                else
                {
                    // Teardown for a load whose error report has errors: clears the world, the
                    // tree and the current journey, then refreshes menus, title and scene buttons
                    // to show that no journey is open.
                    ResetWorld();

                    treeViewLJExplorer.Nodes.Clear();
                    currentJourneyFile = null;

                    UpdateFileMenuStatus();
                    UpdateDialogTitle();
                    UpdateSceneButtons();
                }
            }
        }

        /// <summary>
        /// Renames a variable everywhere in the given nodes and variable list. VariableProperty
        /// entries that match are renamed directly, and LogicGroupProperty entries pass the rename
        /// to their LogicDatabase. Names are compared with exact, case-sensitive string equality,
        /// and other property types are left untouched.
        /// </summary>
        private void UpdateVariableInNodeList(List<LogicNodeSaveData> nodeList, List<LogicVariableData> logicVariables, string oldName, string newName)
        {
            foreach (LogicNodeSaveData nodeData in nodeList)
            {
                // Update all references to variables in node parameters
                foreach (NodeProperty parameter in nodeData.Properties)
                {
                    if (parameter is VariableProperty)
                    {
                        VariableProperty vp = (VariableProperty)parameter;

                        if (vp.VariableName == oldName)
                        {
                            vp.VariableName = newName;
                        }
                    }
                    else if (parameter is LogicGroupProperty)
                    {
                        // Update all references to variables in variable expressions
                        LogicGroupProperty lp = (LogicGroupProperty)parameter;

                        lp.LogicDatabase.UpdateVariableReferences(oldName, newName);
                    }
                }
            }

            // Update the name of the variable in the journey file
            foreach (LogicVariableData lvd in logicVariables)
            {
                // Every entry with the old name is renamed, so duplicate entries all take the new
                // name.
                if (lvd.Name == oldName)
                {
                    lvd.Name = newName;
                }
            }
        }

        /// <summary>
        /// Returns true when there are no conflicts, which is the reverse of what the name
        /// suggests. Conflicting scene variables are appended to the caller's list, which is not
        /// cleared first, so entries already in it also count. For example, journey {a, b} and
        /// scene {b, c} add b and return false.
        /// </summary>
        private bool CheckVariableNameConflicts(SceneFile sceneFile, List<LogicVariableData> variableConflicts)
        {
            // Check each variable name for a potential conflict with the names of journey variables
            foreach (Dratavex.IO.LogicVariableData journeyVariableData in currentJourneyFile.LogicVariables)
            {
                foreach (Dratavex.IO.LogicVariableData sceneVariableData in sceneFile.LogicVariables)
                {
                    if (journeyVariableData.Name == sceneVariableData.Name)
                    {
                        // A scene variable is added once for each journey variable that shares its
                        // name, so duplicate names in the journey can add the same scene variable
                        // more than once.
                        variableConflicts.Add(sceneVariableData);
                    }
                }
            }

            // There are no conflicts if the list is empty
            if (variableConflicts.Count > 0)
                return false;

            return true;
        }

        private bool HasVariableNameConflicts(SceneFile sceneFile, List<string> variableConflicts)
        {
            List<LogicVariableData> varConflicts = new List<LogicVariableData>();

            // Reverses the sense of CheckVariableNameConflicts, so this returns true when
            // conflicts exist and hands back only their names.
            bool hasConflicts = !CheckVariableNameConflicts(sceneFile, varConflicts);
            if (hasConflicts)
            {
                foreach (LogicVariableData vd in varConflicts)
                    variableConflicts.Add(vd.Name);
            }

            return hasConflicts;
        }

        /// <summary>
        /// Returns true when loading the scene may go on: either there are no conflicts, or every
        /// conflicting variable was renamed. It returns false when the user refuses to rename or
        /// cancels any rename dialog. Renames are made directly on sceneFile's objects.
        /// </summary>
        private bool HandleVariableNameConflicts(SceneFile sceneFile)
        {
            List<LogicVariableData> variableConflicts = new List<LogicVariableData>();

            // Check for variable name conflicts with logic variables in the journey
            if (!CheckVariableNameConflicts(sceneFile, variableConflicts))
            {
                String msg = String.Format("Scene \"{0}\" contains variables with the same name as those that already exist in this journey. Would you like to rename them?",
                    sceneFile.Name);
                if (MessageBox.Show(msg, "Rename variables", MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    // Create a list of all of the variable names
                    List<string> variableNames = new List<string>();

                    // Store all existing variable names in the journey (even if there are no conflicts)
                    foreach (LogicVariableData lvd in currentJourneyFile.LogicVariables)
                    {
                        // Names from both the journey and the scene are collected, even ones
                        // without conflicts, so the dialog receives every name currently in use.
                        variableNames.Add(lvd.Name);
                    }

                    // Store all existing variable names in the scene (even if there are no conflicts)
                    foreach (LogicVariableData lvd in sceneFile.LogicVariables)
                    {
                        variableNames.Add(lvd.Name);
                    }

                    bool success = true;
                    // currentSceneFile points at the incoming scene while the dialogs run and is
                    // set to null afterwards, whatever it held before this call.
                    currentSceneFile = sceneFile;

                    // Prompt the user to rename all conflicting variables
                    foreach (LogicVariableData lvd in variableConflicts)
                    {
                        // A dialog is shown for every conflict, even after an earlier one was
                        // cancelled. A single cancel is still enough to make the method return
                        // false.
                        using (UpdateStringForm usf = new UpdateStringForm("Rename Variable", "New Name:",
                            lvd.Name, variableNames, false, false))
                        {
                            if (usf.ShowDialog() == DialogResult.OK)
                            {
                                String oldName = lvd.Name;
                                lvd.Name = usf.NewText;
                                // Remove drops only the first copy of the old name. A name in
                                // conflict appears twice, once from the journey and once from the
                                // scene, so the journey's copy stays. For example, renaming
                                // "score" to "score2" leaves both "score" and "score2" in the
                                // list.
                                variableNames.Remove(oldName);
                                variableNames.Add(usf.NewText);

                                // Update references in all nodes, groups, etc in the scene
                                foreach (LogicNodeSaveData nodeData in sceneFile.NodeData)
                                {
                                    // Update all references to variables in node parameters
                                    foreach (NodeProperty parameter in nodeData.Properties)
                                    {
                                        // Same reference update as UpdateVariableInNodeList,
                                        // applied only to the scene's node data. The scene's
                                        // variable entry itself was already renamed above.
                                        if (parameter is VariableProperty)
                                        {
                                            VariableProperty vp = (VariableProperty)parameter;

                                            if (vp.VariableName == oldName)
                                            {
                                                vp.VariableName = usf.NewText;
                                            }
                                        }
                                        else if (parameter is LogicGroupProperty)
                                        {
                                            // Update all references to variables in variable expressions
                                            LogicGroupProperty lp = (LogicGroupProperty)parameter;

                                            lp.LogicDatabase.UpdateVariableReferences(oldName, usf.NewText);
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // Loading of the scene will be cancelled
                                success = false;
                            }
                        }
                    }

                    // Resets the shared scene reference on both the success path and the cancelled
                    // path before returning.
                    currentSceneFile = null;

                    return success;
                }
                else
                {
                    // Cancel loading of the scene
                    return false;
                }
            }

            // Return success
            return true;
        }

        /// <summary>
        /// A name counts as invalid only when its first character is a digit. For example, "2lives"
        /// is collected while "lives2" passes. Like CheckVariableNameConflicts, it returns true
        /// when nothing was added and appends to the caller's list.
        /// </summary>
        private bool CheckInvalidVariableNames(SceneFile sceneFile, List<LogicVariableData> invalidVariableNames)
        {
            // Check each variable name for an invalid name
            foreach (Dratavex.IO.LogicVariableData variableData in sceneFile.LogicVariables)
            {
                if (char.IsDigit(variableData.Name[0]))
                {
                    invalidVariableNames.Add(variableData);
                }
            }

            // There are no invalid names if the list is empty
            if (invalidVariableNames.Count > 0)
                return false;

            return true;
        }

        private bool HasInvalidVariableNames(SceneFile sceneFile, List<string> invalidVariableNames)
        {
            // Reverses the result of CheckInvalidVariableNames and gives the caller only the names
            // of the invalid variables, in scene order.
            List<LogicVariableData> invVariableNames = new List<LogicVariableData>();

            bool hasInValidVariableNames = !CheckInvalidVariableNames(sceneFile, invVariableNames);
            if (hasInValidVariableNames)
            {
                foreach (LogicVariableData vd in invVariableNames)
                    invalidVariableNames.Add(vd.Name);
            }

            return hasInValidVariableNames;
        }
        #endregion
        #endregion
    }
}
