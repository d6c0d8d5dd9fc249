/*
 * Handles the main editor window's Edit-menu actions: exporting the journey per selected locale,
 * exit, undo/redo, and cloning, editing, deleting and creating scene entities. Clone, edit and
 * delete look at the selected node, find its entity kind and hand it to a kind-specific handler.
 * Deletions are wrapped in command objects and run through commandManager, so they join the
 * undo/redo history. The create handlers fill the shared entityConstructionData, add the new
 * entity to the scene graph and select it. They also leave creationMode set and the main UI
 * disabled, and OnDeleteSelected does nothing while creationMode is not None.
 */
#region Using Directives

using System;
using System.IO;
using System.Collections.Generic;
using System.Web.Services.Protocols;
using System.Windows.Forms;

using Dratavex.Utils;
using Dratavex.Theme;
using Dratavex.Resource;
using Dratavex.Asset;
using Dratavex.Engine;
using Dratavex.IO;
using Dratavex.Maths;

using JalleNix.Commands;

using ICSharpCode.SharpZipLib.Zip;

using Vector3 = Dratavex.Maths.Vector3;

#endregion

namespace JalleNix
{
    public partial class MainForm : Dratavex.Theme.Form
    {
        /// <summary>
        /// On OK, runs a publish-then-export pass for each selected locale. A locale whose
        /// PublishJourney call returns false is skipped, so none of the journey's last-export
        /// settings change for it. exportedDependencies and fontHandler are created once, before
        /// the loop. Entries gathered for earlier locales are therefore still in the collection
        /// when later locales are exported.
        /// </summary>
        private void OnExportJourney(object sender, System.EventArgs e)
        {
            using (ExportJourneyForm exportJourneyForm = new ExportJourneyForm())
            {
                if (exportJourneyForm.ShowDialog() == DialogResult.OK)
                {
                    try
                    {
                        // CreateDirectory also creates any missing parent folders and does nothing
                        // if the folder already exists. If it fails, the export still goes ahead
                        // below.
                        Directory.CreateDirectory(exportJourneyForm.ExportDirectory);
                    }
                    catch
                    {
                        // Suppress exception (the directory could not be created for some reason)
                    }

                    DependencyCollection exportedDependencies = new DependencyCollection(true);
                    FontHandler fontHandler = new FontHandler(currentJourneyFile.Name);

                    List<Guid> exportedLocaleGuids = exportJourneyForm.SelectedLocales;

                    // scormEnabled is worked out again on every pass of the loop. It reads only
                    // logicDatabase, so each locale gets the same value.
                    bool scormEnabled = false;

                    foreach (Guid exportedLocaleGuid in exportedLocaleGuids)
                    {
                        if (!this.PublishJourney(exportJourneyForm.ExportPlatform, exportedLocaleGuid, exportedDependencies,
                            ScenePublisher.PublishContext.Export, fontHandler))
                            continue;

                        fontHandler.AddFontsAsDependencies(exportedDependencies);

                        // SCORM output is enabled if the logic graph holds any node of the four
                        // SCORM types, searched recursively. Each later line uses ||, which
                        // short-circuits, so the remaining searches are skipped once a match is
                        // found.
                        scormEnabled = logicDatabase.ContainsNodesOfTypeRecursive(typeof(InitialiseScormNode));
                        scormEnabled = scormEnabled || logicDatabase.ContainsNodesOfTypeRecursive(typeof(SetScormDataNode));
                        scormEnabled = scormEnabled || logicDatabase.ContainsNodesOfTypeRecursive(typeof(GetScormDataNode));
                        scormEnabled = scormEnabled || logicDatabase.ContainsNodesOfTypeRecursive(typeof(FinishScormNode));

                        // With several locales, the locale name is added to the directory by plain
                        // string concatenation, so ExportDirectory must already end with a
                        // separator. For example, "C:\out\" with locales "en" and "fr" gives
                        // "C:\out\en\" and "C:\out\fr\". With one locale, files go straight into
                        // ExportDirectory.
                        string realExportDirectory = exportJourneyForm.ExportDirectory;

                        // HACK: If more than one locale is being exported, append the folder for this locale on the end of the IO directory
                        if (exportedLocaleGuids.Count > 1)
                            realExportDirectory = exportJourneyForm.ExportDirectory + currentJourneyFile.Locales[exportedLocaleGuid].LocaleName + Path.DirectorySeparatorChar;

                        JourneyExporter.Export(currentJourneyFile.Name, realExportDirectory, exportJourneyForm.ExportPlatform,
                            exportedDependencies.PathNames, exportedDependencies.ModelTexturePathNames, exportedDependencies.FileAliases,
                            scormEnabled, this.logicDatabase);

                        // These three checks copy the dialog's choices into the journey file. They
                        // mark it dirty only when a value actually changes, so repeated identical
                        // exports leave the journey clean. The stored directory is the dialog's
                        // base directory, not the per-locale folder built above.
                        if (currentJourneyFile.LastExportDirectory != exportJourneyForm.ExportDirectory)
                        {
                            currentJourneyFile.LastExportDirectory = exportJourneyForm.ExportDirectory;

                            this.MarkCurrentJourneyDirty(true);
                        }

                        // The comparison and assignment use ExportedPlatform, while the publish
                        // and export calls above use ExportPlatform.
                        if (currentJourneyFile.LastExportedPlatform != exportJourneyForm.ExportedPlatform)
                        {
                            currentJourneyFile.LastExportedPlatform = exportJourneyForm.ExportedPlatform;

                            this.MarkCurrentJourneyDirty(true);
                        }

                        if (currentJourneyFile.LastExportedLocaleGuid != exportJourneyForm.ExportedLocaleGuid)
                        {
                            currentJourneyFile.LastExportedLocaleGuid = exportJourneyForm.ExportedLocaleGuid;

                            this.MarkCurrentJourneyDirty(true);
                        }
                    }
                }
            }
        }

