using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Resources;

using System.Xml.Serialization;

using Dratavex.Engine;
using Dratavex.Maths;
using Dratavex.Resource;
using Dratavex.IO;

using drawing = System.Drawing;
using System.Drawing.Imaging;
using Dratavex.Asset;


namespace JalleNix
{
	public partial class MainForm : Dratavex.Theme.Form
	{
		#region Declaration
		/// <summary>
		/// Camera mouse rotate
		/// </summary>
		/// <param name="mouseMovement"></param>
		private void RotateCameraAroundInterest(System.Drawing.Point mouseMovement) {
            float rotationByX = 0;
            float rotationByY = 0;
            switch (cameraRotateMode) {
                case CameraRotateMode.Free:
                    // Calculate the rotation parameters by transforming
                    // the mousemovement x and y with the viewportcenter.
                    rotationByY = currentCamera.RotationAngles.Y - (mouseMovement.X * (float)Math.PI) / 180f;
                    // In Free mode each pixel of mouse movement is one degree, converted to
                    // radians. For example, 10 px gives about 0.1745 rad. Horizontal movement is
                    // subtracted from the Y angle, so dragging right turns the view the other way.
                    rotationByX = currentCamera.RotationAngles.X + mouseMovement.Y * (float)Math.PI / 180f;

                    // Roll is forced to zero, so orbiting never tilts the horizon.
                    currentCamera.RotationAngles = new Vector3(rotationByX, rotationByY, 0);
                    break;
                case CameraRotateMode.Grid:
                    rotationByX = currentCamera.RotationAngles.X + mouseMovement.Y * (float)Math.PI / 180f;
                    break;
            }

            Cursor = Cursors.SizeWE;
        }

        /// <summary>
        /// Camera mouse rotate on pivot
        /// </summary>
        /// <param name="mouseMovement"></param>
        private void RotateCameraOnPivot(System.Drawing.Point mouseMovement) {
            float rotationByX = 0;
            float rotationByY = 0;

            // Calculate the rotation parameters by transforming
            // the mousemovement x and y with the viewportcenter.
            rotationByX = (mouseMovement.Y * (float)Math.PI) / 1800f;
            rotationByY = (mouseMovement.X * (float)Math.PI) / 1800f;

            // Pivot rotation is ten times finer than orbiting: each pixel is 0.1 degree. For
            // example, 18 px gives pi/100 rad. Both axes are added, with no sign flip on X.
            Vector3 rotation = new Vector3(rotationByX, rotationByY, 0);

            currentCamera.RotationAngles += rotation;
            Cursor = Cursors.SizeWE;
        }


        /// <summary>
        /// Test to see if camera position is valid
        /// </summary>
        /// <returns></returns>
        private bool IsValidCameraPosition(RenderableEntity camera) {
            bool isValid = false;

            // Try setting translation and rotation and test for clipping
            Vector3 oldRotation = (Vector3)currentCamera.EngineCamera.Rotation.Clone();
            // The view camera is moved temporarily to the candidate pose. The cloned snapshots let
            // the restore below put back the values as they were, not the values after the move.
            Position oldTranslation = (Position)currentCamera.EngineCamera.Translation.Clone();

            // Translate and rotate all the way
            currentCamera.EngineCamera.Translation = camera.Translation;
            currentCamera.EngineCamera.Rotation = camera.Rotation;

            // Calculate screen center ray intersection
            Position intersectPosition = (Position)currentCamera.EngineCamera.Translation.Clone();
            // The ray goes through the viewport centre. Integer division floors odd sizes, so a
            // width of 801 tests column 400.
            isValid = GetMouseIntersectionWithWorld((int)viewport.Width / 2, (int)viewport.Height / 2, ref intersectPosition);

            // Check if camera is out of world
            isValid |= CollisionGeometryContainer.IsWithinWorld(camera, theWorld.SceneGraph);

            // Reset translation and rotation back
            currentCamera.EngineCamera.Translation = oldTranslation;
            // The view camera must be restored before returning. An early return or exception
            // above this point would leave the view at the tested pose.
            currentCamera.EngineCamera.Rotation = oldRotation;


            return isValid;
        }

