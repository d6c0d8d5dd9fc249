/*
 * Defines a logic node that adds a collectable object to, or removes it from, the player's
 * inventory. Its single action emits a guarded script block: it adds only if the item is absent
 * and removes only if it is present, then raises "OnComplete". Properties are registered by the
 * editor constructor or fetched by name on load. Export, validation and save data use them the
 * same way as the other entity nodes.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using Dratavex.IO;
using Dratavex.Resource;
using TalraTec;
using static JalleNix.JourneyExporter;
using Dratavex.Error;
using System.Runtime.CompilerServices;
using Dratavex.Utils;

namespace JalleNix
{
    public class InventoryControlNode : LogicNode
    {
        private SelectionProperty activityProperty;
        private EntityProperty entityProperty;

        public InventoryControlNode(LogicDatabase logicDatabase, Point pos, string name)
            : base(logicDatabase, pos, name, 1)
        {
            Actions.Add("PerformAction");
            Events.Add("OnComplete");
            // Default index 0 selects "Add"; the exported branch comes from this selection's text.
            activityProperty = new SelectionProperty("Activity", new string[] { "Add", "Remove" }, 0);
            RegisterProperty(activityProperty);
            // Only collectable objects can be chosen, since the script calls inventory functions
            // on the entity.
            entityProperty = new EntityProperty("Entity", new List<EntityProperty.AllowedType> { EntityProperty.AllowedType.CollectableObject });
            RegisterProperty(entityProperty);
        }

        public InventoryControlNode(LogicDatabase logicDatabase, LogicNodeSaveData savedData)
            : base(logicDatabase, savedData)
        {
            activityProperty = (SelectionProperty)GetProperty("Activity");
            entityProperty = (EntityProperty)GetProperty("Entity");
        }

        //--------------------------------------------------------------

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override ScriptItemCollection GetActionScriptItems(Platform platform, string actionName, VariableCollection variableCollection, LogicDatabase flattenedDatabase)
        {
            ScriptItemCollection items = new ScriptItemCollection();

            // Resolved before branching, so every export needs an entity ID variable for the
            // chosen name.
            string entityVarName = variableCollection.GetEntityIDVariable(entityProperty.PublishableEntityName).Name;

            // The branch is chosen by the Activity selection; the actionName argument is not read.
            switch (activityProperty.SelectionName)
            {
                case "Add":
                    {
                        string ifString = string.Format("if not IsEntityInInventory( {0} )", entityVarName);

                        // The condition, braces and body are separate commands, emitted in order
                        // to form if not IsEntityInInventory( x ) { AddEntityToInventory( x ) }.
                        items.Add(new ScriptCommand(ifString));
                        items.Add(new ScriptCommand(openBraceLine));
                        items.Add(new ScriptCommand(string.Format("AddEntityToInventory( {0} )\r\n", entityVarName)));
                        items.Add(new ScriptCommand(endBraceLine));

                        // The event follows the closing brace, so OnComplete fires whether or not
                        // the inventory actually changed.
                        items.Add(new ScriptEvent(this, "OnComplete"));
                    }
                    break;

                case "Remove":
                    {
                        // The remove path tests the opposite condition, so removing an absent item
                        // does nothing.
                        string ifString = string.Format("if IsEntityInInventory( {0} )", entityVarName);

                        items.Add(new ScriptCommand(ifString));
                        items.Add(new ScriptCommand(openBraceLine));
                        items.Add(new ScriptCommand(string.Format("RemoveEntityFromInventory( {0} )\r\n", entityVarName)));
                        items.Add(new ScriptCommand(endBraceLine));

                        items.Add(new ScriptEvent(this, "OnComplete"));
                    }
                    break;

                default:
                    // Reached only if the selection text is neither "Add" nor "Remove".
                    throw new ApplicationException("Unrecognised action name");
            }

            return items;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override LogicNodeSaveData BuildSaveData(IEnumerable<Wire> logicWires)
        {
            return new LogicNodeSaveData(Name, GetNodeTypeName(), this.GetType(), Events, Actions, this.Properties,
                                         versionNumber,
                                         new Point(Centre.X, Centre.Y), backBrush.Color,
                                         BuildIndexedConnections(logicWires));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool Validate(Platform platform, string sceneName, IReport report)
        {
            bool validated = true;

            // Only the entity name is checked; the activity is a fixed selection list.
            validated = NodeValidator.IsEntityNameValid(sceneName, entityProperty, this, report) == false ? false : validated;

            return validated;
        }

        //--------------------------------------------------------------

        public static NodeFamily.Type GetNodeFamilyType()
        {
            return NodeFamily.Type.EntityControl;
        }

        public static string GetNodeDescription()
        {
            return "This node alters the contents of the player's inventory";
        }

        public static LogicNode.ActionType GetNodeActionType()
        {
            return LogicNode.ActionType.Control;
        }

        public static string GetNodeTypeName()
        {
            return "Alter inventory";
        }

        //--------------------------------------------------------------

        static string openBraceLine   = "{";
        /// <summary>
        /// Shared brace strings used as standalone script commands around the guarded inventory
        /// call.
        /// </summary>
        static string endBraceLine    = "}";
    }
}