        private void menuImportInteractions_Click(object sender, EventArgs e)
        {
            this.ShowImportInteractionDialog();
        }

        /// <summary>
        /// If CheckDirtyFilesAndContinue returns false, the handler returns at once, leaving the
        /// logic editor and the main window open. The logic editor form is disposed only on the
        /// path that goes on to close.
        /// </summary>
        private void OnExit(object sender, System.EventArgs e)
        {
            if (this.CheckDirtyFilesAndContinue())
            {
                this.logicEditorForm.Dispose();
            }
            else
                return;

            // Closing the main window saves the settings in MainForm_FormClosed, which Mono's
            // Application.Exit does not raise; quitConfirmed keeps the close from asking again.
            quitConfirmed = true;
            Close();
        }

        private void OnUndo(object sender, System.EventArgs e)
        {
            // RefreshUndoRedoStatus runs after the command manager has moved through its history,
            // so the displayed undo/redo status reflects the new position.
            commandManager.Undo();
            this.RefreshUndoRedoStatus();
        }

        private void OnRedo(object sender, System.EventArgs e)
        {
            commandManager.Redo();
            this.RefreshUndoRedoStatus();
        }

        /// <summary>
        /// The first type that matches wins. NPC is tested before InteractionEntity, and the
        /// marker, trigger-volume, camera, spline and billboard helpers are tried in that order. A
        /// selection that matches none of them throws ApplicationException.
        /// </summary>
        private void OnCloneSelected(object sender, System.EventArgs e)
        {
            if (this.ActiveControl is System.Windows.Forms.NumericUpDown)
                return;     // Otherwise cloning happens for cut-copy-paste on text fields

            // The direct cast throws InvalidCastException if the selected node is not a
            // RenderableEntity.
            RenderableEntity entity = (RenderableEntity)this.selectedEntityNode;
            if (entity is Dratavex.Engine.NPC)
                this.OnCloneNPC((Dratavex.Engine.NPC)entity);
            else if (entity is InteractionEntity)
                this.OnCloneObject((InteractionEntity)entity);
            else if (this.IsEntityAMarker(entity))
                this.OnCloneMarker(entity);
            else if (this.IsEntityATriggerVolume(entity))
                this.OnCloneTriggerVolume(entity);
            else if (this.IsEntityACamera(entity))
                this.OnCloneCamera(entity);
            else if (this.IsEntityASpline(entity))
                this.OnCloneSpline(entity);
            else if (this.IsEntityABillboard(entity))
                this.OnCloneBillboard(entity);
            else
                throw new System.ApplicationException("Unrecognised entity type");
        }

