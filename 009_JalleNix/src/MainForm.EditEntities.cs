using System;
using System.Collections.Generic;
using System.Drawing;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace JalleNix
{
	public partial class MainForm : Dratavex.Theme.Form
	{
		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
        private void OnEditMarker(Dratavex.Engine.RenderableEntity entityToEdit)
        {
			// The scene file's marker table is keyed by entity name, so the entity and its data
			// must always be renamed together.
			Dratavex.IO.MarkerData markerData = currentSceneFile.MarkerData[ entityToEdit.Name ];

			using (NewMarkerWizardForm wizardForm = new NewMarkerWizardForm( NewMarkerWizardForm.FormMode.Edit, entityToEdit.Name, markerData ))
			{
				if (wizardForm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
				{
					// Logic references are updated first, while the old name is still the one
					// stored in the logic database.
					if (entityToEdit.Name != wizardForm.NewEntityName)
					{
						string oldName = entityToEdit.Name;
						string newName = wizardForm.NewEntityName;

						// Rename all entity references
						logicDatabase.UpdateEntityReferences( oldName, newName );
					}
					
					if (entityToEdit.Name != wizardForm.NewEntityName)
					{
						// The dictionary key must change with the name; removing under the old key
						// before adding keeps a single entry, and Add throws if the new name is
						// already in use.
						currentSceneFile.MarkerData.Remove( markerData.Name );
						
						markerData.Name = wizardForm.NewEntityName;
						
						currentSceneFile.MarkerData.Add( wizardForm.NewEntityName, markerData );

						// The entity is renamed last, since the comparisons above rely on it still
						// carrying the old name.
						Dratavex.Engine.EntityContainer.RenameEntity( entityToEdit, wizardForm.NewEntityName );

						UpdateSelectedNodeDetails();
						MarkCurrentSceneDirty(true);
					}
				}
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
        private void OnEditTriggerVolume(Dratavex.Engine.RenderableEntity entityToEdit)
        {
			Dratavex.IO.TriggerVolumeData triggerVolumeData = currentSceneFile.TriggerVolumeData[ entityToEdit.Name ];

			using (NewTriggerVolumeWizardForm wizardForm = new NewTriggerVolumeWizardForm( NewTriggerVolumeWizardForm.FormMode.Edit, entityToEdit.Name, triggerVolumeData ))
			{
				if (wizardForm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
				{
					if (entityToEdit.Name != wizardForm.NewEntityName)
					{
						string oldName = entityToEdit.Name;
						string newName = wizardForm.NewEntityName;

						// Rename all entity references
						logicDatabase.UpdateEntityReferences( oldName, newName );
					}
					
					// Model and geometry must both be switched to the new shape's asset, and the
					// octree rebuilt so spatial queries see the new bounds.
					if (triggerVolumeData.Shape != wizardForm.TriggerVolumeData.Shape)
					{
						// Re-assign geometry as the shape has been changed during editing
						string geometryName = triggerVolumeCubeAssetName;
						if (wizardForm.TriggerVolumeData.Shape == Dratavex.IO.TriggerVolumeData.TriggerVolumeShape.Cylinder)
						{
							geometryName = triggerVolumeCylinderAssetName;
						}

						AssignModelToRenderableEntity( entityToEdit, geometryName );

						AssignGeometryToRenderableEntity( entityToEdit, geometryName );

						// Rebuilding the octree after the geometry change keeps picking and
						// culling consistent with the new shape.
						theWorld.SceneGraph.RebuildOctree();
					}
								
					if (entityToEdit.Name != wizardForm.NewEntityName)
					{
						// The entry is added from the wizard's data, but the old object's name is
						// set afterwards; the wizard's copy is what the scene keeps, as the
						// assignment below confirms.
						currentSceneFile.TriggerVolumeData.Remove( triggerVolumeData.Name );
						currentSceneFile.TriggerVolumeData.Add( wizardForm.NewEntityName, wizardForm.TriggerVolumeData );
						triggerVolumeData.Name = wizardForm.NewEntityName;
						
						Dratavex.Engine.EntityContainer.RenameEntity( entityToEdit, wizardForm.NewEntityName );

						UpdateSelectedNodeDetails();
					}

					// Runs on every accepted edit, renamed or not, so shape and other changes made
					// in the wizard reach the scene file under the current name.
					currentSceneFile.TriggerVolumeData[ wizardForm.NewEntityName ] = wizardForm.TriggerVolumeData;
					MarkCurrentSceneDirty(true);
				}	
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
        private void OnEditCamera(Dratavex.Engine.RenderableEntity entityToEdit)
        {
			Dratavex.IO.CameraData cameraData = currentSceneFile.CameraData[ entityToEdit.Name ];

			using (NewCameraWizardForm wizardForm = new NewCameraWizardForm( NewCameraWizardForm.FormMode.Edit, entityToEdit.Name, cameraData ))
			{
				if (wizardForm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
				{
					string oldName = entityToEdit.Name;
					string newName = wizardForm.NewEntityName;

					if (oldName != newName)
					{
						// Rename all entity references
						logicDatabase.UpdateEntityReferences( oldName, newName );
					}
					
					if (entityToEdit.Name != wizardForm.NewEntityName)
					{
						// Removal uses the entity's current name, which has not been renamed yet
						// at this point.
						currentSceneFile.CameraData.Remove( entityToEdit.Name );
						currentSceneFile.CameraData.Add( wizardForm.NewEntityName, cameraData );

						Dratavex.Engine.EntityContainer.RenameEntity( entityToEdit, wizardForm.NewEntityName );
						UpdateSelectedNodeDetails();
						MarkCurrentSceneDirty(true);
					}
				}
			}
		}

        /// <summary>
        /// To get a ray through the scene in the view direction both the x unit and y unit are recalculated only according to the z unit value of 1. The 
        /// x unit plane is already the same as the viewVector because of the rotation but the Y unit is constrained to the viewVector value by dividing it 
        /// by matrix row (1, 1) eliminating the cameras real y field of view effect. Then to remove the z rotation the view vector is transformed by the 
        /// inverse viewMatrix again.
        /// </summary>
		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
        private bool GetMouseIntersectionWithXZPlane(float mouseX, float mouseY, float xzPlaneY, ref Dratavex.Maths.Position intersectionPosition)
        {
			// Get orientation
			Dratavex.Maths.UnitDirection orientation = new Dratavex.Maths.UnitDirection(
				mouseX / currentCamera.EngineCamera.ProjectionMatrix.M11,
				mouseY / currentCamera.EngineCamera.ProjectionMatrix.M22,
				1);

			Dratavex.Maths.Matrix4 viewMatrixInverse = Dratavex.Maths.Matrix4.BuildInverse43(currentCamera.EngineCamera.ViewMatrix);
			Dratavex.Maths.Direction rayDirection = orientation * viewMatrixInverse;

			// We check the whether the ray is pointing vertically since the code below assumes 
			// that the ray is pointing towards the xz plane
			this.ConstrainRayDirection(rayDirection);

			// The place where the ray hits the xz plane
			intersectionPosition = currentCamera.EngineCamera.Translation + (rayDirection * ((xzPlaneY - currentCamera.EngineCamera.Translation.Y) / rayDirection.Vector.Y));
			// Clamping keeps a near-horizontal ray, whose Y was nudged to the minimum, from
			// producing a point far outside the world bounds.
			intersectionPosition.Constrain(minimumWorldPosition, maximumWorldPosition);

			// The intersection position has already been written and clamped before this check, so
			// callers receive a position even when false is returned.
			if (rayDirection.Y > 0)
			{
				// The camera is pointing upwards which causes a problem 
				// with the following intersection logic
				return false;
			}

			// A camera below the plane would only meet it with an upward ray, which the check
			// above already rejects; this keeps the result false either way.
			if (currentCamera.EngineCamera.Translation.Y < xzPlaneY)
			{
				// The camera is below the XZ plane - so no good
				return false;
			}

            // Scene hit test on XZ plane
            foreach (Dratavex.Engine.Node node in theWorld.SceneGraph.Children)
            {
				if (node is Dratavex.Engine.RenderableEntity)
				{
					Dratavex.Engine.RenderableEntity entity = (Dratavex.Engine.RenderableEntity)node;

					// Check whether the position is outside the entity's radius.
					if (intersectionPosition.X >= entity.Translation.X + entity.BoundingRadius)
						continue;
					if (intersectionPosition.Z <= entity.Translation.Z - entity.BoundingRadius)
						continue;
					if (intersectionPosition.X <= entity.Translation.X - entity.BoundingRadius || intersectionPosition.Z >= entity.Translation.Z + entity.BoundingRadius)
						continue;

					return true;
				}
			}
			return false;
		}

        [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
        private bool GetMouseIntersectionWithWorld(int mouseX, int mouseY, ref Dratavex.Maths.Position intersectPosition)
        {
			Dratavex.Maths.UnitDirection rayDirection;

			// With nothing selected the name stays empty, so no hit is skipped.
			string selectedNodeName = "";
			Dratavex.Engine.RenderableEntity selectedRenderableEntity = (Dratavex.Engine.RenderableEntity)this.selectedEntityNode;
			if (selectedRenderableEntity != null)
				selectedNodeName = selectedRenderableEntity.Name;

			// Figure out where the cursor points to
			System.Collections.Generic.List<Dratavex.Engine.IntersectionResult> intersectionResults = theWorld.IntersectionTest(mouseX, mouseY, 0);
			
			// Get directions
			System.Drawing.Point mouseCursorPosition = new System.Drawing.Point(mouseX, mouseY);

			System.Drawing.PointF perspectiveCoord = GetPerspectivePosFromScreenPos(mouseCursorPosition);

			// Get orientation
			Dratavex.Maths.UnitDirection orientation = new Dratavex.Maths.UnitDirection(
				perspectiveCoord.X / currentCamera.EngineCamera.ProjectionMatrix.M11,
				perspectiveCoord.Y / currentCamera.EngineCamera.ProjectionMatrix.M22,
				1);

			// Get ray stuff
			Dratavex.Maths.Matrix4 viewMatrixInverse = Dratavex.Maths.Matrix4.BuildInverse43(currentCamera.EngineCamera.ViewMatrix);
			Dratavex.Maths.Direction rotatedRayDirection = orientation * viewMatrixInverse;

			// Set directions
			rayDirection = rotatedRayDirection.Normalise();

            foreach (Dratavex.Engine.IntersectionResult intersectionObject in intersectionResults)
            {
				// The selected entity is skipped so that a dragged object does not hit itself;
				// results are taken in the order the world returns them and the first other entity
				// wins.
				if (selectedNodeName != intersectionObject.Entity.Name)
				{
					// The intersection test reports squared distance, so a value of 25 places the
					// point 5 units along the normalised ray.
					float distance = (float)Math.Sqrt(intersectionObject.SquaredDistance);
	
					// The intersection point is everything here
					intersectPosition = currentCamera.EngineCamera.Translation + (rayDirection * distance);

					// Rounding snaps the height to whole units, so a hit at Y 2.6 is placed at 3.
					intersectPosition.Y = (float)Math.Round(intersectPosition.Y);
					
					return true;
				}	
			}
			return false;
		}

		/// <summary>
		/// We make sure the ray direction is not just pointing straight up or straight down.
		/// If the ray is in fact pointing straight up or down, this method nudges it so that 
		/// we do not have to deal with rays that are pointing straight up / down.
		/// If this method is not used, we will encounter a lot of numerical error / instability issue
		/// in the GetMouseIntersectionWithXZPlane as the ray direction's Y (vertical) component
		/// approaches zero.
		/// </summary>
		/// <param name="rayDirection">The ray direction to constrain.</param>
		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
        private void ConstrainRayDirection(Dratavex.Maths.Direction rayDirection)
        {
			// A Y of exactly zero is treated as upward and raised to the positive minimum, so the
			// division by Y in the intersection never divides by zero.
			if (rayDirection.Y >= 0)
			{
				if (rayDirection.Y < minimumIntersectRayY)
				{
					rayDirection.Y = minimumIntersectRayY;
				}
			}
			else if (rayDirection.Y < 0 && rayDirection.Y > -minimumIntersectRayY)
			{
				rayDirection.Y = -minimumIntersectRayY;
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
        private void OnEditSpline(Dratavex.Engine.RenderableEntity entityToEdit)
        {
			Dratavex.IO.SplineData splineData = currentSceneFile.SplineData[ entityToEdit.Name ];

			using (NewSplineWizardForm wizardForm = new NewSplineWizardForm( NewSplineWizardForm.FormMode.Edit, entityToEdit.Name, splineData ))
			{
				if (wizardForm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
				{
					if (entityToEdit.Name != wizardForm.NewEntityName)
					{
						string oldName = entityToEdit.Name;
						string newName = wizardForm.NewEntityName;

						// Rename all entity references
						logicDatabase.UpdateEntityReferences( oldName, newName );
					}

					// Unlike the other editors, this re-keys and renames on every OK, even when
					// the name is unchanged; removing before adding means an unchanged name is
					// re-added without a duplicate-key error.
					currentSceneFile.SplineData.Remove( splineData.Name );
					splineData.Name = wizardForm.NewEntityName;
					currentSceneFile.SplineData.Add( wizardForm.NewEntityName, splineData );
					
					Dratavex.Engine.EntityContainer.RenameEntity( entityToEdit, wizardForm.NewEntityName );
					UpdateSelectedNodeDetails();
					MarkCurrentSceneDirty(true);
				}	
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
        private void OnEditNPC(Dratavex.Engine.NPC entityToEdit)
        {
			// A character is kept in one of two tables of the scene file, by entity name.
			if (currentSceneFile.NPCData.ContainsKey( entityToEdit.Name ))
			{
				Dratavex.IO.NPCData npcData = currentSceneFile.NPCData[ entityToEdit.Name ];

				using (NewNPCWizardForm wizardForm = new NewNPCWizardForm( currentJourneyFile, currentSceneFile, NewNPCWizardForm.FormMode.Edit, entityToEdit.Name, npcData ))
				{
					if (wizardForm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
					{
						bool characterChanged = npcData.CharacterFilePath != wizardForm.CharacterPathName;

						npcData.CharacterFilePath = wizardForm.CharacterPathName;
						npcData.IsCollidable = wizardForm.NewEntityIsCollidable;
						npcData.IsVisible = wizardForm.NewEntityIsVisible;
						npcData.RadarDisplay = wizardForm.RadarDisplay;
						npcData.InteractionDistance = wizardForm.NewEntityInteractionDistance;

						ApplyEntityEdit( entityToEdit, wizardForm.NewEntityName, currentSceneFile.NPCData, npcData.DisplayNameStringGuid, wizardForm.NewEntityDisplayName, characterChanged );
					}
				}
			}
			else if (currentSceneFile.SelrovelCharacterData.ContainsKey( entityToEdit.Name ))
			{
				Dratavex.IO.SelrovelCharacterData characterData = currentSceneFile.SelrovelCharacterData[ entityToEdit.Name ];

				using (NewNPCWizardForm wizardForm = new NewNPCWizardForm( currentJourneyFile, currentSceneFile, NewNPCWizardForm.FormMode.Edit, entityToEdit.Name, characterData ))
				{
					if (wizardForm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
					{
						bool characterChanged = characterData.CharacterFilePath != wizardForm.CharacterPathName;

						characterData.CharacterFilePath = wizardForm.CharacterPathName;
						characterData.IsCollidable = wizardForm.NewEntityIsCollidable;
						characterData.IsVisible = wizardForm.NewEntityIsVisible;
						characterData.RadarDisplay = wizardForm.RadarDisplay;
						characterData.InteractionDistance = wizardForm.NewEntityInteractionDistance;

						ApplyEntityEdit( entityToEdit, wizardForm.NewEntityName, currentSceneFile.SelrovelCharacterData, characterData.DisplayNameStringGuid, wizardForm.NewEntityDisplayName, characterChanged );
					}
				}
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
        private void OnEditObject(Dratavex.Engine.InteractionEntity entityToEdit)
        {
			Dratavex.IO.ObjectData objectData = currentSceneFile.ObjectData[ entityToEdit.Name ];

			using (NewObjectWizardForm wizardForm = new NewObjectWizardForm( currentJourneyFile, currentSceneFile, NewObjectWizardForm.FormMode.Edit, entityToEdit.Name, objectData ))
			{
				if (wizardForm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
				{
					bool objectChanged = objectData.ObjectFilePath != wizardForm.ObjectPathName;

					objectData.ObjectFilePath = wizardForm.ObjectPathName;
					currentSceneFile.LocalisedStringTable.EditLocaleString( currentJourneyFile.CurrentLocaleGuid, objectData.DescriptionStringGuid, wizardForm.NewEntityDescription );
					currentSceneFile.LocalisedStringTable.EditLocaleString( currentJourneyFile.CurrentLocaleGuid, objectData.InventoryDescriptionStringGuid, wizardForm.NewEntityInventoryDescription );
					objectData.IsCollectable = wizardForm.NewEntityIsCollectable;
					objectData.IsCollidable = wizardForm.NewEntityIsCollidable;
					objectData.IsVisible = wizardForm.NewEntityIsVisible;
					objectData.RadarDisplay = wizardForm.RadarDisplay;
					objectData.VideoResourceGuid = wizardForm.VideoResourceGuid;
					objectData.InteractionDistance = wizardForm.NewEntityInteractionDistance;

					ApplyEntityEdit( entityToEdit, wizardForm.NewEntityName, currentSceneFile.ObjectData, objectData.DisplayNameStringGuid, wizardForm.NewEntityDisplayName, objectChanged );
				}
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
        private void OnEditBillboard(Dratavex.Engine.RenderableEntity entityToEdit)
        {
			Dratavex.IO.BillboardData billboardData = currentSceneFile.BillboardData[ entityToEdit.Name ];

			using (NewBillboardWizardForm wizardForm = new NewBillboardWizardForm( currentJourneyFile, currentSceneFile, NewBillboardWizardForm.FormMode.Edit, entityToEdit.Name, billboardData ))
			{
				if (wizardForm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
				{
					string billboardFilePath = wizardForm.SelectedBillboardFile.PathName;
					bool billboardChanged = billboardData.BillboardFilePath != billboardFilePath;

					billboardData.BillboardFilePath = billboardFilePath;

					ApplyEntityEdit( entityToEdit, wizardForm.NewEntityName, currentSceneFile.BillboardData, billboardData.DisplayNameStringGuid, wizardForm.NewEntityDisplayName, billboardChanged );
				}
			}
		}

		/// <summary>
		/// The part every entity editor shares: the display name is set in the current locale, a
		/// new name is given to the logic references, the scene table and the entity, and a
		/// changed asset file rebuilds the world from the scene file, as a changed player
		/// character does.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
        private void ApplyEntityEdit(Dratavex.Engine.RenderableEntity entityToEdit, string newName, System.Collections.IDictionary sceneTable, Guid displayNameStringGuid, string displayName, bool assetChanged)
        {
			string oldName = entityToEdit.Name;

			currentSceneFile.LocalisedStringTable.EditLocaleString( currentJourneyFile.CurrentLocaleGuid, displayNameStringGuid, displayName );

			if (oldName != newName)
			{
				// Rename all entity references
				logicDatabase.UpdateEntityReferences( oldName, newName );

				object data = sceneTable[ oldName ];
				sceneTable.Remove( oldName );
				sceneTable.Add( newName, data );

				Dratavex.Engine.EntityContainer.RenameEntity( entityToEdit, newName );

				UpdateSelectedNodeDetails();
			}

			MarkCurrentSceneDirty(true);

			if (assetChanged)
			{
				SaveCurrentSceneIfDirty();
				EditScene(currentSceneInfo, currentSceneFile);
			}
		}

		// Returns true if the logic editor form is open and visible
		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
        private bool IsLogicEditorVisible()
		{
			// The form reference alone is not enough; a closed or disposed logic editor is absent
			// from OpenForms, so it is only reported visible while it is still open and shown.
			foreach (Form openForm in System.Windows.Forms.Application.OpenForms)
			{
				if (openForm == this.logicEditorForm && openForm.Visible)
					return true;
			}
			return false;
		}

		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
        private bool PublishJourney( JourneyExporter.Platform platform, 
												DependencyCollection dependancyCollection,
												FontHandler fontHandler)
		{
			// Publishes using the journey's current locale and the normal publishing context.
			return PublishJourney(platform, 
				currentJourneyFile.CurrentLocaleGuid,
				dependancyCollection, 
				ScenePublisher.PublishContext.Normal,
				fontHandler);
		}
	}
}
