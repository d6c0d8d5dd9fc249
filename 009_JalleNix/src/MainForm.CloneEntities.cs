/*
 * Clones an existing scene entity (an NPC, interactive object, billboard or marker) through a
 * wizard dialog opened in Clone mode and seeded with the source's stored scene record. Each
 * handler looks up that record in currentSceneFile by the source entity's name and does nothing if
 * none is found. After the user confirms, EntityCloner copies the entity under the new name and
 * model and geometry assets are attached. The copy is then handed to an add command run through
 * commandManager and selected. The wizard is disposed in a finally block whether the dialog was
 * confirmed, cancelled or an exception was thrown.
 */
namespace JalleNix
{
    using System.IO;
    using System.Web;
    using System.Windows.Forms;
    using Dratavex.Theme;
    using Dratavex.Utils;
    using Dratavex.Maths;
    using Dratavex.Resource;
    using Dratavex.Engine;
    using Dratavex.IO;
    using Dratavex.Asset;

    using Commands;

    public partial class MainForm : Dratavex.Theme.Form
    {
        /// <summary>
        /// Looks up the source's record in the NPCData and SelrovelCharacterData maps, in that
        /// order, and remembers in hasNPCData which one matched. That flag later decides whether
        /// meshes are built.
        /// </summary>
        void OnCloneNPC(NPC entityToClone)
        {
            // Left unassigned here; every branch that reaches the try block assigns it, and the
            // remaining branch returns, so it is definitely assigned where it is used.
            NewNPCWizardForm wizard;
            bool hasNPCData;

            // NPCData is checked before SelrovelCharacterData, so a name found in both maps opens
            // the wizard with the NPCData record and sets hasNPCData.
            if (currentSceneFile.NPCData.ContainsKey(entityToClone.Name))
            {
                NPCData sdata = currentSceneFile.NPCData[entityToClone.Name];
                wizard = new NewNPCWizardForm(
                    currentJourneyFile,
                    currentSceneFile,
                    NewNPCWizardForm.FormMode.Clone,
                    entityToClone.Name,
                    sdata);
                hasNPCData = true;
            }
            else if (currentSceneFile.SelrovelCharacterData.ContainsKey(entityToClone.Name))
            {
                SelrovelCharacterData bcdata = currentSceneFile.SelrovelCharacterData[entityToClone.Name];
                wizard = new NewNPCWizardForm(
                    currentJourneyFile,
                    currentSceneFile,
                    NewNPCWizardForm.FormMode.Clone,
                    entityToClone.Name,
                    bcdata);
                hasNPCData = false;
            }
            else
            {
                // The name is in neither map, so no dialog is shown and nothing is cloned.
                return;
            }

            try
            {
                // Any result other than OK skips all construction; the finally block still
                // disposes the wizard.
                if (wizard.ShowDialog() == DialogResult.OK)
                {
                    NPC newNPC = EntityCloner.Clone(entityToClone, wizard.NewEntityName);
                    newNPC.RenderBoundingBox = false;
                    // The three asset strings start empty and stay empty when the extension
                    // matches none of the branches below. They are then passed on unchanged to the
                    // definition and to the assign methods.
                    string geometryAsset = "";
                    string modelAsset = "";
                    string animationAsset = "";
                    // GetExtension keeps the leading dot, and the == comparisons below are ordinal
                    // and case-sensitive, so a path ending in ".P3D" matches no branch.
                    string extension = Path.GetExtension(wizard.CharacterPathName);

                    if (extension == ".compiledcharacter")
                    {
                        // Relative character paths are resolved against the application's startup
                        // folder. Path.Combine returns the second argument unchanged when it is
                        // already rooted.
                        CompiledCharacterFile compiledCharacterData = AssetManager.Instance.GetCompiledCharacter(Path.Combine(Application.StartupPath, wizard.CharacterPathName));
                        geometryAsset = compiledCharacterData.GeometryPathName;
                        modelAsset = compiledCharacterData.ModelPathName;
                        // Only the Idle animation is taken from the compiled character; no other
                        // animation is copied into the definition.
                        animationAsset = compiledCharacterData.GetAnimationPathName(CompiledCharacterFile.CharacterAnimation.Idle);
                    }
                    else if (extension == ".character")
                    {
                        CharacterFile characterFile = CharacterFile.Load(Path.Combine(Application.StartupPath, (string)wizard.CharacterPathName));
                        geometryAsset = characterFile.GeometryFileName;
                        modelAsset = characterFile.MainModelFileName;
                        animationAsset = characterFile.IdleAnimation;
                    }
                    else if (extension == ".p3d")
                    {
                        // A raw .p3d model gets a fixed geometry asset and a fixed idle animation
                        // file instead of values read from a character file.
                        geometryAsset = "characters/playercharacter";

                        // An absolute path is used as it stands; a relative one is made absolute
                        // against the startup folder.
                        if (Path.IsPathRooted(wizard.CharacterPathName))
                            modelAsset = wizard.CharacterPathName;
                        else
                            modelAsset = Path.Combine(Application.StartupPath, wizard.CharacterPathName);

                        animationAsset = "AidlPercMstpSnonWnonDnon01.rtm";
                    }

                    // The definition is named after the new entity, so a clone named Guard2 gets a
                    // definition called Guard2_Definition.
                    string definitionName = wizard.NewEntityName + "_Definition";
                    EntityDefinition definition = EntityDefinitionContainer.CreateEntityDefinition(definitionName);

                    definition.Geometry = geometryAsset;
                    definition.IdleAnimation = animationAsset;
                    definition.Model = modelAsset;

                    newNPC.Definition = definition;
                    RenderableEntity theEntity = newNPC;
                    // Order matters here: the skeleton is initialised on the Model property right
                    // after the model is assigned, and before the geometry is attached.
                    AssignModelToRenderableEntity(theEntity, modelAsset);
                    theEntity.Model.InitialiseSkeleton();
                    AssignGeometryToRenderableEntity(theEntity, geometryAsset);

                    // Bundles the clone with the wizard's choices for the add command. The stored
                    // path is the character path as entered in the wizard, not the resolved
                    // absolute path.
                    EntityConstructionData data = new EntityConstructionData(
                        newNPC,
                        wizard.NewEntityDisplayName,
                        wizard.CharacterPathName,
                        wizard.NewEntityIsCollidable,
                        wizard.NewEntityIsVisible,
                        wizard.RadarDisplay,
                        wizard.NewEntityInteractionDistance);

                    // The command type follows the wizard's IsSelrovelCharacter flag rather than
                    // the map the source came from, so a clone can end up as a different kind than
                    // its source.
                    if (wizard.IsSelrovelCharacter == true)
                    {
                        AddSelrovelCharacterCommand command = new AddSelrovelCharacterCommand(
                            this.theWorld.SceneGraph,
                            this,
                            currentJourneyFile,
                            currentSceneFile,
                            data,
                            Commands.AddSelrovelCharacterCommand.CreationMode.AddToSceneGraph);
                        this.commandManager.DoCommand(command);
                    }
                    else
                    {
                        AddNPCCommand command = new AddNPCCommand(
                            this.theWorld.SceneGraph,
                            this,
                            currentJourneyFile,
                            currentSceneFile,
                            data,
                            Commands.AddNPCCommand.CreationMode.AddToSceneGraph);
                        this.commandManager.DoCommand(command);
                    }

                    // Meshes are built only after the add command has run, and only when the
                    // wizard chose a Selrovel character or the source had NPCData; a
                    // SelrovelCharacterData source cloned as a plain NPC skips this step.
                    if (wizard.IsSelrovelCharacter || hasNPCData)
                    {
                        newNPC.Initialise();
                        theEntity.Model.CreateMeshes();
                    }
                    // Selection happens after the add command and any mesh creation have run.
                    this.SelectEntity(newNPC);
                }
            }
            finally
            {
                // Disposing here releases the dialog on every outcome of the try block.
                if (wizard != null)
                    wizard.Dispose();
            }
        }