        /// <summary>
        /// Unlike clone and delete, this handler has no NumericUpDown focus guard. NPC editing
        /// returns early. The other kinds are tested in a different order from clone:
        /// BillboardEntity is matched by type before markers, and trigger volumes come after
        /// cameras and splines. IsEntityABillboard remains as a last fallback.
        /// </summary>
        private void OnEditSelected(object sender, System.EventArgs e)
        {
            RenderableEntity entity = (RenderableEntity)this.selectedEntityNode;
            if (entity is Dratavex.Engine.NPC)
            {
                this.OnEditNPC((Dratavex.Engine.NPC)entity);
                return;
            }

            if (entity is InteractionEntity)
                this.OnEditObject((InteractionEntity)entity);
            else if (entity is BillboardEntity)
                this.OnEditBillboard((BillboardEntity)entity);
            else if (this.IsEntityAMarker(entity))
                this.OnEditMarker(entity);
            else if (this.IsEntityACamera(entity))
                this.OnEditCamera(entity);
            else if (this.IsEntityASpline(entity))
                this.OnEditSpline(entity);
            else if (this.IsEntityATriggerVolume(entity))
                this.OnEditTriggerVolume(entity);
            else if (this.IsEntityABillboard(entity))
                this.OnEditBillboard(entity);
            else
                throw new System.ApplicationException("Unrecognised entity type");
        }

        /// <summary>
        /// The guards run in order: creation mode, a focused NumericUpDown, then the specific
        /// position, rotation and scale spinners. Any one of them makes the Delete key a no-op.
        /// Past them, the handler picks one delete command by entity kind and runs it through
        /// commandManager.
        /// </summary>
        private void OnDeleteSelected(object sender, System.EventArgs e)
        {
            Node entity = this.selectedEntityNode;

            if (creationMode != CreationMode.None)  // Nothing on screen representing the item to be deleted yet
                return;

            if (this.ActiveControl is System.Windows.Forms.NumericUpDown)
                return;     // Otherwise you'd delete objects when deleting characters you'd typed in

            if (numericPosX.Focused || numericPosY.Focused || numericPosZ.Focused
                || numericRotX.Focused || numericRotY.Focused || numericRotZ.Focused || numericScale.Focused)
                return;  // Otherwise orb will be deleted when you hit delete while editing its orientation/scale,
            // or touch entity is deleted when this happens with its trigger volume

            if (entity is RenderableEntity)
            {
                // Before any command runs, the bounding-box highlight is turned off and the
                // selection's OnMove handler is removed. This way the deleted entity no longer
                // drives the selection UI.
                RenderableEntity renderableEntity = (RenderableEntity)entity;

                renderableEntity.RenderBoundingBox = false;
                ((Entity)renderableEntity).OnMove -= this.selectedEntity_OnMove;
            }
            if (entity is Dratavex.Engine.NPC)
            {
                Dratavex.Engine.NPC npc = (Dratavex.Engine.NPC)entity;
                // An NPC's data lives in one of two dictionaries keyed by name. The dictionary
                // that holds the name decides which command deletes it. If neither holds the name,
                // no command runs.
                if (currentSceneFile.NPCData.ContainsKey(npc.Name))
                {
                    DeleteNPCCommand npcCommand = new DeleteNPCCommand(theWorld.SceneGraph, currentSceneFile,
                        entity, this);
                    commandManager.DoCommand(npcCommand);
                }
                else if (currentSceneFile.SelrovelCharacterData.ContainsKey(npc.Name))
                {
                    DeleteSelrovelCharacterCommand bcCommand = new DeleteSelrovelCharacterCommand(theWorld.SceneGraph,
                        currentSceneFile, entity, this);
                    commandManager.DoCommand(bcCommand);
                }
            }
            else
            if (entity is InteractionEntity)
            {
                DeleteObjectCommand objCommand = new DeleteObjectCommand(theWorld.SceneGraph, currentSceneFile,
                    entity, this);
                commandManager.DoCommand(objCommand);
            }
            else if (this.IsEntityAMarker(entity))
            {
                // Markers, trigger volumes, cameras and splines are deleted with only the scene
                // graph and this form. NPCs, objects and billboards also receive currentSceneFile.
                DeleteMarkerCommand markerCommand = new DeleteMarkerCommand(theWorld.SceneGraph, entity, this);
                commandManager.DoCommand(markerCommand);
            }
            else if (this.IsEntityATriggerVolume(entity))
            {
                DeleteTriggerVolumeCommand triggerVolumeCommand = new DeleteTriggerVolumeCommand(theWorld.SceneGraph,
                    entity, this);
                commandManager.DoCommand(triggerVolumeCommand);
            }
            else if (this.IsEntityACamera(entity))
            {
                DeleteCameraCommand cameraCommand = new DeleteCameraCommand(theWorld.SceneGraph, entity, this);
                commandManager.DoCommand(cameraCommand);
            }
            else if (this.IsEntityASpline(entity))
            {
                DeleteSplineCommand splineCommand = new DeleteSplineCommand(theWorld.SceneGraph, entity, this);
                commandManager.DoCommand(splineCommand);
            }
            else if (this.IsEntityABillboard(entity))
            {
                DeleteBillboardCommand billboardCommand = new DeleteBillboardCommand(theWorld.SceneGraph,
                    currentSceneFile, entity, this);
                commandManager.DoCommand(billboardCommand);
            }

            // This runs on every path past the guards, including an NPC found in neither
            // dictionary and an entity matching no branch. In those cases the selection is cleared
            // even though nothing was deleted.
            this.SelectEntity(null);
        }

