/*
 * Defines the entry node of a logic group. It has nothing to validate and exposes a single OnStart
 * event. When asked for the StartGroup action, it emits only that event, so whatever is wired to
 * OnStart runs when the group starts. Its saved form records the name, type, members, position and
 * colour, which the second constructor uses to rebuild the node.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using TalraTec;
using Dratavex.IO;
using Dratavex.Error;
using Dratavex.Utils;

namespace JalleNix
{
    public class GroupLogicStartNode : LogicNode
    {
        public GroupLogicStartNode(LogicDatabase logicDatabase, Point pos,
            string name)
            : base(logicDatabase, pos, name, 1)
        {
            // OnStart is the only event, and the same string is raised in GetActionScriptItems, so
            // renaming one means renaming the other.
            Events.Add("OnStart");
        }

        /// <summary>
        /// Events, actions and properties come back from the saved data through the base
        /// constructor, so OnStart is not added again here.
        /// </summary>
        public GroupLogicStartNode(LogicDatabase logicDatabase, LogicNodeSaveData savedData)
            : base(logicDatabase, savedData)
        {
        }

        public override ScriptItemCollection GetActionScriptItems(JourneyExporter.Platform platform,
            string actionName,
            VariableCollection variableCollection, LogicDatabase flattenedDatabase)
        {
            if (actionName == "StartGroup")
            {
                ScriptItemCollection scriptItems;
                scriptItems = new ScriptItemCollection();

                scriptItems.Add(new ScriptEvent(this, "OnStart"));

                return scriptItems;
            }
            else
            {
                // Any action name other than StartGroup is rejected.
                throw new ApplicationException("Unrecognised action name");
            }
        }

        public override LogicNodeSaveData BuildSaveData(IEnumerable<Wire> logicWires)
        {
            // Centre is truncated to whole pixels, and GetNodeTypeName supplies the stored type
            // label.
            return new LogicNodeSaveData(Name, GetNodeTypeName(), this.GetType(),
                this.Events, this.Actions, this.Properties, versionNumber,
                new Point((int)this.Centre.X, (int)this.Centre.Y), backBrush.Color, BuildIndexedConnections(logicWires));
        }

        public override bool Validate(JourneyExporter.Platform platform, string sceneName, IReport report)
        {
            // The result is always true because the node has no properties to check.
            return true;
        }

        public static NodeFamily.Type GetNodeFamilyType()
        {
            return NodeFamily.Type.SceneLimits;
        }

        public static string GetNodeDescription()
        {
            return "This node marks the entry point for a logic group.";
        }

        public static LogicNode.ActionType GetNodeActionType()
        {
            return LogicNode.ActionType.Control;
        }

        public static string GetNodeTypeName()
        {
            return "Group start";
        }
    }
}
