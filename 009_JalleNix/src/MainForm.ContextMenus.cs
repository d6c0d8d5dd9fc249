/*
 * Context-menu and toolbar handlers of the main editor form: renaming a scene in the journey
 * explorer, changing the selected entity's transform, setting which menu items are enabled or
 * checked when a context menu opens, and reordering scenes in the tree. The handlers share the
 * form's state: selectedEntityNode, currentSceneFile, currentJourneyFile, mouseMode,
 * leftButtonDown and commandManager. Entity moves, snaps and transform matches are passed to
 * commandManager.DoCommand as MoveCommand or TransformCommand objects built from differences
 * (target minus current), not from absolute values. Scene reordering edits the tree nodes first
 * and then rebuilds the scene info list from the tree.
 */
namespace JalleNix
{
	using System;
	using System.Windows.Forms;
	using System.IO;
	using System.ComponentModel;
	using Dratavex.Utils;
	using Dratavex.Engine;
	using Dratavex.Forms;
	using JalleNix.Commands;
    using Dratavex.IO;
    using Dratavex.Maths;
using System.Security.Policy;
using System.Linq;

	public partial class MainForm : Dratavex.Theme.Form
	{

		#region Event Handlers

		/// <summary>
		/// Renames the scene selected in the explorer tree, after a Yes/No confirmation. The node's
		/// Tag holds the SceneInfo, and its relative path is resolved against the journey file so
		/// the dialog starts from the full path.
		/// </summary>
		private void OnRenameScene( object sender, EventArgs e )
		{
            try
            {
                DialogResult dr = MessageBox.Show("References to this scene in other journeys will be broken and the journey must be saved after competing this operation, do you want to continue?", "Rename Scene"
				               , MessageBoxButtons.YesNo );

                if(dr == DialogResult.Yes)
                {
                    // must be saved later by the user

                    SceneInfo si = (SceneInfo)treeViewLJExplorer.SelectedNode.Tag;
                    string fulldescriptor =  FileSystem.GetAbsoluteScenePathNameFromRelative(currentJourneyFile.PathName, si.RelativePathName);

                    using (UpdateFilenameForm frm = new UpdateFilenameForm("Rename Scene", "Scene Name:", fulldescriptor))
                    {
                        if (frm.ShowDialog() == DialogResult.OK)
                        {
                            // Now update Journey file.
                            si.SceneName = frm.NewFilename;
                            // The new absolute path from the dialog is turned back into a path
                            // relative to the journey's directory, so the SceneInfo keeps a
                            // relative path as before.
                            si.RelativePathName = FileSystem.GetRelativeScenePathNameFromAbsolute(Path.GetDirectoryName(currentJourneyFile.PathName), frm.NewFilePath);

                            // If the renamed scene is the one currently open, matched by GUID
                            // rather than by name, its open file object gets the new path as well,
                            // so it stays in step with the SceneInfo.
                            if ((currentSceneFile != null)
                                && (currentSceneFile.SceneGuid == si.SceneGuid))
                            {
                                currentSceneFile.PathName = frm.NewFilePath;
                            }
                            // Only the journey is marked dirty. The rename stays in memory until
                            // the user saves the journey, as the confirmation text warns.
                            SetJourneyDirtyStatus(true);
                            UpdateDialogTitle();
                            UpdateTreeViewDirtyStatus();
                        }
                    }
                }
            }
            catch( Exception ex )
            {
                // Exceptions from the dialog, the path conversion or the tree access are reported
                // here and go no further.
                ReportStandardException( ex );
            }
		}

		private void OnSceneSave(object sender, EventArgs e)
		{
            SaveCurrentSceneIfDirty();
		}

		/// <summary>
		/// Puts the viewport camera at the selected entity's position and a clone of its rotation.
		/// This sets the camera directly rather than through commandManager, and it then marks the
		/// scene dirty.
		/// </summary>
		private void OnSetCameraView( object sender, EventArgs e )
		{
            RenderableEntity entity;

			if(!(selectedEntityNode is RenderableEntity))
			{
				return;
			}

            entity = (RenderableEntity)selectedEntityNode;
            currentCamera.SetCameraTransformation(
                new Position(entity.Translation), (Vector3)entity.Rotation.Clone());
            MarkCurrentSceneDirty(true);
		}

		private void OnShowHideEntity(object sender, System.EventArgs e)
		{
            RenderableEntity renderEntity;
			if(!(selectedEntityNode is RenderableEntity))
			{
				return;
			}

            renderEntity = (RenderableEntity)selectedEntityNode;

            // Render is toggled through SetEntityRender by name. The check below reads the flag
            // after that call, so it clears the selection when the entity has just been hidden.
            SetEntityRender(renderEntity.Name, !renderEntity.Render);

			if(!renderEntity.Render)
			{
				SelectEntity(null);
			}
		}

