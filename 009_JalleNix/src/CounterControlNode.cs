using System;
using System.Collections.Generic;
using System.Drawing;
using JalleNix;
using Dratavex.Resource;
using Dratavex.Error;
using Dratavex.IO;
using Dratavex.Utils;
using TalraTec;

namespace JalleNix
{
    /// <summary>
    /// Logic node for modifying logic counters.
    /// </summary>
    public class CounterControlNode : LogicNode
    {
        private CounterProperty counterProperty;
        private SelectionProperty actionProperty;
        private IntProperty valueProperty;
        private VariableProperty variableProperty;

        public CounterControlNode(LogicDatabase logicDatabase, LogicNodeSaveData savedData)
            : base(logicDatabase, savedData)
        {
            counterProperty = GetProperty("Counter") as CounterProperty;
            variableProperty = GetProperty("Counter") as VariableProperty;
            actionProperty = (SelectionProperty)GetProperty("Action");
            valueProperty = (IntProperty)GetProperty("Value");
        }

        /// <summary>
        /// Get the script items to execute when the node's action is called.
        /// </summary>
        /// <returns>The script item collection.</returns>
        public override ScriptItemCollection GetActionScriptItems(JourneyExporter.Platform platform, string actionName, VariableCollection variableCollection, LogicDatabase flattenedDatabase)
        {
            ScriptItemCollection scriptItemCollection;
            string variableName;
            string commandString;

            scriptItemCollection = new ScriptItemCollection();
            // The variable is looked up before the action name is checked, so an unknown action
            // still needs a valid counter variable to reach the exception below.
            variableName = variableCollection.GetLogicVariable(variableProperty.VariableName).Name;

            if (actionName == "PerformAction")
            {
                commandString = "";
                // Any selection other than "Set", "Add" or "Subtract" leaves the command empty,
                // yet an empty command and the completion event are still emitted.
                if (actionProperty.SelectionName == "Set")
                {
                    // For a counter named score and a value of 5 this emits "score := 5".
                    commandString = string.Format("{0} := {1}", variableName, valueProperty.Value);
                }
                else if (actionProperty.SelectionName == "Add")
                {
                    // The variable name is reused as {0} on both sides, so score with 5 emits
                    // "score := score + 5".
                    commandString = string.Format("{0} := {0} + {1}", variableName, valueProperty.Value);
                }
                else if (actionProperty.SelectionName == "Subtract")
                {
                    commandString = string.Format("{0} := {0} - {1}", variableName, valueProperty.Value);
                }

                // The command is added before the event so the counter has already changed when
                // anything wired to OnComplete runs.
                scriptItemCollection.Add(new ScriptCommand(commandString));
                scriptItemCollection.Add(new ScriptEvent(this, "OnComplete"));
            }
            else
            {
                // Only "PerformAction" is recognised; any other name is a wiring error and aborts
                // script generation.
                throw new ApplicationException("Unrecognised action name");
            }

            return scriptItemCollection;
        }

        /// <summary>
        /// Build a serialisable save data object for this instance
        /// </summary>
        /// <returns>The save data object</returns>
        public override LogicNodeSaveData BuildSaveData(IEnumerable<Wire> logicWires)
        {
            // The node type name is saved with the layout, so renaming the string returned by
            // GetNodeTypeName would stop older saves matching this node.
            return new LogicNodeSaveData(this.Name, GetNodeTypeName(), this.GetType(), this.Events, this.Actions, this.Properties, versionNumber,
                new Point(this.Centre.X, this.Centre.Y), backBrush.Color, BuildIndexedConnections(logicWires));
        }

        /// <summary>
        /// Validates that the node is valid.
        /// </summary>
        /// <returns>Whether the node is valid</returns>
        public override bool Validate(JourneyExporter.Platform platform, string sceneName, IReport report)
        {
            bool valid = true;

            if (!NodeValidator.IsVariableNameValid(sceneName, variableProperty, this, report))
            {
                valid = false;
            }

            return valid;
        }

        /// <summary>
        /// Gets the family that this type of node belongs to.
        /// Must be overridden in all deriving classes.
        /// </summary>
        /// <returns>The node family.</returns>
        public static NodeFamily.Type GetNodeFamilyType()
        {
            return NodeFamily.Type.PureLogic;
        }

        /// <summary>
        /// Get the description of what this node does.
        /// Must be overridden in all deriving classes.
        /// </summary>
        /// <returns>The string description</returns>
        public static string GetNodeDescription()
        {
            return "This node is used to alter the value of a logic counter.";
        }

        /// <summary>
        /// Get the availability of this node. Used to indicate whether the node is preferred,
        /// or some other alternative is recommended to use, or it has been deprecated and is no
        /// longer supported. Nodes that are marked deprecated will not be loadable in new versions
        /// of the tool. Must be overridden in all derived classes.
        /// </summary>
        /// <returns>Availability of this node.</returns>
        public static LogicNode.Availability GetAvailability()
        {
            // Deprecated nodes are kept only so existing scenes can still be read and exported.
            return LogicNode.Availability.Deprecated;
        }

        /// <summary>
        /// Indicates the action type for the logic node. This type may not be overloaded
        /// since it is a static method. Control nodes represent actions that happen as a
        /// direct result of someone explicitly calling the action. Listen nodes represent
        /// actions that respond to world events and such that happen without someone calling
        /// an action (eg. when a character is selected).
        /// </summary>
        public static LogicNode.ActionType GetNodeActionType()
        {
            return ActionType.Control;
        }

        /// <summary>
        /// Get the type name.
        /// </summary>
        /// <returns>Type name</returns>
        public static string GetNodeTypeName()
        {
            return "Counter control";
        }
    }
}