        /// <summary>
        /// Set the cursor image for a particular mouse mode
        /// </summary>
        private void SetMouseModeCursor() {
            // Precedence is Shift, then Ctrl, then the mouse mode. A mode with no case, such as
            // None, leaves the cursor unchanged.
            if (KeyboardInfo.GetKeyState(Keys.ShiftKey).IsPressed) {
                Cursor = Cursors.NoMoveVert;
                return;
            }

            if (KeyboardInfo.GetKeyState(Keys.ControlKey).IsPressed) {
                Cursor = Cursors.NoMoveHoriz;
            } else {
                switch (mouseMode) {
                    case MouseMode.Move:
                        Cursor = Cursors.SizeAll;
                        break;

                    case MouseMode.Rotate:
                        KeyStateInfo state = KeyboardInfo.GetKeyState(Keys.ShiftKey);
                        if (state.IsPressed)
                            Cursor = PivotRight;
                        else {
                            Cursor = Cursors.SizeAll;
                        }
                        break;

                    case MouseMode.Scale:
                        Cursor = Cursors.SizeNS;
                        break;
                }
            }
        }

        /// <summary>
        /// Get entity at screen position
        /// </summary>
        /// <param name="screenPoint"></param>
        /// <returns></returns>
        private RenderableEntity GetClosestEntityAt(System.Drawing.Point screenPoint) {
            List<IntersectionResult> results = theWorld.IntersectionTest(screenPoint.X, screenPoint.Y, 0);
            int intersectionIndex = 1;
            RenderableEntity lastIntersectedEntity = null;

            // Pick the last selected item for re-picking
            if (mouseMode != MouseMode.None && selectedEntityNode != null) {
                RenderableEntity entityToPick = null;
                GetPerspectivePosFromScreenPos(screenPoint);
                foreach (IntersectionResult result in results) {
                    if (!(result.Entity is RenderableEntity))
                        continue;

                    RenderableEntity intersectedEntity = (RenderableEntity)result.Entity;
                    if (selectedEntityNode.Name == intersectedEntity.Name) {
                        entityToPick = (RenderableEntity)selectedEntityNode;
                        break;
                    }
                }
                if (entityToPick != null)
                    return entityToPick;
            }

            // No entity repick. Either pick the closest or the picked one
            foreach (IntersectionResult result in results) {
                if (!(result.Entity is RenderableEntity))
                    continue;

                RenderableEntity intersectedEntity = (RenderableEntity)result.Entity;

                // Only pick non-frozen entities
                if (intersectedEntity.IsFrozen || creationMode == CreationMode.CreateSpline)
                    continue;

                // entityPickIndex is 1-based. A value of 2 returns the second pickable hit in the
                // order IntersectionTest gives, which lets repeated clicks cycle through
                // overlapping objects.
                if (intersectionIndex == this.entityPickIndex)
                    return intersectedEntity;

                // Picking the closest entity, continue processing till we have reached specified index

                if (intersectionIndex == 1)
                    lastIntersectedEntity = intersectedEntity;

                intersectionIndex++;
            }

            // If no intersected entity is found, reset index
            entityPickIndex = 1;
            return lastIntersectedEntity;
        }

        /// <summary>
        /// Set entity render
        /// </summary>
        /// <param name="entityName"></param>
        /// <param name="render"></param>
        public void SetEntityRender(string entityName, bool render) {
            // An unknown name is ignored with no error.
            if (EntityContainer.DoesEntityExist(entityName)) {
                RenderableEntity entity = (RenderableEntity)EntityContainer.GetEntity(entityName);

                // Set visibility
                entity.Render = render;
            }
        }

        /// <summary>
        /// Get entity Render
        /// </summary>
        /// <param name="entityName"></param>
        public bool GetEntityRender(string entityName) {
            bool render= false;
            // An unknown name returns false, which cannot be told apart from a hidden entity.
            if (EntityContainer.DoesEntityExist(entityName)) {
                RenderableEntity entity = (RenderableEntity)EntityContainer.GetEntity(entityName);

                // Get visibility
                render = entity.Render;
            }
            return render;
        }

