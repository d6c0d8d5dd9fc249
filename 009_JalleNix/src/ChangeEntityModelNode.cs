/*
 * Defines a logic node whose ChangeEntityModel action emits script that looks up an entity
 * definition and applies it to the chosen entity, then raises OnComplete. The definition name is
 * built from the chosen entity and model file. The Entity property is registered in the new-node
 * constructor. The Model property is created or replaced in OnEntityNameChanged so that its kind,
 * object or character, matches the kind of entity picked. Both constructors hook the property
 * change events; the loading one finds saved properties by the names "Entity" and "Model".
 */
using System;
using System.Collections.Generic;
using Dratavex.IO;
using System.Drawing;
using TalraTec;
using Dratavex.Error;
using static JalleNix.JourneyExporter;
using Dratavex.Utils;
using System.IO;

namespace JalleNix
{
	public class ChangeEntityModelNode : LogicNode
	{
		EntityProperty entityProperty;
		/// <summary>
		/// Stays null until an entity of a recognised kind is chosen or a saved Model property is
		/// loaded; Validate skips the model check while it is null.
		/// </summary>
		ModelProperty modelProperty;

		/// <summary>
		/// Picks the model kind from the scene table that holds the current entity name, read from
		/// entityProperty rather than from the argument. A key in ObjectData gives an object model,
		/// while "Player" or a key in NPCData or SelrovelCharacterData gives a character model. A
		/// name found in none of these leaves any existing model untouched.
		/// </summary>
		private void OnEntityNameChanged(string newEntityName)
		{	
            bool createNewModelProperty = false;
            ModelProperty.ModelType type = ModelProperty.ModelType.Object;
            SceneFile sceneFile = MainForm.CurrentSceneFile;
            // Objects are tested first, so a name present both in ObjectData and in a character
            // table is treated as an object.
            if (sceneFile.ObjectData.ContainsKey(entityProperty.EntityName))
			{
                // The entity is an object, so we need an object model
                type = ModelProperty.ModelType.Object;
                // With no Model property yet, one is created; an existing Model property of the
                // right kind is kept, along with its chosen asset.
                if (!PropertyExists("Model"))
                {
                    createNewModelProperty = true;
                }
                else if (modelProperty.TypeModel != ModelProperty.ModelType.Object)
                {
                    // We were a character (ie Selrovel or NPC), but have switched to an object type of entity, so remove the character model
                    UnregisterProperty(modelProperty);
                    createNewModelProperty = true;
                }
            }
			else if (   entityProperty.EntityName == "Player"
                     || sceneFile.NPCData.ContainsKey(entityProperty.EntityName)
                     || sceneFile.SelrovelCharacterData.ContainsKey(entityProperty.EntityName))
			{
                // The entity is a character (ie Selrovel or NPC), so we need a character model
                type = ModelProperty.ModelType.Character;
                if (!PropertyExists("Model"))
                {
                    createNewModelProperty = true;
                }
                else if (modelProperty.TypeModel != ModelProperty.ModelType.Character)
				{
                    // We were an object, but have switched to another type of entity, so remove the object model
					UnregisterProperty(modelProperty);
                    createNewModelProperty = true;
                }
            }

            // The new property starts with an empty asset path and is hooked to OnModelChanged,
            // just as the loading constructor hooks a saved one.
            if (createNewModelProperty)
			{
				modelProperty = new ModelProperty("Model", type, "");
				RegisterProperty(modelProperty);
				modelProperty.OnModelChanged += OnModelChanged;
			}
		}		
		
		private void OnModelChanged(string oldAssetFilePath, string newAssetFilePath)
		{
			if (MainForm.CurrentSceneFile == null) return;
			if (modelProperty.TypeModel == ModelProperty.ModelType.Object) return;
		}

		public ChangeEntityModelNode(LogicDatabase logicDatabase, Point pos, string name)
			: base(logicDatabase, pos, name, 1)
		{
			Actions.Add("ChangeEntityModel");
			Events.Add("OnComplete");
			// Object, NPC, Selrovel character and player entities may be chosen, matching the
			// tables that OnEntityNameChanged checks.
			entityProperty = new EntityProperty("Entity", new List<EntityProperty.AllowedType> { EntityProperty.AllowedType.Object, EntityProperty.AllowedType.NPC, EntityProperty.AllowedType.SelrovelCharacter, EntityProperty.AllowedType.PlayerEntity });
			RegisterProperty(entityProperty);
			entityProperty.OnEntityNameChanged += OnEntityNameChanged;
		}

