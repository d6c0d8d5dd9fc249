/*
 * Turns mouse input over the 3D viewport into editor actions: picking entities or cameras, placing
 * new entities, building splines point by point, and committing move, rotate and scale drags as
 * undoable commands. A left press goes to OnLeftMouseDownOverViewport, which either picks the
 * closest entity, storing its pre-drag position, rotation or scale, or finishes the pending
 * creation mode by running an Add command through commandManager. While the button is held the
 * entity is changed directly elsewhere. On release, OnMouseUpOverViewport compares the entity with
 * the stored baseline, puts it back, and issues a Move, Rotate or Scale command carrying the
 * difference. Middle-button drags pan or orbit the view, depending on the form mode and the
 * Control key.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Dratavex.Utils;
using Dratavex.Engine;
using Dratavex.IO;
using JalleNix.Commands;

namespace JalleNix
{
    public partial class MainForm
    {
        /// <summary>
        /// Ends a drag. For a left release in entity mode with a RenderableEntity selected, the
        /// drag is turned into one command. For a middle release, the navigation cursor is cleared.
        /// Nothing happens until a world is loaded.
        /// </summary>
        private void OnMouseUpOverViewport(object sender, MouseEventArgs e)
        {
            if (theWorld == null) return;

            float xMovement;
            float yMovement;
            float zMovement;
            if (e.Button == MouseButtons.Left)
            {
                leftButtonDown = false;

                if (currentFormMode == FormMode.EntityMode)
                {
                    if (selectedEntityNode is RenderableEntity)
                    {
                        #region Commands

                        RenderableEntity selectedEntity = (RenderableEntity)selectedEntityNode;

                        if (mouseMode == MouseMode.Move)
                        {
                            // The delta is the live translation minus the baseline stored by
                            // SelectClosestEntity when the button went down. For example, X of 12
                            // at release against a stored 10 gives xMovement 2.
                            xMovement = selectedEntity.Translation.X - previousPosition.X;
                            yMovement = selectedEntity.Translation.Y - previousPosition.Y;
                            zMovement = selectedEntity.Translation.Z - previousPosition.Z;

                            // The entity is put back at its pre-drag position before the command
                            // is built. The whole drag is then carried only by the command's delta
                            // and is not left applied to the entity outside the command. A copy is
                            // stored, so previousPosition is not shared with the entity.
                            selectedEntity.Translation = new Dratavex.Maths.Position((Dratavex.Maths.Vector3)previousPosition.Clone());

                            MoveCommand moveCommand = new MoveCommand(theWorld.SceneGraph, selectedEntity, this, new Dratavex.Maths.Direction(xMovement, yMovement, zMovement));
                            commandManager.DoCommand(moveCommand);


                            MarkSceneDirtyAndUpdateUI(currentSceneFile);
                        }
                        else if (mouseMode == MouseMode.Rotate)
                        {
                            // The axis is chosen from the modifier keys, with Shift taking
                            // precedence over Control, in the same order SelectClosestEntity used
                            // to pick which rotation component previousRotation holds. Shift
                            // selects X, Control selects Z, and no modifier selects Y. The delta
                            // is only meaningful when the same axis is chosen at press and at
                            // release.
                            if (KeyboardInfo.GetKeyState(Keys.ShiftKey).IsPressed)
                            {
                                // Only the X component has a baseline here, so only X is reset and
                                // only X goes into the command's rotation delta. Y and Z are left
                                // as they are.
                                float deltaRotateX = selectedEntity.Rotation.X - previousRotation;

                                selectedEntity.Rotation = new Dratavex.Maths.Vector3(previousRotation, selectedEntity.Rotation.Y, selectedEntity.Rotation.Z);

                                RotateCommand rotateCommand = new RotateCommand(selectedEntity, this, new Dratavex.Maths.Vector3(deltaRotateX, 0.0f, 0.0f));
                                commandManager.DoCommand(rotateCommand);

                                MarkSceneDirtyAndUpdateUI(currentSceneFile);
                            }
                            else if (KeyboardInfo.GetKeyState(Keys.ControlKey).IsPressed)
                            {
                                // Despite its name, this value is the Z delta, and it is placed in
                                // the Z slot of the command's vector below.
                                float deltaRotateY = selectedEntity.Rotation.Z - previousRotation;
                                
                                selectedEntity.Rotation = new Dratavex.Maths.Vector3(selectedEntity.Rotation.X, selectedEntity.Rotation.Y, previousRotation);
                                
                                RotateCommand rotateCommand = new RotateCommand(selectedEntity, this, new Dratavex.Maths.Vector3(0.0f, 0.0f, deltaRotateY));
                                commandManager.DoCommand(rotateCommand);
                                
                                MarkSceneDirtyAndUpdateUI(currentSceneFile);
                            }
                            else
                            {
                                // With no modifier held, rotation is about Y. This is the default
                                // turn for a selected entity.
                                float deltaRotateY = selectedEntity.Rotation.Y - previousRotation;

                                selectedEntity.Rotation = new Dratavex.Maths.Vector3(selectedEntity.Rotation.X, previousRotation, selectedEntity.Rotation.Z);

                                RotateCommand rotateCommand = new RotateCommand(selectedEntity, this, new Dratavex.Maths.Vector3(0.0f, deltaRotateY, 0.0f));
                                commandManager.DoCommand(rotateCommand);

                                MarkSceneDirtyAndUpdateUI(currentSceneFile);
                            }
                        }
                        else if (mouseMode == MouseMode.Scale)
                        {
                            // Scale works like move: the per-axis difference from the baseline
                            // captured at selection is computed, the entity is restored to a copy
                            // of that baseline, and the difference is passed to ScaleCommand.
                            float deltaScaleX = selectedEntity.Scale.X - previousScale.X;
                            float deltaScaleY = selectedEntity.Scale.Y - previousScale.Y;
                            float deltaScaleZ = selectedEntity.Scale.Z - previousScale.Z;

                            selectedEntity.Scale = (Dratavex.Maths.Vector3)previousScale.Clone();

                            ScaleCommand scaleCommand = new ScaleCommand(theWorld.SceneGraph, selectedEntity, this, new Dratavex.Maths.Vector3(deltaScaleX, deltaScaleY, deltaScaleZ));
                            commandManager.DoCommand(scaleCommand);

                            MarkSceneDirtyAndUpdateUI(currentSceneFile);
                        }
                        #endregion
                    }
                }

            }
            else if (e.Button == MouseButtons.Middle)
            {
                // Only the two navigation cursors are reset to the default. Any other cursor set
                // elsewhere is left unchanged.
                middleButtonDown = false;
                if (this.Cursor == Cursors.SizeAll)
                    this.Cursor = Cursors.Default;
                else if (this.Cursor == Cursors.SizeWE)
                    this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Handles a left press. Nothing happens unless the ray under the mouse hits the world. In
        /// entity mode the press either selects an entity or completes the active creation mode. In
        /// camera mode it selects a camera.
        /// </summary>
        private void OnLeftMouseDownOverViewport(Point mousePos)
        {
            Dratavex.Maths.Position intersection = new Dratavex.Maths.Position(0.0f, 0.0f, 0.0f);           

            if (GetMouseIntersectionWithWorld(mousePos.X, mousePos.Y, ref intersection))
            {
                if (currentFormMode == FormMode.EntityMode)
                {
                    #region Command creation
                    // With no creation pending, a click is a pick. That pick also records the
                    // baseline the later mouse-up needs.
                    if (creationMode == CreationMode.None)
                    {
                        SelectClosestEntity(mousePos);
                    }
                    else
                    {
                        #region NPC
                        if (creationMode == CreationMode.CreateNPC)
                        {
                            // In the single-click creation branches, creationMode is cleared
                            // before the command runs. Then the construction data is reset and the
                            // toolbar and main UI are restored, so the next click is an ordinary
                            // pick again.
                            creationMode = CreationMode.None;

                            AddNPCCommand addNPCCommand = new AddNPCCommand(theWorld.SceneGraph, this, currentJourneyFile, currentSceneFile, entityConstructionData, AddNPCCommand.CreationMode.None);
                            commandManager.DoCommand(addNPCCommand);

                            entityConstructionData.Reset();
                            UpdateMouseModeButtons();
                            EnableMainUI();
                        }
                        #endregion

                        #region Selrovel Character
                        else if (creationMode == CreationMode.CreateSelrovelCharacter)
                        {
                            creationMode = CreationMode.None;

                            AddSelrovelCharacterCommand addSelrovelCharacterCommand = new AddSelrovelCharacterCommand(theWorld.SceneGraph, this, currentJourneyFile, currentSceneFile, entityConstructionData, AddSelrovelCharacterCommand.CreationMode.None);
                            commandManager.DoCommand(addSelrovelCharacterCommand);

                            entityConstructionData.Reset();
                            UpdateMouseModeButtons();
                            EnableMainUI();
                        }
                        #endregion

                        #region Object
                        else if (creationMode == CreationMode.CreateObject)
                        {
                            creationMode = CreationMode.None;

                            AddObjectCommand addObjectCommand = new AddObjectCommand(theWorld.SceneGraph, this, currentJourneyFile, currentSceneFile, entityConstructionData, AddObjectCommand.CreationMode.None);
                            commandManager.DoCommand(addObjectCommand);

                            entityConstructionData.Reset();
                            UpdateMouseModeButtons();
                            EnableMainUI();
                        }
                        #endregion

                        #region Marker
                        else if (creationMode == CreationMode.CreateMarker)
                        {
                            creationMode = CreationMode.None;

                            // Markers and cameras are built from the prepared construction entity
                            // and its path name, not from the journey and scene files used by the
                            // NPC, character, object and billboard commands.
                            AddMarkerCommand addMarkerCommand = new AddMarkerCommand(theWorld.SceneGraph, entityConstructionData.Entity, this, entityConstructionData.EntityPathName, AddMarkerCommand.CreationMode.None);
                            commandManager.DoCommand(addMarkerCommand);

                            entityConstructionData.Reset();
                            UpdateMouseModeButtons();
                            EnableMainUI();
                        }
                        #endregion

                        #region Billboard
                        else if (creationMode == CreationMode.CreateBillboard)
                        {
                            creationMode = CreationMode.None;

                            AddBillboardCommand addBillboardCommand = new AddBillboardCommand(theWorld.SceneGraph, this, currentJourneyFile, currentSceneFile, entityConstructionData, AddBillboardCommand.CreationMode.None);
                            commandManager.DoCommand(addBillboardCommand);

                            entityConstructionData.Reset();

                            EnableMainUI();
                            UpdateMouseModeButtons();
                        }
                        #endregion

                        #region Spline
                        else if (creationMode == CreationMode.CreateSpline)
                        {
                            // Each click adds one point at the current position of the
                            // construction entity, which acts as the placement cursor. Clicking
                            // near the last point offers to end the spline.
                            bool endSpline = false;
                            bool addToList = true;

                            Dratavex.Maths.Vector3 pointPosition = new Dratavex.Maths.Vector3();
                            pointPosition.X = entityConstructionData.Entity.Translation.X;
                            pointPosition.Y = entityConstructionData.Entity.Translation.Y;
                            pointPosition.Z = entityConstructionData.Entity.Translation.Z;

                            // Calculate the distance from the last point to the position of the entity being placed
                            if (currentSplineData.Points.Count > 1)
                            {
                                SplinePointData lastPoint = currentSplineData.Points[currentSplineData.Points.Count - 1];
                                float dx = lastPoint.Translation.X - pointPosition.X;
                                float dy = lastPoint.Translation.Y - pointPosition.Y;
                                float dz = lastPoint.Translation.Z - pointPosition.Z;

                                // Squared distance is compared, so the threshold is a distance of
                                // 10 units. For example, last point (0,0,0) and new (3,4,0) give
                                // 25, which is below 100, so the user is asked.
                                if ((dx * dx + dy * dy + dz * dz) < 100)
                                {
                                    DialogResult result = MessageBox.Show(this, "Do you want to end the spline?", "End Spline?", MessageBoxButtons.YesNo);
                                    // The modal dialog takes the input while it is open, so the
                                    // left-button flag is cleared here instead of waiting for a
                                    // mouse-up in the viewport.
                                    leftButtonDown = false;

                                    if (result == DialogResult.Yes)
                                    {
                                        endSpline = true;
                                        // The preview entity is taken out of the scene graph, and
                                        // the octree is rebuilt to match. AddSplineCommand is then
                                        // given the entity and data with AddToSceneGraph, so the
                                        // finished spline enters the scene through the command.
                                        theWorld.SceneGraph.RemoveChild(currentSplineEntity);

                                        theWorld.SceneGraph.RebuildOctree();

                                        // The path's data takes the entity's rotation and scale,
                                        // as a save does, so it can be cloned before a save.
                                        currentSplineData.RotationAngles = (Dratavex.Maths.Vector3)currentSplineEntity.Rotation.Clone();
                                        currentSplineData.Scale = (Dratavex.Maths.Vector3)currentSplineEntity.Scale.Clone();

                                        AddSplineCommand addSplineCommand = new AddSplineCommand(theWorld.SceneGraph, currentSplineEntity, currentSplineData, this, AddSplineCommand.CreationMode.AddToSceneGraph);
                                        commandManager.DoCommand(addSplineCommand);

                                        // Clearing the spline data, the creation mode and the
                                        // construction data ends this spline session. The next
                                        // spline click in creation mode needs fresh data.
                                        currentSplineData = null;

                                        creationMode = CreationMode.None;

                                        entityConstructionData.Reset();

                                        EnableMainUI();
                                    }
                                    else
                                    {
                                        // If the user declines, a point is still added unless it
                                        // lies within 1 unit (squared distance 1 or less) of the
                                        // last one. This avoids stacking duplicate points. For
                                        // example, an offset of (0.5,0.5,0) gives 0.5 and is
                                        // skipped, while (3,4,0) gives 25 and is added.
                                        if ((dx * dx + dy * dy + dz * dz) <= 1)
                                            addToList = false;
                                    }
                                }
                            }

                            if (!endSpline && addToList)
                            {
                                this.Cursor = Cursors.Default;

                                SplinePointData.SplinePointType pointType;

                                // Holding Control while clicking makes the new point a Line point.
                                // Otherwise it is a Curve point.
                                if (KeyboardInfo.GetKeyState(Keys.ControlKey).IsPressed)
                                    pointType = SplinePointData.SplinePointType.Line;
                                else
                                    pointType = SplinePointData.SplinePointType.Curve;

                                SplinePointData splinePointData = new SplinePointData(pointType);
                                splinePointData.Translation = new Dratavex.Maths.Position(pointPosition);
                                currentSplineData.Points.Add(splinePointData);

                                // The preview entity is created once per name, and later clicks
                                // only reset it. On first creation it gets the spline model and
                                // geometry and is added to the scene, with the octree rebuilt so
                                // it can be rendered and picked.
                                if (EntityContainer.DoesEntityExist(entityConstructionData.EntityName))
                                {
                                    currentSplineEntity.Reset();
                                }
                                else
                                {
                                    currentSplineEntity = EntityContainer.CreateSplineEntity((string)entityConstructionData.EntityName);

                                    AssignModelToRenderableEntity(currentSplineEntity, splineAssetName);

                                    AssignGeometryToRenderableEntity(currentSplineEntity, splineAssetName);

                                    theWorld.SceneGraph.AddChild(currentSplineEntity);
                                    theWorld.SceneGraph.RebuildOctree();
                                }
                                
                                // The preview entity is rebuilt from the full point list after
                                // every added point, so it always shows the spline so far.
                                PopulateSplineEntityPoints(currentSplineData, currentSplineEntity);
                            }
                        }
                        #endregion

                        #region Camera
                        else if (creationMode == CreationMode.CreateCamera)
                        {
                            creationMode = CreationMode.None;

                            AddCameraCommand addCameraCommand = new AddCameraCommand(theWorld.SceneGraph, entityConstructionData.Entity, this, entityConstructionData.EntityPathName, AddCameraCommand.CreationMode.None);
                            commandManager.DoCommand(addCameraCommand);

                            entityConstructionData.Reset();
                        }
                        #endregion

                        #region TriggerVolume
                        else if (creationMode == CreationMode.CreateTriggerVolume)
                        {
                            creationMode = CreationMode.None;

                            // The trigger volume command takes currentTriggerVolumeData, which is
                            // then dropped so it cannot be reused by a later creation.
                            AddTriggerVolumeCommand addTriggerVolumeCommand = new AddTriggerVolumeCommand(theWorld.SceneGraph, entityConstructionData.Entity, this, currentTriggerVolumeData, AddTriggerVolumeCommand.CreationMode.None);
                            commandManager.DoCommand(addTriggerVolumeCommand);

                            currentTriggerVolumeData = null;

                            entityConstructionData.Reset();
                            EnableMainUI();
                            UpdateMouseModeButtons();
                        }
                        #endregion
                    }
                    #endregion
                }
                else if (currentFormMode == FormMode.CameraMode)
                {
                    SelectClosestCamera(mousePos);
                }
            }

        }

        /// <summary>
        /// Selects whatever GetClosestEntityAt returns, adjusts the tools to that entity, and
        /// stores the starting value the mouse-up needs for the current mouse mode. A miss still
        /// goes through SelectEntity with null and then stops.
        /// </summary>
        private void SelectClosestEntity(Point mousePos)
        {
            RenderableEntity entity;

            entity = GetClosestEntityAt(mousePos);

            // The pick index is advanced on every click, after the pick for this click has been
            // made.
            entityPickIndex++;
            SelectEntity(entity);

            if (entity == null)
                return;

            // For an entity that cannot rotate, the Rotate tool is disabled and an active Rotate
            // mode falls back to Select. No rotation baseline is taken and no RotateCommand can
            // follow on release.
            if (IsEntityRotatable(entity))
            {
                this.toolStripButtonRotate.Enabled = true;
            }
            else
            {
                this.toolStripButtonRotate.Enabled = false;

                if (mouseMode == MouseMode.Rotate)
                {
                    mouseMode = MouseMode.Select;
                }
            }

            // The cursor is set after any mode fallback, so it matches the mode actually in
            // effect.
            SetMouseModeCursor();

            if (mouseMode == MouseMode.Move)
            {
                // A copy of the translation vector is stored, so moving the entity during the drag
                // does not change the baseline.
                previousPosition = (Dratavex.Maths.Vector3)entity.Translation.Vector.Clone();
                return;
            }

            if (mouseMode == MouseMode.Rotate)
            {
                // The stored rotation component follows the same Shift-then-Control-then-default
                // order that OnMouseUpOverViewport uses to choose the axis.
                if (KeyboardInfo.GetKeyState(Keys.ShiftKey).IsPressed)
                    previousRotation = entity.Rotation.X;
                else if (KeyboardInfo.GetKeyState(Keys.ControlKey).IsPressed)
                    previousRotation = entity.Rotation.Z;
                else
                    previousRotation = entity.Rotation.Y;
                return;
            }

            if (mouseMode == MouseMode.Scale)
            {
                // The scale baseline is copied component by component into the existing
                // previousScale object.
                previousScale.X = entity.Scale.X;
                previousScale.Y = entity.Scale.Y;
                previousScale.Z = entity.Scale.Z;
                return;
            }
        }

        /// <summary>
        /// Picks for camera mode. A miss clears the selection. A hit is selected only when its name
        /// is a key in the scene's CameraData. Hitting any other entity leaves the current
        /// selection as it was.
        /// </summary>
        private void SelectClosestCamera(Point mousePos)
        {
            RenderableEntity entity = GetClosestEntityAt(mousePos);

            entityPickIndex++;

            if (entity == null)
            {
                SelectEntity(null);
                return;
            }

            if (currentSceneFile.CameraData.ContainsKey(entity.Name))
            {
                SelectEntity(entity);
            }
        }

        /// <summary>
        /// Middle-drag navigation. In entity mode, Control orbits the camera around its point of
        /// interest and a plain drag pans. In camera mode every middle-drag rotates the camera on
        /// its pivot.
        /// </summary>
        private void OnMouseMoveOverViewportWithMiddleButtonDown(Point mouseMovement, Point mousePos)
        {
            if (currentFormMode == FormMode.EntityMode)
            {
                if (KeyboardInfo.GetKeyState(Keys.ControlKey).IsPressed)
                {
                    RotateCameraAroundInterest(mouseMovement);
                    return;
                }

                Pan(mouseMovement);
            }
            else if (currentFormMode == FormMode.CameraMode)
            {
                RotateCameraOnPivot(mouseMovement);
            }
        }
    }
}
