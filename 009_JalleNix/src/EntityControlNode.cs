/*
 * Defines a logic node that adds, removes, shows or hides an entity in the scene, then raises
 * "OnComplete" one loop pass later. GetVariableData must run first, because it creates the enable
 * flag and frame counter that the action and loop script both name. The "PerformAction" action
 * sets the flag, clears the counter and emits the render and active calls for the chosen activity.
 * The per-loop script watches the counter, turns the flag off and fires the event once the counter
 * reaches 1.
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
    public class EntityControlNode : LogicNode
    {
        private SelectionProperty activityProperty;
        private EntityProperty entityProperty;

        /// <summary>
        /// Both variables are null until GetVariableData runs; the loop and action emitters
        /// dereference them.
        /// </summary>
        private Variable isEnabledVar;
        private Variable framesSinceEnableVar;

        public EntityControlNode(LogicDatabase logicDatabase, Point pos, string name)
            : base(logicDatabase, pos, name, 1)
        {
            Actions.Add("PerformAction");
            Events.Add("OnComplete");
            // The selection's text values are compared literally in GetActionScriptItems, so
            // renaming an option here changes which commands are emitted.
            activityProperty = new SelectionProperty("Activity", new string[] { "Add to scene", "Remove from scene", "Make visible", "Make invisible" }, 0);
            RegisterProperty(activityProperty);
            entityProperty = new EntityProperty("Entity", new List<EntityProperty.AllowedType> { EntityProperty.AllowedType.NPC, EntityProperty.AllowedType.SelrovelCharacter, EntityProperty.AllowedType.Object, EntityProperty.AllowedType.Billboard });
            RegisterProperty(entityProperty);
        }

        public EntityControlNode(LogicDatabase logicDatabase, LogicNodeSaveData savedData)
            : base(logicDatabase, savedData)
        {
            activityProperty = (SelectionProperty)GetProperty("Activity");
            entityProperty = (EntityProperty)GetProperty("Entity");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void GetVariableData(Platform platform, VariableCollection variableCollection, LogicDatabase flattenedDatabase)
        {
            // Both start at 0, so the loop block stays inactive until the action sets the enable
            // flag to 1.
            isEnabledVar = variableCollection.AddIntVariable("entityControlEnabled1", 0);
            framesSinceEnableVar = variableCollection.AddIntVariable("entityControlFrames", 0);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override ScriptItemCollection GetLoopScriptItems(Platform platform, VariableCollection variableCollection, LogicDatabase flattenedDatabase)
        {
            // With the flag set and the counter at 0, the first pass skips the inner block and
            // raises the counter to 1. The second pass clears the flag, fires OnComplete and
            // raises the counter to 2. Later passes do nothing until the action runs again.
            ScriptItemCollection items = new ScriptItemCollection();

            HierarchicalStringBuilder hsb = new HierarchicalStringBuilder();

            hsb.AddLine("if( {0} = 1 )", isEnabledVar.Name);
            hsb.AddLine("{");
            hsb.IncreaseIndent();

            hsb.AddLine("if( {0} = 1 )", framesSinceEnableVar.Name);
            hsb.AddLine("{");
            hsb.IncreaseIndent();

            hsb.AddLine("{0} := 0", isEnabledVar.Name);
            // Emits the text so far, two open if blocks and the flag reset, as one command. It is
            // split here so the event's items can be placed inside the inner block.
            items.Add(new ScriptCommand(hsb.String));
            hsb.Reset();

            // Because this lies between the two command halves, the OnComplete event sits inside
            // both if blocks and fires only on the pass where the counter equals 1.
            items.Add(new ScriptEvent(this, "OnComplete"));

            hsb.DecreaseIndent();
            // The builder was reset, but the indent level it keeps is lowered here as well, so the
            // closing braces and the increment line come out at the right depth.
            hsb.AddLine("}");

            // Increment the frames since enable counter
            hsb.AddLine("{0} := {0} + 1", framesSinceEnableVar.Name);

            hsb.DecreaseIndent();
            hsb.AddLine("}");

            // The second half closes the inner block, increments the counter while enabled, and
            // closes the outer block.
            items.Add(new ScriptCommand(hsb.String));

            return items;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override ScriptItemCollection GetActionScriptItems(Platform platform, string actionName, VariableCollection variableCollection, LogicDatabase flattenedDatabase)
        {
            ScriptItemCollection items = new ScriptItemCollection();

            // The entity ID variable is looked up before the action name is checked, so an unknown
            // action name still needs a resolvable entity.
            string entityVarName = variableCollection.GetEntityIDVariable(entityProperty.PublishableEntityName).Name;

            switch (actionName)
            {
                case "PerformAction":
                    {
                        // Arms the loop script. The event does not fire here but on a later loop
                        // pass.
                        items.Add(new ScriptCommand(string.Format("{0} := 1", isEnabledVar.Name)));
                        
                        // Set frames since enable value to zero
                        items.Add(new ScriptCommand(string.Format("{0} := 0", framesSinceEnableVar.Name)));

                        SelectionProperty selProp = activityProperty;

                        // Scene presence sets render and active together; visibility only sets
                        // render.
                        if (selProp.SelectionName == "Add to scene" || selProp.SelectionName == "Make visible")
                        {
                            // Rendering is switched for both "Add to scene" and "Make visible";
                            // only "Add to scene" also sets the entity active.
                            items.Add(new ScriptCommand(string.Format("SetEntityRender( {0}, 1 )\r\n", entityVarName)));
                            if (selProp.SelectionName == "Add to scene")
                                items.Add(new ScriptCommand(string.Format("SetEntityActive( {0}, 1 )\r\n", entityVarName)));
                        }
                        else
                        {
                            // The mirror case sets render to 0 and, for removal only, active to 0.
                            // A selection outside the four options emits just the flag and counter
                            // commands.
                            if (selProp.SelectionName == "Remove from scene" || selProp.SelectionName == "Make invisible")
                            {
                                items.Add(new ScriptCommand(string.Format("SetEntityRender( {0}, 0 )\r\n", entityVarName)));
                                if (selProp.SelectionName == "Remove from scene")
                                    items.Add(new ScriptCommand(string.Format("SetEntityActive( {0}, 0 )\r\n", entityVarName)));
                            }
                        }
                    }
                    break;

                default:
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

            // Only the entity is checked; the activity is a fixed selection list.
            validated = NodeValidator.IsEntityNameValid(sceneName, entityProperty, this, report) == false ? false : validated;

            return validated;
        }

        //--------------------------------------------------------------

        public static NodeFamily.Type GetNodeFamilyType()
        {
            // Shares the entity-control family with the inventory node.
            return NodeFamily.Type.EntityControl;
        }

        public static string GetNodeDescription()
        {
            return "This node is used to dynamically alter the properties of a given entity.";
        }

        public static LogicNode.ActionType GetNodeActionType()
        {
            return LogicNode.ActionType.Control;
        }

        public static string GetNodeTypeName()
        {
            return "Entity control";
        }
    }
}
