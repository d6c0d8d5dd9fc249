using System;
using System.Windows.Forms;
using Dratavex.IO;
using Dratavex.Maths;
using Dratavex.Resource;
using Dratavex.Theme;
using Dratavex.Utils;
using JalleNix;
using JalleNix.Properties;
using ICSharpCode.SharpZipLib.Zip;
using ToolStripButton = Dratavex.Theme.ToolStripButton;
using ToolStripMenuItem = Dratavex.Theme.ToolStripMenuItem;
using ToolStripSeparator = Dratavex.Theme.ToolStripSeparator;

namespace JalleNix
{
    /// <summary>
    /// Main AT GUI
    /// </summary>
    public partial class MainForm : Dratavex.Theme.Form
    {
        //create billboard button
        /// <summary>
        ///Create a Billboard
        /// </summary>
        /// <param name="sender">Sender passed from the UI event</param>
        /// <param name="e">Event passed from the UI event</param>
        private void OnCreateBillboard( object sender, EventArgs e )
        {
            // The definition and billboard are built here and then hung on
            // entityConstructionData.Entity for placement.
            Dratavex.Engine.EntityDefinition newEntityDefinition;
            Dratavex.Engine.Billboard newBillboard;

            using( NewBillboardWizardForm billboardForm = new NewBillboardWizardForm( currentJourneyFile, currentSceneFile ) )
            {
                if( billboardForm.ShowDialog() == DialogResult.OK )
                {
                    //Defult create mouse mode is move, set this to select
                    mouseMode = MouseMode.Select;
                    // Setting the creation mode and disabling the main UI come before the entity
                    // is built and selected, so the other commands stay off while placement is in
                    // progress.
                    creationMode = CreationMode.CreateBillboard;
                    DisableMainUI();

                    // The definition name is the entity name with "_Definition" added, so "Sign01"
                    // gets "Sign01_Definition".
                    string entityDefinitionName = billboardForm.NewEntityName + "_Definition";
                    newEntityDefinition = Dratavex.Engine.EntityDefinitionContainer.CreateEntityDefinition( entityDefinitionName );
                    entityConstructionData.Entity = Dratavex.Engine.EntityContainer.CreateBillboardEntity( billboardForm.NewEntityName );

                    Dratavex.Engine.Material mat;

                    entityConstructionData.EntityName = billboardForm.NewEntityName;
                    entityConstructionData.Entity.Definition = newEntityDefinition;
                    entityConstructionData.EntityPathName = billboardForm.SelectedBillboardFile.PathName;
                    entityConstructionData.EntityDisplayName = billboardForm.NewEntityDisplayName;
                    // The material name is the billboard file name plus "Anim_" plus the name of
                    // its first animation. A file with no animations will throw here.
                    mat = Dratavex.Engine.Material.GetOrLoad( ( billboardForm.SelectedBillboardFile as CompiledBillboardFile ).MaterialDefinitionPath, ( billboardForm.SelectedBillboardFile.Name + "Anim_" + billboardForm.SelectedBillboardFile.Animations[0].Name ) );
                    newBillboard = new Dratavex.Engine.Billboard( theEngine, billboardForm.SelectedBillboardFile.Name, mat,
                        ( billboardForm.SelectedBillboardFile as CompiledBillboardFile ).texU, billboardForm.SelectedBillboardFile.texV,
                        billboardForm.SelectedBillboardFile.texWidth, billboardForm.SelectedBillboardFile.texHeight );
                    ( entityConstructionData.Entity as Dratavex.Engine.BillboardEntity ).Billboard = newBillboard;

                    // Every new billboard starts at a uniform scale of 20.
                    entityConstructionData.Entity.Scale = new Vector3( 20, 20, 20 );

                    theWorld.SceneGraph.AddChild( entityConstructionData.Entity );
                    SelectEntity( entityConstructionData.Entity );
                }
            }
        }

