using System;
using System.Collections.Generic;
using System.Drawing;
using JalleNix;
using Dratavex.Resource;
using Dratavex.Error;
using Dratavex.IO;
using Dratavex.Utils;
using TalraTec;

namespace JalleNix
{
    /// <summary>
    /// Logic node for toggling the availability of an object.
    /// </summary>
    public class SetObjectCollectableNode : LogicNode
    {
        private EntityProperty entityProperty;
        private SelectionProperty collectableProperty;

        public SetObjectCollectableNode(LogicDatabase logicDatabase, Point pos, string name)
            : base(logicDatabase, pos, name, 1)
        {
            Actions.Add("Enable");
            Events.Add("OnComplete");
            entityProperty = new EntityProperty("Entity", new List<EntityProperty.AllowedType> { EntityProperty.AllowedType.Object, EntityProperty.AllowedType.CollectableObject });
            RegisterProperty(entityProperty);
            collectableProperty = new SelectionProperty("Collectable", new string[] { "True", "False" }, 0);
            RegisterProperty(collectableProperty);
        }

        public SetObjectCollectableNode(LogicDatabase logicDatabase, LogicNodeSaveData savedData)
            : base(logicDatabase, savedData)
        {
            entityProperty = (EntityProperty)GetProperty("Entity");
            collectableProperty = (SelectionProperty)GetProperty("Collectable");
        }

        /// <summary>
        /// Get the script items to execute when the node's action is called.
        /// </summary>
        /// <returns>The script item collection.</returns>
        public override ScriptItemCollection GetActionScriptItems(JourneyExporter.Platform platform, string actionName, VariableCollection variableCollection, LogicDatabase flattenedDatabase)
        {
            ScriptItemCollection scriptItemCollection;
            string entityIDName;
            string lastInteractionIDName;
            HierarchicalStringBuilder commandString;

            scriptItemCollection = new ScriptItemCollection();
            // Both variables are resolved before the action name is checked, so the entity must
            // resolve even when the action is unknown.
            entityIDName = variableCollection.GetEntityIDVariable(entityProperty.PublishableEntityName).Name;
            lastInteractionIDName = variableCollection.GetEntityLastInteractionIDVariable(entityProperty.PublishableEntityName).Name;

            if (actionName == "Enable")
            {
                commandString = new HierarchicalStringBuilder();
                if (collectableProperty.SelectionName == "True")
                {
                    // The saved interaction is reset to 0 first so an entity without an
                    // interaction is restored to 0 later.
                    commandString.AddLine("{0} := 0", lastInteractionIDName);
                    commandString.AddLine("if DoesEntityHaveInteraction( {0} )", entityIDName);
                    commandString.AddLine("{");
                    commandString.IncreaseIndent();
                    // The current interaction is stored before it is replaced so that a later
                    // "False" can put it back.
                    commandString.AddLine("{0} := GetEntityInteraction({1})", lastInteractionIDName, entityIDName);
                    commandString.DecreaseIndent();
                    commandString.AddLine("}");
                    // Making the object collectable overwrites whatever interaction the entity
                    // had.
                    commandString.AddLine("SetEntityInteraction( {0}, CollectObjectInteraction_InteractionID)", entityIDName);
                }
                else
                {
                    // Turning collecting off restores the interaction saved by an earlier "True";
                    // if none ran, this sets whatever the saved variable holds.
                    commandString.AddLine("SetEntityInteraction( {0}, {1})", entityIDName, lastInteractionIDName);
                }
                scriptItemCollection.Add(new ScriptCommand(commandString.String));
                // The event follows the command so listeners run after the interaction has been
                // changed.
                scriptItemCollection.Add(new ScriptEvent(this, "OnComplete"));
            }
            else
            {
                // Only "Enable" is recognised; any other action name aborts script generation.
                throw new ApplicationException("Unrecognised action name");
            }

            return scriptItemCollection;
        }

        /// <summary>
        /// Build a serialisable save data object for this instance
        /// </summary>
        /// <returns>The save data object</returns>
        public override LogicNodeSaveData BuildSaveData(IEnumerable<Wire> logicWires)
        {
            // The saved type name must match GetNodeTypeName for the node to be reloaded as this
            // type.
            return new LogicNodeSaveData(this.Name, GetNodeTypeName(), this.GetType(), this.Events, this.Actions, this.Properties, versionNumber,
                new Point(this.Centre.X, this.Centre.Y), backBrush.Color, BuildIndexedConnections(logicWires));
        }

        /// <summary>
        /// Validates that the node is valid.
        /// </summary>
        /// <returns>Whether the node is valid</returns>
        public override bool Validate(JourneyExporter.Platform platform, string sceneName, IReport report)
        {
            bool valid = true;

            if (!NodeValidator.IsEntityNameValid(sceneName, entityProperty, this, report))
            {
                valid = false;
            }

            return valid;
        }

        /// <summary>
        /// Gets the family that this type of node belongs to.
        /// Must be overridden in all deriving classes.
        /// </summary>
        /// <returns>The node family.</returns>
        public static NodeFamily.Type GetNodeFamilyType()
        {
            return NodeFamily.Type.EntityControl;
        }

        /// <summary>
        /// Get the description of what this node does.
        /// Must be overridden in all deriving classes.
        /// </summary>
        /// <returns>The string description</returns>
        public static string GetNodeDescription()
        {
            return "This node is used to set whether the specified object is collectable or not";
        }

        /// <summary>
        /// Indicates the action type for the logic node. This type may not be overloaded
        /// since it is a static method. Control nodes represent actions that happen as a
        /// direct result of someone explicitly calling the action. Listen nodes represent
        /// actions that respond to world events and such that happen without someone calling
        /// an action (eg. when a character is selected).
        /// </summary>
        public static LogicNode.ActionType GetNodeActionType()
        {
            return ActionType.Control;
        }

        /// <summary>
        /// Get the type name.
        /// </summary>
        /// <returns>Type name</returns>
        public static string GetNodeTypeName()
        {
            return "Set object collectable";
        }
    }
}