		private void OnViewportContextMenuOpening(object sender, CancelEventArgs e)
		{
			// If the menu opens while the left button is still recorded as down, for example
			// during a drag, the drag state is dropped and the mode goes back to Select before the
			// check marks are set.
			if(leftButtonDown)
			{
				leftButtonDown = false;
				mouseMode = MouseMode.Select;
				UpdateMouseModeButtons();
			}
			contextWorldSelect.Checked = (mouseMode == MouseMode.Select);
			contextWorldMove.Checked = (mouseMode == MouseMode.Move);
			contextWorldRotate.Checked = (mouseMode == MouseMode.Rotate);
			contextWorldScale.Checked = (mouseMode == MouseMode.Scale);

			bool entityIsEditable;
			// Only interaction entities, NPCs, markers, cameras, splines, trigger volumes and
			// billboards count as editable. Even these are not editable while they are the entity
			// held in entityConstructionData.
			if(selectedEntityNode is InteractionEntity ||
			   selectedEntityNode is NPC ||
			   IsEntityAMarker(selectedEntityNode) ||
               IsEntityACamera(selectedEntityNode) ||
			   IsEntityASpline(selectedEntityNode) ||
			   IsEntityATriggerVolume(selectedEntityNode) ||
               IsEntityABillboard(selectedEntityNode))
			{
			    entityIsEditable = (selectedEntityNode != entityConstructionData.Entity);
			}
			else
			{
			    entityIsEditable = false;
			}

			contextWorldCloneSelected.Enabled = entityIsEditable;
			contextWorldDeleteSelected.Enabled = entityIsEditable;
            contextWorldEditSelected.Enabled = entityIsEditable;
			// The entity-dependent items are disabled first, so they stay off when nothing is
			// selected and the method returns early.
			contextWorldSnapDown.Enabled = false;
			contextWorldCentreCamera.Enabled = false;
			contextWorldZoomCamera.Enabled = false;
			contextWorldMatchEntityTransform.Enabled = false;
			contextWorldCameraView.Enabled = false;
			contextWorldEntityDisplayOptions.Enabled = false;

			if(selectedEntityNode == null)
			{
				return;
			}

			// The player start point can be snapped, centred on, zoomed to and matched even though
			// it can't be cloned, deleted or edited.
			bool canTransform = (entityIsEditable || (selectedEntityNode.Name == playerStartPointEntityName));
			contextWorldSnapDown.Enabled = canTransform;
			contextWorldCentreCamera.Enabled = canTransform;
			contextWorldZoomCamera.Enabled = canTransform;
			contextWorldMatchEntityTransform.Enabled = canTransform;
			contextWorldEntityDisplayOptions.Enabled = true;
			// Camera view is offered only when the selected entity's name is a key of the current
			// scene's CameraData.
			contextWorldCameraView.Enabled = currentSceneFile.CameraData.ContainsKey(selectedEntityNode.Name);
		}

		private void OnMouseModeSelect(object sender, System.EventArgs e)
		{
			mouseMode = MouseMode.Select;
			UpdateMouseModeButtons();
		}

		private void OnMouseModeMove(object sender, System.EventArgs e)
		{
			mouseMode = MouseMode.Move;
			UpdateMouseModeButtons();
		}

		private void OnMouseModeRotate(object sender, System.EventArgs e)
		{
			mouseMode = MouseMode.Rotate;
			UpdateMouseModeButtons();
		}

		private void OnMouseModeScale(object sender, System.EventArgs e)
		{
			mouseMode = MouseMode.Scale;
			UpdateMouseModeButtons();
		}

		/// <summary>
		/// The resting position is computed without moving the entity, and only the vertical gap
		/// goes into a MoveCommand. For example, Y 5 above a surface at Y 2 gives diffDown -3 and
		/// Direction(0, -3, 0). A zero gap issues no command at all.
		/// </summary>
		private void OnSnapSelectedDown( object sender, EventArgs e )
		{
            RenderableEntity re = selectedEntityNode as RenderableEntity;
			if(re == null)
				return;

			Vector3 vec3 = GetSnapDownPosition(re, theWorld.SceneGraph);
			float diffDown = vec3.Y - re.Translation.Y;

			if (diffDown != 0)
			{
				commandManager.DoCommand(
					new MoveCommand(theWorld.SceneGraph, re, this,
					new Direction(0, diffDown, 0)));
			}
		}

