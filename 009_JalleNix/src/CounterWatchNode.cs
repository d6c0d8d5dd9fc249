/*
 * Turns a counter comparison into script text and fires events on the node's outgoing wires.
 * GetVariableData creates an integer flag variable. GetLoopScriptItems uses that flag to run a
 * "Once" comparison event a single time and then clear it. GetActionScriptItems handles the "Test"
 * action: it emits a block for each wired "On" comparison and sets the flag back to 1 for a wired
 * "Once" event. Validate rejects wiring that mixes a "Once" event with any other event name.
 * GetVariableData must run before either script method, since both read the flag variable's name.
 */
using System;
using System.Collections.Generic;

using static JalleNix.JourneyExporter;
using TalraTec;
using System.Drawing;
using Dratavex.IO;
using Dratavex.Error;

namespace JalleNix
{
    public class CounterWatchNode : LogicNode
    {
        private CounterProperty counterProperty;
        private IntProperty valueProperty;
        /// <summary>
        /// Bound to the "Counter" property; its VariableName is resolved to the emitted variable
        /// name in both script methods.
        /// </summary>
        private VariableProperty variableProperty;

        public CounterWatchNode(LogicDatabase logicDatabase, LogicNodeSaveData savedData)
            : base(logicDatabase, savedData)
        {
            // Both fields read the same "Counter" property through `as`, which gives null instead
            // of throwing when the property is not of that type.
            counterProperty = GetProperty("Counter") as CounterProperty;
            variableProperty = GetProperty("Counter") as VariableProperty;
            // A direct cast, so a "Value" property of any other type throws InvalidCastException
            // here.
            valueProperty = (IntProperty)GetProperty("Value");
        }
        /// <summary>
        /// Null until GetVariableData runs, so the script and action methods throw
        /// NullReferenceException if they are called before it.
        /// </summary>
        private Variable isEnabledVar;
		/// <summary>
		/// Emitted as separate commands around each ScriptEvent, so the event's own script lands
		/// inside the generated block.
		/// </summary>
		private static string openBraceLine = "{";
		private static string endBraceLine = "}";
		
        public override void GetVariableData(Platform platform, VariableCollection variableCollection, LogicDatabase flattenedDatabase)
        {
            // Starts at 0, so no "Once" event can fire in the loop until a "Test" action sets the
            // flag to 1.
            isEnabledVar = variableCollection.AddIntVariable("counterWatchIsEnabled1", 0);
        }



        public override ScriptItemCollection GetLoopScriptItems(Platform platform, VariableCollection variableCollection, LogicDatabase flattenedDatabase)
        {
            ScriptItemCollection items = new ScriptItemCollection();
            // Turns the logical variable name held by the property into the name the generated
            // script uses.
            string varName = variableCollection.GetLogicVariable(variableProperty.VariableName).Name;

            if (true)
            {
                // Collects each distinct event name once. Several wires on the same event still
                // produce only one generated block.
                List<string> foundEvents = new List<string>();
                foreach (LogicWire wire in this.OutgoingWires)
                {
                    if (foundEvents.Contains(wire.EventName))
                        continue;

                    foundEvents.Add(wire.EventName);
                }

                // At most one "Once" branch is emitted, checked in the order EqualTo, GreaterThan,
                // LessThan. Validate requires a "Once" event to be the node's only event name.
                if (foundEvents.Contains("OnceEqualTo"))
                {
                    string text;

                    text = "";
                    // For example, with flag F, counter C and Value 5 this builds "if( F = 1 ) {
                    // if C = 5 { F := 0", then the event, then the closing braces. Clearing F
                    // before the event code runs means the event fires once each time the flag is
                    // set.
                    text += string.Format("\t\tif( {0} = 1 )\r\n", isEnabledVar.Name);
                    text += "\t\t{\r\n";
                    text += string.Format("\t\t\tif {0} = {1}\r\n", varName, valueProperty.Value);
                    text += "\t\t\t{\r\n";
                    text += string.Format("\t\t\t\t{0} := 0\r\n", isEnabledVar.Name);
                    text += "\t\t\t\t\r\n";

                    // The text is split into two commands so that the ScriptEvent goes between the
                    // opening and closing braces.
                    items.Add(new ScriptCommand(text));

                    items.Add(new ScriptEvent(this, "OnceEqualTo"));

                    text = "";
                    text += "\t\t\t}\r\n";
                    text += "\t\t}\r\n";
                    items.Add(new ScriptCommand(text));
                }
                else if (foundEvents.Contains("OnceGreaterThan"))
                {
                    string text;

                    text = "";
                    text += string.Format("\t\tif( {0} = 1 )\r\n", isEnabledVar.Name);
                    text += "\t\t{\r\n";
                    text += string.Format("\t\t\tif {0} > {1}\r\n", varName, valueProperty.Value);
                    text += "\t\t\t{\r\n";
                    text += string.Format("\t\t\t\t{0} := 0\r\n", isEnabledVar.Name);
                    text += "\t\t\t\t\r\n";
                    items.Add(new ScriptCommand(text));

                    items.Add(new ScriptEvent(this, "OnceGreaterThan"));

                    text = "";
                    text += "\t\t\t}\r\n";
                    text += "\t\t}\r\n";
                    items.Add(new ScriptCommand(text));
                }
                else if (foundEvents.Contains("OnceLessThan"))
                {
                    string text;

                    text = "";
                    text += string.Format("\t\tif( {0} = 1 )\r\n", isEnabledVar.Name);
                    text += "\t\t{\r\n";
                    text += string.Format("\t\t\tif {0} < {1}\r\n", varName, valueProperty.Value);
                    text += "\t\t\t{\r\n";
                    text += string.Format("\t\t\t\t{0} := 0\r\n", isEnabledVar.Name);
                    text += "\t\t\t\t\r\n";

                    items.Add(new ScriptCommand(text));

                    items.Add(new ScriptEvent(this, "OnceLessThan"));

                    text = "";
                    text += "\t\t\t}\r\n";
                    text += "\t\t}\r\n";
                    items.Add(new ScriptCommand(text));
                }
            }

            return items;
        }


