/*
 * Defines the control node that marks where a logic group exits. Its single "EndGroup" action
 * emits nothing but a script event named "OnComplete", raised on this node. It registers no
 * properties, and its validation returns true without checks.
 */
using System;
using System.Collections.Generic;
using TalraTec;
using System.Drawing;
using static JalleNix.JourneyExporter;
using Dratavex.IO;
using Dratavex.Engine;
using Dratavex.Error;

namespace JalleNix
{
	public class GroupLogicEndNode : LogicNode
    {
        public GroupLogicEndNode(LogicDatabase logicDatabase, Point pos, string name)
            : base(logicDatabase, pos, name, 1)
        {
            // This is the only action added here, and GetActionScriptItems recognises no other.
            this.Actions.Add("EndGroup");
        }

        public GroupLogicEndNode(LogicDatabase logicDatabase, LogicNodeSaveData savedData)
            : base(logicDatabase, savedData)
        {
        }

		/// <summary>
		/// "EndGroup" produces one ScriptEvent and no script commands. Any other action name throws
		/// an ApplicationException.
		/// </summary>
		public override ScriptItemCollection GetActionScriptItems(Platform platform, string actionName, VariableCollection variableCollection, LogicDatabase flattenedDatabase)
		{
			ScriptItemCollection scriptItems = new ScriptItemCollection();

			if (actionName == "EndGroup")
			{
				scriptItems.Add(new ScriptEvent(this, "OnComplete"));
			}
			else
				throw new ApplicationException("Unrecognised action name");

			return scriptItems;
		}

        public override LogicNodeSaveData BuildSaveData(IEnumerable<Wire> logicWires)
        {
            return new LogicNodeSaveData(this.Name, GetNodeTypeName(), this.GetType(), this.Events, this.Actions, this.Properties, versionNumber, new Point(this.Centre.X, this.Centre.Y), this.backBrush.Color, this.BuildIndexedConnections(logicWires));
        }

        /// <summary>
        /// Nothing is checked, since the node holds no properties or entity references.
        /// </summary>
        public override bool Validate(Platform platform, string sceneName, IReport report)
        {
            return true;
        }

		public static NodeFamily.Type GetNodeFamilyType()
		{
			// The node is grouped with the SceneLimits family rather than with the entity watch
			// nodes.
			return NodeFamily.Type.SceneLimits;
		}

        public static string GetNodeDescription()
        {
            return "This node marks the exit point for a logic group.";
        }

        public static LogicNode.ActionType GetNodeActionType()
        {
            return LogicNode.ActionType.Control;
        }

        public static string GetNodeTypeName()
        {
            return "Group end";
        }
    }
}