		/// <summary>
		/// Where the entity would rest if snapped down onto the scene below it; the entity itself
		/// is left where it is.
		/// </summary>
		private Vector3 GetSnapDownPosition(RenderableEntity entity, SceneGraph sceneGraph)
		{
			// SnapDown moves the entity itself, so its translation is saved first and put back
			// once the snapped position has been read.
			Position position = (Position)entity.Translation.Clone();
			CollisionGeometryContainer.SnapDown(entity, sceneGraph);
			// The snapped vector is cloned before the saved translation is assigned back over
			// Translation.
			Vector3 snapDownPosition = (Vector3)entity.Translation.Vector.Clone();
			entity.Translation = position;
			return snapDownPosition;
		}

		private void OnCentreCamera(object sender, EventArgs e)
		{
			CentreOnSelectedEntity();
		}

		private void OnZoomCamera(object sender, EventArgs e)
		{
			ZoomToSelectedEntity();
		}

		/// <summary>
		/// Makes the selected entity take another entity's transform, chosen from a list. The
		/// command receives per-axis differences (other minus this) for translation, rotation and
		/// scale. For example, this X 1 and other X 4 give x 3.
		/// </summary>
		private void OnMatchEntityTransformations(object sender, System.EventArgs e)
		{
			if(!(selectedEntityNode is RenderableEntity))
				return;
			using(EntityListForm form = new EntityListForm("", currentJourneyFile, currentSceneFile))
            {
                if (form.ShowDialog() == DialogResult.OK)
                {
                    string name = form.SelectedEntityName;


                    RenderableEntity thisEntity = (RenderableEntity)selectedEntityNode;
                    RenderableEntity otherEntity = (RenderableEntity)theWorld.SceneGraph.FindChildByName(name);
                    float x = otherEntity.Translation.X - thisEntity.Translation.X;
                    float y = otherEntity.Translation.Y - thisEntity.Translation.Y;
                    float z = otherEntity.Translation.Z - thisEntity.Translation.Z;
                    float rotX = otherEntity.Rotation.X - thisEntity.Rotation.X;
                    float rotY = otherEntity.Rotation.Y - thisEntity.Rotation.Y;
                    float rotZ = otherEntity.Rotation.Z - thisEntity.Rotation.Z;
                    float scaleX = otherEntity.Scale.X - thisEntity.Scale.X;
                    float scaleY = otherEntity.Scale.Y - thisEntity.Scale.Y;
                    float scaleZ = otherEntity.Scale.Z - thisEntity.Scale.Z;
                    TransformCommand command = new TransformCommand(this.theWorld.SceneGraph, thisEntity, this,
                        new Dratavex.Maths.Direction(x, y, z), new Dratavex.Maths.Vector3(rotX, rotY, rotZ),
                        new Dratavex.Maths.Vector3(scaleX, scaleY, scaleZ));
                    commandManager.DoCommand(command);
                    MarkSceneDirtyAndUpdateUI(currentSceneFile);
                }
            }
		}


		/// <summary>
		/// Switches the five transform-mode toolbar buttons on or off together.
		/// </summary>
		private void SetTransformEntityMenuItemStatus(bool status)
		{
			this.toolStripButtonMove.Enabled = status;
			this.toolStripButtonRotate.Enabled = status;
			this.toolStripButtonScale.Enabled = status;
			this.toolStripButtonSelect.Enabled = status;
			this.toolStripButtonSnap.Enabled = status;
		}


		private void OnCameraModeContextMenuOpening(object sender, CancelEventArgs e)
		{
			bool setToCameraTransform;

			// Does the same drag reset as the viewport menu. Both camera items then need the
			// selected entity's name to be in CameraData, and both are off when nothing is
			// selected.
			if(leftButtonDown)
			{
				leftButtonDown = false;
				mouseMode = MouseMode.Select;
				UpdateMouseModeButtons();
			}

            contextCameraSetCameraToCurrentView.Enabled = false;
			if(selectedEntityNode == null)
			{
                contextCameraSetCameraTransform.Enabled = false;
				return;
			}

			setToCameraTransform = currentSceneFile.CameraData.ContainsKey(selectedEntityNode.Name);
			contextCameraSetCameraTransform.Enabled = setToCameraTransform;
			contextCameraSetCameraToCurrentView.Enabled = setToCameraTransform;
		}



