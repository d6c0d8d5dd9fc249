/*
 * Clones trigger volumes, cameras and splines in the editor scene. Each handler first looks up the
 * source entity's data in the current scene file by entity name. If there is no entry, it shows an
 * error dialog and stops. Otherwise it opens the matching wizard in clone mode, and only when the
 * wizard returns OK does it build a new entity under the wizard's new name, give it the model and
 * geometry for its kind, run an add command through the command manager and select the result.
 * Trigger volumes and cameras are copied with EntityCloner, while splines are rebuilt from a
 * copied SplineData.
 */
#region using directives

using System.IO;
using System.Windows.Forms;

using ICSharpCode.SharpZipLib.Zip;

using Dratavex.Engine;
using Dratavex.Maths;
using Dratavex.IO;
using Dratavex.Utils;
using Dratavex.Theme;
using Dratavex.Asset;

using JalleNix.Commands;

#endregion

namespace JalleNix
{
    /// <summary>
    /// Summary description for MainForm.
    /// </summary>
    public partial class MainForm : Dratavex.Theme.Form
    {
        /// <summary>
        /// Clone a selected trigger volume
        /// </summary>
        /// <param name="entityToClone">The trigger volume to clone</param>
        private void OnCloneTriggerVolume(RenderableEntity entityToClone)
        {
            // The data dictionary is keyed by entity name, so checking first keeps the indexer
            // below from throwing for an entity that has no entry.
            if (currentSceneFile.TriggerVolumeData.ContainsKey(entityToClone.Name) == false)
            {
                // Displaying error message box to inform user
                DratavexTemplate.DarkMessageBox darkMessageBox = new DratavexTemplate.DarkMessageBox("Data for " + entityToClone.Name + " doesn't exist!", "Error");
                darkMessageBox.ShowDialog();

                return;
            }

            TriggerVolumeData triggerVolumeData = currentSceneFile.TriggerVolumeData[entityToClone.Name];

            // The using block disposes the wizard once the modal dialog closes, whether the user
            // confirms or cancels.
            using (NewTriggerVolumeWizardForm form = new NewTriggerVolumeWizardForm(NewTriggerVolumeWizardForm.FormMode.Clone, entityToClone.Name, triggerVolumeData))
            {
                if (form.ShowDialog() == DialogResult.OK)
                {
                    // The copy takes the wizard's new name, so it gets its own key and does not
                    // collide with the source's data entry.
                    RenderableEntity triggerVolumeEntity = EntityCloner.Clone(entityToClone, form.NewEntityName);
                    triggerVolumeEntity.RenderBoundingBox = false;

                    // The shape is read from the wizard's edited data rather than the source data,
                    // so changing the shape in the wizard changes the asset. Any shape other than
                    // Cube falls to the cylinder asset.
                    if (form.TriggerVolumeData.Shape == TriggerVolumeData.TriggerVolumeShape.Cube)
                    {
                        AssignModelToRenderableEntity(triggerVolumeEntity, triggerVolumeCubeAssetName);
                        AssignGeometryToRenderableEntity(triggerVolumeEntity, triggerVolumeCubeAssetName);
                    }
                    else
                    {
                        AssignModelToRenderableEntity(triggerVolumeEntity, triggerVolumeCylinderAssetName);
                        AssignGeometryToRenderableEntity(triggerVolumeEntity, triggerVolumeCylinderAssetName);
                    }

                    // The wizard's edited data, not the source's, is handed to the command, and
                    // the command adds the entity to the scene graph rather than this method
                    // adding it directly.
                    AddTriggerVolumeCommand addTriggerVolume = new AddTriggerVolumeCommand(theWorld.SceneGraph, triggerVolumeEntity, this, form.TriggerVolumeData, AddTriggerVolumeCommand.CreationMode.AddToSceneGraph);
                    commandManager.DoCommand(addTriggerVolume);

                    SelectEntity(triggerVolumeEntity);
                }
            }
        }