        /// <summary>
        /// Works only when the source has an ObjectData record; otherwise it returns without
        /// showing a dialog.
        /// </summary>
        void OnCloneObject(InteractionEntity entityToClone)
        {
            if (currentSceneFile.ObjectData.ContainsKey(entityToClone.Name))
            {
                ObjectData data = currentSceneFile.ObjectData[entityToClone.Name];
                NewObjectWizardForm wizard = new NewObjectWizardForm(
                    currentJourneyFile,
                    currentSceneFile,
                    NewObjectWizardForm.FormMode.Clone,
                    entityToClone.Name,
                    data);

                try
                {
                    if (wizard.ShowDialog() == DialogResult.OK)
                    {
                        Entity clone = EntityCloner.Clone(entityToClone, wizard.NewEntityName);
                        // The clone must be a RenderableEntity; otherwise the cast throws
                        // InvalidCastException before any dialog result is used.
                        RenderableEntity rClone = (RenderableEntity)clone;
                        rClone.RenderBoundingBox = false;
                        string geometry = "";
                        string model = "";
                        // This extension selects how model and geometry are resolved, using the
                        // same case-sensitive matching as the NPC handler.
                        string ext = Path.GetExtension(wizard.ObjectPathName);

                        if (ext == ".compiledobject")
                        {
                            CompiledObjectFile compiledObjectFile = AssetManager.Instance.GetCompiledObject(Path.Combine(Application.StartupPath, wizard.ObjectPathName));
                            geometry = compiledObjectFile.GeometryPathName;
                            model = compiledObjectFile.ModelPathName;
                        }
                        else if (ext == ".object")
                        {
                            ObjectFile objectFile = ObjectFile.Load(Path.Combine(Application.StartupPath, wizard.ObjectPathName));
                            geometry = objectFile.GeometryFileName;
                            model = objectFile.MainModelFileName;
                        }
                        else
                        {
                            // A .p3d path is used as the raw value for both model and geometry,
                            // without being combined with the startup folder. Any other extension
                            // leaves both strings empty.
                            if (Path.GetExtension(wizard.ObjectPathName) == ".p3d")
                            {
                                model = wizard.ObjectPathName;
                                geometry = wizard.ObjectPathName;
                            }
                        }

                        // This refers to the same object as rClone; the model is assigned and its
                        // skeleton initialised before the geometry, as in the NPC handler.
                        RenderableEntity theEntity = (RenderableEntity)clone;

                        AssignModelToRenderableEntity(theEntity, model);
                        theEntity.Model.InitialiseSkeleton();
                        AssignGeometryToRenderableEntity(theEntity, geometry);

                        // Object clones also carry description, inventory description,
                        // collectability and a video resource id from the wizard.
                        EntityConstructionData cdata = new EntityConstructionData(
                            clone,
                            wizard.NewEntityDisplayName,
                            wizard.ObjectPathName,
                            wizard.NewEntityDescription,
                            wizard.NewEntityInventoryDescription,
                            wizard.NewEntityIsCollectable,
                            wizard.NewEntityIsCollidable,
                            wizard.NewEntityIsVisible,
                            wizard.RadarDisplay,
                            wizard.VideoResourceGuid,
                            wizard.NewEntityInteractionDistance);

                        // Created with CreationMode.AddToSceneGraph, and the scene graph is passed
                        // to the command rather than the entity being attached here.
                        AddObjectCommand command = new AddObjectCommand(
                            this.theWorld.SceneGraph,
                            this,
                            currentJourneyFile,
                            currentSceneFile,
                            cdata,
                            Commands.AddObjectCommand.CreationMode.AddToSceneGraph);

                        this.commandManager.DoCommand(command);
                        this.SelectEntity(clone);
                    }
                }
                finally
                {
                    wizard.Dispose();
                }
            }
        }