		private void OnSetCameraTransformToCurrentCameraTransform(object sender, EventArgs e)
		{
			RenderableEntity re;
			float x, y, z, rotX, rotY, rotZ;
			TransformCommand command;

			if(!(selectedEntityNode is RenderableEntity))
			{
				return;
			}

			re = (RenderableEntity)selectedEntityNode;
			// The differences are camera minus entity, so an entity at X 2 with the camera at X 7
			// gets x 5. The scale difference is zero, so only position and rotation are sent.
			x = currentCamera.Translation.X - re.Translation.X;
			y = currentCamera.Translation.Y - re.Translation.Y;
			z = currentCamera.Translation.Z - re.Translation.Z;
			rotX = currentCamera.Rotation.X - re.Rotation.X;
			rotY = currentCamera.Rotation.Y - re.Rotation.Y;
			rotZ = currentCamera.Rotation.Z - re.Rotation.Z;
			command = new TransformCommand(theWorld.SceneGraph, re, this,
				new Direction(x, y, z), new Vector3(rotX, rotY, rotZ), new Vector3(0, 0, 0));

			commandManager.DoCommand(command);
			MarkSceneDirtyAndUpdateUI(currentSceneFile);
		}

		/// <summary>
		/// Enables or disables the file, editor, undo/redo, creation and transform toolbar items,
		/// along with their separators, all from one flag.
		/// </summary>
		private void SetToolStripMenuEnabled(bool enable)
		{

			toolStripNewLJ.Enabled = enable;
			toolStripOpenLJ.Enabled = enable;
			toolStripSaveAll.Enabled = enable;
			toolStripPublishLJ.Enabled = enable;
			toolStripExportLJ.Enabled = enable;
			toolStripButtonRunPlayer.Enabled = enable;
			toolStripSeparator3.Enabled = enable;
			
			toolStripButtonEntityList.Enabled = enable;
			toolStripButtonSettings.Enabled = enable;
			toolStripButtonVariableEditor.Enabled = enable;

			toolStripButtonUndo.Enabled = enable;
			toolStripButtonRedo.Enabled = enable;
			toolStripSeparator22.Enabled = enable;



			toolStripButtonScale.Enabled = enable;
			toolStripSeparator14.Enabled = enable;
			toolStripButtonSnap.Enabled = enable;
			toolStripSeparator11.Enabled = enable;
			toolStripButtonCreateInteraction.Enabled = enable;
			toolStripButtonCreateNPC.Enabled = enable;
			toolStripButtonCreateObject.Enabled = enable;
			toolStripButtonCreateMarker.Enabled = enable;
			toolStripButtonCreateCamera.Enabled = enable;
			toolStripButtonCreateSpline.Enabled = enable;
			toolStripButtonCreateTriggerVolume.Enabled = enable;
            toolStripButtonCreateBillboard.Enabled = enable;

            toolStripSeparator20.Enabled = enable;
			toolStripButtonInteractionEditor.Enabled = enable;
			toolStripButtonLogicEditor.Enabled = enable;

			toolStripButtonMove.Enabled = enable;
			toolStripButtonRotate.Enabled = enable;
			toolStripButtonSelect.Enabled = enable;

		}

		private void OnMoveSceneToTop(object sender, System.EventArgs e)
		{
			TreeNode tn = this.treeViewLJExplorer.SelectedNode;		// Currently selected node on Journey Explorer
			TreeNode parentTn, newNode;

			parentTn = tn.Parent;
			tn.Remove();

			// Inserts a new node at index 0 with the old text as both key and label, and carries
			// the Tag over so the SceneInfo stays attached.
			newNode = parentTn.Nodes.Insert(0, tn.Text, tn.Text);
			newNode.Tag = tn.Tag;

			// Highlight the selected node (Dratavex.Forms.TreeView.SelectedNode) of your treeview.
			this.treeViewLJExplorer.SelectedNode = newNode;
			// Rebuilds the scene info list from the tree, so the list follows the new node order.
			UpdateSceneInfoListFromTreeControl();
		}

		private void OnMoveSceneUp(object sender, System.EventArgs e)
		{
			TreeNode tn = this.treeViewLJExplorer.SelectedNode;		// Currently selected node on Journey Explorer
			TreeNode swapedTn;

			// Swaps the node with its previous sibling under the same parent. The returned node is
			// the one selected afterwards.
			swapedTn = Dratavex.Forms.TreeView.SwapChildNodes(tn.Parent, tn, tn.PrevNode);

			// Highlight the selected node (Dratavex.Forms.TreeView.SelectedNode) of your treeview.
			this.treeViewLJExplorer.SelectedNode = swapedTn;
			// As in OnMoveSceneToTop, the scene info list is rebuilt from the reordered tree.
			UpdateSceneInfoListFromTreeControl();

		}

		#endregion
	}
}