        /// <summary>
        /// Only "Test" is accepted; any other action name throws ApplicationException.
        /// </summary>
        public override ScriptItemCollection GetActionScriptItems(Platform platform, string actionName, VariableCollection variableCollection, LogicDatabase flattenedDatabase)
        {
            ScriptItemCollection items = new ScriptItemCollection();
            string varName = variableCollection.GetLogicVariable(variableProperty.VariableName).Name;

            if (actionName == "Test")
            {
                List<string> foundEvents = new List<string>();
                foreach (LogicWire wire in this.OutgoingWires)
                {
                    if (foundEvents.Contains(wire.EventName))
                        continue;

                    foundEvents.Add(wire.EventName);
                }

                // These checks are independent ifs, so every wired comparison gets its own block
                // in the fixed order below, whatever the wire order. With Value 3 and both
                // OnGreaterThan and OnLessThanOrEqualTo wired, the output is "if C > 3 { … }"
                // followed by "if C <= 3 { … }".
                if (foundEvents.Contains("OnEqualTo"))
                {
                    string text = string.Format("if {0} = {1}", varName, valueProperty.Value);
                    items.Add(new ScriptCommand(text));
                    items.Add(new ScriptCommand(openBraceLine));
                    items.Add(new ScriptEvent(this, "OnEqualTo"));
                    items.Add(new ScriptCommand(endBraceLine));
                }

                if (foundEvents.Contains("OnNotEqualTo"))
                {
                    string text = string.Format("if {0} != {1}", varName, valueProperty.Value);
                    items.Add(new ScriptCommand(text));
                    items.Add(new ScriptCommand(openBraceLine));
                    items.Add(new ScriptEvent(this, "OnNotEqualTo"));
                    items.Add(new ScriptCommand(endBraceLine));
                }

                if (foundEvents.Contains("OnGreaterThan"))
                {
                    string text = string.Format("if {0} > {1}", varName, valueProperty.Value);
                    items.Add(new ScriptCommand(text));
                    items.Add(new ScriptCommand(openBraceLine));
                    items.Add(new ScriptEvent(this, "OnGreaterThan"));
                    items.Add(new ScriptCommand(endBraceLine));
                }

                if (foundEvents.Contains("OnGreaterThanOrEqualTo"))
                {
                    string text = string.Format("if {0} >= {1}", varName, valueProperty.Value);
                    items.Add(new ScriptCommand(text));
                    items.Add(new ScriptCommand(openBraceLine));
                    items.Add(new ScriptEvent(this, "OnGreaterThanOrEqualTo"));
                    items.Add(new ScriptCommand(endBraceLine));
                }

                if (foundEvents.Contains("OnLessThan"))
                {
                    string text = string.Format("if {0} < {1}", varName, valueProperty.Value);
                    items.Add(new ScriptCommand(text));
                    items.Add(new ScriptCommand(openBraceLine));
                    items.Add(new ScriptEvent(this, "OnLessThan"));
                    items.Add(new ScriptCommand(endBraceLine));
                }

                if (foundEvents.Contains("OnLessThanOrEqualTo"))
                {
                    string text = string.Format("if {0} <= {1}", varName, valueProperty.Value);
                    items.Add(new ScriptCommand(text));
                    items.Add(new ScriptCommand(openBraceLine));
                    items.Add(new ScriptEvent(this, "OnLessThanOrEqualTo"));
                    items.Add(new ScriptCommand(endBraceLine));
                }

                // Sets the flag back to 1 so the loop check can fire its "Once" event again. All
                // three branches emit the same command; the else-if chain emits it only once.
                if (foundEvents.Contains("OnceEqualTo"))
                {
                    string text = string.Format("{0} := 1", isEnabledVar.Name);
                    items.Add(new ScriptCommand(text));
                }
                else if (foundEvents.Contains("OnceGreaterThan"))
                {
                    string text = string.Format("{0} := 1", isEnabledVar.Name);
                    items.Add(new ScriptCommand(text));
                }
                else if (foundEvents.Contains("OnceLessThan"))
                {
                    string text = string.Format("{0} := 1", isEnabledVar.Name);
                    items.Add(new ScriptCommand(text));
                }

            }
            else
            {
                throw new ApplicationException("Unrecognised action name");
            }

            return items;
        }




        

