/*
 * Defines a logic node with no behaviour of its own, used to route and group wires. Its single
 * action, "Pass", exports as one script item that raises its "OnThru" event, so whatever is wired
 * into it continues straight through. Validation always succeeds. The static methods give the
 * editor its family, description, action type and display name, and the display name is also
 * stored in the save data.
 */
using System;
using System.Collections.Generic;
using TalraTec;
using Dratavex.IO;
using Dratavex.Error;
using System.Drawing;
using Dratavex.Resource;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;

namespace JalleNix
{
    [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    public class PassThruNode : LogicNode
    {
        public PassThruNode(LogicDatabase logicDatabase, Point pos, string name)
            : base(logicDatabase, pos, name, 1)
        {
            // The action and event names added here are the same strings GetActionScriptItems
            // matches and emits.
            Actions.Add("Pass");
            Events.Add("OnThru");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public PassThruNode(LogicDatabase logicDatabase, LogicNodeSaveData savedData) : base(logicDatabase, savedData) { }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override ScriptItemCollection GetActionScriptItems(JourneyExporter.Platform platform, string actionName, VariableCollection variableCollection, LogicDatabase flattenedDatabase)
        {
            ScriptItemCollection result = new ScriptItemCollection();

            // Compared exactly and case-sensitively against the name registered in the
            // constructor.
            if (actionName == "Pass")
            {
                result.Add(new ScriptEvent(this, "OnThru"));
            }
            else
            {
                // Any other action name is treated as an error rather than producing an empty
                // script.
                throw new ApplicationException("Unrecognised action name");
            }

            return result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override LogicNodeSaveData BuildSaveData(IEnumerable<Wire> logicWires)
        {
            // The position is saved as the node's centre, and the type name comes from the static
            // GetNodeTypeName.
            return new LogicNodeSaveData(Name, GetNodeTypeName(), GetType(), Events, Actions, Properties, versionNumber, new Point(Centre.X, Centre.Y), backBrush.Color, BuildIndexedConnections(logicWires));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool Validate(JourneyExporter.Platform platform, string sceneName, IReport report)
        {
            // The node has no properties, so there is nothing to check and the result is always
            // true.
            bool isDataValid = true;

            return isDataValid;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static NodeFamily.Type GetNodeFamilyType()
        {
            return NodeFamily.Type.PureLogic;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetNodeDescription()
        {
            return "This node is used to redirect and group wires.  It has no effect on the simulation at all.";
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ActionType GetNodeActionType()
        {
            return ActionType.Control;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetNodeTypeName()
        {
            return "Pass thru";
        }
    }
}
