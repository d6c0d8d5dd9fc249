using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using System.Runtime.CompilerServices;

using Dratavex.IO;
using Dratavex.Resource;
using Dratavex.Progress;

namespace JalleNix
{
    static class JourneyFileUpdater
    {
        /// <summary>
        /// Updates a LearningJourneyFile uder previous versions to the CurrentVersion
        /// </summary>
        /// <param name="journeyFile">
        /// The LearningJourneyFile to update.
        /// </param>
        /// <param name="audioPackagePair">
        /// The audio package pair to use.
        /// </param>
        /// <param name="animationPackagePair">
        /// The animation package pair to use.
        /// </param>
        /// <param name="collectionLayoutPackagePair">
        /// The collection layout package pair to use.
        /// </param>
        /// <param name="communicationLayoutPackagePair">
        /// The communication layout package pair to use.
        /// </param>
        /// <param name="conversationLayoutPackagePair">
        /// The conversation layout package pair to use.
        /// </param>
        /// <param name="hudPackagePair">
        /// The HUD package pair to use.
        /// </param>
        /// <param name="loadingScreenPackagePair">
        /// The loading screen package pair to use.
        /// </param>
        /// <param name="inventoryPackagePair">
        /// The inventory package pair to use.
        /// </param>
        /// <param name="videoPackagePair">
        /// The video package pair to use.
        /// </param>
        /// <param name="flashPackagePair">
        /// The flash package pair to use.
        /// </param>
        /// <returns>
        /// True if the LearningJourneyFile is up to date after this call, false
        /// otherwise.
        /// </returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool UpdateJourneyFile(
            LearningJourneyFile journeyFile,
            ResourcePackagePair audioPackagePair,
            ResourcePackagePair animationPackagePair,
            ResourcePackagePair collectionLayoutPackagePair,
            ResourcePackagePair communicationLayoutPackagePair,
            ResourcePackagePair conversationLayoutPackagePair,
            ResourcePackagePair hudPackagePair,
            ResourcePackagePair loadingScreenPackagePair,
            ResourcePackagePair inventoryPackagePair,
            ResourcePackagePair videoPackagePair,
            ResourcePackagePair flashPackagePair)
        {
            // Journey-wide inventory is set from saved settings for any file older than version
            // 13, independently of the scene migration below, which only runs for versions under
            // 10.
            if (journeyFile.LoadedVersion < 13)
            {
                // The inventory GUID comes from the tool's saved settings rather than the file, so
                // every upgraded journey gets the same inventory choice.
                journeyFile.SetInventoryGuid(
                    Properties.Settings.Default.InventoryGuid,
                    inventoryPackagePair);
            }

            // All scene-level migrations (versions 5 to 10) live inside this block, so a journey
            // already at version 10 skips every scene step.
            if (journeyFile.LoadedVersion < 10)
            {
                // Build a list of relative file paths for the scene files owned by this journey.
                // Scene files were owned by the overall device model prior to version 6.
                List<string> relativeScenePathNames = BuildRelativeScenePathNames(journeyFile);

                // Having to load each scene file manually is unfortunate - especially in the case
                // of very large journeys.
                ProgressForm progressForm =
                    new ProgressForm(
                    "Updating journey from previous version",
                    relativeScenePathNames.Count);

                using (progressForm)
                {
                    // Resolve each scene file owned by the journey and check that it exists.
                    List<string> absoluteScenePathNames = new List<string>();
                    // Indexes into relativeScenePathNames and absoluteScenePathNames; both lists
                    // get one entry per scene, missing or not, so an index picks the same scene in
                    // each.
                    List<int> goodSceneIndexes = new List<int>();
                    bool anyBadScenesDetected = false;
                    // Counts every scene, not just found ones, so it stays aligned with the
                    // position in relativeScenePathNames.
                    int sceneIdCounter = 0;
                    foreach (string sceneFile in relativeScenePathNames)
                    {
                        // For efficiency we check the file existence before we load each one
                        string absoluteScenePathName = FileSystem.GetAbsoluteScenePathNameFromRelative(
                            journeyFile.PathName,
                            sceneFile);
                        // A pre-version-6 scene whose file was not found in its directory arrives
                        // here as an empty relative path, which resolves against the journey path
                        // and normally fails this check.
                        if (File.Exists(absoluteScenePathName))
                        {
                            goodSceneIndexes.Add(sceneIdCounter);
                        }
                        else
                        {
                            // One box is shown per missing scene, before the single yes/no
                            // question below, so a journey with many missing scenes raises many
                            // dialogs.
                            MessageBox.Show(
                                String.Format(
                                    "Scene file \"{0}\" could not be found.",
                                        sceneFile),
                                "Scene file not found.");
                            // Missing scenes are only skipped, never removed from the journey
                            // here; for files older than version 6 they simply get no SceneInfo
                            // entry.
                            anyBadScenesDetected = true;
                        }
                        // Added for bad scenes too, to keep this list index-aligned with
                        // relativeScenePathNames.
                        absoluteScenePathNames.Add(absoluteScenePathName);
                        sceneIdCounter++;
                    }
                    // Check to see if the user really wants to continue
                    if (anyBadScenesDetected)
                    {
                        // Nothing has been loaded or written yet at this point, so declining
                        // leaves every file on disk untouched.
                        DialogResult result = MessageBox.Show("One or more scene files could not be found and will be excluded from the journey. Would you like to contiue?", "Scene file not found.", MessageBoxButtons.YesNo);

                        // Returning false tells the caller the journey is still out of date; the
                        // inventory change made above stays in memory unsaved.
                        if (result == DialogResult.No)
                        {
                            // bail out and let the user deal with it manually
                            return false;
                        }
                    }

                    // Load, update and save each scene file owned by the journey.
                    foreach (int goodScene in goodSceneIndexes)
                    {
                        // For files older than version 6 this is the path rebuilt from the
                        // directory listing, which becomes the scene's relative path in the new
                        // SceneInfo.
                        string deprecatedSceneFileRelativePath = relativeScenePathNames[goodScene];

                        // Every package pair is passed except the loading screen one, which only
                        // the journey-wide version 8 step uses.
                        SceneFile tempSceneFile =
                            SceneFile.Load(
                                absoluteScenePathNames[goodScene],
                                audioPackagePair,
                                animationPackagePair,
                                collectionLayoutPackagePair,
                                communicationLayoutPackagePair,
                                conversationLayoutPackagePair,
                                hudPackagePair,
                                inventoryPackagePair,
                                videoPackagePair,
                                flashPackagePair);

                        // The version steps run in ascending order on the same loaded scene, so
                        // each step sees the output of the earlier ones; a version 4 file runs
                        // steps 5 through 10.
                        if (journeyFile.LoadedVersion < 5)
                        {
                            // Always marks the scene dirty, so any file older than version 5 is
                            // rebuilt and re-saved.
                            UpdateSceneFromPreviousToVersion5(journeyFile, tempSceneFile);
                        }

                        if (journeyFile.LoadedVersion < 6)
                        {
                            // Adds the scene to the journey's own scene list; this must happen per
                            // found scene, so missing scenes never get an entry.
                            UpdateSceneFromPreviousToVersion6(
                                journeyFile,
                                tempSceneFile,
                                deprecatedSceneFileRelativePath);
                        }

                        if (journeyFile.LoadedVersion < 7)
                        {
                            // Audio and animation string paths are turned into package GUIDs here,
                            // which can add new resources to those packages.
                            UpdateSceneFromPreviousToVersion7(
                                journeyFile,
                                tempSceneFile,
                                audioPackagePair,
                                animationPackagePair);
                        }

                        if (journeyFile.LoadedVersion < 8)
                        {
                            // Marks the scene dirty unconditionally, and may also rewrite a shared
                            // layout file on disk.
                            UpdateSceneFromPreviousToVersion8(
                                journeyFile,
                                tempSceneFile,
                                collectionLayoutPackagePair,
                                communicationLayoutPackagePair,
                                conversationLayoutPackagePair,
                                hudPackagePair);
                        }

                        if (journeyFile.LoadedVersion < 9)
                        {
                            UpdateSceneFromPreviousToVersion9(
                                journeyFile,
                                tempSceneFile,
                                videoPackagePair);
                        }

                        // Always true inside the version 10 block above, so every migrated scene is
                        // marked dirty and rebuilt.
                        if (journeyFile.LoadedVersion < 10)
                        {
                            UpdateSceneFromPreviousToVersion10(
                                journeyFile,
                                tempSceneFile);
                        }

                        // Only rebuild the embedded resources and re-save if the scene has changed
                        if (tempSceneFile.IsDirty)
                        {
                            // The embedded-resource rebuilds run after all version steps, so they
                            // see the final GUIDs set on the nodes and objects.
                            SceneFileUpdater.UpdateEmbeddedAudioFromNodeData(
                                tempSceneFile,
                                audioPackagePair);
                            SceneFileUpdater.UpdateEmbeddedAnimationsFromNodeData(
                                tempSceneFile,
                                animationPackagePair);
                            SceneFileUpdater.UpdateEmbeddedVideos(
                                tempSceneFile,
                                videoPackagePair);
                            SceneFileUpdater.UpdateEmbeddedHudsFromNodeData(
                                tempSceneFile,
                                hudPackagePair);
                            // Images and particles take null for the package pair and get the
                            // journey instead.
                            SceneFileUpdater.UpdateEmbeddedImages(
                                tempSceneFile,
                                null,
                                journeyFile);
                            SceneFileUpdater.UpdateEmbeddedParticles(
                                tempSceneFile,
                                null,
                                journeyFile);
                            SceneFileUpdater.UpdateEmbeddedFlashFromNodeData(
                                tempSceneFile,
                                flashPackagePair);

                            // Saved under its own loaded path, overwriting the original scene
                            // file.
                            tempSceneFile.Save(tempSceneFile.PathName);
                        }

                        // Stepped only for found scenes, while the form was sized for all scenes,
                        // so the bar can stop short when scenes are missing.
                        progressForm.Step();
                    }

                    // Runs once after all scenes, since it sets journey-wide theme choices rather
                    // than anything per scene.
                    if (journeyFile.LoadedVersion < 8)
                    {
                        // Uses the main form's package pairs, not the ones passed in.
                        UpdateJourneyFromPreviousToVersion8(journeyFile);
                    }
                }

                // Save the journey file if it needs to be saved
                if (journeyFile.IsDirty)
                {
                    // The journey is saved only after all scenes are written; if a scene load or
                    // save throws, the journey file keeps its old version.
                    journeyFile.Save(journeyFile.PathName);
                }
            }

            // Also reached when no migration was needed at all.
            return true;
        }