        /// <summary>
        /// Create a new marker
        /// </summary>
        /// <param name="sender">Sender passed from the UI event</param>
        /// <param name="e">Event passed from the UI event</param>
        private void OnCreateMarker( object sender, EventArgs e )
        {
            using( NewMarkerWizardForm newMarkerForm = new NewMarkerWizardForm() )
            {
                if( newMarkerForm.ShowDialog() == DialogResult.OK )
                {
                    //Defult create mouse mode is move, set this to select
                    mouseMode = MouseMode.Select;

                    // The entity is added to the scene graph directly, not through the command
                    // manager, and is left in creation mode for interactive placement.
                    creationMode = CreationMode.CreateMarker;
                    DisableMainUI();

                    entityConstructionData.Entity = Dratavex.Engine.EntityContainer.CreateRenderableEntity( newMarkerForm.NewEntityName);

                    //assign the old model to the new renderable entity
                    AssignModelToRenderableEntity( entityConstructionData.Entity, markerAssetName ); 
        
                    //assign the collision geometry to the new renderable entity
                    AssignGeometryToRenderableEntity( entityConstructionData.Entity, markerAssetName );
                    entityConstructionData.EntityName = newMarkerForm.NewEntityName;

                    //Add the entity to the world
                    theWorld.SceneGraph.AddChild( entityConstructionData.Entity );
                    SelectEntity( entityConstructionData.Entity );
                }
            }
        }

        /// <summary>
        /// Create a new marker at current editor camera
        /// </summary>
        /// <param name="sender">Sender passed from the UI event</param>
        /// <param name="e">Event passed from the UI event</param>
        private void OnCreateMarkerAtCurrentCamera(object sender, EventArgs e)
        {
            using (NewMarkerWizardForm newMarkerForm = new NewMarkerWizardForm())
            {
                if (newMarkerForm.ShowDialog() == DialogResult.OK)
                {
                    //Defult create mouse mode is move, set this to select
                    mouseMode = MouseMode.Select;
                    Dratavex.Engine.RenderableEntity markerEntity = Dratavex.Engine.EntityContainer.CreateRenderableEntity(newMarkerForm.NewEntityName);

                    //assign marker the same position and rotation as editor camera
                    markerEntity.Translation = (Position)currentCamera.Translation.Clone();
                    Vector3 rotationAngels = (Vector3)currentCamera.RotationAngles.Clone();
                    // This is 180/π, which converts the editor camera's radian angles to the
                    // degrees stored in Rotation.
                    float radToDeg = 57.29578f;
                    rotationAngels.X *= radToDeg;
                    rotationAngels.Y *= radToDeg;
                    rotationAngels.Z *= radToDeg;
                    // The angle wraps into 0-360 instead of being clamped. For example, -90
                    // degrees becomes 270, so a negative camera angle still gives the same facing.
                    rotationAngels.X = Clipper.ClipValueWithOverflow(rotationAngels.X, 0, 360); //rotation axis X: 0-360 loop
                    rotationAngels.Y = Clipper.ClipValueWithOverflow(rotationAngels.Y, 0, 360); //rotation axis Y: 0-360 loop
                    rotationAngels.Z = Clipper.ClipValueWithOverflow(rotationAngels.Z, 0, 360); //rotation axis Z: 0-360 loop
                    markerEntity.Rotation = rotationAngels;

                    //assign the old model to the new renderable entity
                    AssignModelToRenderableEntity(markerEntity, markerAssetName);
        
                    //assign the collision geometry to the new renderable entity
                    AssignGeometryToRenderableEntity(markerEntity, markerAssetName);

                    //move the marker one meter infront of the camera
                    currentCamera.Distance += 1.0f;

                    //Add the entity to the world
                    if (Dratavex.Engine.CollisionGeometryContainer.IsWithinWorld(markerEntity, theWorld.SceneGraph))
                    {
                        // This goes through the command manager instead of AddChild, so the
                        // placement can be undone. The marker is placed at once and no creation
                        // mode is entered.
                        JalleNix.Commands.AddMarkerCommand cmd = new JalleNix.Commands.AddMarkerCommand(theWorld.SceneGraph, markerEntity, this, markerAssetName, JalleNix.Commands.AddMarkerCommand.CreationMode.AddToSceneGraph);
                        commandManager.DoCommand(cmd);
                    }
                    else
                    {
                        // The entity was created in the container before the world check, so it is
                        // released by name here. Otherwise a later attempt with the same name
                        // would find it already registered.
                        Dratavex.Engine.EntityContainer.ReleaseEntity(newMarkerForm.NewEntityName);
                        MessageBox.Show("The current camera must be within the environment to create marker");
                    }
                }
            }
        }

