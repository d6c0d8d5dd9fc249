/*
 * Keeps the editor's selection panel (name, position, rotation and scale fields) in step with the
 * selected entity, and turns edits of those fields into undoable move, rotate and scale commands
 * run through the command manager. The fields are filled from the entity, and each command takes
 * the difference between the field values and the entity's current transform. For an entity whose
 * name is a key in the scene's camera data, a move or rotation is first tried on the entity and
 * checked with IsValidCameraPosition, then undone before any command is made; a rejected edit
 * reloads the fields from the unchanged entity. The file also handles world reset, dirty marking,
 * undo/redo enabling, camera centring and zoom, MRU clicks and the mouse wheel.
 */
using System;
using System.Web.Services.Protocols;
using System.Windows.Forms;
using System.Security.Cryptography;
using Dratavex.Engine;
using Dratavex.Utils;
using Dratavex.IO;
using Dratavex.Maths;
using Dratavex.Resource;
using Microsoft.Win32;
using ICSharpCode.SharpZipLib.Zip;


namespace JalleNix
{
    public partial class MainForm : Dratavex.Theme.Form
    {


        private void UpdateSelectedNodeDetails()
        {
            // The flag stays raised for the whole refresh, including the reset branch, and is
            // lowered only after the mouse mode buttons have been updated.
            selectedNodeUpdateInProgress = true;

            if (selectedEntityNode is Entity)
            {
                Entity entity = (Entity)selectedEntityNode;

                textBoxObjectName.Text = entity.Name;

                numericPosX.Enabled = numericPosY.Enabled = numericPosZ.Enabled = true;

                bool isRotatable = IsEntityRotatable(selectedEntityNode);
                numericRotX.Enabled = isRotatable;
                numericRotY.Enabled = isRotatable;
                numericRotZ.Enabled = isRotatable;
                toolStripButtonRotate.Enabled = isRotatable;
                contextWorldRotate.Enabled = isRotatable;
                // Rotate mode cannot stay active for an entity that cannot rotate, so it falls
                // back to Select; the UpdateMouseModeButtons call at the end shows the change.
                if (!isRotatable && mouseMode == MouseMode.Rotate)
                {
                    mouseMode = MouseMode.Select;
                }

                numericScale.Enabled = true;

                // The player start point can never be edited, deleted or cloned, and no entity can
                // be while a creation mode is active.
                if (entity.Name != playerStartPointEntityName && creationMode == CreationMode.None)
                {
                    menuEditEdit.Enabled = menuEditDelete.Enabled = menuEditClone.Enabled = true;
                }
                else
                {
                    menuEditEdit.Enabled = menuEditDelete.Enabled = menuEditClone.Enabled = false;
                }

                // Update literal fields
                numericPosX.Value = (decimal)entity.Translation.X;
                numericPosY.Value = (decimal)entity.Translation.Y;
                numericPosZ.Value = (decimal)entity.Translation.Z;

                // Update angle fields
                numericRotX.Value = Clipper.ClipValueToBounds((decimal)entity.Rotation.X, numericRotX.Maximum, numericRotX.Minimum);
                numericRotY.Value = Clipper.ClipValueToBounds((decimal)entity.Rotation.Y, numericRotY.Maximum, numericRotY.Minimum);
                numericRotZ.Value = Clipper.ClipValueToBounds((decimal)entity.Rotation.Z, numericRotZ.Maximum, numericRotZ.Minimum);


                // Scale
                decimal scale = (decimal)entity.Scale.X;
                scale = Clipper.ClipValueToBounds(scale, numericScale.Maximum, numericScale.Minimum);
                numericScale.Value = scale;
            }
            else
            {
                // A null or non-entity selection clears the panel, and ResetSelectedNodeDetails
                // also sets the selection itself to null.
                ResetSelectedNodeDetails();
            }
            
            UpdateMouseModeButtons();
            selectedNodeUpdateInProgress = false;
        }

        public void ResetSelectedNodeDetails()
        {
            selectedEntityNode = null;

            textBoxObjectName.Text = "";

            numericPosX.Value = numericPosY.Value = numericPosZ.Value = (decimal)0.0f;
            numericPosX.Enabled = numericPosY.Enabled = numericPosZ.Enabled = false;
            numericRotX.Value = numericRotY.Value = numericRotZ.Value = (decimal)0.0f;
            numericRotX.Enabled = numericRotY.Enabled = numericRotZ.Enabled = false;
            numericScale.Value = (decimal)1.0;
            numericScale.Enabled = false;
            menuEditDelete.Enabled = menuEditClone.Enabled = menuEditEdit.Enabled = false;
            // Rotation is enabled again with nothing selected, undoing any disabling done for a
            // non-rotatable entity.
            toolStripButtonRotate.Enabled = contextWorldRotate.Enabled = true;

            UpdateMouseModeButtons();
        }