        /// <summary>
        /// Returns one relative scene path per scene entry, keeping their order; a pre-version-6
        /// entry whose file is not found yields an empty string rather than being dropped.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static List<string> BuildRelativeScenePathNames(
            LearningJourneyFile journeyFile)
        {
            // Before version 6 the paths were relative to the learning model, so each is resolved
            // on disk to find the file's real casing and location.
            List<string> result = new List<string>();

            // Gather a list of relative scene file paths from the journey file.
            if (journeyFile.LoadedVersion < 6)
            {
                // Convert these relative paths to absolute paths
                string learningModelFilePath =
                    Path.GetDirectoryName(
                    journeyFile.PathName);

                foreach (string deprecatedSceneFileRelativePath in
                    journeyFile.DeprecatedSceneFilePathNames)
                {
                    // The deprecated path's directory is resolved against the journey file's
                    // directory.
                    string absoluteScenePath =
                        RelativePath.RelativePathToAbsolutePath(
                        Path.GetDirectoryName(
                            deprecatedSceneFileRelativePath),
                        learningModelFilePath);

                    // Throws if that directory does not exist, which aborts the whole update.
                    string[] files =
                        System.IO.Directory.GetFiles(
                            absoluteScenePath);
                    // The name match below ignores case, so for example "Intro.scene" on disk
                    // matches a stored "intro.scene".
                    string sceneFileName =
                        Path.GetFileName(
                            deprecatedSceneFileRelativePath);
                    // Stays empty if no file in the directory matches.
                    string pathName = "";
                    foreach (
                        string absoluteSceneFilePathname
                        in files)
                    {
                        // Check to see if this file is the scene file we're currently working with.  If so,
                        // store the full path name for it.
                        string filePathName =
                            Path.GetFileName(absoluteSceneFilePathname);
                        // ToLower depends on the current culture, so the match can vary with the
                        // machine's locale.
                        if (
                            filePathName.ToLower() ==
                            sceneFileName.ToLower())
                        {
                            // HACK: We replace the combined absolute path name above, with a
                            // relative path name.
                            pathName =
                                absoluteSceneFilePathname.Replace(
                                    learningModelFilePath + "\\", "");
                            // The first matching file wins.
                            break;
                        }
                    }

                    result.Add(pathName);
                }
            }
            else
            {
                // From version 6 the journey lists its scenes directly, so no disk lookup is
                // needed.
                foreach (SceneInfo sceneInfo in journeyFile.SceneFileInfo)
                {
                    result.Add(sceneInfo.RelativePathName);
                }
            }

            return result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void UpdateSceneFromPreviousToVersion5(
            LearningJourneyFile journeyFile,
            SceneFile sceneFile)
        {
            // The second argument is true for every source version except 4.
            sceneFile.FixLocalisedStringRefs(
                journeyFile,
                journeyFile.LoadedVersion != 4);

            // Marks the scene so it is rebuilt and re-saved.
            sceneFile.IsDirty = true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void UpdateSceneFromPreviousToVersion6(
            LearningJourneyFile journeyFile,
            SceneFile sceneFile,
            string relativeScenePathName)
        {
            // In V1-V5, the scene file was directly owned by the model
            // From V6, the journey acts as a owner of the scene file

            // Make a new entry for this scene file
            SceneInfo sceneFileInfo =
                new SceneInfo(
                    relativeScenePathName,
                    sceneFile.Name,
                    sceneFile.SceneGuid);

            // Add it to the journey and mark the journey as changed
            journeyFile.SceneFileInfo.Add(sceneFileInfo);
            // The journey is marked dirty once per scene, so it gets saved even if no scene
            // changed.
            journeyFile.IsDirty = true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void UpdateSceneFromPreviousToVersion7(
            LearningJourneyFile journeyFile,
            SceneFile sceneFile,
            ResourcePackagePair audioPackagePair,
            ResourcePackagePair animationPackagePair)
        {
            // Both maps are keyed by the old file path string, so nodes sharing a sound or
            // animation share one resource and one variable.
            Dictionary<string, Guid> filePathToGuidMap;
            Dictionary<string, string> soundFilePathToSoundClipVariable;

            // Build a list of audio and animation file path remappings
            filePathToGuidMap = new Dictionary<string, Guid>();
            soundFilePathToSoundClipVariable = new Dictionary<string, string>();
            // The maps must be complete before nodes are rewritten, because the node update
            // indexes them directly and throws on a missing key.
            BuildAudioFileRemappings(sceneFile, filePathToGuidMap, soundFilePathToSoundClipVariable, audioPackagePair);
            UpdateAudioNodesFromPreviousToVersion7(sceneFile, filePathToGuidMap, soundFilePathToSoundClipVariable);

            // The GUID map is reused for animations; clearing it keeps audio paths from colliding
            // with animation paths.
            filePathToGuidMap.Clear();
            BuildAnimationFileRemappings(sceneFile, filePathToGuidMap, animationPackagePair);
            UpdateAnimationNodesFromPreviousToVersion7(sceneFile, filePathToGuidMap);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void UpdateSceneFromPreviousToVersion8(
            LearningJourneyFile journeyFile,
            SceneFile sceneFile,
            ResourcePackagePair collectionLayoutPackagePair,
            ResourcePackagePair communicationLayoutPackagePair,
            ResourcePackagePair conversationLayoutPackagePair,
            ResourcePackagePair hudPackagePair)
        {
            // We also need to add a 'Back' button control to any old layouts that were created prior
            // to the inclusion of the 'Back' button
            string deprecatedLayoutsDirectory = String.Format(@"{0}Communication\", SpecialFolders.LayoutsDirectory);
            // The comms layout file is looked up in the shared layouts folder by the scene's old
            // default communication layout name.
            string deprecatedLayoutPath = String.Format("{0}{1}.{2}", deprecatedLayoutsDirectory, sceneFile.DeprecatedDefaultCommsLayoutName, "layout");
            if (File.Exists(deprecatedLayoutPath))
            {
                LayoutFile layoutFile = LayoutFile.Load(deprecatedLayoutPath);
                bool foundBackButton = false;

                foreach (LayoutControlFileData layoutControlFileData in layoutFile.Data.LayoutControls)
                {
                    // Only a mandatory control named "BackButton" counts; a non-mandatory one with
                    // that name still gets a new button added.
                    if (layoutControlFileData.Mandatory && layoutControlFileData.Name == "BackButton")
                    {
                        foundBackButton = true;
                        break;
                    }
                }

                // The layout file is shared, so after the first scene adds the button, later
                // scenes using it find it and leave their flag alone.
                if (!foundBackButton)
                {
                    // Put a default 'Back' button on the layout
                    LayoutButtonFileData backButton =
                        new LayoutButtonFileData(
                            Guid.NewGuid(),
                            "BackButton",
                            true, // Is mandatory
                            new Rectangle(
                                267,
                                344,
                                32,
                                32),
                            @"\Textures\Common\BackButton.dds",
                            @"\Textures\Common\BackButtonHighlight.dds");
                    layoutFile.Data.LayoutControls.Add(backButton);
                    // Writes to the shared layout file immediately, not to the scene.
                    layoutFile.Save(deprecatedLayoutPath);

                    // The scene's own back button is turned off because the layout now carries
                    // one.
                    sceneFile.ShowCommunicationBackButton = false;
                    sceneFile.IsDirty = true;
                }
            }

            // Update the collection layout GUID.  If it doesn't already exist in the
            // existing resource packages, we should create/update the packages on disk.
            string deprecatedDefaultCollectionLayoutPath = String.Format(
                @"\{0}\{1}\Collection\", SpecialFolders.ToolDataFolderName, SpecialFolders.LayoutsFolderName);
            // Each of these lookups falls back to the built-in default GUID when the old resource
            // was the default or cannot be found.
            Guid defaultCollectionLayoutGuid =
                GetThemeResource(
                    sceneFile.DeprecatedDefaultCollectionLayoutName,
                    deprecatedDefaultCollectionLayoutPath,
                    "DefaultCollection",
                    collectionLayoutPackagePair,
                    ThemeGuids.DefaultCollectionLayoutGuid,
                    "layout");
            sceneFile.SetCollectionLayoutGuid(
                defaultCollectionLayoutGuid,
                collectionLayoutPackagePair);

            // Update the communication layout GUID similarly to the collection layout.
            Guid defaultCommsLayoutGuid;
            string deprecatedDefaultCommsLayoutPath = String.Format(
                @"\{0}\{1}\Communication\", SpecialFolders.ToolDataFolderName, SpecialFolders.LayoutsFolderName);
            defaultCommsLayoutGuid =
                    GetThemeResource(
                        sceneFile.DeprecatedDefaultCommsLayoutName,
                        deprecatedDefaultCommsLayoutPath,
                        "DefaultCommunicator",
                        communicationLayoutPackagePair,
                        ThemeGuids.DefaultCommunicationLayoutGuid,
                        "layout");

            sceneFile.SetCommunicationLayoutGuid(
                defaultCommsLayoutGuid,
                communicationLayoutPackagePair);

            // Update the conversation layout GUID similarly to the communication layout.
            Guid defaultConversationLayoutGuid;
            string deprecatedDefaultConversationLayoutPath = String.Format(
                @"\{0}\{1}\Conversation\", SpecialFolders.ToolDataFolderName, SpecialFolders.LayoutsFolderName);
            defaultConversationLayoutGuid =
                GetThemeResource(
                    sceneFile.DeprecatedDefaultConversationLayoutName,
                    deprecatedDefaultConversationLayoutPath,
                    "DefaultConversation",
                    conversationLayoutPackagePair,
                    ThemeGuids.DefaultConversationLayoutGuid,
                    "layout");

            sceneFile.SetConversationLayoutGuid(
                defaultConversationLayoutGuid,
                conversationLayoutPackagePair);

            // Update the HUD GUID.    
            string deprecatedDefaultHudPath = String.Format(
                @"\{0}\{1}\", SpecialFolders.ToolDataFolderName, SpecialFolders.HUDsFolderName);
            Guid defaultHudGuid =
                GetThemeResource(
                    sceneFile.DeprecatedDefaultHudName,
                    deprecatedDefaultHudPath,
                    "DefaultHUD",
                    hudPackagePair,
                    ThemeGuids.DefaultHUDGuid,
                    "hud");
            sceneFile.SetHUDGuid(
                defaultHudGuid,
                hudPackagePair);
            // Dirty regardless of whether any GUID changed.
            sceneFile.IsDirty = true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void UpdateSceneFromPreviousToVersion9(
            LearningJourneyFile journeyFile,
            SceneFile sceneFile,
            ResourcePackagePair videoPackagePair)
        {
            Dictionary<string, Guid> filePathToGuidMap;

            // Build a list of video file path remappings
            filePathToGuidMap = new Dictionary<string, Guid>();
            // The map must cover every video path before the loop below indexes it.
            BuildVideoFileRemappings(sceneFile, filePathToGuidMap, videoPackagePair);

            foreach (KeyValuePair<string, ObjectData> objectEntry in sceneFile.ObjectData)
            {
                // Only objects with a non-empty deprecated video path are remapped; others keep
                // their current video GUID.
                if (objectEntry.Value.DeprecatedVideoFile.Length > 0)
                {
                    // Point the video path string at the new GUID
                    objectEntry.Value.VideoResourceGuid = filePathToGuidMap[objectEntry.Value.DeprecatedVideoFile];
                }
            }

            // Always dirty, so every scene older than version 9 is rebuilt.
            sceneFile.IsDirty = true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void UpdateSceneFromPreviousToVersion10(
            LearningJourneyFile journeyFile,
            SceneFile sceneFile)
        {
            // Scrolling text game node replaces camera shake node
            // so basically just need to rebuild the scene file dll
            sceneFile.IsDirty = true;
        }

        /// <summary>
        /// Resolves an old theme resource name to a package GUID. Returns fallbackResourceGuid when
        /// the name is the default or no user copy exists; otherwise adds the user file to the
        /// package and returns its new GUID.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static Guid GetThemeResource(
            string oldResourceName,
            string relativeUserDataDirectory,
            string defaultResourceName,
            ResourcePackagePair packagePair,
            Guid fallbackResourceGuid,
            string extension)
        {
            // NOTE: We don't need to worry about older name-spaced GUIDs because they share the same
            // GUID as those generated in the new system.

            // First, check if the user used the default (themeless) layout.  If they did, this
            // will return the GUID of the default layout.
            if (oldResourceName == defaultResourceName)
            {
                // A default name never touches the disk or the package.
                return fallbackResourceGuid;
            }

            // Next, check if the user-data layout exists.  If it does, the resource was
            // copied to the user directory, so we can simply take the user file.
            string personalPath =
                Environment.GetFolderPath(
                    Environment.SpecialFolder.Personal);

            // Plain concatenation, so relativeUserDataDirectory must start and end with a
            // backslash. For example Documents + "\Data\Layouts\Collection\" + "Blue" + ".layout".
            string userDataFilePath =
                String.Format(
                    @"{0}{1}{2}.{3}",
                    personalPath,
                    relativeUserDataDirectory,
                    oldResourceName,
                    extension);
            if (File.Exists(userDataFilePath))
            {
                // Can be called once per scene with the same file; whether that adds a duplicate
                // depends on AddResource.
                return packagePair.AddResource(userDataFilePath);
            }

            // If this is not the case, the user probably used a custom layout that was not copied
            // to the user's working directory.  We don't offer a way to edit non-user layouts, so
            // we should return the default layout.
            return fallbackResourceGuid;
        }

        /// <summary>
        /// Sets the journey's theme resources from saved settings where the main form's packages
        /// contain them, otherwise from the built-in defaults.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void UpdateJourneyFromPreviousToVersion8(
            LearningJourneyFile journeyFile)
        {
            // Update the collection layout GUID.  If this GUID doesn't exist in the package, we can
            // safely reset it to the default guid.            
            if (MainForm.CollectionLayoutPackagePair.ResourceExists(
                    Properties.Settings.Default.CollectionLayoutGuid))
            {
                journeyFile.SetCollectionLayoutGuid(
                    Properties.Settings.Default.CollectionLayoutGuid,
                    MainForm.CollectionLayoutPackagePair);
            }
            else
            {
                journeyFile.SetCollectionLayoutGuid(
                    ThemeGuids.DefaultCollectionLayoutGuid,
                    MainForm.CollectionLayoutPackagePair);
            }

            // Perform the communication layout remapping in the scene files if that layout
            // doesn't exist.  This needs to be done on a per-scene basis as each scene has
            // its own layout relationship.
            if (MainForm.CommunicationLayoutPackagePair.ResourceExists(
                    Properties.Settings.Default.CommunicationLayoutGuid))
            {
                journeyFile.SetCommunicationLayoutGuid(
                    Properties.Settings.Default.CommunicationLayoutGuid,
                    MainForm.CommunicationLayoutPackagePair);
            }
            else
            {
                journeyFile.SetCommunicationLayoutGuid(
                    ThemeGuids.DefaultCommunicationLayoutGuid,
                    MainForm.CommunicationLayoutPackagePair);
            }

            // We should perform the conversation layout remapping in the scene files if that
            // layout doesn't exist.  This assumes that the journey scope conversation layout
            // never existed except as a default.
            if (MainForm.ConversationLayoutPackagePair.ResourceExists(
                    Properties.Settings.Default.ConversationLayoutGuid))
            {
                journeyFile.SetConversationLayoutGuid(
                    Properties.Settings.Default.ConversationLayoutGuid,
                    MainForm.ConversationLayoutPackagePair);
            }
            else
            {
                journeyFile.SetConversationLayoutGuid(
                    ThemeGuids.DefaultConversationLayoutGuid,
                    MainForm.ConversationLayoutPackagePair);
            }

            // Update the HUD GUID
            if (MainForm.HUDPackagePair.ResourceExists(Properties.Settings.Default.HUDGuid))
            {
                journeyFile.SetHUDGuid(
                    Properties.Settings.Default.HUDGuid,
                    MainForm.HUDPackagePair);
            }
            else
            {
                journeyFile.SetHUDGuid(
                    ThemeGuids.DefaultHUDGuid,
                    MainForm.HUDPackagePair);
            }

            // Update the LoadingScreen GUID
            if (MainForm.LoadingScreenPackagePair.ResourceExists(
                Properties.Settings.Default.LoadingScreenGuid))
            {
                journeyFile.SetLoadingScreenGuid(
                        Properties.Settings.Default.LoadingScreenGuid,
                        MainForm.LoadingScreenPackagePair);
            }
            else
            {
                journeyFile.SetLoadingScreenGuid(
                        ThemeGuids.DefaultLoadingScreenGuid,
                        MainForm.LoadingScreenPackagePair);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void BuildAudioFileRemappings(
            SceneFile sceneFile,
            Dictionary<string, Guid> filePathToGuidMap,
            Dictionary<string, string> filePathToSoundClipVariable,
            ResourcePackagePair audioPackagePair)
        {
            // The node list is walked for every SoundProperty, whatever the node type, so every
            // referenced path gets a map entry before the node update runs.
            IEnumerable<LogicNodeSaveData> nodeList = LogicNodeHelper.GetNodeSaveDataRecursive(sceneFile);
            foreach (LogicNodeSaveData saveData in nodeList)
            {
                foreach (SoundProperty soundProperty in
                    saveData.GetPropertiesOfType<SoundProperty>())
                {
                    // Old sound paths are relative to the application's Sounds folder with an
                    // implied .ogg extension.
                    string soundAbsPath = String.Format(
                        @"{0}\Sounds\{1}.ogg",
                        Application.StartupPath,
                        soundProperty.Filepath);
                    if (!filePathToGuidMap.ContainsKey(soundProperty.Filepath))
                    {
                        // Add the resource to the shared audio package pair
                        Guid guid = audioPackagePair.LookupSystemResourceGuid(soundAbsPath);
                        // An empty GUID means the path is not a system resource, so a user file is
                        // added instead when it exists.
                        if (guid == Guid.Empty)
                        {
                            // If the file path is not part of the blob then create new resource
                            if (File.Exists(soundAbsPath))
                            {
                                guid = audioPackagePair.AddResource(soundAbsPath);
                            }
                            else
                            {
                                // A missing file is still stored, as an empty GUID, so the node
                                // update can look the path up without a missing-key error.
                                guid = Guid.Empty;
                            }
                        }
                        filePathToGuidMap.Add(soundProperty.Filepath, guid);
                    }
                    if (!filePathToSoundClipVariable.ContainsKey(soundProperty.Filepath))
                    {
                        // No variable is created for an unresolved sound; such nodes get "{None}"
                        // as their variable name.
                        if (filePathToGuidMap[soundProperty.Filepath] != Guid.Empty)
                        {
                            // Create a new sound clip scene file variable
                            string soundFileName = Path.GetFileNameWithoutExtension(soundAbsPath);
                            // Spaces are removed for the variable name; for example "Door Slam"
                            // becomes "DoorSlamSoundClip". Different paths with the same file name
                            // produce the same variable name twice.
                            string variableName = String.Format("{0}SoundClip", soundFileName.Replace(" ", ""));
                            LogicVariableData newSoundClipVariable = new LogicVariableData(LogicVariableData.ContextType.Scene, variableName, LogicVariableData.VariableType.SoundClip);
                            sceneFile.LogicVariables.Add(newSoundClipVariable);
                            filePathToSoundClipVariable.Add(soundProperty.Filepath, variableName);
                        }
                        else
                        {
                            filePathToSoundClipVariable.Add(soundProperty.Filepath, "{None}");
                        }
                    }
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void UpdateAudioNodesFromPreviousToVersion7(
            SceneFile sceneFile,
            Dictionary<string, Guid> filePathToGuidMap,
            Dictionary<string, string> filePathToSoundClipVariable)
        {
            // Iterate over all audio-based logic nodes and replace their sound file
            // string properties with new sound and resource properties that reference
            // audio resources in the appropriate audio package.
            IEnumerable<LogicNodeSaveData> nodeList = LogicNodeHelper.GetNodeSaveDataRecursive(sceneFile);
            foreach (LogicNodeSaveData saveData in nodeList)
            {
                // Each node type relies on its SoundProperty being at index 0; any other layout
                // would make the cast throw.
                if (saveData.NodeType == typeof(SoundNode))
                {
                    SoundProperty soundProperty = (SoundProperty)saveData.Properties[0];

                    // Make a new sound resource property
                    SoundResourceProperty soundResourceProperty =
                        new SoundResourceProperty("Sound Resource");
                    soundResourceProperty.SelectedSoundGuid =
                        filePathToGuidMap[soundProperty.Filepath];

                    // Make a new sound clip variable property
                    VariableProperty soundClipVariableProperty = new VariableProperty("Sound Clip", VariableProperty.AllowedTypes.SoundClip);
                    soundClipVariableProperty.VariableName = filePathToSoundClipVariable[soundProperty.Filepath];

                    // Remove the old string property and add the two to replace it
                    saveData.Properties.Remove(soundProperty);
                    // The resource property goes first and the clip variable last, giving the
                    // version 2 property order.
                    saveData.Properties.Insert(0, soundResourceProperty);
                    saveData.Properties.Add(soundClipVariableProperty);
                    saveData.VersionNumber = 2;
                    sceneFile.IsDirty = true;
                }
                else if (saveData.NodeType == typeof(StopSoundNode))
                {
                    SoundProperty soundProperty = (SoundProperty)saveData.Properties[0];

                    // Make a new string sound clip scene file variable property
                    VariableProperty soundClipVariableProperty = new VariableProperty("Sound Clip", VariableProperty.AllowedTypes.SoundClip);
                    soundClipVariableProperty.VariableName = filePathToSoundClipVariable[soundProperty.Filepath];

                    // Remove the old string property and insert the new one
                    saveData.Properties.Remove(soundProperty);
                    saveData.Properties.Insert(0, soundClipVariableProperty);
                    saveData.VersionNumber = 2;
                    sceneFile.IsDirty = true;
                }
                else if (saveData.NodeType == typeof(AdjustVolumeNode))
                {
                    SoundProperty soundProperty = (SoundProperty)saveData.Properties[0];

                    // Make a new string sound clip scene file variable property
                    VariableProperty soundClipVariableProperty = new VariableProperty("Sound Clip", VariableProperty.AllowedTypes.SoundClip);
                    soundClipVariableProperty.VariableName = filePathToSoundClipVariable[soundProperty.Filepath];

                    // Remove the old string property and insert the new one
                    saveData.Properties.Remove(soundProperty);
                    saveData.Properties.Insert(0, soundClipVariableProperty);
                    saveData.VersionNumber = 2;
                    sceneFile.IsDirty = true;
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void BuildAnimationFileRemappings(
            SceneFile sceneFile,
            Dictionary<string, Guid> filePathToGuidMap,
            ResourcePackagePair packagePair)
        {
            // Iterate over all the animation-based logic nodes in this scene
            // in order to build a list of animation filepath to GUID remappings.
            IEnumerable<LogicNodeSaveData> nodeList = LogicNodeHelper.GetNodeSaveDataRecursive(sceneFile);
            foreach (LogicNodeSaveData saveData in nodeList)
            {
                foreach (AnimationProperty animationProperty in
                    saveData.GetPropertiesOfType<AnimationProperty>())
                {
                    string animAbsPath = String.Format(
                        @"{0}\Animations\{1}.anim",
                        Application.StartupPath,
                        animationProperty.Filepath);
                    // The "User - " prefix is stripped only for the system lookup; the file added
                    // from disk keeps its original path.
                    string blobAbsPath = animAbsPath.Replace("User - ", ""); // Resource blobs hide user resources
                    if (!filePathToGuidMap.ContainsKey(animationProperty.Filepath))
                    {
                        // Add the resource to the shared animation package pair
                        Guid guid = packagePair.LookupSystemResourceGuid(blobAbsPath);
                        if (guid == Guid.Empty)
                        {
                            // If the file path is not part of the blob then create new resource
                            if (File.Exists(animAbsPath))
                            {
                                guid = packagePair.AddResource(animAbsPath);
                            }
                            else
                            {
                                guid = Guid.Empty;
                            }
                        }
                        filePathToGuidMap.Add(animationProperty.Filepath, guid);
                    }
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void UpdateAnimationNodesFromPreviousToVersion7(
            SceneFile sceneFile,
            Dictionary<string, Guid> filePathToGuidMap)
        {
            // Iterate over all animation-based logic nodes and replace the string
            // property containing the animation filepath with a new animation property
            // that references the associated guid in the appropriate resource package.
            IEnumerable<LogicNodeSaveData> nodeList = LogicNodeHelper.GetNodeSaveDataRecursive(sceneFile);
            foreach (LogicNodeSaveData saveData in nodeList)
            {
                if (saveData.NodeType == typeof(PlayAnimationNode) ||
                    saveData.NodeType == typeof(SetIdleAnimationNode))
                {
                    // The animation property must be at index 0 for these node types, or the cast
                    // throws.
                    AnimationProperty animationProperty = (AnimationProperty)saveData.Properties[0];

                    // Make a new animation resource property
                    AnimationResourceProperty animationResourceProperty =
                        new AnimationResourceProperty("Animation Resource");
                    // Throws if the path was never mapped, so BuildAnimationFileRemappings must
                    // run on the same scene first.
                    animationResourceProperty.SelectedResourceGuid =
                        filePathToGuidMap[animationProperty.Filepath];

                    // Remove the old string property and add the new one to its previous place
                    saveData.Properties.Remove(animationProperty);
                    saveData.Properties.Insert(0, animationResourceProperty);
                    saveData.VersionNumber = 2;
                    sceneFile.IsDirty = true;
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void BuildVideoFileRemappings(
            SceneFile sceneFile,
            Dictionary<string, Guid> filePathToGuidMap,
            ResourcePackagePair packagePair)
        {
            foreach (KeyValuePair<string, ObjectData> objectEntry in sceneFile.ObjectData)
            {
                if (objectEntry.Value.DeprecatedVideoFile.Length > 0)
                {
                    // Video paths keep their own extension, unlike sounds and animations.
                    string videoAbsPath = String.Format(
                        @"{0}\Videos\{1}",
                        Application.StartupPath,
                        objectEntry.Value.DeprecatedVideoFile);
                    if (!filePathToGuidMap.ContainsKey(objectEntry.Value.DeprecatedVideoFile))
                    {
                        // Add the resource to the shared video package pair
                        Guid guid = packagePair.LookupSystemResourceGuid(videoAbsPath);
                        if (guid == Guid.Empty)
                        {
                            // If the file path is not part of the blob then create new resource
                            if (File.Exists(videoAbsPath))
                            {
                                guid = packagePair.AddResource(videoAbsPath);
                            }
                            else
                            {
                                // Stored even when empty, so the version 9 step can index every
                                // non-empty video path without a missing key.
                                guid = Guid.Empty;
                            }
                        }
                        filePathToGuidMap.Add(objectEntry.Value.DeprecatedVideoFile, guid);
                    }
                }
            }
        }
    }
}
