/*
 * Generates script for a logic node that turns player control off or on. Its one action writes a
 * single SetPlayerControl call carrying the index of the chosen Control option, then fires
 * OnComplete straight away without waiting. The node keeps no state apart from that selection
 * property.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

using TalraTec;

using Dratavex.IO;

using Dratavex.Error;

namespace JalleNix
{
    public class PlayerControlNode : LogicNode
    {
        /// <summary>
        /// Index 0 is "Disabled" and index 1 is "Enabled"; the generated script receives the index,
        /// not the text.
        /// </summary>
        private SelectionProperty controlProperty;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public PlayerControlNode(LogicDatabase logicDatabase, Point pos, string name)
            : base(logicDatabase, pos, name, 1)
        {
            this.Actions.Add("SetPlayerControl");
            this.Events.Add("OnComplete");
            // New nodes start at index 0, so player control is disabled unless the option is
            // changed.
            this.controlProperty = new SelectionProperty("Control", new string[] { "Disabled", "Enabled" }, 0);
            RegisterProperty(this.controlProperty);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public PlayerControlNode(LogicDatabase logicDatabase, LogicNodeSaveData savedData)
            : base(logicDatabase, savedData)
        {
            // Re-binds the field by name, so "Control" must match the name registered in the other
            // constructor.
            this.controlProperty = (SelectionProperty)GetProperty("Control");
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override ScriptItemCollection GetActionScriptItems(JourneyExporter.Platform platform, string actionName, VariableCollection variableCollection, LogicDatabase flattenedDatabase)
        {
            ScriptItemCollection sic = new ScriptItemCollection();
            if (actionName == "SetPlayerControl")
            {
                // For example, with "Enabled" selected this yields SetPlayerControl( 1 ). The
                // event follows the command in the same collection, so the OnComplete script runs
                // right after the call.
                string command = string.Format("SetPlayerControl( {0} )", controlProperty.SelectionIndex);
                {
                    sic.Add(new ScriptCommand(command));
                    sic.Add(new ScriptEvent(this, "OnComplete"));
                }
            }
            else
            {
                // SetPlayerControl is the only registered action; any other name throws.
                throw new ApplicationException("Unrecognised action name");
            }

            return sic;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override LogicNodeSaveData BuildSaveData(IEnumerable<Wire> logicWires)
        {
            // The saved type name comes from GetNodeTypeName, and the node's centre is stored as
            // its position.
            return new LogicNodeSaveData(
                Name,
                PlayerControlNode.GetNodeTypeName(),
                this.GetType(),
                Events,
                Actions,
                this.Properties,
                versionNumber,
                new Point(Centre.X, Centre.Y),
                backBrush.Color,
                BuildIndexedConnections(logicWires)
                );
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override bool Validate(JourneyExporter.Platform platform, string sceneName, Dratavex.Error.IReport report)
        {
            // Either selection is acceptable, so no error is ever reported and this always returns
            // true.
            bool result = true;

            return result;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static NodeFamily.Type GetNodeFamilyType()
        {
            return NodeFamily.Type.InputOutput;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string GetNodeDescription()
        {
            return "This node is used to enable or disable player control. When disabled the player will have no control over their avatar.";
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static LogicNode.ActionType GetNodeActionType()
        {
            return LogicNode.ActionType.Control;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string GetNodeTypeName()
        {
            return "Set player control";
        }
    }
}
