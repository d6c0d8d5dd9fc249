using System;
using System.Collections.Generic;
using System.Linq;
using Dratavex.IO;
using System.Drawing;
using TalraTec;

namespace JalleNix
{
    /// <summary>
    /// Timer logic node: Start enables it and sets an end time, Stop disables it, and the loop
    /// script fires OnTimeout once when time runs out.
    /// </summary>
    public class TimerNode : LogicNode
    {
        FloatOrVariableProperty timeoutProperty;
        Variable isEnabledVar;
        Variable endTimeVar;

        public TimerNode(LogicDatabase logicDatabase, Point pos, string name)
            : base(logicDatabase, pos, name, 1)
        {
            Actions.Add("Start");
            Actions.Add("Stop");
            Events.Add("OnTimeout");
            timeoutProperty = new FloatOrVariableProperty("Timeout");
            timeoutProperty.Min = 0.0f;
            RegisterProperty(timeoutProperty);
        }

        public TimerNode(LogicDatabase logicDatabase, LogicNodeSaveData savedData)
            : base(logicDatabase, savedData)
        {
            timeoutProperty = (FloatOrVariableProperty)GetProperty("Timeout");
        }

        /// <summary>
        /// Prepares all variables needed at runtime
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void GetVariableData
            (JourneyExporter.Platform platform, VariableCollection variableCollection, LogicDatabase flattenedDatabase)
        {
            // The variable names are fixed strings, so every timer node asks the collection for
            // the same two names.
            isEnabledVar = variableCollection.AddIntVariable("timerEnabled1", 0);
            endTimeVar = variableCollection.AddFloatVariable("timerEndTime1", 0.0f);
        }

        /// <summary>
        /// Gets what this node contributes to the script.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override ScriptItemCollection GetLoopScriptItems
            (JourneyExporter.Platform platform, VariableCollection variableCollection, LogicDatabase flattenedDatabase)
        {
            // This list of distinct event names is built but not used by the script below.
            List<String> triggeredActions = new List<String>();

            foreach (LogicWire wire in OutgoingWires)
            {
                LogicWire logicWire = (LogicWire)wire;

                if (triggeredActions.Contains(logicWire.EventName))
                    continue;
                else
                    triggeredActions.Add(logicWire.EventName);
            }

            ScriptItemCollection collection = new ScriptItemCollection();
            String src;
            String src2;

            src = "";
            // The emitted check uses "=" to compare and ":=" to assign, in the runtime script's
            // syntax.
            src += String.Format("\t\tif( {0} = 1 )\r\n", isEnabledVar.Name);
            src += "\t\t{\r\n";
            src += String.Format("\t\t\tif( g_timeElapsed >= {0} )\r\n", endTimeVar.Name);
            src += "\t\t\t{\r\n";

            // The timer is disabled before the OnTimeout event is emitted, so a timeout fires only
            // once until Start is called again.
            src = src + string.Format("\t\t\t\t{0} := 0\r\n", isEnabledVar.Name);

            src += "\t\t\t\t\r\n";

            // The loop script is split into three items so that the OnTimeout event script is
            // placed inside the two open blocks; the second command closes both braces.
            collection.Add(new ScriptCommand(src));
            collection.Add(new ScriptEvent(this, "OnTimeout"));

            src2 = "";

            src2 += "\t\t\t}\r\n";
            src2 += "\t\t}\r\n";
            collection.Add(new ScriptCommand(src2));

            return collection;
        }


        /// <summary>
        /// Gets the action for this node, and adds it to the given collection.
        /// </summary>
        /// <param name="platform">The platform to export to.</param>
        /// <param name="actionName">The name of the action.</param>
        /// <param name="variableCollection">Logic engine's variable collection.</param>
        /// <param name="flattenedDatabase">Complete flattaned database of all the logic nodes</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override ScriptItemCollection GetActionScriptItems(JourneyExporter.Platform platform, string actionName,
                VariableCollection variableCollection, LogicDatabase flattenedDatabase)
        {
            ScriptItemCollection collection = new ScriptItemCollection();
            String src;
            String expression;

            // Action names are case-sensitive; any name other than "Start" or "Stop" throws.
            if (actionName == "Start")
            {
                src = String.Format("{0} := 1", isEnabledVar.Name);
                collection.Add(new ScriptCommand(src));

                // The timeout is either a constant or a variable expression, and it is added to
                // the elapsed time when Start runs. For example, 5 with g_timeElapsed at 12 gives
                // an end time of 17.
                expression = variableCollection.GetFloatOrVariableValue(timeoutProperty);

                src = string.Format("{0} := g_timeElapsed + {1}", endTimeVar.Name, expression);
                collection.Add(new ScriptCommand(src));
            }
            else if (actionName == "Stop")
            {
                String src2;
                // Stop only clears the enabled flag; the end time is left unchanged and is
                // overwritten on the next Start.
                src2 = string.Format("{0} := 0", isEnabledVar.Name);
                collection.Add(new ScriptCommand(src2));
            }
            else
                throw new System.ApplicationException("Unrecognised action name");

            return collection;
        }


        /// <summary>
        /// Given the logic wires, build the save data for this node.
        /// </summary>
        /// <param name="logicWires">Logic wires that attach to the node.</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override LogicNodeSaveData BuildSaveData(IEnumerable<Wire> logicWires)
        {
            return new LogicNodeSaveData(
                Name, GetNodeTypeName(), GetType(), Events, Actions, this.Properties, versionNumber, new Point(Centre.X, Centre.Y),
                backBrush.Color, BuildIndexedConnections(logicWires));
        }


        /// <summary>
        /// Validate this node.
        /// </summary>
        /// <param name="sceneName">Name of the scene.</param>
        /// <param name="report">Report to log problems to.</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override bool Validate(JourneyExporter.Platform platform, String sceneName, Dratavex.Error.IReport report)
        {
            // The node reports no validation problems.
            return true;
        }

        #region Node factory

        /// <summary>
        /// Get the node family type for this logic node.
        /// </summary>
        /// <returns>The node family type.</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static new NodeFamily.Type GetNodeFamilyType()
        {
            return NodeFamily.Type.LogicWatch;
        }


        /// <summary>
        /// Gets a short description of the node usage.
        /// </summary>
        /// <returns>Description to display to the user.</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static new String GetNodeDescription()
        {
            return "This node is used to time logic events pecicesly.";
        }


        /// <summary>
        /// Gets the action type for the this node.
        /// </summary>
        /// <returns>The node action type.</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static new LogicNode.ActionType GetNodeActionType()
        {
            return LogicNode.ActionType.Listen;
        }


        /// <summary>
        /// Get the string name for this node.
        /// </summary>
        /// <returns>Name of the node.</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static new string GetNodeTypeName()
        {
            return "Timer";
        }

        #endregion
    }
}
