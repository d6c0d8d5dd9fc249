/*
 * Logic node that marks the end of a journey: its one action, "Enable", turns into a script
 * command calling ExitWorld(). The constructor taking a position registers that action, and
 * GetActionScriptItems answers only to it. BuildSaveData packs the node's name, type name, events,
 * actions, properties, version, centre and back colour, plus its wire connections. Validation
 * always passes.
 */
using System;
using System.Runtime.CompilerServices;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;

using Dratavex.Error;
using Dratavex.IO;

using TalraTec;

using static JalleNix.JourneyExporter;

namespace JalleNix
{
	public class EndJourneyNode : LogicNode
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
        public EndJourneyNode(LogicDatabase logicDatabase, Point pos, string name)
            : base(logicDatabase, pos, name, 1)
        {
            // GetActionScriptItems has a case for exactly this name, so any action added here
            // needs a matching case there.
            this.Actions.Add("Enable");
        }

		/// <summary>
		/// Unlike the position-based constructor, this one adds no action itself.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
        public EndJourneyNode(LogicDatabase logicDatabase, LogicNodeSaveData savedData) : base(logicDatabase, savedData)
        {
        }

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override ScriptItemCollection GetActionScriptItems(Platform platform, string actionName
			, VariableCollection variableCollection, LogicDatabase flattenedDatabase)
		{
			ScriptItemCollection result = null;
			switch(actionName)
			{
				case "Enable":
					{
						result = new ScriptItemCollection();
						result.Add(new ScriptCommand(
							String.Format("ExitWorld()")));
						return result;
					}
				default:
					// Any name other than "Enable" throws instead of returning an empty
					// collection.
					throw new ApplicationException("Unrecognised action name");
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override LogicNodeSaveData BuildSaveData(IEnumerable<Wire> logicWires)
		{
			// The type name saved here comes from the static GetNodeTypeName, so changing that
			// string changes what saved data records.
			return new LogicNodeSaveData(this.Name, GetNodeTypeName(), GetType(), this.Events, this.Actions
				, this.Properties, versionNumber, new Point(this.Centre.X, this.Centre.Y), this.backBrush.Color,
					BuildIndexedConnections(logicWires));
		}

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool Validate(Platform platform, string sceneName, IReport report)
        {
            // Nothing is checked and the report is never written to.
            return true;
        }

        #region Static methods

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static NodeFamily.Type GetNodeFamilyType()
		{
			return NodeFamily.Type.SceneLimits;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string GetNodeDescription()
		{
			return "This node is used to mark the end of the journey.";
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static LogicNode.ActionType GetNodeActionType()
		{
			return LogicNode.ActionType.Termination;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetNodeTypeName()
        {
            return "Journey end";
        }

        #endregion
    }
}
