/*
 * Copies the editor's current state into a SceneFile so it can be saved. It covers entity
 * transforms looked up by name in EntityContainer, camera settings, a serialized copy of the
 * interactions, the logic graph, and the sets of resources the scene embeds. Most
 * embedded-resource methods first gather a distinct list of GUIDs or path names referred to by
 * logic nodes, objects, interactions or layouts, then bring the scene file's stored resources into
 * line with that list. The FromDatabase variants walk live LogicNode objects; the FromNodeData
 * variants walk the LogicNodeSaveData the scene file already holds, so they see whatever node
 * lists UpdateSceneFileLogic last rebuilt. Several methods read static state on MainForm and
 * extract temporary files under the application startup directory.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using System.Windows.Forms;
using Dratavex.Engine;
using Dratavex.IO;
using Dratavex.Maths;
using Dratavex.Resource;
using Dratavex.Utils;

namespace JalleNix
{
    /// <summary>
    /// Has no fields of its own. Every member works only through its arguments and the static
    /// EntityContainer and MainForm state, so calls can be made in any order except where one
    /// method reads data another writes.
    /// </summary>
    internal static class SceneFileUpdater
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void UpdateStartPosition(SceneFile sceneFile, string playerStartPointEntityName)
        {
            Entity entity = EntityContainer.GetEntity(playerStartPointEntityName);

            sceneFile.PlayerCharacterData.PlayerStartX = entity.Translation.X;
            sceneFile.PlayerCharacterData.PlayerStartY = entity.Translation.Y;
            sceneFile.PlayerCharacterData.PlayerStartZ = entity.Translation.Z;
            sceneFile.PlayerCharacterData.PlayerAngle = entity.Rotation.Y;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void UpdateCameras(SceneFile sceneFile, ToolCamera userCamera)
        {
            // The saved current camera name is always overwritten with "User", whichever camera is
            // being updated below.
            sceneFile.CurrentCamera = "User";

            // Only properties of each CameraData value are changed, not the dictionary itself, so
            // enumerating CameraData while updating it is valid.
            foreach (var kvp in sceneFile.CameraData)
            {
                UpdateCamera(kvp.Key, kvp.Value, userCamera);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void UpdateCamera(string cameraName, CameraData cameraData, ToolCamera userCamera)
        {
            // Of the User-typed entries, only the one keyed "User" takes the tool camera's values;
            // other User entries keep what they had. Tool entries read the entity that has the
            // same name as their key, and entries of any other type are left unchanged.
            if (cameraData.Type == CameraData.CameraType.User)
            {
                if (cameraName == "User")
                {
                    PopulateCameraData(userCamera, cameraData);
                }
            }
            else if (cameraData.Type == CameraData.CameraType.Tool)
            {
                Entity camera = EntityContainer.GetEntity(cameraName);

                PopulateCameraData(camera, cameraData);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void PopulateCameraData(ToolCamera camera, CameraData cameraData)
        {
            cameraData.PointOfInterest = (Position)camera.PointOfInterest.Clone();
            cameraData.RotationAboutInterest = (Vector3)camera.RotationAngles.Clone();
            cameraData.Distance = camera.Distance;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void PopulateCameraData(Entity camera, CameraData cameraData)
        {
            cameraData.Translation = (Position)camera.Translation.Clone();
            cameraData.AbsoluteRotation = (Vector3)camera.Rotation.Clone();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void UpdateMarkers(SceneFile sceneFile)
        {
            foreach (var kvp in sceneFile.MarkerData)
            {
                Entity marker = EntityContainer.GetEntity(kvp.Key);

                PopulateMarkerData(marker, kvp.Value);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void PopulateMarkerData(Entity marker, MarkerData markerData)
        {
            markerData.Translation = (Position)marker.Translation.Clone();
            markerData.RotationAngles = (Vector3)marker.Rotation.Clone();
            markerData.Scale = (Vector3)marker.Scale.Clone();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void UpdateTriggerVolumes(SceneFile sceneFile)
        {
            foreach (var kvp in sceneFile.TriggerVolumeData)
            {
                var triggerVolume = EntityContainer.GetEntity(kvp.Key);

                PopulateTriggerVolumeData(triggerVolume, kvp.Value);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void PopulateTriggerVolumeData(Entity triggerVolume, TriggerVolumeData triggerVolumeData)
        {
            triggerVolumeData.Translation = (Position)triggerVolume.Translation.Clone();
            triggerVolumeData.Scale = (Vector3)triggerVolume.Scale.Clone();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void UpdateEntityPositions(SceneFile sceneFile)
        {
            foreach (var kvp in sceneFile.NPCData)
            {
                var npc = EntityContainer.GetEntity(kvp.Key);

                kvp.Value.Translation = (Position)npc.Translation.Clone();
                kvp.Value.RotationAngles = (Vector3)npc.Rotation.Clone();
                kvp.Value.Scale = (Vector3)npc.Scale.Clone();
            }

            foreach (var kvp in sceneFile.SelrovelCharacterData)
            {
                var character = EntityContainer.GetEntity(kvp.Key);

                kvp.Value.Translation = (Position)character.Translation.Clone();
                kvp.Value.RotationAngles = (Vector3)character.Rotation.Clone();
                kvp.Value.Scale = (Vector3)character.Scale.Clone();
            }

            foreach (var kvp in sceneFile.ObjectData)
            {
                var @object = EntityContainer.GetEntity(kvp.Key);

                kvp.Value.Translation = (Position)@object.Translation.Clone();
                kvp.Value.RotationAngles = (Vector3)@object.Rotation.Clone();
                kvp.Value.Scale = (Vector3)@object.Scale.Clone();
            }

            foreach (var kvp in sceneFile.BillboardData)
            {
                Entity billboard = EntityContainer.GetEntity(kvp.Key);

                kvp.Value.Translation = (Position)billboard.Translation.Clone();
                kvp.Value.Scale = (Vector3)billboard.Scale.Clone();
            }

            foreach (var kvp in sceneFile.SplineData)
            {
                var splineData = kvp.Value;

                var spline = EntityContainer.GetEntity(kvp.Key);

                // The delta is the entity's current translation minus the translation last saved.
                // It must be computed before the translation is overwritten at the end of this
                // loop, or it would always be zero. Example: saved (0,0,0), entity now at (2,0,1),
                // giving a delta of (2,0,1), so a point at (5,0,0) becomes (7,0,1).
                Direction translationDelta = new Direction(spline.Translation.Vector - splineData.Translation.Vector);

                // Only translation is carried over to the points; changes to the spline's rotation
                // or scale are stored but not applied to its points.
                foreach (SplinePointData point in splineData.Points)
                {
                    point.Translation += translationDelta;
                }

                splineData.Translation = (Position)spline.Translation.Clone();
                splineData.RotationAngles = (Vector3)spline.Rotation.Clone();
                splineData.Scale = (Vector3)spline.Scale.Clone();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void UpdateInteractions(SceneFile sceneFile, InteractionManager interactionManager)
        {
            // Replaces the scene's interactions wholesale with a copy built by serializing and
            // deserializing the manager's dictionary, so the scene file gets its own object graph
            // rather than the manager's instances.
            sceneFile.InteractionData = CloneInteractionData(interactionManager.InteractionData);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static Dictionary<String, InteractionData> CloneInteractionData(Dictionary<String, InteractionData> source)
        {
            // BinaryFormatter needs every type reachable from the dictionary to be serializable;
            // otherwise Serialize throws and nothing is assigned.
            BinaryFormatter binaryFormatter = new BinaryFormatter();

            using (MemoryStream memoryStream = new MemoryStream())
            {
                binaryFormatter.Serialize(memoryStream, source);

                // Serialize leaves the position at the end of the stream, so it must be rewound
                // before Deserialize can read what was written.
                memoryStream.Seek(0, SeekOrigin.Begin);

                var destination = (Dictionary<String, InteractionData>)binaryFormatter.Deserialize(memoryStream);

                return destination;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void UpdateSceneFileLogic(SceneFile sceneFile, LogicDatabase logicDatabase)
        {
            // Copies the context and the canvas view (centre and zoom) so the editor's view of the
            // graph can be restored.
            sceneFile.LogicContext = logicDatabase.LogicContext;

            sceneFile.CanvasCentre = logicDatabase.Centre;
            sceneFile.ZoomLevel = logicDatabase.Zoom;
            // The three lists are emptied first, so each call rebuilds them from the database
            // instead of appending to the previous save's contents.
            sceneFile.WireData.Clear();
            sceneFile.NodeData.Clear();
            sceneFile.CommentData.Clear();

            foreach (LogicWire wire in logicDatabase.Wires)
            {
                // Each wire builds its save data with the full node list available, and each node
                // with the full wire list. Both collections must therefore be complete before
                // either loop runs.
                sceneFile.WireData.Add(wire.BuildSaveData(logicDatabase.Nodes));
            }

            foreach (LogicNode node in logicDatabase.Nodes)
            {
                sceneFile.NodeData.Add(node.BuildSaveData(logicDatabase.Wires));
            }

            foreach (LogicComment comment in logicDatabase.Comments)
            {
                sceneFile.CommentData.Add(comment.BuildSaveData());
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void UpdateEmbeddedAudioFromDatabase(SceneFile sceneFile, LogicDatabase logicDatabase, ResourcePackagePair audioPackagePair)
        {
            var userAudioResources = new List<Guid>();

            foreach (LogicNode node in LogicNodeHelper.GetNodesRecursive(logicDatabase))
            {
                foreach (SoundResourceProperty property in node.GetPropertiesOfType<SoundResourceProperty>())
                {
                    if (property.SelectedSoundGuid != Guid.Empty)
                    {
                        if (audioPackagePair.UserResourceExists(property.SelectedSoundGuid))
                        {
                            // The empty branch skips a GUID already collected, so the list works
                            // as an ordered set keeping the order of first appearance.
                            if (userAudioResources.Contains(property.SelectedSoundGuid))
                            {
                            }
                            else
                            {
                                userAudioResources.Add(property.SelectedSoundGuid);
                            }
                        }
                    }
                }
            }

            UpdateEmbeddedAudio(sceneFile, audioPackagePair, userAudioResources);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void UpdateEmbeddedAudioFromNodeData(SceneFile sceneFile, ResourcePackagePair audioPackagePair)
        {
            var userAudioResources = new List<Guid>();

            foreach (LogicNodeSaveData node in LogicNodeHelper.GetNodeSaveDataRecursive(sceneFile))
            {
                foreach (SoundResourceProperty property in node.GetPropertiesOfType<SoundResourceProperty>())
                {
                    if (property.SelectedSoundGuid != Guid.Empty)
                    {
                        if (audioPackagePair.UserResourceExists(property.SelectedSoundGuid))
                        {
                            if (userAudioResources.Contains(property.SelectedSoundGuid))
                            {
                            }
                            else
                            {
                                userAudioResources.Add(property.SelectedSoundGuid);
                            }
                        }
                    }
                }
            }

            UpdateEmbeddedAudio(sceneFile, audioPackagePair, userAudioResources);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void UpdateEmbeddedFlashFromDatabase(SceneFile sceneFile, LogicDatabase logicDatabase, ResourcePackagePair flashPackagePair)
        {
            var userFlashResources = new List<Guid>();

            foreach (LogicNode node in LogicNodeHelper.GetNodesRecursive(logicDatabase))
            {
                foreach (FlashResourceProperty property in node.GetPropertiesOfType<FlashResourceProperty>())
                {
                    if (property.SelectedFlashGuid != Guid.Empty)
                    {
                        if (flashPackagePair.UserResourceExists(property.SelectedFlashGuid))
                        {
                            if (userFlashResources.Contains(property.SelectedFlashGuid))
                            {
                            }
                            else
                            {
                                userFlashResources.Add(property.SelectedFlashGuid);
                            }
                        }
                    }
                }
            }

            UpdateEmbeddedFlash(sceneFile, flashPackagePair, userFlashResources);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void UpdateEmbeddedFlashFromNodeData(SceneFile sceneFile, ResourcePackagePair flashPackagePair)
        {
            var userFlashResources = new List<Guid>();

            foreach (LogicNodeSaveData node in LogicNodeHelper.GetNodeSaveDataRecursive(sceneFile))
            {
                foreach (FlashResourceProperty property in node.GetPropertiesOfType<FlashResourceProperty>())
                {
                    if (property.SelectedFlashGuid == Guid.Empty)
                    {
                        continue;
                    }

                    if (flashPackagePair.UserResourceExists(property.SelectedFlashGuid))
                    {
                        if (userFlashResources.Contains(property.SelectedFlashGuid))
                        {
                            continue;
                        }

                        userFlashResources.Add(property.SelectedFlashGuid);
                    }
                }
            }

            UpdateEmbeddedFlash(sceneFile, flashPackagePair, userFlashResources);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void UpdateEmbeddedHudsFromDatabase(SceneFile sceneFile, LogicDatabase logicDatabase, ResourcePackagePair hudPackagePair)
        {
            var userHudResources = new List<Guid>();

            foreach (LogicNode node in LogicNodeHelper.GetNodesRecursive(logicDatabase))
            {
                foreach (HudProperty property in node.GetPropertiesOfType<HudProperty>())
                {
                    Guid hudGuid;

                    if (property.HudName == "DefaultHUD")
                    {
                        hudGuid = MainForm.HUDPackagePair.LookupSystemResourceGuid("DefaultHUD.hud");
                    }
                    else if (property.HudName == null)
                    {
                        // This case reads MainForm.CurrentJourneyFile and
                        // MainForm.CurrentSceneFile, not the sceneFile argument, so the result
                        // depends on which scene MainForm has open.
                        hudGuid = ThemeGuidController.GetSafeHUDGuid(MainForm.CurrentJourneyFile, MainForm.CurrentSceneFile);
                    }
                    else
                    {
                        hudGuid = MainForm.HUDPackagePair.LookupUserResourceGuid(property.HudName + ".hud");
                    }

                    // Every resolved GUID, including the DefaultHUD one, passes the same non-empty
                    // and user-resource tests before it is kept.
                    if (hudGuid != Guid.Empty)
                    {
                        if (hudPackagePair.UserResourceExists(hudGuid))
                        {
                            if (userHudResources.Contains(hudGuid))
                            {
                            }
                            else
                            {
                                userHudResources.Add(hudGuid);
                            }
                        }
                    }
                }
            }

            UpdateEmbeddedHuds(sceneFile, hudPackagePair, userHudResources);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void UpdateEmbeddedHudsFromNodeData(SceneFile sceneFile, ResourcePackagePair hudPackagePair)
        {
            var userHudResources = new List<Guid>();

            foreach (LogicNodeSaveData node in LogicNodeHelper.GetNodeSaveDataRecursive(sceneFile))
            {
                foreach (HudProperty property in node.GetPropertiesOfType<HudProperty>())
                {
                    Guid hudGuid;

                    if (property.HudName == "DefaultHUD")
                    {
                        hudGuid = MainForm.HUDPackagePair.LookupSystemResourceGuid("DefaultHUD.hud");
                    }
                    else if (property.HudName == null)
                    {
                        hudGuid = ThemeGuidController.GetSafeHUDGuid(MainForm.CurrentJourneyFile, MainForm.CurrentSceneFile);

                    }
                    else
                    {
                        hudGuid = MainForm.HUDPackagePair.LookupUserResourceGuid(property.HudName + ".hud");
                    }

                    if (hudGuid != Guid.Empty)
                    {
                        if (hudPackagePair.UserResourceExists(hudGuid))
                        {
                            if (userHudResources.Contains(hudGuid))
                            {
                            }
                            else
                            {
                                userHudResources.Add(hudGuid);
                            }
                        }
                    }
                }
            }

            UpdateEmbeddedHuds(sceneFile, hudPackagePair, userHudResources);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void UpdateEmbeddedHuds(SceneFile sceneFile, ResourcePackagePair hudPackagePair, List<Guid> userHudResources)
        {
            // The loop walks a copy of the stored GUIDs, so removing resources does not alter the
            // sequence being enumerated.
            var oldResourceIds = new List<Guid>(sceneFile.HudResourceGuids);

            foreach (var oldResourceId in oldResourceIds)
            {
                if (!userHudResources.Contains(oldResourceId))
                {
                    sceneFile.RemoveHudResource(oldResourceId);
                }
            }

            // Taken again after the removals so the add-or-update pass tests against what the
            // scene holds now.
            oldResourceIds = new List<Guid>(sceneFile.HudResourceGuids);

            foreach (var id in userHudResources)
            {
                if (!oldResourceIds.Contains(id))
                {
                    sceneFile.AddHudResource(id, hudPackagePair);
                }
                else
                {
                    var newEntry = hudPackagePair.GetResourceEntry(id);
                    var oldEntry = sceneFile.GetHudResourceEntry(id);

                    // Entries are compared with the entry type's != operator; an update happens
                    // only when it reports a difference.
                    if (newEntry != oldEntry)
                    {
                        sceneFile.UpdateHudResource(id, hudPackagePair);
                    }
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void UpdateEmbeddedAudio(SceneFile sceneFile, ResourcePackagePair audioPackagePair, List<Guid> userAudioResources)
        {
            var oldResourceIds = new List<Guid>(sceneFile.AudioResourceGuids);

            foreach (var oldResourceId in oldResourceIds)
            {
                if (!userAudioResources.Contains(oldResourceId))
                {
                    sceneFile.RemoveAudioResource(oldResourceId);
                }
            }

            oldResourceIds = new List<Guid>(sceneFile.AudioResourceGuids);

            foreach (var id in userAudioResources)
            {
                if (!oldResourceIds.Contains(id))
                {
                    sceneFile.AddAudioResource(id, audioPackagePair);
                }
                else
                {
                    var newEntry = audioPackagePair.GetResourceEntry(id);
                    var oldEntry = sceneFile.GetAudioResourceEntry(id);

                    if (newEntry != oldEntry)
                    {
                        sceneFile.UpdateAudioResource(id, audioPackagePair);
                    }
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void UpdateEmbeddedFlash(SceneFile sceneFile, ResourcePackagePair flashPackagePair, List<Guid> userFlashResources)
        {
            var oldResourceIds = new List<Guid>(sceneFile.FlashResourceGuids);

            foreach (Guid oldResourceId in oldResourceIds)
            {
                if (!userFlashResources.Contains(oldResourceId))
                {
                    sceneFile.RemoveFlashResource(oldResourceId);
                }
            }

            oldResourceIds = new List<Guid>(sceneFile.FlashResourceGuids);

            foreach (Guid id in userFlashResources)
            {
                if (!oldResourceIds.Contains(id))
                {
                    sceneFile.AddFlashResource(id, flashPackagePair);
                }
                else
                {
                    var newEntry = flashPackagePair.GetResourceEntry(id);
                    var oldEntry = sceneFile.GetFlashResourceEntry(id);

                    if (newEntry != oldEntry)
                    {
                        sceneFile.UpdateFlashResource(id, flashPackagePair);
                    }
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void UpdateEmbeddedAnimationsFromDatabase(SceneFile sceneFile, LogicDatabase logicDatabase, ResourcePackagePair packagePair)
        {
            var userResources = new List<Guid>();

            foreach (LogicNode node in LogicNodeHelper.GetNodesRecursive(logicDatabase))
            {
                foreach (AnimationResourceProperty property in node.GetPropertiesOfType<AnimationResourceProperty>())
                {
                    if (property.SelectedResourceGuid != Guid.Empty)
                    {
                        if (packagePair.UserResourceExists(property.SelectedResourceGuid))
                        {
                            if (userResources.Contains(property.SelectedResourceGuid))
                            {
                            }
                            else
                            {
                                userResources.Add(property.SelectedResourceGuid);
                            }
                        }
                    }
                }
            }

            UpdateEmbeddedAnimations(sceneFile, packagePair, userResources);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void UpdateEmbeddedAnimationsFromNodeData(SceneFile sceneFile, ResourcePackagePair packagePair)
        {
            var userResources = new List<Guid>();

            foreach (LogicNodeSaveData node in LogicNodeHelper.GetNodeSaveDataRecursive(sceneFile))
            {
                foreach (AnimationResourceProperty property in node.GetPropertiesOfType<AnimationResourceProperty>())
                {
                    if (property.SelectedResourceGuid == Guid.Empty)
                    {
                        continue;
                    }

                    if (packagePair.UserResourceExists(property.SelectedResourceGuid))
                    {
                        if (userResources.Contains(property.SelectedResourceGuid))
                        {
                            continue;
                        }

                        userResources.Add(property.SelectedResourceGuid);
                    }
                }
            }

            UpdateEmbeddedAnimations(sceneFile, packagePair, userResources);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void UpdateEmbeddedAnimations(SceneFile sceneFile, ResourcePackagePair packagePair, List<Guid> userResources)
        {
            var oldResourceIds = new List<Guid>(sceneFile.AnimationResourceGuids);

            foreach (var oldResourceId in oldResourceIds)
            {
                if (!userResources.Contains(oldResourceId))
                {
                    sceneFile.RemoveAnimationResource(oldResourceId);
                }
            }

            oldResourceIds = new List<Guid>(sceneFile.AnimationResourceGuids);

            foreach (var id in userResources)
            {
                if (!oldResourceIds.Contains(id))
                {
                    sceneFile.AddAnimationResource(id, packagePair);
                }
                else
                {
                    var newEntry = packagePair.GetResourceEntry(id);
                    var oldEntry = sceneFile.GetAnimationResourceEntry(id);

                    if (newEntry != oldEntry)
                    {
                        sceneFile.UpdateAnimationResource(id, packagePair);
                    }
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void UpdateEmbeddedVideos(SceneFile sceneFile, ResourcePackagePair packagePair)
        {
            List<Guid> userVideoResources = new List<Guid>();

            foreach (var kvp in sceneFile.ObjectData)
            {
                // An object with no video (empty GUID), or one whose GUID is not a user resource
                // in the package, contributes nothing.
                if (kvp.Value.VideoResourceGuid == Guid.Empty || !packagePair.UserResourceExists(kvp.Value.VideoResourceGuid))
                {
                    continue;
                }

                if (userVideoResources.Contains(kvp.Value.VideoResourceGuid))
                {
                    continue;
                }

                userVideoResources.Add(kvp.Value.VideoResourceGuid);
            }

            // The removal pass walks a copy of the stored GUIDs, and the list is copied again
            // afterwards so the add-or-refresh pass sees the post-removal state.
            List<Guid> oldResourceIds = new List<Guid>(sceneFile.VideoResourceGuids);

            foreach (var oldResourceId in oldResourceIds)
            {
                if (!userVideoResources.Contains(oldResourceId))
                {
                    sceneFile.RemoveVideoResource(oldResourceId);
                }
            }

            oldResourceIds = new List<Guid>(sceneFile.VideoResourceGuids);

            foreach (Guid userVideoResource in userVideoResources)
            {
                if (!oldResourceIds.Contains(userVideoResource))
                {
                    sceneFile.AddVideoResource(userVideoResource, packagePair);
                }
                else
                {
                    var newEntry = packagePair.GetResourceEntry(userVideoResource);
                    var oldEntry = sceneFile.GetVideoResourceEntry(userVideoResource);

                    if (newEntry != oldEntry)
                    {
                        sceneFile.UpdateVideoResource(userVideoResource, packagePair);
                    }
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void UpdateEmbeddedImages(SceneFile sceneFile, LogicDatabase logicDatabase, LearningJourneyFile journeyFile)
        {
            Guid layoutGuid;
            string tempOutputDirectory, fullPathName;

            // Each line of this file is taken as one system texture path. ReadAllLines throws if
            // the file is absent, in which case no image resources are changed.
            var systemTextureFileList = File.ReadAllLines(Path.Combine(Application.StartupPath, "AuthoringToolData", "SystemTexturePathNames.txt"));

            var systemTexturePathNames = new List<string>(systemTextureFileList);

            var texturePathNames = new List<string>();

            // A null database means the graph is read from the save data stored in the scene file
            // instead of from live nodes.
            if (logicDatabase != null)
            {
                foreach (var node in LogicNodeHelper.GetNodesRecursive(logicDatabase))
                {
                    GetTextureReferencesFromNode(node, texturePathNames);
                }
            }
            else
            {
                foreach (var node in LogicNodeHelper.GetNodeSaveDataRecursive(sceneFile))
                {
                    GetTextureReferencesFromNodeData(node, texturePathNames);
                }
            }

            // Reads the scene's stored interactions, so it sees whatever UpdateInteractions last
            // copied in.
            foreach (var interactionData in sceneFile.InteractionData.Values)
            {
                GetTextureReferencesFromInteraction(interactionData, texturePathNames);
            }

            // Layouts are extracted to disk only so that LayoutFile.Load can read them. The
            // trailing separator matters because the GUID is appended directly to this path.
            tempOutputDirectory = Path.Combine(Application.StartupPath, "Theme data") + Path.DirectorySeparatorChar;

            // CreateDirectory does nothing if the folder already exists, so repeated saves can
            // reuse it.
            Directory.CreateDirectory(tempOutputDirectory);

            layoutGuid = ThemeGuidController.GetSafeCollectionLayoutGuid(journeyFile, sceneFile);

            // Builds a path such as "<startup>\Theme data\<guid>.layout"; the same pattern is
            // reused for each of the three layouts.
            fullPathName = string.Format("{0}{1}.layout", tempOutputDirectory, layoutGuid);

            MainForm.CollectionLayoutPackagePair.ExtractResource(layoutGuid, fullPathName, true);

            {
                // The braces only scope layoutFile so the same name can be reused in each block
                // that follows.
                var layoutFile = LayoutFile.Load(fullPathName);

                GetTextureReferencesFromLayoutFileData(layoutFile.Data.LayoutControls, texturePathNames);
            }

            layoutGuid = ThemeGuidController.GetSafeCommunicationLayoutGuid(journeyFile, sceneFile);

            fullPathName = string.Format("{0}{1}.layout", tempOutputDirectory, layoutGuid);

            MainForm.CommunicationLayoutPackagePair.ExtractResource(layoutGuid, fullPathName, true);

            {
                var layoutFile = LayoutFile.Load(fullPathName);

                GetTextureReferencesFromLayoutFileData(layoutFile.Data.LayoutControls, texturePathNames);
            }

            layoutGuid = ThemeGuidController.GetSafeConversationLayoutGuid(journeyFile, sceneFile);

            fullPathName = string.Format("{0}{1}.layout", tempOutputDirectory, layoutGuid);

            MainForm.ConversationLayoutPackagePair.ExtractResource(layoutGuid, fullPathName, true);

            {
                var layoutFile = LayoutFile.Load(fullPathName);

                GetTextureReferencesFromLayoutFileData(layoutFile.Data.LayoutControls, texturePathNames);
            }

            layoutGuid = ThemeGuidController.GetSafeHUDGuid(journeyFile, sceneFile);

            // The theme HUD is extracted into the Resources folder rather than Theme data, and
            // with a .hud extension.
            var tempFilePath = Path.Combine(Application.StartupPath, "Resources") + Path.DirectorySeparatorChar;

            fullPathName = string.Format(@"{0}{1}.hud", tempFilePath, layoutGuid);

            MainForm.HUDPackagePair.ExtractResource(layoutGuid, fullPathName, true);

            {
                var layoutFile = (HUDFile)HUDFile.Load(fullPathName);

                GetTextureReferencesFromLayoutFileData(layoutFile.Data.LayoutControls, texturePathNames);
            }

            // Names of custom HUDs to scan. They are collected only when a live database is given,
            // because tempNodes stays empty when logicDatabase is null.
            List<string> hudNames = new List<string>();

            var tempNodes = new List<LogicNode>();

            if (logicDatabase != null)
            {
                // Fills tempNodes through the ref argument with every CustomHUDControlNode found
                // recursively.
                logicDatabase.GetNodesOfTypeRecursive(typeof(CustomHUDControlNode), ref tempNodes);
            }

            foreach (CustomHUDControlNode node in tempNodes)
            {
                foreach (NodeProperty property in node.Properties)
                {
                    if (property is HudProperty)
                    {
                        HudProperty hudProperty = (HudProperty)property;

                        // The empty branch skips a name already collected, so each custom HUD is
                        // extracted and registered once per call.
                        if (hudNames.Contains(hudProperty.HudName))
                        {
                        }
                        else
                        {
                            // DefaultHUD is a system resource and is not looked up among user
                            // HUDs. A null name means the theme HUD, which is scanned above.
                            if (hudProperty.HudName == "DefaultHUD" || hudProperty.HudName == null)
                            {
                            }
                            else
                            {
                                hudNames.Add(hudProperty.HudName);
                            }
                        }
                    }
                }
            }

            foreach (var hudName in hudNames)
            {
                // Each named HUD is resolved to its user GUID, extracted to
                // "<startup>\Resources\<guid>.hud", scanned for textures, and recorded as a
                // user-defined resource.
                tempFilePath = Path.Combine(Application.StartupPath, "Resources") + Path.DirectorySeparatorChar;
                layoutGuid = MainForm.HUDPackagePair.LookupUserResourceGuid(hudName + ".hud");
                fullPathName = string.Format("{0}{1}.hud", tempFilePath, layoutGuid);

                MainForm.HUDPackagePair.ExtractResource(layoutGuid, fullPathName, true);

                var layoutFile = (HUDFile)HUDFile.Load(fullPathName);

                GetTextureReferencesFromLayoutFileData(layoutFile.Data.LayoutControls, texturePathNames);

                // The recorded path is relative, "Resources\<guid>.hud", unlike the absolute path
                // used to extract and load the file.
                sceneFile.AddUserDefinedResource(Path.Combine("Resources", layoutGuid + ".hud"));
            }

            // Holds the filtered, distinct texture paths that will replace the scene's image
            // resources.
            var newTexturePathName = new List<string>();

            foreach (var texturePathName in texturePathNames)
            {
                // Existence is checked under the startup directory, but the path stored later
                // stays relative.
                var tempTexturePathName = Path.Combine(Application.StartupPath, texturePathName);

                // List Contains is an exact, case-sensitive match, and every gathered path is
                // lowercase, so a system-list entry excludes a texture only if it is written the
                // same way in lowercase. System textures and paths with no file on disk both fall
                // through the empty branches and are dropped.
                if (systemTexturePathNames.Contains(texturePathName))
                {
                }
                else if (File.Exists(tempTexturePathName))
                {
                    if (newTexturePathName.Contains(texturePathName))
                    {
                    }
                    else
                    {
                        newTexturePathName.Add(texturePathName);
                    }
                }
                else
                {
                }
            }

            // The image list is cleared and refilled, so an image no longer referenced is dropped
            // from the scene on every call.
            sceneFile.ClearImageResources();

            foreach (string reference in newTexturePathName)
            {
                sceneFile.AddImageResource(reference);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void GetTextureReferencesFromNodeData(LogicNodeSaveData nodeData, ICollection<string> pathNames)
        {
            foreach (var property in nodeData.GetPropertiesOfType<TextureProperty>())
            {
                if (pathNames.Contains(property.Filepath.ToLower()))
                {
                }
                else
                {
                    pathNames.Add(string.Format(@"textures\{0}.dds", property.Filepath.ToLower()));
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void GetTextureReferencesFromNode(LogicNode node, ICollection<string> pathNames)
        {
            foreach (var property in node.GetPropertiesOfType<TextureProperty>())
            {
                if (pathNames.Contains(property.Filepath.ToLower()))
                {
                }
                else
                {
                    pathNames.Add(string.Format(@"textures\{0}.dds", property.Filepath.ToLower()));
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void GetTextureReferencesFromInteraction(InteractionData interactionData, List<string> pathNames)
        {
            if (interactionData is MCQInteractionData)
            {
                var mcq = (MCQInteractionData)interactionData;

                GetTextureReferencesFromLayoutFileData(mcq.LayoutData.LayoutControls, pathNames);
            }
            else if (interactionData is OptionListInteractionData)
            {
                var optionList = (OptionListInteractionData)interactionData;

                GetTextureReferencesFromLayoutFileData(optionList.LayoutData.LayoutControls, pathNames);
            }
            else if (interactionData is CheckListInteractionData)
            {
                var checkList = (CheckListInteractionData)interactionData;

                GetTextureReferencesFromLayoutFileData(checkList.LayoutData.LayoutControls, pathNames);
            }
            else if (interactionData is LabelInteractionData)
            {
                var label = (LabelInteractionData)interactionData;

                GetTextureReferencesFromLayoutFileData(label.LayoutData.LayoutControls, pathNames);
            }
            else if (interactionData is FreeformBranchInteractionData)
            {
                var freeformBranch = (FreeformBranchInteractionData)interactionData;

                GetTextureReferencesFromLayoutFileData(freeformBranch.LayoutData.LayoutControls, pathNames);
            }
            else if (interactionData is CustomInteractionData)
            {
                var custom = (CustomInteractionData)interactionData;

                GetTextureReferencesFromLayoutFileData(custom.LayoutData.LayoutControls, pathNames);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void GetTextureReferencesFromLayoutFileData(IEnumerable<LayoutControlFileData> layoutControls, List<string> pathNames)
        {
            foreach (var control in layoutControls)
            {
                if (control is LayoutButtonFileData)
                {
                    var buttonData = (LayoutButtonFileData)control;

                    // The empty branch skips a path already in the list; the same pattern repeats
                    // for each control type below.
                    if (pathNames.Contains(buttonData.ImagePathName.ToLower()))
                    {
                    }
                    else
                    {
                        pathNames.Add(buttonData.ImagePathName.ToLower());
                    }

                    if (pathNames.Contains(buttonData.HighlightImagePathName.ToLower()))
                    {
                    }
                    else
                    {
                        pathNames.Add(buttonData.HighlightImagePathName.ToLower());
                    }
                }
                else if (control is LayoutCheckBoxFileData)
                {
                    var checkBoxData = (LayoutCheckBoxFileData)control;

                    if (pathNames.Contains(checkBoxData.ImagePathName.ToLower()))
                    {
                    }
                    else
                    {
                        pathNames.Add(checkBoxData.ImagePathName.ToLower());
                    }

                    if (pathNames.Contains(checkBoxData.CheckedImagePathName.ToLower()))
                    {
                    }
                    else
                    {
                        pathNames.Add(checkBoxData.CheckedImagePathName.ToLower());
                    }
                }
                else if (control is LayoutImageFileData)
                {
                    var imageData = (LayoutImageFileData)control;

                    if (pathNames.Contains(imageData.ImagePathName.ToLower()))
                    {
                    }
                    else
                    {
                        pathNames.Add(imageData.ImagePathName.ToLower());
                    }
                }
                else if (control is LayoutHudImageFileData)
                {
                    var hudImageData = (LayoutHudImageFileData)control;

                    if (pathNames.Contains(hudImageData.ImagePathName.ToLower()))
                    {
                    }
                    else
                    {
                        pathNames.Add(hudImageData.ImagePathName.ToLower());
                    }
                }
                else if (control is LayoutLabelItemFileData)
                {
                    var labelItemData = (LayoutLabelItemFileData)control;

                    if (pathNames.Contains(labelItemData.ImagePathName.ToLower()))
                    {
                    }
                    else
                    {
                        pathNames.Add(labelItemData.ImagePathName.ToLower());
                    }
                }
                else if (control is LayoutLabelSlotFileData)
                {
                    var labelSlotData = (LayoutLabelSlotFileData)control;

                    if (pathNames.Contains(labelSlotData.ImagePathName.ToLower()))
                    {
                    }
                    else
                    {
                        pathNames.Add(labelSlotData.ImagePathName.ToLower());
                    }
                }
                else if (control is LayoutProgressBarFileData)
                {
                    var progressBarData = (LayoutProgressBarFileData)control;

                    if (pathNames.Contains(progressBarData.ImagePathName.ToLower()))
                    {
                    }
                    else
                    {
                        pathNames.Add(progressBarData.ImagePathName.ToLower());
                    }
                }
                else if (control is LayoutHudProgressBarFileData)
                {
                    var progressBarData = (LayoutHudProgressBarFileData)control;

                    if (pathNames.Contains(progressBarData.ImagePathName.ToLower()))
                    {
                    }
                    else
                    {
                        pathNames.Add(progressBarData.ImagePathName.ToLower());
                    }
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void UpdateEmbeddedParticles(SceneFile sceneFile, LogicDatabase logicDatabase, LearningJourneyFile journeyFile)
        {
            var embeddedPathNames = new List<CIString>();

            embeddedPathNames.Add(new CIString(@"Common\ParticleAnimations.txt"));

            var particlePathNames = new List<CIString>();

            // As in UpdateEmbeddedImages, a null database means the stored node save data is
            // scanned instead.
            if (logicDatabase != null)
            {
                foreach (var node in LogicNodeHelper.GetNodesRecursive(logicDatabase))
                {
                    GetParticleReferencesFromNode(node, particlePathNames);
                }
            }
            else
            {
                foreach (var node in LogicNodeHelper.GetNodeSaveDataRecursive(sceneFile))
                {
                    GetParticleReferencesFromNodeData(node, particlePathNames);
                }
            }

            // Cleared only after the references are gathered, then refilled, so the stored list
            // always matches the current references.
            sceneFile.ClearParticleResources();

            foreach (var pathName in particlePathNames)
            {
                if (embeddedPathNames.Contains(pathName))
                {
                }
                else
                {
                    sceneFile.AddParticleResource(pathName.ToString());
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void GetParticleReferencesFromNodeData(LogicNodeSaveData nodeData, ICollection<CIString> collection)
        {
            foreach (var particleProperty in nodeData.GetPropertiesOfType<ParticleAnimationProperty>())
            {
                var pathName = new CIString(particleProperty.Filepath);

                if (collection.Contains(pathName))
                {
                    continue;
                }

                string filename = Path.Combine(Application.StartupPath, "Particles", (pathName).ToString());

                if (File.Exists(filename))
                {
                    collection.Add(pathName);
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void GetParticleReferencesFromNode(LogicNode node, ICollection<CIString> collection)
        {
            foreach (var particleProperty in node.GetPropertiesOfType<ParticleAnimationProperty>())
            {
                var pathName = new CIString(particleProperty.Filepath);

                if (collection.Contains(pathName))
                {
                }
                else
                {
                    string filename = Path.Combine(Application.StartupPath, "Particles", (pathName).ToString());

                    if (File.Exists(filename))
                    {
                        collection.Add(pathName);
                    }
                }
            }
        }
         
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void UpdateEmbeddedThemes(SceneFile sceneFile)
        {
            if (sceneFile.CollectionLayoutGuid != Guid.Empty)
            {
                sceneFile.UpdateThemeResource(
                    sceneFile.CollectionLayoutGuid,
                    MainForm.CollectionLayoutPackagePair);
            }

            if (sceneFile.CommunicationLayoutGuid != Guid.Empty)
            {
                sceneFile.UpdateThemeResource(
                    sceneFile.CommunicationLayoutGuid,
                    MainForm.CommunicationLayoutPackagePair);
            }

            if (sceneFile.ConversationLayoutGuid != Guid.Empty)
            {
                sceneFile.UpdateThemeResource(
                    sceneFile.ConversationLayoutGuid,
                    MainForm.ConversationLayoutPackagePair);
            }

            if (sceneFile.HUDGuid != Guid.Empty)
            {
                sceneFile.UpdateThemeResource(
                    sceneFile.HUDGuid,
                    MainForm.HUDPackagePair);
            }

            if (sceneFile.InventoryGuid == Guid.Empty)
            {
            }
            else
            {
                sceneFile.UpdateThemeResource(
                    sceneFile.InventoryGuid,
                    MainForm.InventoryPackagePair);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void UpdateEmbeddedHandCodedFiles(SceneFile sceneFile, LogicDatabase logicDatabase, LearningJourneyFile journeyFile)
        {
            var handCodedFiles = new List<string>()
            {
                $"CScripts/{journeyFile.Name}/{sceneFile.Name}HandCoded.cscript",
                $"Definitions/{journeyFile.Name}/{sceneFile.Name}HandWrittenDefinitions.txt",
                $"Interactions/{journeyFile.Name}/{sceneFile.Name}HandWrittenInteractions.txt",
                $"Layouts/{journeyFile.Name}/{sceneFile.Name}HandWrittenLayouts.txt",
                $"SceneGraphs/{journeyFile.Name}/{sceneFile.Name}HandWritten2DDefinitions.txt",
                $"SceneGraphs/{journeyFile.Name}/{sceneFile.Name}HandWrittenSceneGraph2D.txt",
                $"SceneGraphs/{journeyFile.Name}/{sceneFile.Name}HandWrittenSceneGraph.txt"
            };

            handCodedFiles.Add($"Strings/{journeyFile.Name}/{sceneFile.Name}HandWrittenStringBank.txt");

            // Cleared before refilling, so a hand-written file deleted since the last save is no
            // longer listed.
            sceneFile.ClearHandCodedFiles();

            foreach (var handCodedFile in handCodedFiles)
            {
                // Existing files fall through the empty branch to be added; missing ones are
                // skipped by the continue.
                if (File.Exists(handCodedFile))
                {
                }
                else
                {
                    continue;
                }

                sceneFile.AddHandCodedFile(handCodedFile);
            }
        }
    }
}