        private void OnCreateInteraction(object sender, System.EventArgs e)
        {
            this.interactionHandler.AddInteraction(currentJourneyFile, currentSceneFile);
        }

        /// <summary>
        /// On OK, the entity's geometry, idle animation and model paths are chosen from the
        /// character file's extension. The entity is then built and placed in the scene in select
        /// mode. The comparisons are exact and case-sensitive, so an extension such as ".P3D"
        /// matches no branch and all three paths stay empty.
        /// </summary>
        private void OnCreateNPC(object sender, System.EventArgs e)
        {
            using (NewNPCWizardForm newNPCWizardForm = new NewNPCWizardForm(currentJourneyFile, currentSceneFile))
            {
                if (newNPCWizardForm.ShowDialog() == DialogResult.OK)
                {
                    this.mouseMode = MouseMode.Select; // Prevents objects being created when creation mode ended

                    this.creationMode = CreationMode.CreateNPC;

                    this.DisableMainUI();

                    string animPhysicsFileName = "";
                    string newMeshFilePath = "";
                    string newModelFilePath = "";

                    // CharacterPathName is combined with Application.StartupPath below, so a
                    // relative path is resolved against the program folder. Path.Combine returns
                    // the second argument unchanged when it is already rooted.
                    string characterExtension = Path.GetExtension(newNPCWizardForm.CharacterPathName);

                    if (characterExtension == ".compiledcharacter")
                    {
                        CompiledCharacterFile compiledCharacter = AssetManager.Instance.GetCompiledCharacter(
                            Path.Combine(Application.StartupPath, newNPCWizardForm.CharacterPathName));
                        animPhysicsFileName = compiledCharacter.GeometryPathName;
                        newMeshFilePath = compiledCharacter.GetAnimationPathName(CompiledCharacterFile.CharacterAnimation.Idle);
                        newModelFilePath = compiledCharacter.ModelPathName;
                    }
                    else if (characterExtension == ".character")
                    {
                        CharacterFile characterFile = CharacterFile.Load(Path.Combine(Application.StartupPath,
                            newNPCWizardForm.CharacterPathName));
                        animPhysicsFileName = characterFile.GeometryFileName;
                        newMeshFilePath = characterFile.IdleAnimation;
                        newModelFilePath = characterFile.MainModelFileName;
                    }
                    else if (characterExtension.Equals(".p3d"))
                    {
                        // For a raw .p3d file, fixed geometry and idle-animation names are used,
                        // and the wizard's path itself becomes the model.
                        animPhysicsFileName = "characters\\playercharacter.geom";
                        newMeshFilePath = "AidlPercMstpSnonWnonDnon01.rtm";
                        newModelFilePath = newNPCWizardForm.CharacterPathName;

                        // Overrides the CreateNPC mode set above, so placement is handled as a
                        // Selrovel character.
                        this.creationMode = CreationMode.CreateSelrovelCharacter;

                        this.DisableMainUI();
                    }

                    // The definition is named after the entity, so an entity "Guard" gets the
                    // definition "Guard_Definition".
                    string definitionName = newNPCWizardForm.NewEntityName + "_Definition";
                    EntityDefinition newDefinition = EntityDefinitionContainer.CreateEntityDefinition(definitionName);

                    newDefinition.Geometry = animPhysicsFileName;
                    newDefinition.IdleAnimation = newMeshFilePath;
                    newDefinition.Model = newModelFilePath;

                    // The entity is created and given its definition first. The model is then
                    // assigned from the definition, IsStatic is set, and geometry is assigned.
                    // Unlike the object path, geometry is assigned even when its path is empty.
                    entityConstructionData.Entity = Dratavex.Engine.EntityContainer.CreateNPC(newNPCWizardForm.NewEntityName);

                    ((Entity)entityConstructionData.Entity).Definition = newDefinition;

                    //Determine the model aliases belonging to this entity.
                    AssignModelToRenderableEntity(entityConstructionData.Entity, newDefinition.Model);

                    ((Entity)entityConstructionData.Entity).IsStatic = true;

                    AssignGeometryToRenderableEntity(entityConstructionData.Entity, newDefinition.Geometry);

                    // These values are copied into the shared entityConstructionData alongside the
                    // entity itself.
                    entityConstructionData.EntityName = newNPCWizardForm.NewEntityName;
                    entityConstructionData.EntityDisplayName = newNPCWizardForm.NewEntityDisplayName;
                    entityConstructionData.EntityPathName = newNPCWizardForm.CharacterPathName;
                    entityConstructionData.EntityIsCollidable = newNPCWizardForm.NewEntityIsCollidable;
                    entityConstructionData.EntityIsVisible = newNPCWizardForm.NewEntityIsVisible;
                    entityConstructionData.RadarDisplay = newNPCWizardForm.RadarDisplay;
                    entityConstructionData.InteractionDistance = newNPCWizardForm.NewEntityInteractionDistance;

                    // The NPC is added to the scene graph and selected before Initialise and
                    // InitialiseSkeleton run. By contrast, the object path initialises the
                    // skeleton before adding the entity to the scene.
                    this.theWorld.SceneGraph.AddChild(entityConstructionData.Entity);

                    SelectEntity(entityConstructionData.Entity);

                    ((Dratavex.Engine.NPC)entityConstructionData.Entity).Initialise();

                    // Initalise skeletal data for this model
                    entityConstructionData.Entity.Model.InitialiseSkeleton();
                }
            }
        }

