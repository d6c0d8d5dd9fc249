/*
 * Defines a hide-entity logic node, marked deprecated, whose Hide action emits a single
 * SetEntityRender call with 0 for the chosen entity and then raises OnComplete. Its only
 * constructor builds the node from save data, so the Entity property, actions and events all come
 * from the saved node. Validate reports whether that entity name is valid for the scene.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

using Dratavex.IO;
using TalraTec;
using Dratavex.Error;

using static JalleNix.JourneyExporter;

namespace JalleNix
{
    public class HideEntityNode : LogicNode
    {
        private EntityProperty entityProperty;

        /// <summary>
        /// Initialise a hide node from a saved logic node.
        /// </summary>
        public HideEntityNode(LogicDatabase logicDatabase, LogicNodeSaveData savedData)
            : base(logicDatabase, savedData)
        {
            // The property is looked up by the name "Entity", and the saved data must hold a
            // property registered under that name for this field to be set.
            entityProperty = (EntityProperty)GetProperty("Entity");
        }

        public override ScriptItemCollection GetActionScriptItems(JourneyExporter.Platform platform, string actionName, VariableCollection variableCollection, LogicDatabase flattenedDatabase)
        {
            ScriptItemCollection scriptItems = null;
            string entityIDVariableName;

            if (platform.ToString() == "Playstation2")
            {
                scriptItems = new ScriptItemCollection();
            }
            else
            {
                scriptItems = new ScriptItemCollection();
            }
            // The entity ID variable is resolved before the action name is checked, so this lookup
            // happens even for an action that then throws.
            entityIDVariableName = variableCollection.GetEntityIDVariable(entityProperty.PublishableEntityName).Name;

            if (actionName == "Hide")
            {
                // The command text carries its own trailing CRLF because it is built with
                // String.Format rather than a line builder.
                scriptItems.Add(new ScriptCommand(String.Format("SetEntityRender( {0}, 0 )\r\n",
                    entityIDVariableName)));
                scriptItems.Add(new ScriptEvent(this, "OnComplete"));
            }
            else
            {
                throw new ApplicationException("Unrecognised action name");
            }

            return scriptItems;
        }

        public override LogicNodeSaveData BuildSaveData(IEnumerable<Wire> logicWires)
        {
            return new LogicNodeSaveData(Name, GetNodeTypeName(), this.GetType(), Events, Actions, this.Properties, versionNumber, new Point(Centre.X, Centre.Y), backBrush.Color, BuildIndexedConnections(logicWires));
        }

        public override bool Validate(JourneyExporter.Platform platform, string sceneName, IReport report)
        {
            bool retVal = true;

            if (!NodeValidator.IsEntityNameValid(sceneName, entityProperty, this, report))
            {
                retVal = false;
            }

            return retVal;
        }

        public static NodeFamily.Type GetNodeFamilyType()
        {
            return NodeFamily.Type.EntityControl;
        }

        public static string GetNodeDescription()
        {
            return "This node is used to hide the specified entity.";
        }

        public static LogicNode.Availability GetAvailability()
        {
            // Deprecated status is reported through this static availability query, alongside the
            // other static descriptors.
            return LogicNode.Availability.Deprecated;
        }

        public static LogicNode.ActionType GetNodeActionType()
        {
            return LogicNode.ActionType.Control;
        }

        public static string GetNodeTypeName()
        {
            return "Hide entity";
        }
    }
}