        /// <summary>
        /// Create a new camera
        /// </summary>
        /// <param name="sender">Sender passed from the UI event</param>
        /// <param name="e">Event passed from the UI event</param>
        private void OnCreateCamera( object sender, EventArgs e )
        {
            using( NewCameraWizardForm newCameraForm = new NewCameraWizardForm() )
            {
                if( newCameraForm.ShowDialog() == DialogResult.OK )
                {
                    Dratavex.Engine.RenderableEntity cameraEntity = Dratavex.Engine.EntityContainer.CreateRenderableEntity( newCameraForm.NewEntityName );

                    //assign the new camera entity the same position and rotation of the AT editor camera
                    cameraEntity.Translation = (Position)currentCamera.Translation.Clone();
                    Vector3 rotationAngels = (Vector3)currentCamera.RotationAngles.Clone();
                    // This is the same radian-to-degree factor as in the marker-at-camera path, so
                    // both kinds of entity take the editor camera's facing the same way.
                    float radToDeg = 57.29578f;
                    rotationAngels.X *= radToDeg;
                    rotationAngels.Y *= radToDeg;
                    rotationAngels.Z *= radToDeg;
                    // The angle wraps into 0-360 instead of being clamped, so -90 becomes 270.
                    rotationAngels.X = Clipper.ClipValueWithOverflow(rotationAngels.X, 0, 360); //rotation axis X: 0-360 loop
                    rotationAngels.Y = Clipper.ClipValueWithOverflow(rotationAngels.Y, 0, 360); //rotation axis Y: 0-360 loop
                    rotationAngels.Z = Clipper.ClipValueWithOverflow(rotationAngels.Z, 0, 360); //rotation axis Z: 0-360 loop
                    cameraEntity.Rotation = rotationAngels;

                    //assign the old model to the new renderable entity
                    AssignModelToRenderableEntity(cameraEntity, cameraAssetName);
        
                    //assign the collision geometry to the new renderable entity
                    AssignGeometryToRenderableEntity(cameraEntity, cameraAssetName);

                    //move the new camera entity 1 meter in front of the AT editor camera
                    currentCamera.Distance += 1.0f;

                    //first, we check if the entity can be put within the world correctly, if not, do not create the entity

                    //check if mouse in within the world, if not then use viewport's center
                    Position mousePosition = (Position)currentCamera.Translation.Clone();
                    // The viewport-centre ray test and the containment test are OR-ed, so the
                    // camera is accepted if either one passes. mousePosition is only an out value
                    // here and is not used afterwards.
                    bool newEntityPosValid = GetMouseIntersectionWithWorld( viewport.Width / 2, viewport.Height / 2, ref mousePosition );
                    newEntityPosValid |= Dratavex.Engine.CollisionGeometryContainer.IsWithinWorld( cameraEntity, theWorld.SceneGraph );

                    if( newEntityPosValid == true )
                    {
                        //do the command to add the camera to the world
                        JalleNix.Commands.AddCameraCommand cmd = new JalleNix.Commands.AddCameraCommand( this.theWorld.SceneGraph, cameraEntity, this, cameraAssetName, JalleNix.Commands.AddCameraCommand.CreationMode.AddToSceneGraph );

                        // The command adds the camera to the scene graph, so no creation mode or
                        // DisableMainUI is used on this path.
                        this.commandManager.DoCommand( cmd );
                    }
                    else
                    {
                        //inform the user they need ot select a valid place to put in the camera 
                        MessageBox.Show( "Camera must be within the environment or looking into the environment" );
                    }
                }
            }
        }

        /// <summary>
        /// Create a new spline
        /// </summary>
        /// <param name="sender">Sender passed from the UI event</param>
        /// <param name="e">Event passed from the UI event</param>
        private void OnCreateSpline( object sender, EventArgs e )
        {
            using( NewSplineWizardForm newSplineForm = new NewSplineWizardForm() )
            {
                if( newSplineForm.ShowDialog() == DialogResult.OK )
                {
                    //Defult create mouse mode is move, set this to select
                    mouseMode = MouseMode.Select;

                    creationMode = CreationMode.CreateSpline;
                    DisableMainUI();

                    // The spline placeholder is reused by its fixed name if it already exists.
                    // Creating it again would register a second entity under the same name.
                    if( Dratavex.Engine.EntityContainer.GetEntity( "SplinePlaceTemp" ) == null )
                    {
                        //Temp creation of spline place holder.  
                        entityConstructionData.Entity = Dratavex.Engine.EntityContainer.CreateRenderableEntity( "SplinePlaceTemp" );
                    }
                    else
                    {
                        entityConstructionData.Entity = (Dratavex.Engine.RenderableEntity)Dratavex.Engine.EntityContainer.GetEntity( "SplinePlaceTemp" );
                    }
                    entityConstructionData.EntityName = newSplineForm.NewEntityName;

                    //currently the spine only uses the name
                    currentSplineData = new SplineData( newSplineForm.NewEntityName );

                    mouseMode = MouseMode.Select;

                    //the user is about to create a custom dialog cancel need to reselect the marker and 
                    //cleat the selection grid

                    //deselect / hide the move widget
                    SelectEntity( null );
                }
            }
        }

