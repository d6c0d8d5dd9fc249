/*
 * Lets the main window bring a scene from another learning journey into the open journey, and
 * clone, remove, edit, publish or save scenes in it. Import loads the chosen journey (through a
 * temporary copy when its version differs), lets the user pick a scene, and rejects it if the
 * license lacks its advanced features. It then resolves missing variables, name clashes and locale
 * pairings, gives the scene a new GUID and saves it under the current journey's folder. Every
 * operation works on the shared currentJourneyFile, currentSceneFile and explorer tree, where each
 * scene node's Tag holds its SceneInfo. Changes mark the journey dirty until SaveLearningJourney
 * writes it and clears the flag.
 */
using System;
using System.Web.Services;
using System.Windows.Forms;
using Dratavex.Theme;
using Dratavex.Engine;
using Dratavex.Maths;
using System.Collections.Generic;
using JalleNix;
using Dratavex;
using Dratavex.Resource;
using Dratavex.IO;
using Dratavex.Utils;

namespace JalleNix
{
	public partial class MainForm : Dratavex.Theme.Form
	{
        /// <summary>
        /// NoInlining keeps this method as its own stack frame rather than letting the JIT merge it
        /// into callers.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool ImportScene()
        {
            try
            {
                // Unsaved edits to the open scene are written before any dialog runs, because the
                // import later changes the tree selection and the journey.
                SaveCurrentSceneIfDirty();

                bool result = true;

                // The browse dialog starts in the last journey directory and fills fileName
                // through the ref argument; a cancelled dialog ends the import with false.
                string lastJourneyDirectory = Properties.Settings.Default.LastJourneyDirectory;
                string fileName = "";

                if (!FileBrowser.OpenBrowseForLearningJourneyFile(lastJourneyDirectory, ref fileName))
                {
                    return false;
                }

                LearningJourneyFile importJourney = null;
                try
                {
                    // The specific TargetInvocationException catch must stay above the
                    // System.Exception one, since C# rejects a catch that an earlier clause
                    // already covers. A reflection failure is reported as a version mismatch, and
                    // any other failure as a missing or corrupt file.
                    importJourney = LearningJourneyFile.Load(fileName, collectionLayoutPackagePair, communicationLayoutPackagePair, conversationLayoutPackagePair, hudPackagePair, loadingScreenPackagePair, inventoryPackagePair);
                }
                catch (System.Reflection.TargetInvocationException exception)
                {
                    LogFile.Add(exception.ToString());
                    string errorMessage = string.Format("Unable to open journey file at {0}. Please ensure the journey file is compatible with the current version of {1}", fileName, ProductName);
                    MessageBox.Show(errorMessage, "Error opening journey file", MessageBoxButtons.OK);

                    return false;
                }
                catch (System.Exception exception)
                {
                    LogFile.Add(exception.ToString());
                    string errorMessage = string.Format("Unable to open journey file at {0}.  Is this file missing or corrupt?", fileName);
                    MessageBox.Show(errorMessage, "Error opening journey file", MessageBoxButtons.OK);

                    return false;
                }

                // A version mismatch alone triggers the round trip below; a file with the same
                // version is used exactly as loaded.
                if (importJourney.LoadedVersion != CurrentJourneyFile.LoadedVersion)
                {
                    string tempJourneyFilePathName = "";
                    //current journey file is newer than the one being loaded in, so we'll need to save it and reload it before it is used
                    try
                    {
                        tempJourneyFilePathName = fileName + ".tmp";

                        //Creat a copy of the journey file
                        System.IO.File.Copy(fileName, tempJourneyFilePathName);

                        //Reload the copy which now has the current data set

                        importJourney = LearningJourneyFile.Load(tempJourneyFilePathName, collectionLayoutPackagePair, communicationLayoutPackagePair, conversationLayoutPackagePair, hudPackagePair, loadingScreenPackagePair, inventoryPackagePair);

                        //Once we've loaded it, remove the temp
                        System.IO.File.Delete(tempJourneyFilePathName);
                        // The temporary file is already deleted, but only fileName's directory is
                        // used later, and it is the same as the original file's directory. Scene
                        // paths therefore still resolve next to the source journey.
                        fileName = tempJourneyFilePathName;
                    }
                    catch (System.UnauthorizedAccessException exception)
                    {
                        LogFile.Add(exception.ToString());
                        MessageBox.Show(string.Format("{0} was unable to update selected journey to current version before import, please save selected journey is latest version of {0} first", this.ProductName), "Journey out of date");

                        return false;
                    }
                    catch (System.IO.IOException exception)
                    {
                        LogFile.Add(exception.ToString());
                        MessageBox.Show(string.Format("{0} was unable to update selected journey to current version before import, please save selected journey is latest version of {0} first", ProductName), "Journey out of date");

                        return false;
                    }
                    catch (System.Reflection.TargetInvocationException exception)
                    {
                        LogFile.Add(exception.ToString());
                        MessageBox.Show(string.Format("{0} was unable to update selected journey to current version before import, please save selected journey is latest version of {0} first", ProductName), "Journey out of date");

                        return false;
                    }
                }

                SceneFile selectedSceneFile = null;

                // The selection dialog lists the scenes of the imported journey; the using block
                // disposes it on every return path inside.
                using (SceneSelectionForm sceneSelectForm = new SceneSelectionForm(importJourney))
                {
                    if (sceneSelectForm.ShowDialog() == DialogResult.OK)
                    {
                        // The scene path is relative to the source journey's folder, so a journey
                        // at C:\Old\Trip.xml with RelativePathName "Trip\Intro.scn" gives
                        // C:\Old\Trip\Intro.scn.
                        String oldSceneFile = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(fileName), sceneSelectForm.SelectedScene.RelativePathName);

                        selectedSceneFile = SceneFile.Load(oldSceneFile, audioPackagePair, animationPackagePair, collectionLayoutPackagePair, communicationLayoutPackagePair, conversationLayoutPackagePair, hudPackagePair, inventoryPackagePair, videoPackagePair, flashPackagePair);

                        bool advancedNodesFound      = false;
                        bool advancedInteractionsUsed = false;

                        // The checker reports its findings only through the two out flags, which
                        // decide whether the license allows the import.
                        JourneyFeatureChecker.CheckScene(selectedSceneFile, audioPackagePair, animationPackagePair, collectionLayoutPackagePair, communicationLayoutPackagePair, conversationLayoutPackagePair, hudPackagePair, loadingScreenPackagePair, inventoryPackagePair, videoPackagePair, flashPackagePair, out advancedNodesFound, out advancedInteractionsUsed);

                        bool allowImport = true;
                        string message = "";
                        // With advanced features enabled both flags are ignored. Otherwise each
                        // finding appends a line that starts with CRLF, so both give "\r\n- Scene
                        // contained advanced nodes.\r\n- Scene contained advanced interactions.".
                        if (!FeatureSetManager.TheFeatureSetManager.AreAdvancedFeaturesEnabled)
                        {
                            if (advancedNodesFound )
                            {
                                message = String.Format("{0}\r\n{1}", message, "- Scene contained advanced nodes.");
                                allowImport = false;
                            }

                            if (advancedInteractionsUsed)
                            {
                                message = string.Format("{0}\r\n{1}", message, "- Scene contained advanced interactions.");
                                allowImport = false;
                            }
                        }

                        if (!allowImport)
                        {
                            // The arguments go message first and name second, so {1} is the scene
                            // name and {0} the list of findings.
                            message = string.Format("Scene {1} could not be imported as the following functionality is unavailable with current license\r\n{0}", message, selectedSceneFile.Name);

                            System.Windows.Forms.MessageBox.Show(message, "Could not import scene", System.Windows.Forms.MessageBoxButtons.OK);

                            return false;
                        }

                        //Check for missing global variables

                        bool missingVariableFound = false;

                        // The list holds each unknown variable name once, in the order first met,
                        // so each gets one dialog below.
                        List<String> missingVariables = new List<string>();

                        //Look through each node to see if it has a variable property
                        foreach (LogicNodeSaveData logicData in selectedSceneFile.NodeData)
                        {
                            foreach (NodeProperty property in logicData.Properties)
                            {
                                String variableName = "";
                                // In spite of its name, this flag becomes true when the scene's
                                // variable list does contain the name. It is reset for each
                                // property so a previous match cannot carry over.
                                missingVariableFound = false;

                                // Properties of any other type leave variableName empty, and the
                                // empty-name test below skips them.
                                if (property is VariableProperty)
                                {
                                    VariableProperty varProperty = (VariableProperty)property;
                                    variableName = varProperty.VariableName;
                                }

                                //Check to see if the variable defined in the node is in the list of logic variables
                                foreach (LogicVariableData variableData in selectedSceneFile.LogicVariables)
                                {
                                    // Names are matched with ordinary, case-sensitive string
                                    // equality.
                                    if (variableData.Name == variableName)
                                    {
                                        missingVariableFound = true;
                                        break;
                                    }
                                }

                                if (!missingVariableFound && variableName != "" && !missingVariables.Contains(variableName))
                                {
                                    missingVariables.Add(variableName);
                                }
                            }
                        }


                        foreach (String variableName in missingVariables)
                        {
                            // The scene and the journey are passed by ref, so the dialog can
                            // replace either reference; later steps use whatever the dialogs leave
                            // in them.
                            using (MissingVariablesForm missingVariablesForm = new MissingVariablesForm(ref selectedSceneFile, ref currentJourneyFile, variableName))
                            {
                                missingVariablesForm.ShowDialog();
                            }
                        }


                        // A scene saved by a newer format version is refused with result false,
                        // before anything is copied into the current journey.
                        if (selectedSceneFile.LoadedVersion > SceneFile.CurrentVersion)
                        {
                            string errorMessage = string.Format("Unable to import scene file at {0} as it is from a newer version of {1}.", oldSceneFile, ProductName);
                            MessageBox.Show(errorMessage, "Error importing scene file", MessageBoxButtons.OK);
                            result = false;
                        }
                        else
                        {

                            // The target is the current journey's folder plus the journey Name
                            // plus the scene file name. A journey at C:\Work\Trip.xml named "Trip"
                            // importing Intro.scn gives C:\Work\Trip\Intro.scn.
                            string newSceneFile = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(currentJourneyFile.PathName), currentJourneyFile.Name, System.IO.Path.GetFileName(selectedSceneFile.PathName));

                            // Removing the journey directory plus a separator leaves the relative
                            // path, for example "Trip\Intro.scn", in the form SceneFileInfo
                            // stores.
                            string relativeSceneFile = newSceneFile.Replace(System.IO.Path.GetDirectoryName(currentJourneyFile.PathName) + System.IO.Path.DirectorySeparatorChar, "");

                            bool sceneNameChanged = false;

                            //See if one with this name already exists
                            foreach (SceneInfo sceneInfo in currentJourneyFile.SceneFileInfo)
                            {
                                // Names are compared case-insensitively. Answering No ends the
                                // import with nothing written, and Yes only marks that a new name
                                // must be chosen.
                                if (string.Compare(sceneInfo.RelativePathName, relativeSceneFile, true) == 0)
                                {
                                    switch (MessageBox.Show("A scene with the same name already exists in this learning journey, would you like to rename it?", "Unable to import scene", System.Windows.Forms.MessageBoxButtons.YesNo))
                                    {
                                        case DialogResult.Yes:
                                            sceneNameChanged = true;
                                            break;

                                        case DialogResult.No:
                                            return false;
                                    }
                                }
                            }

                            if (sceneNameChanged)
                            {
                                // Only a new path is chosen here and no file is written; the Save
                                // further down creates the scene at that path.
                                using (UpdateFilenameForm updateFilenameForm = new UpdateFilenameForm("Rename Scene", "Scene Name:", oldSceneFile, System.IO.Path.GetDirectoryName(newSceneFile), false))
                                {
                                    if (updateFilenameForm.ShowDialog() != DialogResult.OK)
                                    {
                                        return false;
                                    }

                                    newSceneFile = updateFilenameForm.NewFilePath;

                                    // The relative path is rebuilt from the chosen path so the
                                    // SceneInfo added below matches where the file is saved.
                                    relativeSceneFile = newSceneFile.Replace(System.IO.Path.GetDirectoryName(currentJourneyFile.PathName) + System.IO.Path.DirectorySeparatorChar, "");
                                }
                            }
                            else
                            {
                                //no name change so we can just copy it directly, into the
                                //scene folder, which a journey without scenes does not have yet
                                System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(newSceneFile));
                                // Overwrite is true because the name-clash check above has already
                                // passed for this path.
                                System.IO.File.Copy(oldSceneFile, newSceneFile, true);
                            }

                            SceneFile sceneFile;

                            try
                            {
                                // The scene read above, with the Missing Variable choices made on
                                // it, goes on. Path, locales and GUID are then changed on this
                                // instance before it is saved to the new location.
                                sceneFile = selectedSceneFile;
                            }
                            catch (ApplicationException exception)
                            {
                                LogFile.Add(exception.ToString());
                                MessageBox.Show(string.Format("Unable to load scene at \"{0}\"", oldSceneFile));
                                return false;
                            }

                            //Correct the scene's path name if its name has been changed
                            if (sceneNameChanged)
                            {
                                // The in-memory scene takes the new path only when it was renamed.
                                sceneFile.PathName = newSceneFile;
                            }

                            // The dialog pairs locales of the imported journey with locales of the
                            // current one. A pairing whose value is Guid.Empty is left alone, and
                            // every other pairing swaps the strings in the scene's table.
                            using (LocaleSwitchForm localeSwitchForm = new LocaleSwitchForm(importJourney, sceneFile, currentJourneyFile))
                            {
                                if (localeSwitchForm.ShowDialog() == DialogResult.OK)
                                {
                                    foreach (KeyValuePair<Guid, Guid> kvp in localeSwitchForm.LocalePairing)
                                    {
                                        if (kvp.Value != System.Guid.Empty)
                                        {
                                            sceneFile.LocalisedStringTable.SwapLocales(kvp.Key, kvp.Value);
                                        }
                                    }
                                }
                                else
                                {
                                    // Cancelling removes the file placed in the journey folder
                                    // above and adds nothing to the journey.
                                    System.IO.File.Delete(newSceneFile);
                                    return false;
                                }
                            }

                            // A fresh GUID keeps the imported scene from sharing an identity with
                            // its source. Clone and remove match scenes to the open scene by
                            // SceneGuid, so a shared GUID would confuse them.
                            sceneFile.SceneGuid = System.Guid.NewGuid();

                            //Once we've updated the guid, save it back to disk
                            sceneFile.Save(newSceneFile);

                            // The node is added under the journey and sorted by text. The same
                            // node object survives the sort, so it can still take the SceneInfo
                            // tag and the selection.
                            System.Windows.Forms.TreeNode inputGuidTreeNode = journeyTreeNode.Nodes.Add(sceneFile.Name);

                            SortTreeNodes(journeyTreeNode);

                            // Add scene to library
                            SceneInfo newSceneInfo = new SceneInfo(relativeSceneFile, sceneFile.Name, sceneFile.SceneGuid);
                            // Only the in-memory journey gets the new entry; it reaches disk when
                            // the journey is saved, which is why it is marked dirty below.
                            currentJourneyFile.SceneFileInfo.Add(newSceneInfo);

                            inputGuidTreeNode.Tag = newSceneInfo;
                            treeViewLJExplorer.SelectedNode = inputGuidTreeNode;

                            SetJourneyDirtyStatus(true);
                        }
                    }
                    else
                    {
                        result = false;
                    }
                }