		public ChangeEntityModelNode(LogicDatabase logicDatabase, LogicNodeSaveData savedData)
			: base(logicDatabase, savedData)
		{
			entityProperty = (EntityProperty)GetProperty("Entity");
			entityProperty.OnEntityNameChanged += OnEntityNameChanged;
			// A saved node may lack a Model property if no recognised entity was chosen before
			// saving, and modelProperty then stays null.
			if (PropertyExists("Model"))
			{
				modelProperty = (ModelProperty)GetProperty("Model");
				modelProperty.OnModelChanged += OnModelChanged;
			}
		}
		
		public override ScriptItemCollection GetActionScriptItems(Platform platform, string actionName, VariableCollection variableCollection, LogicDatabase flattenedDatabase)
		{
			ScriptItemCollection retVal = null;
			
			if (actionName == "ChangeEntityModel")
			{
                SceneFile sceneFile = MainForm.CurrentSceneFile;
				
                // Get the entity ID
				string entityIDName;
				// The player's ID variable has the fixed name playerEntity; any other entity's ID
				// variable is fetched from the collection by entity name.
				if (entityProperty.EntityName == "Player")
				{
					// Special case, where we need to get the existing player ID
					entityIDName = "playerEntity";
                }
                else
                {
                    Variable entityIDVariable = variableCollection.GetEntityIDVariable(entityProperty.EntityName);
                    entityIDName = entityIDVariable.Name;
                }

				// Work out the definition name
				string definitionName;
				// Spaces are removed from the asset file name. For entity "Door" with asset
				// "models/Big Door.x" the result is "Door_BigDoor" followed by
				// ScenePublisher.EntityDefinitionSuffix, and for the player it is
				// "PlayerDefinition_BigDoor" plus the suffix.
				if (entityProperty.EntityName == "Player")
				{
					// Definition is based on which file we are changing to
					definitionName = string.Format("PlayerDefinition_{0}{1}",
						Path.GetFileNameWithoutExtension(modelProperty.AssetFilePath).Replace(" ", ""),
						ScenePublisher.EntityDefinitionSuffix);					
				}
				else
				{
					// Definition is based on entity name and which file we are changing to
                    definitionName = string.Format(
                        "{0}_{1}{2}",
                        entityProperty.EntityName,
                        Path.GetFileNameWithoutExtension(modelProperty.AssetFilePath).Replace(" ", ""),
                        ScenePublisher.EntityDefinitionSuffix);
				}
				
				// Get the temporary variable
				Variable tempDefinitionVar = variableCollection.GetTempIntVariable();
				
				// Build the script code
				retVal = new ScriptItemCollection();
				// The definition handle is stored in a temporary int variable first, then passed
				// with the entity ID to SetEntityDefinition; the OnComplete event is queued after
				// this command.
				string actionScript = string.Format("{0} := GetDefinition( \"{1}\" )\r\n", tempDefinitionVar.Name, definitionName);
				actionScript += string.Format("SetEntityDefinition( {0}, {1} )\r\n", entityIDName, tempDefinitionVar.Name);
				retVal.Add(new ScriptCommand(actionScript));
				retVal.Add(new ScriptEvent(this, "OnComplete"));
			}
			else
			{
				// Only ChangeEntityModel is registered as an action, so any other name is
				// rejected.
				throw new ApplicationException("Unrecognised action name");
			}
			
			return retVal;
		}
		
		public override LogicNodeSaveData BuildSaveData(IEnumerable<Wire> logicWires)
		{
			// Stores the name, type, events, actions, properties, version, centre position,
			// background colour and wire connections; the loading constructor relies on the
			// properties coming back under their names.
			return new LogicNodeSaveData(Name, GetNodeTypeName(), this.GetType(), Events, Actions, Properties, versionNumber, new Point(Centre.X, Centre.Y), backBrush.Color, BuildIndexedConnections(logicWires));
		}

        public override bool Validate(Platform platform, string sceneName, IReport report)
        {
            // Both checks run even after one fails, so the report collects every problem.
            bool retValue = true;
            if (!NodeValidator.IsEntityNameValid(sceneName, entityProperty, this, report))
            {
                retValue = false;
            }
            if (modelProperty != null)
            {
                if (!NodeValidator.IsModelValid(sceneName, modelProperty, this, report))
                {
                    retValue = false;
                }
            }
            return retValue;        
        }

		public static NodeFamily.Type GetNodeFamilyType()
		{
			return NodeFamily.Type.EntityControl;
		}
		public static string GetNodeDescription()
		{
			return "This node is used to change the model used by specified entity.";
		}
		public static ActionType GetNodeActionType()
		{
			return ActionType.Control;
		}
		public static string GetNodeTypeName()
		{
			return "Change entity model";
		}

        public EntityProperty EntityProperty
        {
            get { return entityProperty; }
        }
        public ModelProperty ModelProperty
        {
            get { return modelProperty; }
        }
    }
}