        /// <summary>
        /// Differs from the other handlers: a new Billboard is built from the wizard's selected
        /// billboard file, and the entity is attached to the scene graph before the command runs.
        /// </summary>
        void OnCloneBillboard(RenderableEntity entityToClone)
        {
            if (currentSceneFile.BillboardData.ContainsKey(entityToClone.Name))
            {
                BillboardData data = currentSceneFile.BillboardData[entityToClone.Name];
                NewBillboardWizardForm wizard = new NewBillboardWizardForm(
                    currentJourneyFile,
                    currentSceneFile,
                    NewBillboardWizardForm.FormMode.Clone,
                    entityToClone.Name,
                    data);

                try
                {
                    if (wizard.ShowDialog() == DialogResult.OK)
                    {
                        BillboardEntity clone = EntityCloner.CloneBillboard(entityToClone, wizard.NewEntityName);
                        // Clears the Hit flag on the copied billboard entity.
                        clone.Hit = false;

                        // Built with the parameterless constructor; only entity, names, definition
                        // and path are filled in below.
                        EntityConstructionData entityData = new EntityConstructionData();

                        string definitionName = wizard.NewEntityName + "_Definition";
                        EntityDefinition definition = EntityDefinitionContainer.CreateEntityDefinition(definitionName);

                        // The material is looked up by the definition path and the name of the
                        // first animation. The selected file must have at least one animation, or
                        // the index throws.
                        Material mat = Dratavex.Engine.Material.GetOrLoad(wizard.SelectedBillboardFile.MaterialDefinitionPath, wizard.SelectedBillboardFile.Animations[0].Name);
                        Billboard billboard = new Billboard(
                            theEngine,
                            wizard.SelectedBillboardFile.Name,
                            mat,
                            wizard.SelectedBillboardFile.texU,
                            wizard.SelectedBillboardFile.texV,
                            wizard.SelectedBillboardFile.texWidth,
                            wizard.SelectedBillboardFile.texHeight);

                        // The new Billboard replaces whatever billboard the clone carried over,
                        // using the selected file's name and texture rectangle.
                        clone.Billboard = billboard;
                        entityData.Entity = clone;
                        entityData.EntityName = wizard.NewEntityName;
                        entityData.EntityDisplayName = wizard.NewEntityDisplayName;
                        // Sets the definition on the clone itself, because entityData.Entity was
                        // just set to the clone.
                        entityData.Entity.Definition = definition;
                        entityData.EntityPathName = wizard.SelectedBillboardFile.PathName;

                        ((RenderableEntity)this.theWorld.SceneGraph).AddChild(entityData.Entity);
                        AddBillboardCommand command = new AddBillboardCommand(
                            this.theWorld.SceneGraph,
                            this,
                            currentJourneyFile,
                            currentSceneFile,
                            entityData,
                            Commands.AddBillboardCommand.CreationMode.None);

                        commandManager.DoCommand(command);
                        SelectEntity(clone);
                    }
                }
                finally
                {
                    wizard.Dispose();
                }
            }
        }