                // Result is still true here unless the version check or a cancelled scene
                // selection set it false.
                return result;
            }
            catch (Exception exception)
            {
                // Any unexpected failure is reported here, and execution then reaches the final
                // return false.
                ReportStandardException(exception);
            }

            return false;
        }

        /// <summary>
        /// Puts the child nodes in the order of their text.
        /// </summary>
        private void SortTreeNodes(TreeNode parentNode)
        {
            // The nodes are copied out, sorted with culture-aware string.Compare, and added back.
            // Each node keeps its own children and Tag, but Array.Sort does not keep the order of
            // nodes with equal text.
            TreeNode[] nodes = new TreeNode[parentNode.Nodes.Count];
            parentNode.Nodes.CopyTo(nodes, 0);
            Array.Sort(nodes, delegate(TreeNode a, TreeNode b) { return string.Compare(a.Text, b.Text); });
            parentNode.Nodes.Clear();
            parentNode.Nodes.AddRange(nodes);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnAddImportedSceneToJourney(object sender, EventArgs e)
        {
            // The menu handler ignores the import's success flag, since ImportScene shows its own
            // messages.
            ImportScene();
        }


        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnSaveLearningJourney(object sender, EventArgs e)
        {
            SaveLearningJourney();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnJourneyProperties(object sender, EventArgs e)
        {
            // Only an OK result marks the journey dirty, but the tree's dirty display is refreshed
            // whichever way the dialog closes.
            using (JourneyPropertiesForm propertiesForm = new JourneyPropertiesForm(currentJourneyFile, this))
            {
                if (propertiesForm.ShowDialog() == DialogResult.OK)
                {
                    MarkCurrentJourneyDirty(true);
                }

                UpdateTreeViewDirtyStatus();
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void SaveLearningJourney()
        {
            SaveLearningJourney(currentJourneyFile);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void SaveLearningJourney(LearningJourneyFile journey)
        {
            // The journey is written to its own path before the dirty flag is cleared and the
            // recent-files list is updated. A throwing Save leaves the flag set and the list
            // unchanged.
            journey.Save(journey.PathName);

            SetJourneyDirtyStatus(false);

            mruContainer.SetMostRecentFile(journey.PathName);
            UpdateRecentListView();
        }



        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnEditSceneFromContext(object sender, EventArgs e)
        {
            SceneInfo sceneInfo = null;

            // Only nodes tagged with a SceneInfo open a scene; a journey node or an empty
            // selection does nothing.
            if ((treeViewLJExplorer.SelectedNode != null) && (treeViewLJExplorer.SelectedNode.Tag is SceneInfo))
            {
                sceneInfo = (SceneInfo)treeViewLJExplorer.SelectedNode.Tag;
            }

            if (sceneInfo != null)
            {
                EditScene(sceneInfo);
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnPublishScene(object sender, EventArgs e)
        {
            this.PublishScene();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnCloneScene(object sender, EventArgs e)
        {
            try
            {
                //Get the scene required to be copied
                SceneInfo sceneInfo = (SceneInfo)treeViewLJExplorer.SelectedNode.Tag;

                SceneFile sourceSceneFile;

                //See if the scene being copied is the current scene that is loaded
                if ((currentSceneFile != null) && (sceneInfo.SceneGuid == currentSceneFile.SceneGuid))
                {
                    if (currentSceneFile.IsDirty)
                    {
                        if (MessageBox.Show("The scene must be saved before it can be cloned.  Do you want to continue?", ProductName, MessageBoxButtons.YesNo) == DialogResult.No)
                        {
                            return;
                        }

                        SaveCurrentSceneIfDirty();
                    }

                    sourceSceneFile = currentSceneFile;
                }
                else
                {
                    // Any other scene is loaded from the path stored relative to the journey file.
                    String absoluteFilePath = FileSystem.GetAbsoluteScenePathNameFromRelative(currentJourneyFile.PathName, sceneInfo.RelativePathName);

                    sourceSceneFile = SceneFile.Load(absoluteFilePath, audioPackagePair, animationPackagePair, collectionLayoutPackagePair, communicationLayoutPackagePair, conversationLayoutPackagePair, hudPackagePair, inventoryPackagePair, videoPackagePair, flashPackagePair);
                }

                // Names are tried as "Copy of Intro.scn", then "Copy (2) of Intro.scn", "Copy (3)
                // of Intro.scn" and so on, because count is incremented after each use until a
                // name is free.
                string newSceneFileName = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(sourceSceneFile.PathName), string.Format("Copy of {0}", System.IO.Path.GetFileName(sourceSceneFile.PathName)));

                uint count = 2;
                while (System.IO.File.Exists(newSceneFileName))
                {
                    newSceneFileName = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(sourceSceneFile.PathName), string.Format("Copy ({0}) of {1}", count++, System.IO.Path.GetFileName(sourceSceneFile.PathName)));
                }

                //Copy the source scene file to the new final scene file location
                System.IO.File.Copy(sourceSceneFile.PathName, newSceneFileName);

                //Load in the new scene
                SceneFile newSceneFile = SceneFile.Load(newSceneFileName, audioPackagePair, animationPackagePair, collectionLayoutPackagePair, communicationLayoutPackagePair, conversationLayoutPackagePair, hudPackagePair, inventoryPackagePair, videoPackagePair, flashPackagePair);

                //Make sure it has a new GUID
                newSceneFile.SceneGuid = System.Guid.NewGuid();

                //Once we've updated the guid, save it back to disk
                newSceneFile.Save(newSceneFileName);

                // The copy has a new GUID, so it joins the journey as a separate scene from its
                // source.
                AddSceneToCurrentJourney(newSceneFileName, newSceneFile.Name, newSceneFile.SceneGuid);
            }
            catch (System.Exception exception)
            {
                ReportStandardException(exception);
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnRemoveScene(object sender, EventArgs e)
        {
            try
            {
                // The selected node is assumed to carry a SceneInfo; any other selection throws
                // and is reported by the catch below.
                System.Windows.Forms.TreeNode node = (System.Windows.Forms.TreeNode)treeViewLJExplorer.SelectedNode;
                SceneInfo sceneInfo = (SceneInfo)node.Tag;

                //Check if the scene can be removed if it is already loadeded

                if ((currentSceneFile != null) && (sceneInfo.SceneGuid == currentSceneFile.SceneGuid) && (currentSceneFile.IsDirty))
                {
                    // An open scene with unsaved edits gets a warning about losing them; any other
                    // scene gets a plain confirmation.
                    if (MessageBox.Show(this, "Selected scene has not been saved.  Are you sure you want to continue?", ProductName, MessageBoxButtons.YesNo) == DialogResult.No)
                    {
                        return;
                    }
                }
                else
                {
                    if (MessageBox.Show(this, "Are you sure you want to remove this scene?", ThemeManager.ProductName, MessageBoxButtons.YesNo) == DialogResult.No)
                    {
                        return;
                    }
                }

                // Remove from learning journey
                SceneInfo sceneToRemove = (SceneInfo)node.Tag;
                // Only the journey's entry and the tree node are removed; this method deletes no
                // scene file.
                currentJourneyFile.SceneFileInfo.Remove(sceneToRemove);

                node.Remove();

                SetJourneyDirtyStatus(true);

                //free up the current scene if we removed it

                if ((currentSceneFile != null) && (sceneInfo.SceneGuid == currentSceneFile.SceneGuid))
                {
                    ResetWorld();

                    UpdateEntityCreationButtons();

                    if (IsLogicEditorVisible())
                    {
                        logicEditorForm.Hide();
                    }
                }

                UpdateFileMenuStatus();
            }
            catch (System.Exception exception)
            {
                ReportStandardException(exception);
            }
        }
	}
}