        /// <summary>
        /// Clone a selected camera
        /// </summary>
        /// <param name="entityToClone">The camera to clone</param>
        private void OnCloneCamera(RenderableEntity entityToClone)
        {
            if (currentSceneFile.CameraData.ContainsKey(entityToClone.Name) == false)
            {
                // Displaying error message box to inform user
                DratavexTemplate.DarkMessageBox darkMessageBox = new DratavexTemplate.DarkMessageBox("Data for " + entityToClone.Name + " doesn't exist!", "Error");
                darkMessageBox.ShowDialog();

                return;
            }

            CameraData cameraData = currentSceneFile.CameraData[entityToClone.Name];

            using (NewCameraWizardForm form = new NewCameraWizardForm(NewCameraWizardForm.FormMode.Clone, entityToClone.Name, cameraData))
            {
                if (form.ShowDialog() == DialogResult.OK)
                {
                    RenderableEntity cameraEntity = EntityCloner.Clone(entityToClone, form.NewEntityName);
                    cameraEntity.RenderBoundingBox = false;
                    AssignModelToRenderableEntity(cameraEntity, cameraAssetName);
                    AssignGeometryToRenderableEntity(cameraEntity, cameraAssetName);

                    // This command gets an empty string in this argument and no CameraData, so the
                    // wizard contributes only the new name to the clone.
                    AddCameraCommand addCamera = new AddCameraCommand(theWorld.SceneGraph, cameraEntity, this, "", AddCameraCommand.CreationMode.AddToSceneGraph);
                    commandManager.DoCommand(addCamera);

                    SelectEntity(cameraEntity);
                }
            }
        }

        /// <summary>
        /// Clone a selected spline
        /// </summary>
        /// <param name="entityToClone">The spline to clone</param>
        private void OnCloneSpline(RenderableEntity entityToClone)
        {
            if (currentSceneFile.SplineData.ContainsKey(entityToClone.Name) == false)
            {
                // Displaying error message box to inform user
                DratavexTemplate.DarkMessageBox darkMessageBox = new DratavexTemplate.DarkMessageBox("Data for " + entityToClone.Name + " doesn't exist!", "Error");
                darkMessageBox.ShowDialog();

                return;
            }

            SplineData splineData = currentSceneFile.SplineData[entityToClone.Name];

            using (NewSplineWizardForm form = new NewSplineWizardForm(NewSplineWizardForm.FormMode.Clone, entityToClone.Name, splineData))
            {
                if (form.ShowDialog() == DialogResult.OK)
                {
                    // Splines are created fresh rather than passed to EntityCloner, and their
                    // transform and points come from the source SplineData rather than from the
                    // entity or the wizard.
                    SplineEntity spline = EntityContainer.CreateSplineEntity(form.NewEntityName);

                    SplineData newSplineData = new SplineData(form.NewEntityName);
                    // Each transform value goes through Clone() instead of assigning the source's
                    // references to the new data.
                    newSplineData.Translation = (Dratavex.Maths.Position)splineData.Translation.Clone();
                    newSplineData.RotationAngles = (Vector3)splineData.RotationAngles.Clone();
                    newSplineData.Scale = (Vector3)splineData.Scale.Clone();
                    foreach (SplinePointData pointData in splineData.Points)
                    {
                        // Null entries in the source point list are skipped, so the clone can end
                        // up with fewer points than the source.
                        if (pointData == null)
                        {
                            continue;
                        }

                        SplinePointData splinePointData = new SplinePointData(pointData);
                        // After the copy constructor, the translation is replaced with a new
                        // Position built from the source's X, Y and Z, so the point does not hold
                        // the source's position object.
                        splinePointData.Translation = new Dratavex.Maths.Position(pointData.Translation.X, pointData.Translation.Y, pointData.Translation.Z);

                        newSplineData.Points.Add(splinePointData);
                    }

                    AssignModelToRenderableEntity(spline, splineAssetName);
                    AssignGeometryToRenderableEntity(spline, splineAssetName);

                    // The entity transform is taken from the new data, so the entity and its data
                    // start with equal values.
                    spline.Translation = (Dratavex.Maths.Position)newSplineData.Translation.Clone();
                    spline.Rotation = (Vector3)newSplineData.RotationAngles.Clone();
                    spline.Scale = (Vector3)newSplineData.Scale.Clone();

                    // Builds the entity's points from the copied data, which holds only the
                    // non-null source points.
                    PopulateSplineEntityPoints(newSplineData, spline);

                    AddSplineCommand addSpline = new AddSplineCommand(theWorld.SceneGraph, spline, newSplineData, this, AddSplineCommand.CreationMode.AddToSceneGraph);
                    commandManager.DoCommand(addSpline);

                    // Selection happens after the command has run, so it targets the entity the
                    // command added.
                    SelectEntity(spline);
                }
            }
        }
    }
}