        /// <summary>
        /// Packs the node's name, type name, runtime type, events, actions, properties, version,
        /// centre point, fill colour and wire connections indexed from the given wires.
        /// </summary>
        public override LogicNodeSaveData BuildSaveData(IEnumerable<Wire> logicWires)
        {
            return new LogicNodeSaveData(Name, GetNodeTypeName(), GetType(), Events, Actions, Properties, versionNumber, new Point(Centre.X, Centre.Y), backBrush.Color, BuildIndexedConnections(logicWires));
        }





        /// <summary>
        /// Runs every check even after one fails, so all problems reach the report in a single
        /// pass.
        /// </summary>
        public override bool Validate(Platform platform, string sceneName, Dratavex.Error.IReport report)
        {
            bool isValid = true;

            // The validator call sits on the left of &&, so it runs even when isValid is already
            // false.
            isValid = NodeValidator.IsVariableNameValid(sceneName, variableProperty, this, report) && isValid;

            if (true)
            {
                List<string> foundEvents = new List<string>();
                foreach (LogicWire wire in this.OutgoingWires)
                {
                    if (foundEvents.Contains(wire.EventName))
                        continue;

                    foundEvents.Add(wire.EventName);
                }
                // A count above 1 means some other distinct event name is wired. Two wires both on
                // OnceEqualTo pass, while OnceEqualTo plus OnLessThan fails. With two different
                // "Once" events, each of them reports its own error.
                if (foundEvents.Contains("OnceEqualTo") && foundEvents.Count > 1)
                {
                    string errorHeader = string.Format(	"Scene \"{0}\" - contradiction in outgoing wire contexts", sceneName);
                    string errorMessage = string.Format("Node \"{1}\" ({0}) must handle OnceEqualTo events exclusively", GetNodeTypeName(), Name);
                    report.AddError(errorHeader, errorMessage, this);
                    isValid = false;
                }
                if (foundEvents.Contains("OnceGreaterThan") && foundEvents.Count > 1)
                {
                    string errorHeader = string.Format(	"Scene \"{0}\" - contradiction in outgoing wire contexts", sceneName);
                    string errorMessage = string.Format("Node \"{1}\" ({0}) must handle OnceGreaterThan events exclusively", GetNodeTypeName(), Name);
                    report.AddError(errorHeader, errorMessage, this);
                    isValid = false;
                }
                if (foundEvents.Contains("OnceLessThan") && foundEvents.Count > 1)
                {
                    string errorHeader = string.Format(	"Scene \"{0}\" - contradiction in outgoing wire contexts", sceneName);
                    string errorMessage = string.Format("Node \"{1}\" ({0}) must handle OnceLessThan events exclusively", GetNodeTypeName(), Name);
                    report.AddError(errorHeader, errorMessage, this);
                    isValid = false;
                }
            }

            return isValid;
        }



        /// <summary>
        /// The static methods below describe the node type rather than an instance; they are not
        /// called elsewhere in this class.
        /// </summary>
        public static NodeFamily.Type GetNodeFamilyType()
        {
            return NodeFamily.Type.PureLogic;
        }

        public static string GetNodeDescription()
        {
            return "This node is used to test the value of a logic counter.";
        }

        public static Availability GetAvailability()
        {
            // Marks this node type as deprecated.
            return LogicNode.Availability.Deprecated;
        }

        public static ActionType GetNodeActionType()
        {
            return LogicNode.ActionType.Control;
        }

        /// <summary>
        /// Also used in Validate's error messages and in the save data written by BuildSaveData.
        /// </summary>
        public static string GetNodeTypeName()
        {
            return "Counter watch";
        }
    }
}