        /// <summary>
        /// Create a new trigger volume
        /// </summary>
        /// <param name="sender">Sender passed from the UI event</param>
        /// <param name="e">Event passed from the UI event</param>
        private void OnCreateTriggerVolume( object sender, EventArgs e )
        {
            using( NewTriggerVolumeWizardForm newTriggerVolumeForm = new NewTriggerVolumeWizardForm() )
            {
                if( newTriggerVolumeForm.ShowDialog() == DialogResult.OK )
                {
                    string assetName;

                    //Defult create mouse mode is move, set this to select
                    mouseMode = MouseMode.Select;

                    // The wizard's trigger volume data is kept on the form for the placement step
                    // that follows.
                    currentTriggerVolumeData = newTriggerVolumeForm.TriggerVolumeData;

                    // DisableMainUI runs before the entity is built, like the other interactive
                    // create paths.
                    creationMode = CreationMode.CreateTriggerVolume;
                    DisableMainUI();

                    entityConstructionData.Entity = Dratavex.Engine.EntityContainer.CreateRenderableEntity( newTriggerVolumeForm.NewEntityName );

                    // The cube asset is the default; only the CYLINDER shape switches to the
                    // cylinder asset.
                    assetName = triggerVolumeCubeAssetName;
                    if( newTriggerVolumeForm.TriggerVolumeData.Shape == TriggerVolumeData.TriggerVolumeShape.Cylinder )
                    {
                        assetName = triggerVolumeCylinderAssetName;
                    }

                    //assign the old model to the new renderable entity
                    AssignModelToRenderableEntity( entityConstructionData.Entity, assetName );

                    //assign the collision geometry to the new renderable entity
                    AssignGeometryToRenderableEntity( entityConstructionData.Entity, assetName );

                    entityConstructionData.EntityName = newTriggerVolumeForm.NewEntityName;

                    //Add the entity to the world
                    theWorld.SceneGraph.AddChild( entityConstructionData.Entity );
                    SelectEntity( entityConstructionData.Entity );
                }
            }
        }

        // set create menu item status
        private void SetCreateMenuItemStatus( bool status )
        {
            //object
            toolStripButtonCreateObject.Enabled = menuCreateObject.Enabled = status;
            //NPC
            toolStripButtonCreateNPC.Enabled = menuCreateNPC.Enabled = status;
            //marker
            toolStripButtonCreateMarker.Enabled = menuCreateMarker.Enabled = status;
            //marker at editor camera
            menuCreateMarkerAtCurrentCamera.Enabled = status;
            //camera
            toolStripButtonCreateCamera.Enabled = menuCreateCamera.Enabled = status;
            //spline
            toolStripButtonCreateSpline.Enabled = menuCreateSpline.Enabled = status;
            //interaction
            toolStripButtonCreateInteraction.Enabled = menuCreateInteraction.Enabled = status;
            //triggerVolume
            toolStripButtonCreateTriggerVolume.Enabled = menuCreateTriggerVolume.Enabled = status;
            //billboard
            menuCreateBillboard.Enabled = toolStripButtonCreateBillboard.Enabled = status;
        }

        /// <summary>
        /// Setup tools options of the editor
        /// </summary>
        /// <param name="sender">Sender passed from the UI event</param>
        /// <param name="e">Event passed from the UI event</param>
        private void OnToolOptions( object sender, EventArgs e )
        {
            using( ToolOptionsForm toolOptionsForm = new ToolOptionsForm() )
            {
                toolOptionsForm.ShowDialog();
            }
        }

        /// <summary>
        /// Import assets
        /// </summary>
        /// <param name="sender">Sender passed from the UI event</param>
        /// <param name="e">Event passed from the UI event</param>
        private void OnImportAssets( object sender, EventArgs e )
        {
            using( ImportAssetsForm importAssetsForm = new ImportAssetsForm() )
            {
                importAssetsForm.ShowDialog();
            }
        }
    }
}