        private void ResetWorld()
        {
            // Cancel spline editing if necessary
            if (creationMode == CreationMode.CreateSpline)
            {
                // This removal runs before the world is disposed below, because RemoveEntity works
                // on theWorld.SceneGraph.
                RemoveEntity(currentSplineEntity);

                if (EntityContainer.DoesEntityExist(entityConstructionData.EntityName))
                {
                    // The entity registered under the construction name is released from the
                    // container only if it exists.
                    EntityContainer.ReleaseEntity(entityConstructionData.EntityName);
                }

                currentSplineData = null;
                currentSplineEntity = null;

                creationMode = CreationMode.None;
                ResetEntityConstructionData(entityConstructionData);

                // creationMode was set to None just above, so this is true and the main toolbar
                // and menu are enabled again.
                bool menusAndButtonsEnabled = (creationMode != CreationMode.CreateSpline);
                toolStripMain.Enabled = menusAndButtonsEnabled;
                menuMain.Enabled = menusAndButtonsEnabled;
            }

            if (theWorld != null)
            {
                theWorld.Dispose();
            }

            theWorld = null;

            // The viewport is invalidated so it repaints now that no world is loaded.
            viewport.Invalidate();

            currentSceneFile = null;
        }

        /// <summary>
        /// Takes an entity out of the world's scene graph; an entity not made yet (null) leaves
        /// the graph as it is.
        /// </summary>
        private void RemoveEntity(Entity entity)
        {
            if (entity != null)
            {
                theWorld.SceneGraph.RemoveChild(entity);
                // The octree is rebuilt after the removal so that its spatial index matches the
                // children left in the scene graph.
                theWorld.SceneGraph.RebuildOctree();
            }
        }

        /// <summary>
        /// Given the current mouse mode, modify the visible state of the mouse mode buttons
        /// </summary>
        private void UpdateMouseModeButtons()
        {
            toolStripButtonSelect.Checked = (mouseMode == MouseMode.Select);
            toolStripButtonMove.Checked = (mouseMode == MouseMode.Move);
            toolStripButtonRotate.Checked = (mouseMode == MouseMode.Rotate);
            toolStripButtonScale.Checked = (mouseMode == MouseMode.Scale);
            // Snap is a separate toggle from the four mouse modes, and exactly one of those modes'
            // buttons is checked at a time.
            toolStripButtonSnap.Checked = snapToWorld;
        }

        private void CreateMoveCommand()
        {
            if (selectedEntityNode is Entity)
            {
                Entity entity = (Entity)selectedEntityNode;
                Position oldPosition = (Position)entity.Translation.Clone();

                // The delta is the field value minus the current translation; for example, X at 10
                // with the field at 12.5 gives dx = 2.5.
                float dx = (float)numericPosX.Value - entity.Translation.X;
                float dy = (float)numericPosY.Value - entity.Translation.Y;
                float dz = (float)numericPosZ.Value - entity.Translation.Z;

                entity.Translation = new Position((float)numericPosX.Value, (float)numericPosY.Value, (float)numericPosZ.Value);
                bool valid = true;

                // For a camera entity, the engine camera is moved to the entity's trial pose so
                // the check sees it, then put back to its old pose.
                if (currentSceneFile.CameraData.ContainsKey(entity.Name))
                {
                    Position newPosition = (Position)entity.Translation;
                    Vector3 oldCameraRotation = (Vector3)((Entity)currentCamera.EngineCamera).Rotation.Clone();
                    Position oldPointOfInterest = (Position)((Entity)currentCamera.EngineCamera).Translation.Clone();

                    ((Entity)currentCamera.EngineCamera).Translation = newPosition;
                    ((Entity)currentCamera.EngineCamera).Rotation = entity.Rotation;
                    valid = IsValidCameraPosition((RenderableEntity)entity);

                    ((Entity)currentCamera.EngineCamera).Translation = oldPointOfInterest;
                    ((Entity)currentCamera.EngineCamera).Rotation = oldCameraRotation;
                }

                // The trial translation is undone in both outcomes, so the entity changes only
                // through the command below or not at all.
                entity.Translation = oldPosition;

                if (valid)
                {
                    JalleNix.Commands.MoveCommand moveCommand = new JalleNix.Commands.MoveCommand(theWorld.SceneGraph, entity, this, new Direction(dx, dy, dz));

                    commandManager.DoCommand(moveCommand);

                    MarkSceneDirtyAndUpdateUI(currentSceneFile);
                }
                else
                {
                    // A rejected move reloads the fields from the entity's unchanged values.
                    UpdateSelectedNodeDetails();
                }
            }
        }