        /// <summary>
        /// Follows the same sequence as OnCreateNPC, but reads .compiledobject, .object or .p3d
        /// files. It also records description, inventory, collectable and video fields, and has no
        /// extension-dependent creation-mode change.
        /// </summary>
        private void OnCreateObject(object sender, System.EventArgs e)
        {
            string newGeomFilePath = "";
            string newMeshFilePath = "";
            string newModelFilePath;

            using (NewObjectWizardForm newObjectWizardForm = new NewObjectWizardForm(
                currentJourneyFile, currentSceneFile))
            {
                if (newObjectWizardForm.ShowDialog() == DialogResult.OK)
                {
                    this.mouseMode = MouseMode.Select;

                    this.creationMode = CreationMode.CreateObject;

                    this.DisableMainUI();

                    // The startup-folder path is built once and used both for the extension test
                    // and for loading. In the .p3d branch, though, mesh and geometry both take the
                    // wizard's unjoined relative path.
                    newModelFilePath = Path.Combine(Application.StartupPath, newObjectWizardForm.ObjectPathName);

                    if (Path.GetExtension(newModelFilePath) == ".compiledobject")
                    {
                        CompiledObjectFile compiledObject = AssetManager.Instance.GetCompiledObject(newModelFilePath);

                        newGeomFilePath = compiledObject.GeometryPathName;
                        newMeshFilePath = compiledObject.ModelPathName;
                    }
                    else if (Path.GetExtension(newModelFilePath) == ".object")
                    {
                        ObjectFile objectFile = ObjectFile.Load(newModelFilePath);

                        newGeomFilePath = objectFile.GeometryFileName;
                        newMeshFilePath = objectFile.MainModelFileName;
                    }
                    else if (Path.GetExtension(newModelFilePath).Equals(".p3d"))
                    {
                        newMeshFilePath = newObjectWizardForm.ObjectPathName;
                        newGeomFilePath = newObjectWizardForm.ObjectPathName;
                    }
                    string definitionName = newObjectWizardForm.NewEntityName + "_Definition";
                    EntityDefinition newDefinition = EntityDefinitionContainer.CreateEntityDefinition(definitionName);

                    newDefinition.Geometry = newGeomFilePath;
                    newDefinition.Model = newMeshFilePath;

                    entityConstructionData.Entity = Dratavex.Engine.EntityContainer.CreateObject(newObjectWizardForm.NewEntityName);

                    ((Entity)entityConstructionData.Entity).Definition = newDefinition;

                    //Determine the model aliases belonging to this entity.
                    AssignModelToRenderableEntity(entityConstructionData.Entity, newDefinition.Model);
                    // Initalise skeletal data for this model
                    entityConstructionData.Entity.Model.InitialiseSkeleton();

                    // Geometry is assigned only when a path was found. An unrecognised extension
                    // leaves newGeomFilePath as "", and the entity then has no geometry.
                    if (newDefinition.Geometry.Length > 0)
                    {
                        AssignGeometryToRenderableEntity(entityConstructionData.Entity, newDefinition.Geometry);
                    }

                    entityConstructionData.EntityName = newObjectWizardForm.NewEntityName;
                    entityConstructionData.EntityDisplayName = newObjectWizardForm.NewEntityDisplayName;
                    entityConstructionData.EntityPathName = newObjectWizardForm.ObjectPathName;

                    entityConstructionData.EntityDescription = newObjectWizardForm.NewEntityDescription;
                    entityConstructionData.EntityInventoryDescription = newObjectWizardForm.NewEntityInventoryDescription;
                    entityConstructionData.EntityIsCollectable = newObjectWizardForm.NewEntityIsCollectable;

                    entityConstructionData.EntityIsCollidable = newObjectWizardForm.NewEntityIsCollidable;
                    entityConstructionData.EntityIsVisible = newObjectWizardForm.NewEntityIsVisible;
                    entityConstructionData.RadarDisplay = newObjectWizardForm.RadarDisplay;
                    entityConstructionData.InteractionDistance = newObjectWizardForm.NewEntityInteractionDistance;
                    // VideoResourceGuid is set only for objects; the NPC path does not set it.
                    entityConstructionData.VideoResourceGuid = newObjectWizardForm.VideoResourceGuid;

                    // Adding the entity to the scene graph and then selecting it makes it the
                    // current selection, while creationMode stays CreateObject.
                    this.theWorld.SceneGraph.AddChild(entityConstructionData.Entity);

                    this.SelectEntity(entityConstructionData.Entity);
                }
            }
        }
    }
}
