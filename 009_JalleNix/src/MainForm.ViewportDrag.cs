/*
 * Handles mouse drags and hovering over the editor viewport, the form's keyboard shortcuts, the
 * numeric transform boxes and a few UI helpers. A left drag in entity mode either drives the
 * camera (zoom, pan or orbit, chosen by held keys) or moves, rotates or scales the selected
 * renderable entity according to mouseMode. Entities whose names are keys in the scene's
 * CameraData are cinematic cameras: a candidate move or rotation is applied to them, checked with
 * IsValidCameraPosition, then undone, and only committed if it passed. Hovering either carries an
 * entity under construction to the world point under the mouse or picks a cursor. The numeric
 * handlers skip command creation while selectedNodeUpdateInProgress is set.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.CompilerServices;

using ICSharpCode.SharpZipLib.Core;
using ICSharpCode.SharpZipLib.Zip;

using Dratavex.Engine;
using Dratavex.Asset;
using Dratavex.IO;
using Dratavex.Maths;
using Dratavex.Resource;
using Dratavex.Utils;

namespace JalleNix
{
	public partial class MainForm : Dratavex.Theme.Form
	{
		#region Mouse Intersection Methods
		// Called upon click-and-drag of mouse on rendering window with the left mouse button.
		[MethodImpl(MethodImplOptions.NoInlining)]
		void OnMouseMoveOverViewportWithLeftButtonDown(Point mouseMovement, Point mousePos)
		{
			// Dragging edits nothing outside entity mode.
			if(currentFormMode != FormMode.EntityMode)
				return;
			// Zoom with [left mouse button] + both zoom keys
			if(KeyboardInfo.GetKeyState(zoomKey1).IsPressed && KeyboardInfo.GetKeyState(zoomKey2).IsPressed) {
				// Zoom takes priority over pan and orbit; moving the mouse down (positive Y)
				// lowers Distance, e.g. Y = 4 lowers it by 4 times lmbZoomMultiplier.
				currentCamera.Distance -= mouseMovement.Y * lmbZoomMultiplier;
				return;
			}
			// Pan with pan key + [left mouse button]
			if(KeyboardInfo.GetKeyState(panKey).IsPressed) {
				Pan(mouseMovement);
				return;
			}
			if(KeyboardInfo.GetKeyState(rotateKey).IsPressed) {
				RotateCameraAroundInterest(mouseMovement);
				return;
			}
			// Only a selected RenderableEntity can be dragged; no selection or another node type
			// stops here.
			if(selectedEntityNode == null || (selectedEntityNode is RenderableEntity) == false) {
				return;
			}
			RenderableEntity entity = (RenderableEntity)selectedEntityNode;
			switch(mouseMode) {
				case MouseMode.Move:
					bool isCinematic = currentSceneFile.CameraData.ContainsKey(entity.Name);
					// Starts at the current translation, so the entity stays put when no
					// intersection is found or the view is not the user camera.
					Position vertIntersect = entity.Translation;
					if(KeyboardInfo.GetKeyState(Keys.ShiftKey).IsPressed) {
						// Translate the entity based on mouse movement.
						if(currentCamera.EngineCamera == userCamera.EngineCamera)
							vertIntersect = new Position(entity.Translation.X, entity.Translation.Y + mouseMovement.Y, entity.Translation.Z);
					}
					else {
						// Get the position within the scene that was clicked using ray casting
						System.Drawing.PointF mouseResults = GetPerspectivePosFromScreenPos(mousePos);
						// Ray casting is only done when viewing through the user camera.
						if(currentCamera.EngineCamera == userCamera.EngineCamera) {
							Position mouseIntersection = new Position(0.0f, 0.0f, 0.0f);
							// With snapping, the hit is taken against the whole scene; otherwise
							// the ray meets a horizontal plane at the entity's current height, so
							// a plain drag keeps its Y.
							if(snapToWorld) {
								// Get the point of intersection on the entire scene
								if(GetMouseIntersectionWithWorld(mousePos.X, mousePos.Y, ref mouseIntersection)) {
									// The model's Base is subtracted from the hit height unless
									// the model is both VBS and a character.
									if(entity.Model != null && (entity.Model.IsVBS == false || entity.Model.IsCharacter == false))
										mouseIntersection.Y -= entity.Model.Base;
									vertIntersect = mouseIntersection;
								}
							}
							else if(GetMouseIntersectionWithXZPlane(mouseResults.X, mouseResults.Y, entity.Translation.Y, ref mouseIntersection) || isCinematic) {
								vertIntersect = mouseIntersection;
							}
						}
					}
					// Trial transform: the candidate position is set only long enough for the
					// camera check to see it, then the old translation is put back.
					bool canMove = true;
					if(isCinematic == true) {
						Position trigLocationPreTransform = (Position)entity.Translation.Clone();
						// Translate the entity.
						entity.Translation = vertIntersect;
						canMove = IsValidCameraPosition(entity);
						// Restore the entity vert pos.
						entity.Translation = trigLocationPreTransform;
					}
					if(canMove == false)
						return;
					// Commits the new position; for a cinematic camera this is reached only if the
					// check passed.
					entity.Translation = vertIntersect;
					break;
				case MouseMode.Rotate:
					// The original rotation is kept apart from the candidate so a cinematic camera
					// can be restored after its trial check.
					Vector3 rotationPreTransform = (Vector3)entity.Rotation.Clone();
					Vector3 newRotation = (Vector3)entity.Rotation.Clone();
					bool canRotate = true;
					// Shift pitches X with vertical movement, Ctrl rolls Z with horizontal
					// movement, otherwise horizontal movement yaws Y; each result goes through
					// ClipValueWithOverflow with 0 and 360.
					if(KeyboardInfo.GetKeyState(Keys.ShiftKey).IsPressed)
						newRotation.X = Clipper.ClipValueWithOverflow(entity.Rotation.X - mouseMovement.Y, 0.0f, 360.0f);
					else if(KeyboardInfo.GetKeyState(Keys.ControlKey).IsPressed)
						newRotation.Z = Clipper.ClipValueWithOverflow(entity.Rotation.Z + mouseMovement.X, 0.0f, 360.0f);
					else
						newRotation.Y = Clipper.ClipValueWithOverflow(entity.Rotation.Y - mouseMovement.X, 0.0f, 360.0f);
					if(currentSceneFile.CameraData.ContainsKey(entity.Name)) {
						// Rotate the entity to test the camera position.
						entity.Rotation = newRotation;
						canRotate = IsValidCameraPosition(entity);
						// Restore the entity rotation.
						entity.Rotation = rotationPreTransform;
					}
					// IsEntityRotatable can veto rotation of any entity, cinematic or not.
					if(IsEntityRotatable(entity) == false)
						canRotate = false;
					if(canRotate == false)
						return;
					entity.Rotation = newRotation;
					break;
				case MouseMode.Scale:
					// Every axis gets the same offset of 0.01 per pixel of vertical movement, not
					// a ratio: a scale of (1, 2, 1) dragged 10 pixels becomes (1.1, 2.1, 1.1).
					float scaleX = entity.Scale.X + mouseMovement.Y * 0.01f;
					float scaleY = entity.Scale.Y + mouseMovement.Y * 0.01f;
					float scaleZ = entity.Scale.Z + mouseMovement.Y * 0.01f;
					// Each axis is clipped with the bounds 100 and 0.01.
					scaleX = Clipper.ClipValueToBounds(scaleX, 100.0f, 0.01f);
					scaleY = Clipper.ClipValueToBounds(scaleY, 100.0f, 0.01f);
					scaleZ = Clipper.ClipValueToBounds(scaleZ, 100.0f, 0.01f);
					entity.Scale = new Vector3(scaleX, scaleY, scaleZ);
					break;
			}
		}
		#endregion
		#region Mouse Control Methods
		// Called upon mouse movement when NO mouse buttons are down.
		[MethodImpl(MethodImplOptions.NoInlining)]
		void OnMouseMoveOverViewportWithNoButtonDown(Point mouseMovement, Point mousePos)
		{
			// While creating an entity, the entity being built follows the mouse and the
			// hover-cursor logic below is skipped.
			if(currentFormMode == FormMode.EntityMode && creationMode != CreationMode.None) {
				if((creationMode != CreationMode.CreateSpline) &&
					(creationMode != CreationMode.CreateCamera)) {
					// Snapping is switched on for every kind of creation except splines and
					// cameras.
					toolStripButtonSnap.Checked = true;
				}
				if((currentCamera.EngineCamera == userCamera.EngineCamera)) {
					// Move the new entity so that it sits right on top of its
					// bounding box dimensional lower bound to represent the ground.
					Position interactionPoint = new Position(0.0f,0.0f,0.0f);
					if(GetMouseIntersectionWithWorld(mousePos.X, mousePos.Y, ref interactionPoint)) {
						if(creationMode != CreationMode.CreateSelrovelCharacter
							&& creationMode != CreationMode.CreateSpline
							&& creationMode != CreationMode.CreateBillboard) {
							// The model's Height is subtracted from the hit point, except for
							// selrovel characters, splines and billboards.
							interactionPoint.Y -= entityConstructionData.Entity.Model.Height;
						}
						entityConstructionData.Entity.Translation = interactionPoint;
						// Stop the translate from moving the billboard upward,
						// due to its translate offset within its matrix.
						if(creationMode != CreationMode.CreateSpline &&
							creationMode != CreationMode.CreateBillboard) {
							Position interactionPointPitched = entityConstructionData.Entity.Translation;
							interactionPointPitched.Y = GetHeightForNewEntity(interactionPointPitched) +
								entityConstructionData.Entity.Model.Height;
						}
					}
				}
				// Spline creation shows a cross cursor; other creation modes leave the cursor
				// unchanged.
				if(creationMode == CreationMode.CreateSpline)
					this.Cursor = Cursors.Cross;
				return;
			}
			// Apply the cursor depending on the entity under the mouse
			RenderableEntity selectedEntity =
				GetClosestEntityAt(mousePos);
			// With no entity under the mouse the cursor falls back to the default.
			if(selectedEntity == null) {
				this.Cursor = Cursors.Default;
				return;
			}
			bool isCinematic = currentSceneFile.CameraData.ContainsKey(selectedEntity.Name);
			// With no renderable selection, any entity under the mouse shows a cross; with one,
			// other entities show a hand and the selected entity shows the cursor of the current
			// mouse mode.
			if(selectedEntityNode == null || (selectedEntityNode is RenderableEntity) == false){
				this.Cursor = Cursors.Cross;
			}
			else{
				RenderableEntity entity = (RenderableEntity)selectedEntityNode;
				this.Cursor = Cursors.Hand;
				if(selectedEntity.Name == entity.Name) {
					SetMouseModeCursor();
				}
			}
			// In camera mode only cinematic cameras get a special cursor.
			if(currentFormMode == FormMode.CameraMode && isCinematic == false)
				this.Cursor = Cursors.Default;
		}
		#endregion
		/// <summary>
		/// Captures key events which don't trigger OnKeyDown() in the parent form class.
		/// </summary>
		/// <param name="keyData">The depressed key.</param>
		/// <returns></returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override bool ProcessDialogKey(Keys keyData)
		{
			// Keys are handled here and still passed on to the base class at the end, so OnKeyDown
			// also sees them.
			if(currentFormMode == FormMode.EntityMode) {
				if(keyData == Keys.Return) {
					// have to handle enter, for some reason it doesn't work.
					// Reading the values commits the text typed into the focused control.
					if(numericPosX.Focused || numericPosY.Focused || numericPosZ.Focused) {
						float fPosX = (float)numericPosX.Value;
						float fPosY = (float)numericPosY.Value;
						float fPosZ = (float)numericPosZ.Value;
					}
					else if(numericRotX.Focused || numericRotY.Focused || numericRotZ.Focused) {
						float fRotX = (float)numericRotX.Value;
						float fRotY = (float)numericRotY.Value;
						float fRotZ = (float)numericRotZ.Value;
					}
					else if(numericScale.Focused) {
						float fScale = (float)numericScale.Value;
					}
				}
				else if(keyData == Keys.Delete) {
					// Delete inside a NumericUpDown is left to the box for text editing rather
					// than deleting the selection.
					if((this.ActiveControl is NumericUpDown) == false) {
						OnDeleteSelected(this.ActiveControl, new KeyEventArgs(keyData));
					}
				}
				else if(treeViewLJExplorer.Focused == false) {
					// Mouse mode change controls
					switch(keyData) {
						case Keys.Q:
							OnMouseModeSelect(this, new EventArgs());
							break;
						case Keys.W:
							OnMouseModeMove(this, new EventArgs());
							break;
						case Keys.E:
							OnMouseModeRotate(this, new EventArgs());
							break;
						case Keys.R:
							OnMouseModeScale(this, new EventArgs());
							break;
					}
				}
			}
			else if(currentFormMode == FormMode.CameraMode) {
				// Quadrant movement forward and backwards
				float camSpeed = 6.0f;
				// Each key press moves the camera 6 units: W/S along the view direction, A/D
				// sideways, Q up and E down.
				if(keyData == Keys.S)
					currentCamera.Project(-camSpeed);
				if(keyData == Keys.W)
					currentCamera.Project(camSpeed);
				// Quadrant movement locally
				if(keyData == Keys.A)
					currentCamera.Strafe(-camSpeed);
				if(keyData == Keys.D)
					currentCamera.Strafe(camSpeed);
				// Quadrant movement up or down.
				if(keyData == Keys.Q)
					currentCamera.Raise(camSpeed);
				if(keyData == Keys.E)
					currentCamera.Raise(-camSpeed);
			}
			// This will invoke OnKeyDown()
			return base.ProcessDialogKey(keyData);
		}
		#region Numeric Entry Methods
		[MethodImpl(MethodImplOptions.NoInlining)]
		void OnNumericPositionChanged(object sender, EventArgs e)
		{
			// The boxes are also filled in when a node is selected; the flag stops that from being
			// recorded as a move.
			if(selectedNodeUpdateInProgress == true)
				return;
			CreateMoveCommand();
		}
		#region Not Redundant Code
		[MethodImpl(MethodImplOptions.NoInlining)]
		void numericRotX_ValueChanged(object sender, EventArgs e)
		{
			// The value is clipped to 0..360 before the guard, so values set during a selection
			// update are clipped too.
			numericRotX.Value = Clipper.ClipValueWithOverflow(numericRotX.Value, 0.0m, 360.0m);
			if(selectedNodeUpdateInProgress)
				return;
			CreateRotateCommand();
		}
		#endregion
		#region Not Redundant Code
		[MethodImpl(MethodImplOptions.NoInlining)]
		void numericRotY_ValueChanged(object sender, EventArgs e)
		{
			numericRotY.Value = Clipper.ClipValueWithOverflow(numericRotY.Value, 0.0m, 360.0m);
			if(selectedNodeUpdateInProgress)
				return;
			CreateRotateCommand();
		}
		#endregion
		#region Not Redundant Code
		[MethodImpl(MethodImplOptions.NoInlining)]
		void numericRotZ_ValueChanged(object sender, EventArgs e)
		{
			numericRotZ.Value = Clipper.ClipValueWithOverflow(numericRotZ.Value, 0.0m, 360.0m);
			if(selectedNodeUpdateInProgress)
				return;
			CreateRotateCommand();
		}
		#endregion
		[MethodImpl(MethodImplOptions.NoInlining)]
		void OnScaleChanged(object sender, EventArgs e)
		{
			if(selectedNodeUpdateInProgress)
				return;
			CreateScaleCommand();
		}
		#endregion
		[MethodImpl(MethodImplOptions.NoInlining)]
		void UpdateSceneInfoListFromTreeControl()
		{
			// Rebuilds the journey's scene list in the order of the root node's children; each
			// child's Tag must be a SceneInfo or the cast throws.
			treeViewLJExplorer.Focus();
			currentJourneyFile.SceneFileInfo.Clear();
			foreach(TreeNode sNode in treeViewLJExplorer.Nodes[0].Nodes) {
				SceneInfo sInfo = (SceneInfo)sNode.Tag;
				currentJourneyFile.SceneFileInfo.Add(sInfo);
			}
			UpdateSceneButtons();
			// The journey is marked dirty because the scene list order may have changed.
			SetJourneyDirtyStatus(true);
		}
		#region UI Delegates
		[MethodImpl(MethodImplOptions.NoInlining)]
		void OnDeleteInteraction(object sender, EventArgs e)
		{
			// The interaction is named after the selected node plus "Interaction", so a node must
			// be selected.
			string iName = selectedEntityNode.Name + "Interaction";
			string message = "Are you sure you want to delete this interaction?";
			string caption = "Delete \"" + iName + "\" Interaction?";
			MessageBoxButtons buttons = MessageBoxButtons.YesNo;
			DialogResult result = MessageBox.Show(this, message, caption, buttons);
			if(result != DialogResult.Yes)
				return;
			// The scene's localised string table is passed along with the interaction name.
			interactionManager.DeleteInteraction(iName, currentSceneFile.LocalisedStringTable);
			LogFile.Add("Interaction Deleted");
		}
		#endregion
		#region Misc. Utility Routines
		[MethodImpl(MethodImplOptions.NoInlining)]
		void EnableMainUI()
		{
			// Enables the toolbar, menu, explorer group and viewport context menu, and returns
			// focus to the explorer tree.
			toolStripMain.Enabled = menuMain.Enabled = groupBoxLJExplorer.Enabled = true;
			treeViewLJExplorer.Select();
			contextMenuRenderTarget.Enabled = true;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		void DisableMainUI()
		{
			toolStripMain.Enabled = menuMain.Enabled = groupBoxLJExplorer.Enabled = false;
			// Focus is moved to buttonMouseWheel so it does not stay on a control that has just
			// been disabled.
			buttonMouseWheel.Select();
			contextMenuRenderTarget.Enabled = false;
		}
		/// <summary>
		/// Height the entity being created would rest at if snapped down from the given position.
		/// </summary>
		float GetHeightForNewEntity(Position position)
		{
			// The entity being built is moved to the given position only for the snap-down query
			// against the scene graph, then put back where it was.
			RenderableEntity entity = entityConstructionData.Entity;
			Position currentPosition = entity.Translation;
			entity.Translation = position;
			Vector3 snapDownPosition = GetSnapDownPosition(entity, theWorld.SceneGraph);
			entity.Translation = currentPosition;
			return snapDownPosition.Y;
		}
		#endregion
	} // End. MainForm
} // End. JalleNix
