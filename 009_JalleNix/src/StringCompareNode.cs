/*
 * Builds a logic node that compares two text values, each either a literal string or a variable,
 * and turns the comparison into script that fires one event per outcome. The "Test" action first
 * collects the event names of the outgoing wires, then renders both operands, then emits an
 * if-block only for each connected event, always in the order EqualTo, NotEqualTo, StartsWith,
 * EndsWith, Contains. The "Case" selection decides the case handling of every generated test. A
 * node loaded from saved data is rebuilt by the second constructor, which looks its properties up
 * by the same names the first constructor registers.
 */
using System;
using System.Collections.Generic;
using Dratavex.Error;
using Dratavex.IO;

namespace JalleNix
{
	/// <summary>
	/// Summary description for StringCompareNode.
	/// </summary>
	public class StringCompareNode : LogicNode
	{
        /// <summary>
        /// These property names are also the lookup keys in the loading constructor, so renaming
        /// one here without changing it there breaks loading.
        /// </summary>
        private TextOrVariableProperty text1Property = new TextOrVariableProperty("String 1");
        private TextOrVariableProperty text2Property = new TextOrVariableProperty("String 2");
        /// <summary>
        /// Index 0 is "Ignore case" and index 1 is "Respect case"; new nodes start at 0.
        /// </summary>
        private SelectionProperty caseProperty = new SelectionProperty("Case", new string[] { "Ignore case", "Respect case" }, 0);

        public StringCompareNode(LogicDatabase logicDatabase, System.Drawing.Point pos, string name)
            : base(logicDatabase, pos, name, 1)
        {
            // "Test" is the only action name GetActionScriptItems accepts; any other name throws.
            Actions.Add("Test");
            Events.Add("EqualTo");
            Events.Add("NotEqualTo");
            Events.Add("StartsWith");
            Events.Add("EndsWith");
            Events.Add("Contains");
            RegisterProperty(text1Property);
            RegisterProperty(text2Property);
            RegisterProperty(caseProperty);
        }

        public StringCompareNode(LogicDatabase logicDatabase, LogicNodeSaveData savedData)
            : base(logicDatabase, savedData)
        {
            // Replaces the field-initialiser instances with the ones the base constructor
            // restored, so the node reads the saved values; the casts throw if a saved property
            // has another type.
            text1Property = (TextOrVariableProperty)GetProperty("String 1");
            text2Property = (TextOrVariableProperty)GetProperty("String 2");
            caseProperty = (SelectionProperty)GetProperty("Case");
        }