        private void CreateRotateCommand()
        {
            if (selectedEntityNode is Entity)
            {
                Entity entity = (Entity)selectedEntityNode;
                Vector3 newRot = new Vector3((float)numericRotX.Value, (float)numericRotY.Value, (float)numericRotZ.Value);
                // Each axis delta is field minus current; for example, Y rotation 30 with the
                // field at 45 gives 15. Unlike a move, the validity check here sets only the
                // entity's rotation and leaves the engine camera as it is.
                Vector3 deltaRot = new Vector3((float)numericRotX.Value - entity.Rotation.X, (float)numericRotY.Value - entity.Rotation.Y, (float)numericRotZ.Value - entity.Rotation.Z);
                bool valid = true;

                // Check whether this entity rotation move will result in an invalid camera position...
                if (currentSceneFile.CameraData.ContainsKey(entity.Name))
                {
                    Vector3 oldRot = (Vector3)entity.Rotation.Clone();
                    entity.Rotation = newRot;
                    valid = IsValidCameraPosition((RenderableEntity)entity);
                    entity.Rotation = oldRot;
                }

                if (valid)
                {
                    JalleNix.Commands.RotateCommand rotateCommand = new JalleNix.Commands.RotateCommand(entity, this, deltaRot);
                    commandManager.DoCommand(rotateCommand);

                    MarkSceneDirtyAndUpdateUI(currentSceneFile);
                }
                else
                {
                    UpdateSelectedNodeDetails();
                }
            }
        }

        private void CreateScaleCommand()
        {
            if (selectedEntityNode is Entity)
            {
                Entity entity = (Entity)selectedEntityNode;

                // Each axis is compared with the same single field value; for example, scale (1,
                // 2, 1) with the field at 2 gives deltas (1, 0, 1). Scale edits skip the camera
                // validity check.
                float dx = (float)numericScale.Value - entity.Scale.X;
                float dy = (float)numericScale.Value - entity.Scale.Y;
                float dz = (float)numericScale.Value - entity.Scale.Z;

                JalleNix.Commands.ScaleCommand scaleCommand = new JalleNix.Commands.ScaleCommand(theWorld.SceneGraph, entity, this, new Vector3(dx, dy, dz));
                commandManager.DoCommand(scaleCommand);

                MarkSceneDirtyAndUpdateUI(currentSceneFile);
            }
        }

        private void RefreshUndoRedoStatus()
        {
            // The menu items and toolbar buttons both follow the command manager's undo and redo
            // availability.
            menuEditUndo.Enabled = commandManager.CanUndo;
            toolStripButtonUndo.Enabled = commandManager.CanUndo;

            menuEditRedo.Enabled = commandManager.CanRedo;
            toolStripButtonRedo.Enabled = commandManager.CanRedo;
        }

        public void MarkCurrentSceneDirty(bool isDirty)
        {
            // When no scene is loaded the call does nothing.
            if (currentSceneFile != null)
            {
                currentSceneFile.IsDirty = isDirty;
                UpdateTreeViewDirtyStatus();
            }
        }

        public void MarkCurrentJourneyDirty(bool isDirty)
        {
            currentJourneyFile.IsDirty = isDirty;
            UpdateTreeViewDirtyStatus();
        }


        private void CentreOnSelectedEntity()
        {
            // Only renderable entities are handled; any other selection leaves the camera
            // unchanged.
            if (selectedEntityNode is RenderableEntity)
            {
                RenderableEntity entity = (RenderableEntity)selectedEntityNode;
                currentCamera.PointOfInterest = (Position)entity.Translation.Clone();
            }
        }

        private void ZoomToSelectedEntity()
        {
            if (selectedEntityNode is RenderableEntity)
            {
                RenderableEntity entity = (RenderableEntity)selectedEntityNode;
                // The distance is the entity's bounding radius times zoomDistanceFactor; a radius
                // of 4 with a factor of 3 would give 12.
                currentCamera.Distance = entity.BoundingRadius * zoomDistanceFactor;
                currentCamera.PointOfInterest = (Position)entity.Translation.Clone();
            }
        }

        /// <summary>
        /// A MRU menu item has been clicked - load the journey it refers to.
        /// </summary>
        public void OnMRUItemClick(object sender, EventArgs e)
        {
            ToolStripItem menuItem = (ToolStripItem)sender;
            String path;

            // The item's Tag holds the journey path, and the sender is cast to ToolStripItem
            // before the Tag is read.
            path = (String)menuItem.Tag;
            LoadJourney(path);
        }

        /// <summary>
        /// The mouse wheel either zooms the camera in or out in scene mode,
        /// or projects the camera in camera mode
        /// </summary>
        private void OnMouseWheel(object sender, MouseEventArgs e)
        {
            if (theWorld == null)
            {
                // With no world loaded, the wheel is ignored.
                return;
            }

            if (currentFormMode == FormMode.EntityMode)
            {
                // A forward wheel turn gives a positive Delta, which is subtracted from the camera
                // distance, so the camera zooms in; any other form mode ignores the wheel.
                currentCamera.Distance -= e.Delta;
            }
            else if (currentFormMode == FormMode.CameraMode)
            {
                currentCamera.Project(e.Delta);
            }
        }
    }
}