        /// <summary>
        /// Get Perspective Pos from Screen Pos
        /// </summary>
        /// <param name="screenPoint"></param>
        /// <returns></returns>
        private drawing.PointF GetPerspectivePosFromScreenPos(drawing.Point screenPoint) {
            drawing.PointF perspPosition = new drawing.PointF();

            // This maps pixels to the -1..1 range using the starting viewport size, not the
            // current one. For example, with a width of 800, x = 200 gives 0.25 * 2 - 1 = -0.5.
            perspPosition.X = ((float)screenPoint.X) / viewPortStartW;
            perspPosition.X = (perspPosition.X * 2.0f) - 1.0f;

            perspPosition.Y = ((float)screenPoint.Y) / viewPortStartH;
            perspPosition.Y = (perspPosition.Y * 2) - 1;
            // Y is flipped so that screen top (y = 0) becomes +1 and bottom becomes -1.
            perspPosition.Y *= -1;

            return perspPosition;
        }

        /// <summary>
        /// Select entity
        /// </summary>
        /// <param name="entity"></param>
        private void SelectEntity(Node entity) {
            // Unregister from previously registered event
            if (selectedEntityNode != null) {
                // The previous entity is unhooked and its box hidden before the field is
                // overwritten. Otherwise it would keep drawing its box and refreshing the details
                // panel when moved.
                if (selectedEntityNode is RenderableEntity) {
                    RenderableEntity prevSelected = (RenderableEntity)selectedEntityNode;
                    prevSelected.RenderBoundingBox = false;
                    prevSelected.OnMove -= new Entity.Move(selectedEntity_OnMove);
                }
            }

            // Passing null clears the selection. Reselecting the same entity removes and then
            // re-adds the handler, so it is never subscribed twice.
            this.selectedEntityNode = entity;
            if (selectedEntityNode is RenderableEntity) {
                RenderableEntity renEntity = (RenderableEntity)selectedEntityNode;
                renEntity.RenderBoundingBox = true;

                // The details panel follows the entity while it is dragged or moved in any other
                // way.
                renEntity.OnMove += new Entity.Move(selectedEntity_OnMove);
            }
            UpdateSelectedNodeDetails();

            // Set mouse mode buttons
            UpdateMouseModeButtons();
        }

        /// <summary>
        /// Populate spline entity points
        /// </summary>
        /// <param name="splineData"></param>
        /// <param name="splineEntity"></param>
        /// <returns></returns>
        private void PopulateSplineEntityPoints(SplineData splineData, SplineEntity splineEntity) {
            // This must run before the points are added, because each point is stored relative to
            // the spline translation it sets.
            FindSplineMiddlePoint(splineData, splineEntity);
            
            foreach (SplinePointData point in splineData.Points) {
                // Vector is the default for any point type not listed below.
                SplineEntity.AddPointStyle style = SplineEntity.AddPointStyle.LineStyle;

                switch (point.Type) {
                    case SplinePointData.SplinePointType.Curve:
                        style = SplineEntity.AddPointStyle.CurveStyle;
                        break;

                    case SplinePointData.SplinePointType.Line:
                        style = SplineEntity.AddPointStyle.LineStyle;
                        break;
                }

                // Push all spline points into spline
                splineEntity.SetAddPointStyle(style);

                // The clone keeps the subtraction below from altering the stored point data.
                Vector3 position = (Vector3)point.Translation.Vector.Clone();

                // Remove new spline translation
                position -= splineEntity.Translation.Vector;
                // Points are relative to the centre. For example, points (0,0,0) and (4,2,0) give
                // a centre of (2,1,0), so they are added as (-2,-1,0) and (2,1,0).
                splineEntity.AddPoint(position);
            }
            // Update runs once after all points are in, not per point.
            splineEntity.Update();
        }

