/*
 * Defines a logic-editor node with one action, "Enable", and one event, "OnComplete". The action
 * turns into a script call that passes the chosen entity's ID variable and 0 to
 * SetEntityInteraction. The node holds a single "Entity" property, limited to NPCs,
 * SelrovelCharacter entities and objects. A new node creates and registers that property. A node
 * loaded from save data finds it again by name, so both constructors must use the same "Entity"
 * key. Validation checks the entity name against the scene before the node is exported.
 */
using System;
using System.Collections.Generic;
using Dratavex.IO;
using static JalleNix.JourneyExporter;
using Dratavex.Error;
using TalraTec;

namespace JalleNix.LogicEditor.Nodes
{
    class ClearInteractionNode: LogicNode
    {
        /// <summary>
        /// Holds the target entity, and both script generation and validation read from it. It is
        /// assigned in both constructors, so no method ever sees it unset.
        /// </summary>
        EntityProperty entityProperty;

        public ClearInteractionNode(LogicDatabase logicDatabase, System.Drawing.Point pos, string name)
            : base(logicDatabase, pos, name, 1)
        {
            Actions.Add("Enable");
            Events.Add("OnComplete");
            entityProperty = new EntityProperty("Entity", new List<EntityProperty.AllowedType> { EntityProperty.AllowedType.NPC, EntityProperty.AllowedType.SelrovelCharacter, EntityProperty.AllowedType.Object });
            RegisterProperty(entityProperty);
        }

        /// <summary>
        /// The base constructor restores the properties from savedData. This constructor only
        /// re-binds the field to the restored "Entity" property, so renaming the key here or in the
        /// first constructor breaks the cast on load.
        /// </summary>
        public ClearInteractionNode(LogicDatabase logicDatabase, LogicNodeSaveData savedData)
            : base(logicDatabase, savedData)
        {
            entityProperty = (EntityProperty)GetProperty("Entity");
        } 

        public string EntityName
        {
            get { return entityProperty.EntityName; }
            set { entityProperty.EntityName = value; }
        }

        public override ScriptItemCollection GetActionScriptItems(Platform platform, string actionName,VariableCollection variableCollection, LogicDatabase flattenedDatabase)
        {
            ScriptItemCollection result;

            result = new ScriptItemCollection();

            // The entity's ID variable is looked up before actionName is checked, so this lookup
            // happens even for an action name that ends in the exception below.
            string Entity = variableCollection.GetEntityIDVariable(entityProperty.PublishableEntityName).Name;

            if (actionName == "Enable")
            {
                // SetEntityInteraction ( entity, type);
                string functionCall = string.Format("SetEntityInteraction( {0} , 0 )", Entity);

                // The call passes the resolved variable name and the literal 0 as the second
                // argument, matching the two-argument form noted above.
                result.Add(new ScriptCommand(functionCall));

            }
            else
            {
                throw new ApplicationException("Unrecognised action name");
            }

            // The OnComplete event is added after the command, so anything wired to it runs only
            // once the interaction call has been emitted.
            result.Add(new ScriptEvent(this, "OnComplete"));

            return result;
        }

        /// <summary>
        /// Packs the node's name, type name, events, actions, properties, version, centre point,
        /// background colour and wire connections into one record, which the second constructor
        /// reads back.
        /// </summary>
        public override LogicNodeSaveData BuildSaveData(IEnumerable<Wire> logicWires)
        {
            return new LogicNodeSaveData(
                Name,
                GetNodeTypeName(),
                GetType(),
                Events,
                Actions,
                Properties,
                versionNumber,
                new System.Drawing.Point(
                    Centre.X, Centre.Y),
                backBrush.Color,
                BuildIndexedConnections(logicWires)
                );
        }

        public override bool Validate(Platform platform, string sceneName, IReport report)
        {
            bool result = true;

            // The results are combined with &= so that further checks can be added without an
            // earlier failure being lost. Every check still runs and reports.
            result &= NodeValidator.IsEntityNameValid(sceneName, entityProperty, this, report);
                                  
            return result;
        }

        public static NodeFamily.Type GetNodeFamilyType()
        {
            return NodeFamily.Type.InteractionControl;
        }

        public static string GetNodeDescription()
        {
            return "This node is used to remove the 'ambient' interaction associated with the entity specified.";
        }

        public static LogicNode.ActionType GetNodeActionType()
        {
            return LogicNode.ActionType.Control;
        }

        public static string GetNodeTypeName()
        {
            return "Clear interaction";
        }
    }
}
