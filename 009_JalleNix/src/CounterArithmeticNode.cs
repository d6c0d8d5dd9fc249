/*
 * Turns a counter-arithmetic logic node into script text: one assignment that combines up to two
 * operands, followed by an "OnComplete" event. The constructor restores the node's properties from
 * saved data. GetActionScriptItems resolves the result and operand names through the variable
 * collection and picks an operator from the selected operation. Validate checks the same three
 * properties that the script reads, and BuildSaveData packs the node's name, type, events,
 * actions, properties, position and colour for storage. The static methods report its family,
 * availability, action type and display name.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using Dratavex.Maths;
using Dratavex.Utils;
using Dratavex.IO;
using Dratavex.Error;
using TalraTec;

namespace JalleNix
{

	/// <summary>
	/// A node that allows arithmetic operations on counters.
	/// </summary>
	public class CounterArithmeticNode : LogicNode
	{
		#region Data Members

        /// <summary>
        /// Property for first operand.
        /// </summary>
        private IntCounterHybridProperty operand1Property;

        /// <summary>
        /// Property for second operand.
        /// </summary>
        private IntCounterHybridProperty operand2Property;

        /// <summary>
        /// Property to specify the operation the node will perform.
        /// </summary>
        private SelectionProperty operationProperty;

        /// <summary>
        /// Property to specify one of result.
        /// </summary>
        private CounterProperty resultProperty;

        /// <summary>
        /// Property for first operand.
        /// </summary>
        private IntOrVariableProperty operand1VarProperty;

        /// <summary>
        /// Property for second operand.
        /// </summary>
        private IntOrVariableProperty operand2VarProperty;

        /// <summary>
        /// Property for the result.
        /// </summary>
        private VariableProperty resultVarProperty;

        public CounterArithmeticNode(LogicDatabase logicDatabase, LogicNodeSaveData savedData)
            : base(logicDatabase, savedData)
        {
            // Each saved property is looked up by name twice and cast with "as" to two different
            // types, so a field is left null whenever the stored property is not of that type.
            operand1Property = GetProperty("Operand 1") as IntCounterHybridProperty;
            operand1VarProperty = GetProperty("Operand 1") as IntOrVariableProperty;
            operationProperty = (SelectionProperty)GetProperty("Operation");
            operand2Property = GetProperty("Operand 2") as IntCounterHybridProperty;
            operand2VarProperty = GetProperty("Operand 2") as IntOrVariableProperty;
            resultProperty = GetProperty("Result") as CounterProperty;
            resultVarProperty = GetProperty("Result") as VariableProperty;
        }

		#endregion

        ///<Summary>
        /// Generates the action script items for a node.
        ///</Summary>
		public override ScriptItemCollection GetActionScriptItems( JourneyExporter.Platform platform, string actionName, VariableCollection variableCollection, LogicDatabase flattenedDatabase )
		{
			ScriptItemCollection scriptItems;

            // These names are resolved before the action name is checked, so the lookups run for
            // every action, including one that ends in the exception below.
            string resultCounterName = variableCollection.GetLogicVariable(resultVarProperty.VariableName).Name;
            string operand1CounterName = variableCollection.GetIntOrVariableValue(operand1VarProperty);
            string operand2CounterName = variableCollection.GetIntOrVariableValue(operand2VarProperty);

            // "PerformOperation" is the only action this node handles.
            if (actionName == "PerformOperation")
            {
                scriptItems = new ScriptItemCollection();

                // If the selection matches none of the five operation names, this stays empty, and
                // an empty command is still added before the event.
                string scriptCode = "";
                if (operationProperty.SelectionName == "Set")
                {
                    // Set copies operand 1 only; operand 2 is resolved above but is not written
                    // into the script.
                    scriptCode = string.Format("{0} := {1}", resultCounterName, operand1CounterName);
                }
                else if (operationProperty.SelectionName == "Add")
                {
                    // For example, if the names resolve to r, a and b, Add produces "r := a + b";
                    // Subtract, Multiply and Divide follow the same pattern with their own
                    // operator.
                    scriptCode = string.Format("{0} := {1} + {2}", resultCounterName, operand1CounterName, operand2CounterName);
                }
                else if (operationProperty.SelectionName == "Subtract")
                {
                    scriptCode = string.Format("{0} := {1} - {2}", resultCounterName, operand1CounterName, operand2CounterName);
                }
                else if (operationProperty.SelectionName == "Multiply")
                {
                    scriptCode = string.Format("{0} := {1} * {2}", resultCounterName, operand1CounterName, operand2CounterName);
                }
                else if (operationProperty.SelectionName == "Divide")
                {
                    scriptCode = string.Format("{0} := {1} / {2}", resultCounterName, operand1CounterName, operand2CounterName);
                }

                scriptItems.Add(new ScriptCommand(scriptCode));
                // The event is added after the command, so anything wired to OnComplete follows
                // the assignment in the generated script.
                scriptItems.Add(new ScriptEvent(this, "OnComplete"));
                return scriptItems;
            }
            else
            {
                throw new ApplicationException("Unrecognised action name");
            }
		}

        /// <summary>
        /// Perform logic link.
        /// </summary>
        /// <size>
        /// TSize(logicWires) == TSize(IndexedConnection)
        /// </size>
        public override LogicNodeSaveData BuildSaveData(IEnumerable<Wire> logicWires)
        {
            // The centre is copied into a new Point and the wires are turned into indexed
            // connections, so the saved data carries the node's layout and links along with its
            // properties.
            return new LogicNodeSaveData
            (
                Name,
                GetNodeTypeName(),
                this.GetType(),
                Events,
                Actions,
                Properties,
                versionNumber,             
                new System.Drawing.Point(this.Centre.X, this.Centre.Y),
                backBrush.Color,
                this.BuildIndexedConnections(logicWires)
            );
        }

        /// <summary>
        /// Use to validate data.
        /// </summary>
        public override bool Validate(JourneyExporter.Platform platform, string sceneName, IReport report)
        {
            bool valid = true;

            // The validator call comes before "&& valid", so each check runs and reports even
            // after an earlier one has failed; valid ends true only if all three checks pass.
            valid = NodeValidator.IsIntOrVariablePropertyValid(sceneName, operand1VarProperty, this, report) && valid;
            valid = NodeValidator.IsIntOrVariablePropertyValid(sceneName, operand2VarProperty, this, report) && valid;
            valid = NodeValidator.IsVariableNameValid(sceneName, resultVarProperty, this, report) && valid;
            return valid;
        }

		#region Implementation of abstract methods in LogicNode

		/// <summary>
		/// See LogicNode.GetNodeFamilyType.
		/// </summary>
		public static NodeFamily.Type GetNodeFamilyType()
		{
            return NodeFamily.Type.PureLogic;
		}

		public static string GetNodeDescription()
		{
            return "This node is used to perform arithmetic operations on a logic counters.";
		}

		#endregion

		#region Internal methods in LogicNode

		/// <summary>
		/// See LogicNode.GetAvailability.
		/// </summary>
		public static LogicNode.Availability GetAvailability()
		{
			return LogicNode.Availability.Deprecated;
		}

		/// <summary>
		/// See LogicNode.GetNodeActionType.
		/// </summary>
		public static LogicNode.ActionType GetNodeActionType()
		{
			return LogicNode.ActionType.Control;
		}

		/// <summary>
		/// See LogicNode.GetNodeTypeName.
		/// </summary>
		public static string GetNodeTypeName()
		{
			return "Counter arithmetic";
		}
        #endregion
	}
}