        /// <summary>
        /// Find Spline middle point
        /// </summary>
        /// <param name="splineData"></param>
        /// <param name="splineEntity"></param>
        private void FindSplineMiddlePoint(SplineData splineData, SplineEntity splineEntity) {
            // With no points, both translations are left unchanged.
            if (splineData.Points.Count > 0) {
                // Assume first is the extremepoints
                SplinePointData firstSplinePoint = splineData.Points[0];
                // Seeding min and max from the first point, rather than from extreme constants,
                // keeps the box correct for any coordinates.
                Vector3 maxDimension = (Vector3)firstSplinePoint.Translation.Vector.Clone();
                Vector3 minDimension = (Vector3)firstSplinePoint.Translation.Vector.Clone();

                // Search for maximum point
                foreach (SplinePointData spd in splineData.Points) {
                    maxDimension.X = Math.Max(maxDimension.X, spd.Translation.X);
                    maxDimension.Y = Math.Max(maxDimension.Y, spd.Translation.Y);
                    maxDimension.Z = Math.Max(maxDimension.Z, spd.Translation.Z);

                    minDimension.X = Math.Min(minDimension.X, spd.Translation.X);
                    minDimension.Y = Math.Min(minDimension.Y, spd.Translation.Y);
                    minDimension.Z = Math.Min(minDimension.Z, spd.Translation.Z);
                }

                // Set the middle position of the spline
                splineEntity.Translation = new Position(((maxDimension.X - minDimension.X) / 2) + minDimension.X,
                                                        ((maxDimension.Y - minDimension.Y) / 2) + minDimension.Y,
                                                        ((maxDimension.Z - minDimension.Z) / 2) + minDimension.Z);
                // The data copy keeps the saved spline translation equal to the entity's. Clone
                // keeps them from sharing one object.
                splineData.Translation = (Position)splineEntity.Translation.Clone();
            }
        }

        /// <summary>
        /// Check if Entity is a Marker
        /// </summary>
        /// <param name="entity"></param>
        /// <returns></returns>
        private bool IsEntityAMarker(Node entity){
            if (entity != null) {
                // Type checks go by entity name only. An entity whose name is also a key in
                // another table counts as both types.
                if (currentSceneFile.MarkerData.ContainsKey(entity.Name)) {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Check if Entity is a TriggerVolume
        /// </summary>
        /// <param name="entity"></param>
        /// <returns></returns>
        private bool IsEntityATriggerVolume(Node entity){
            if (currentTriggerVolumeData != null && entity != null) {
                // This also matches the trigger volume currently being edited, which may not yet
                // be in the scene file's table.
                if(currentTriggerVolumeData.Name == entity.Name){
                   return true;
                }
            }

            if (entity != null) {
                if (currentSceneFile.TriggerVolumeData.ContainsKey(entity.Name)) {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Check if Entity is a Billboard
        /// </summary>
        /// <param name="entity"></param>
        /// <returns></returns>
        private bool IsEntityABillboard(Node entity){
            if (entity != null) {
                if (currentSceneFile.BillboardData.ContainsKey(entity.Name)) {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Check if Entity is a Camera
        /// </summary>
        /// <param name="entity"></param>
        /// <returns></returns>
        private bool IsEntityACamera(Node entity) {
            if (entity != null) {
                if (currentSceneFile.CameraData.ContainsKey(entity.Name)) {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Check if Entity is a Spline
        /// </summary>
        /// <param name="entity"></param>
        /// <returns></returns>
        private bool IsEntityASpline(Node entity) {
            if (entity != null) {
                if (currentSceneFile.SplineData.ContainsKey(entity.Name)) {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Check if Entity is Rotatable
        /// </summary>
        /// <param name="entity"></param>
        /// <returns></returns>
        private bool IsEntityRotatable(Node entity){
            // Trigger volumes and billboards cannot be rotated. A null entity counts as rotatable.
            return !(IsEntityATriggerVolume(entity) || IsEntityABillboard(entity));
        }

        #endregion

        #region Events

        private void selectedEntity_OnMove(Entity entity) {
            UpdateSelectedNodeDetails();
        }
        #endregion
	}
}