        public override ScriptItemCollection GetActionScriptItems(JourneyExporter.Platform platform, string actionName, VariableCollection variableCollection, LogicDatabase flattenedDatabase)
		{
            ScriptItemCollection items = new ScriptItemCollection();

            if (actionName == "Test")
            {
                // Which events are connected?
                List<string> connectedEvents = new List<string>();

				// Several wires may leave from the same event, so names are de-duplicated and each
				// event's block is emitted at most once.
				foreach (LogicWire wire in OutgoingWires)
				{
					if (connectedEvents.Contains(wire.EventName))
						continue;
					connectedEvents.Add(wire.EventName);
				}

                // How to describe items in the string depends on the string type
                string string1 = "";
                // A variable operand is written as the variable's name, and a string operand is
                // wrapped in double quotes as is, with no escaping of its contents.
                if (text1Property.ValueMode == TextOrVariableProperty.Mode.Variable)
                    string1 = variableCollection.GetLogicVariable(text1Property.VariableName).Name;
                else if (text1Property.ValueMode == TextOrVariableProperty.Mode.String)
                    string1 = "\"" + text1Property.Value + "\"";
                               
                string string2 = "";
                if (text2Property.ValueMode == TextOrVariableProperty.Mode.Variable)
                    string2 = variableCollection.GetLogicVariable(text2Property.VariableName).Name;
                else if (text2Property.ValueMode == TextOrVariableProperty.Mode.String)
                    string2 = "\"" + text2Property.Value + "\"";

                if (connectedEvents.Contains("EqualTo"))
                {
                    string equalToString;
                    // Index 0 selects ICompareString and any other index selects CompareString;
                    // both blocks test for a result of 0.
                    if (caseProperty.SelectionIndex == 0)
                        equalToString = String.Format("if ICompareString( {0}, {1} ) = 0", string1, string2);
                    else
                        equalToString = String.Format("if CompareString( {0}, {1} ) = 0", string1, string2);
                    
                    // Each block is a condition, an opening brace, the event's placeholder and a
                    // closing brace; the blocks are separate ifs, so one test can fire several
                    // events.
                    items.Add(new ScriptCommand(equalToString));
                    items.Add(new ScriptCommand("{"));
                    items.Add(new ScriptEvent(this, "EqualTo"));
                    items.Add(new ScriptCommand("}"));
                }

                if (connectedEvents.Contains("NotEqualTo"))
                {
                    string notEqualToString = "";
                    if (caseProperty.SelectionIndex == 0)
                        notEqualToString = String.Format("if ICompareString( {0}, {1} ) != 0", string1, string2);
                    else
                        notEqualToString = String.Format("if CompareString( {0}, {1} ) != 0", string1, string2);

                    items.Add(new ScriptCommand(notEqualToString));
                    items.Add(new ScriptCommand("{"));
                    items.Add(new ScriptEvent(this, "NotEqualTo"));
                    items.Add(new ScriptCommand("}"));
                }

                if (connectedEvents.Contains("StartsWith"))
                {
                    // The flag is 1 - SelectionIndex, the reverse of the selection: "Ignore case"
                    // (0) passes 1 and "Respect case" (1) passes 0, giving for example "if
                    // StringStartsWith( name, "ab", 0) != 0".
                    string equalToString = String.Format("if StringStartsWith( {0}, {1}, {2}) != 0", string1, string2, 1 - caseProperty.SelectionIndex);

                    items.Add(new ScriptCommand(equalToString));
                    items.Add(new ScriptCommand("{"));
                    items.Add(new ScriptEvent(this, "StartsWith"));
                    items.Add(new ScriptCommand("}"));
                }

                if (connectedEvents.Contains("EndsWith"))
                {
                    string equalToString = String.Format("if StringEndsWith( {0}, {1}, {2}) != 0", string1, string2, 1 - caseProperty.SelectionIndex);

                    items.Add(new ScriptCommand(equalToString));
                    items.Add(new ScriptCommand("{"));
                    items.Add(new ScriptEvent(this, "EndsWith"));
                    items.Add(new ScriptCommand("}"));
                }

                if (connectedEvents.Contains("Contains"))
                {
                    string equalToString = String.Format("if StringContains( {0}, {1}, {2}) != 0", string1, string2, 1 - caseProperty.SelectionIndex);

                    items.Add(new ScriptCommand(equalToString));
                    items.Add(new ScriptCommand("{"));
                    items.Add(new ScriptEvent(this, "Contains"));
                    items.Add(new ScriptCommand("}"));
                }

                // With no outgoing wires this returns an empty collection.
                return items;
            }

			throw new ApplicationException("Unrecognised action name");
		}

        public override LogicNodeSaveData BuildSaveData(IEnumerable<TalraTec.Wire> logicWires)
        {
            // Bundles the name, type name, runtime type, events, actions, properties, version,
            // centre point, background colour and the wire connections indexed against the given
            // wires.
            LogicNodeSaveData data = 
                new LogicNodeSaveData(Name, GetNodeTypeName(), this.GetType(), 
                    Events, Actions, Properties, versionNumber, 
                    new System.Drawing.Point(Centre.X, Centre.Y),
                    backBrush.Color, BuildIndexedConnections(logicWires));
            
            return data;
        }

        /// <summary>
        /// These static members describe the node type itself rather than an instance: its family,
        /// description, action type and display name.
        /// </summary>
        public static NodeFamily.Type GetNodeFamilyType()
        {
            return NodeFamily.Type.PureLogic;
        }

        public static string GetNodeDescription()
        {
            return "This node is used to compare text.";
        }

        public static LogicNode.ActionType GetNodeActionType()
        {
            return LogicNode.ActionType.Control;
        }

        /// <summary>
        /// BuildSaveData stores this name, so changing it alters the type name written to save
        /// data.
        /// </summary>
        public static string GetNodeTypeName()
        {
            return "Compare text";
        }

        public override bool Validate(JourneyExporter.Platform platform, string sceneName, IReport report)
        {
            // Both checks always run, with no early return, so problems with both operands reach
            // the report; the "Case" selection is not checked.
            bool isValid = true;

            if (!NodeValidator.IsTextOrVariablePropertyValid(sceneName, text1Property, this, report))
                isValid = false;

            if (!NodeValidator.IsTextOrVariablePropertyValid(sceneName, text2Property, this, report))
                isValid = false;
            
            return isValid;
        }
    }
}