        /// <summary>
        /// Marker clones take no journey or scene file in the wizard and carry no asset choice.
        /// Both model and geometry come from markerAssetName.
        /// </summary>
        void OnCloneMarker(RenderableEntity entityToClone)
        {
            if (currentSceneFile.MarkerData.ContainsKey(entityToClone.Name))
            {
                MarkerData data = currentSceneFile.MarkerData[entityToClone.Name];

                NewMarkerWizardForm wizard = new NewMarkerWizardForm(
                    NewMarkerWizardForm.FormMode.Clone,
                    entityToClone.Name,
                    data);

                try
                {
                    if (wizard.ShowDialog() == DialogResult.OK)
                    {
                        RenderableEntity clone = EntityCloner.Clone(entityToClone, wizard.NewEntityName);
                        clone.RenderBoundingBox = false;

                        AssignModelToRenderableEntity(clone, markerAssetName);
                        AssignGeometryToRenderableEntity(clone, markerAssetName);

                        // Unlike the other add commands, this one receives the clone directly
                        // together with an empty string, not an EntityConstructionData bundle.
                        AddMarkerCommand command = new AddMarkerCommand(
                            this.theWorld.SceneGraph,
                            clone,
                            this,
                            "",
                            Commands.AddMarkerCommand.CreationMode.AddToSceneGraph);

                        this.commandManager.DoCommand(command);
                        this.SelectEntity(clone);
                    }
                }
                finally
                {
                    wizard.Dispose();
                }
            }
        }
    }
}
