/*
 * Exposes the editor's shared state through properties and provides helpers that act on that
 * state. The static properties return static fields, so other code reaches the current scene,
 * journey, logic editor and resource package pairs through the class rather than through an
 * instance. The helpers build renderable and spline entities from stored transforms and add them
 * to the world's scene graph, resolving model and collision geometry by path from their
 * containers. Other helpers start the player after saving the journey, clear resource GUIDs held
 * by logic node properties, and switch the form mode, which also sets the camera mode.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Dratavex.Asset;
using Dratavex.Engine;
using Dratavex.IO;
using Dratavex.Maths;
using Dratavex.Resource;
using Dratavex.Theme;
using Microsoft.Win32;
using Dratavex.Utils;
using System.Diagnostics;
using Dratavex.Error;

namespace JalleNix
{
    public partial class MainForm : Dratavex.Theme.Form
    {
        public static SceneFile CurrentSceneFile
        {
            get
            {
                return currentSceneFile;
            }
        }

        public static SceneInfo EditingSceneInfo
        {
            get
            {
                return editingSceneInfo;
            }
        }

        public static IReport ErrorReport
        {
            get
            {

                return errorReport;
            }

        }

        public static MainForm TheMainForm
        {
            get
            {
                return theMainForm;
            }
        }

        public static string PlayerStartPointEntityName
        {
            get
            {
                return playerStartPointEntityName;
            }
        }

        /// <summary>
        /// Returns the same fixed name on every call, so the temporary journey always has one
        /// predictable name.
        /// </summary>
        public static string TempLearningJourneyName
        {
            get
            {
                return "AuthoringTemp";
            }
        }

        public InteractionManager InteractionManager
        {
            get
            {
                return interactionManager;
            }
        }

        public NodeColourManager NodeColourManager
        {
            get
            {
                return nodeColourManager;
            }
        }

        public LogicDatabase LogicDatabase
        {
            get
            {

                return logicDatabase;
            }
        }

        public LogicEditorForm LogicEditorForm
        {
            get
            {
                return logicEditorForm;
            }
        }

        public static LearningJourneyFile CurrentJourneyFile
        {
            get
            {
                return currentJourneyFile;
            }
        }

        public static ResourcePackagePair AudioPackagePair
        {
            get
            {
                return audioPackagePair;
            }
        }

        public static ResourcePackagePair AnimationPackagePair
        {
            get
            {
                return animationPackagePair;
            }
        }

        public static ResourcePackagePair CollectionLayoutPackagePair
        {
            get
            {
                return collectionLayoutPackagePair;
            }
        }

        public static ResourcePackagePair CommunicationLayoutPackagePair
        {
            get
            {
                return communicationLayoutPackagePair;
            }
        }

        public static ResourcePackagePair ConversationLayoutPackagePair
        {
            get
            {
                return conversationLayoutPackagePair;
            }
        }

        public static ResourcePackagePair HUDPackagePair
        {
            get
            {
                return hudPackagePair;
            }
        }

        public static ResourcePackagePair LoadingScreenPackagePair
        {
            get
            {
                return loadingScreenPackagePair;
            }
        }

        public static ResourcePackagePair InventoryPackagePair
        {
            get
            {
                return inventoryPackagePair;
            }
        }

        public static ResourcePackagePair VideoPackagePair
        {
            get
            {
                return videoPackagePair;
            }
        }

        public static ResourcePackagePair FlashPackagePair
        {
            get
            {
                return flashPackagePair;
            }
        }

        /// <summary>
        /// Writes go through SetFormMode rather than the field, so the camera mode changes whenever
        /// the form mode changes.
        /// </summary>
        private FormMode CurrentFormMode
        {
            get
            {
                return currentFormMode;
            }
            set
            {
                SetFormMode(value);
            }
        }

        private void AddRenderableEntityToSceneGraph(
            string name, 
            string modelName, 
            string geometryName,
            Position translation,
            Vector3 rotationAngles,
            Vector3 scale)
        {
            RenderableEntity entity;
            // The entity is fully set up before it is added to the scene graph at the end of the
            // method.
            entity = EntityContainer.CreateRenderableEntity(name);
            // Translation, rotation and scale are cloned so the entity does not share mutable
            // vectors with the caller; later edits to the caller's values leave the entity alone.
            entity.Translation = (Position)translation.Clone();
            entity.Rotation = (Vector3)rotationAngles.Clone();
            entity.Scale = (Vector3)scale.Clone();
            AssignModelToRenderableEntity(entity, modelName);
            AssignGeometryToRenderableEntity(entity, geometryName);
            theWorld.SceneGraph.AddChild(entity);
        }

        private void AddSplineEntityToSceneGraph(
            string name,
            string modelName,
            string geometryName,
            SplineData splineData)
        {
            SplineEntity entity;
            entity = EntityContainer.CreateSplineEntity(name);
            // The transform comes from the spline data itself, cloned for the same reason as in
            // AddRenderableEntityToSceneGraph, and the points are filled in before the model and
            // geometry are assigned.
            entity.Translation = (Position)splineData.Translation.Clone();
            entity.Rotation = (Vector3)splineData.RotationAngles.Clone();
            entity.Scale = (Vector3)splineData.Scale.Clone();
            PopulateSplineEntityPoints(splineData, entity);
            AssignModelToRenderableEntity(entity, modelName);
            AssignGeometryToRenderableEntity(entity, geometryName);
            theWorld.SceneGraph.AddChild(entity);
        }

        private static void AssignModelToRenderableEntity(RenderableEntity entity, string modelPathName)
        {
            string modelName;
            Model model = null;
            // An empty path skips the lookup and leaves entity.Model unchanged.
            if (modelPathName.Length > 0)
            {
                // Backslashes become forward slashes before the lookup, so a stored path such as
                // models\tree is looked up as models/tree.
                modelName = modelPathName.Replace('\\', '/');
                model = ModelContainer.GetModel(modelName);
                entity.Model = model;
            }

            //Decrement the model counter
            ModelContainer.Release(model);
        }

        private static void AssignGeometryToRenderableEntity(RenderableEntity entity, string geometryPathName)
        {
            string geometryName;
            CollisionGeometry collisionGeometry = null;
            // An empty path leaves entity.Geometry unchanged and nothing is released below.
            if (geometryPathName.Length > 0)
            {
                geometryName = geometryPathName.Replace('\\', '/');
                collisionGeometry = CollisionGeometryContainer.GetCollisionGeometry(geometryName);
                entity.Geometry = collisionGeometry;
            }

            //Decrement the geometry counter
            if (collisionGeometry != null)
            {
                CollisionGeometryContainer.Release(collisionGeometry);
            }
        }

        private static void LogExpiredKey(RegistryKey twatKey, string key)
        {
            // The value names already under the key are read once, so the probe below checks a
            // fixed snapshot.
            List<string> usedKeys = new List<string>(twatKey.GetValueNames());

            int counter = 0;
            string testString = string.Format("ek{0}", counter);
            // Probes ek0, ek1, ek2 and so on, and stops at the first name not in use. With ek0 and
            // ek1 present the value goes to ek2; with ek0 and ek2 present it fills the gap at ek1.
            // No existing value is overwritten.
            while (usedKeys.Contains(testString))
            {
                testString = string.Format("ek{0}", ++counter);
            }

            twatKey.SetValue(testString, key, RegistryValueKind.String);
        }

        public void ShowImportInteractionDialog()
        {
            // The using block disposes the dialog whether or not it was confirmed.
            using (ImportInteractionForm form = new ImportInteractionForm(currentSceneFile, interactionManager))
            {
                // Only OK marks the scene dirty and refreshes the tree view; any other result
                // leaves the scene's state as it was.
                if (form.ShowDialog() == DialogResult.OK)
                {
                    //We need an update
                    currentSceneFile.IsDirty = true;
                    UpdateTreeViewDirtyStatus();
                }
            }
        }

        public void ShowLogicEditor()
        {
            // A form that is already showing is raised instead of shown again.
            if (IsLogicEditorVisible())
            {
                logicEditorForm.BringToFront();
            }
            else
            {
                logicEditorForm.Show();
            }
        }

        public void GotoLogicNode(LogicNode logicNode)
        {
            // The editor is shown or raised only when it locates the node; if the node is not
            // found, nothing visible happens.
            if (logicEditorForm.FindLogicNode(logicNode))
            {
                if (IsLogicEditorVisible() == false)
                {
                    logicEditorForm.Show();
                }
                else
                {
                    logicEditorForm.BringToFront();
                }
            }
        }

        private void OnToggleSnapToWorld(object sender, EventArgs e)
        {
            snapToWorld = !snapToWorld;
            UpdateMouseModeButtons();
        }

        private void ReportStandardException(Exception ex)
        {
            // The full exception text goes to the log, while the user sees only a general message.
            Dratavex.Utils.LogFile.Add("Exception!");
            Dratavex.Utils.LogFile.Add(ex.ToString());
            MessageBox.Show(this, "An unexpected error occurred", "Exception!");
        }

        private void toolStripButtonRunPlayer_Click(object sender, EventArgs e)
        {
            // Without a current journey file the button does nothing.
            if (CurrentJourneyFile != null)
            {

                try
                {
                    //We need to update the serial number of the SceneList to force the Player to restart it's scene map
                    CurrentJourneyFile.ConfigSettings.SceneListSerialNumber(10);
                    CurrentJourneyFile.Save(CurrentJourneyFile.PathName);
                    // VirtualDPad is cleared after the save, so the change is held in memory and
                    // is not part of the file just written.
                    CurrentJourneyFile.ConfigSettings.VirtualDPad = false;
                }
                catch (System.ApplicationException winEx)
                {
                    Dratavex.Utils.LogFile.Add("Failed to update config file");
                    Dratavex.Utils.LogFile.Add(winEx.ToString());
                }

                //Run the Player

                try
                {
                    // A player started by an earlier click is ended first, so only one player
                    // process is tracked at a time.
                    if (WorldPlayerProcess != null)
                    {
                        try
                        {
                            if (WorldPlayerProcess.HasExited == false)
                            {
                                WorldPlayerProcess.Kill();
                            }
                        }
                        catch { }

                        WorldPlayerProcess = null;
                    }
                    // The executable is started by bare name, so it has to be found by the usual
                    // process start lookup.
                    WorldPlayerProcess = System.Diagnostics.Process.Start("ThinkingWorldsPlayer.exe");

                }
                catch (System.ComponentModel.Win32Exception win32Ex)
                {
                    Dratavex.Utils.LogFile.Add("Failed to start player");
                    Dratavex.Utils.LogFile.Add(win32Ex.ToString());
                    MessageBox.Show("Error Starting Player");
                }
            }           
        }

        private void viewport_Paint(object sender, PaintEventArgs e)
        {
            // The viewport is redrawn on every paint request.
            Render();
        }

        private void viewport_Resize(object sender, EventArgs e)
        {

        }

        public void InvalidateAnimationResourceGuid(Guid guid)
        {
            // Every logic node in the database is visited, including nested ones, so a reference
            // is cleared wherever it sits.
            foreach (LogicNode logicNode in LogicNodeHelper.GetNodesRecursive(logicDatabase))
            {
                foreach (AnimationResourceProperty animationResourceProperty in logicNode.GetPropertiesOfType<AnimationResourceProperty>())
                {
                    // Only properties whose GUID equals the given one are reset to Guid.Empty; all
                    // other selections are left as they are.
                    if (animationResourceProperty.SelectedResourceGuid == guid) animationResourceProperty.SelectedResourceGuid = Guid.Empty;
                }
            }
        }

        public void InvalidateAudioResourceGuid(Guid guid)
        {
            // Same walk as InvalidateAnimationResourceGuid, applied to sound properties.
            foreach (LogicNode logicNode in LogicNodeHelper.GetNodesRecursive(logicDatabase))
            {
                foreach (SoundResourceProperty soundResourceProperty in logicNode.GetPropertiesOfType<SoundResourceProperty>())
                {
                    if (soundResourceProperty.SelectedSoundGuid == guid) soundResourceProperty.SelectedSoundGuid = Guid.Empty;
                }
            }
        }

        public void InvalidateFlashResourceGuid(Guid guid)
        {
            // Same walk as InvalidateAnimationResourceGuid, applied to Flash properties.
            foreach (LogicNode logicNode in LogicNodeHelper.GetNodesRecursive(logicDatabase))
            {
                foreach (FlashResourceProperty flashResourceProperty in logicNode.GetPropertiesOfType<FlashResourceProperty>())
                {
                    if (flashResourceProperty.SelectedFlashGuid == guid)
                    {
                        flashResourceProperty.SelectedFlashGuid = Guid.Empty;
                    }
                }
            }
        }

        private void SetFormMode(FormMode formMode)
        {
            // Setting the mode the form is already in returns at once and leaves the camera mode
            // untouched.
            if (currentFormMode == formMode) return;

            currentFormMode = formMode;

            // Entity mode uses the orbit camera and camera mode uses the pivot camera; any other
            // form mode keeps whatever camera mode was set before.
            switch (currentFormMode)
            {
                case FormMode.EntityMode:
                    currentCamera.CurrentCameraMode = ToolCamera.CameraMode.Orbit;
                    break;
                case FormMode.CameraMode:
                    currentCamera.CurrentCameraMode = ToolCamera.CameraMode.Pivot;
                    break;
            }
        }
    }
}
