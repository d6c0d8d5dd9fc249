/*
 * Defines a pure-logic node that, when exported, writes one assignment computing the Result
 * variable from two operands and an operator, then emits its OnOperation event. Its property set
 * is not fixed: choosing the Result variable fires OnResultVariableChanged, which adds, swaps or
 * removes the Operand 1, Operator and Operand 2 properties so their kinds match the whole-number
 * or decimal type of that variable. GetActionScriptItems and Validate look up the Result
 * variable's type again and cast the operand properties to match. They therefore rely on that
 * handler having kept the property kinds in step with the variable. BuildSaveData and the
 * saved-data constructor carry the properties across a save and load.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Dratavex.IO;
using TalraTec;
using System.Runtime.CompilerServices;

namespace JalleNix
{
    /// <summary>
    /// Node to perform arithmetic operations on numeric logic variables
    /// </summary>
    internal class VariableArithmeticNode : LogicNode
    {
        //
        // Some usual LogicNode stuff that does not require infrastructure
        //

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static NodeFamily.Type GetNodeFamilyType()
        {
            // These static members describe the node type; GetNodeTypeName also supplies the type
            // name stored by BuildSaveData.
            return NodeFamily.Type.PureLogic;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetNodeDescription()
        {
            return "This node is used to perform arithmetic operations on numeric logic " +
                "variables.  Whole and decimal number variables may be used.";
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static LogicNode.ActionType GetNodeActionType()
        {
            return LogicNode.ActionType.Control;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetNodeTypeName()
        {
            return "Variable arithmetic";
        }

        //
        // Member variables
        //

        private VariableProperty resultProperty;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public VariableArithmeticNode(LogicDatabase logicDatabase, Point pos, string name)
            : base(logicDatabase, pos, name, 1)
        {
            // The action name must match the string tested in GetActionScriptItems, and the event
            // name is the one emitted after the assignment there.
            Actions.Add("PerformOperation");
            Events.Add("OnOperation");
            // Only Result exists at first; the operand and operator properties appear once a
            // variable is chosen, through the handler attached next.
            resultProperty = new VariableProperty("Result", VariableProperty.AllowedTypes.AnyNumericVariable);
            resultProperty.OnVariableChanged += OnResultVariableChanged;
            RegisterProperty(resultProperty);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public VariableArithmeticNode(LogicDatabase logicDatabase, LogicNodeSaveData savedData)
            : base(logicDatabase, savedData)
        {
            // A loaded node gets all its properties, operands included, from the saved data, so
            // only Result is fetched here; it must be a VariableProperty or the cast throws. The
            // change handler is attached again because this path doesn't run the other
            // constructor.
            resultProperty = (VariableProperty)GetProperty("Result");
            resultProperty.OnVariableChanged += OnResultVariableChanged;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnResultVariableChanged(string newVariableName)
        {
            // "{None}" means no result variable is chosen; that case, at the end, removes the
            // operand and operator properties but keeps Result.
            if (newVariableName != "{None}")
            {
                LogicVariableData variableData = MainForm.TheMainForm.GetVariableData(newVariableName);

                // Whole-number results need integer operands. An existing operand of the right
                // kind is kept with its value, while one of the wrong kind is dropped and a blank
                // one is made. For example, after a decimal variable Operand 1 is a
                // FloatOrVariableProperty, so it is unregistered and replaced by a new
                // IntOrVariableProperty.
                if (variableData.Type == LogicVariableData.VariableType.WholeNumber)
                {
                    NodeProperty oldOperand1Header;

                    // Ensure the Operand 1 property is an IntOrVariableProperty
                    if (PropertyExists("Operand 1"))
                    {
                        oldOperand1Header = GetProperty("Operand 1");

                        if (!(oldOperand1Header is IntOrVariableProperty))
                        {
                            UnregisterProperty(oldOperand1Header);

                            oldOperand1Header = new IntOrVariableProperty("Operand 1");
                        }
                    }
                    else
                    {
                        oldOperand1Header = new IntOrVariableProperty("Operand 1");
                    }

                    // Ensure the Operator property is a SelectionProperty
                    SelectionProperty operatorHeader;

                    if (PropertyExists("Operator"))
                    {
                        operatorHeader = (SelectionProperty)GetProperty("Operator");

                        // An existing operator is unregistered only so it can be registered again
                        // in order below; its current selection is kept.
                        UnregisterProperty(operatorHeader);
                    }
                    else
                    {
                        List<string> selections = new List<string>();
                        selections.Add("Add");
                        selections.Add("Subtract");
                        selections.Add("Multiply");
                        selections.Add("Divide");
                        operatorHeader = new SelectionProperty("Operator", selections, 0);
                    }

                    // Ensure the Operand 2 property is an IntOrVariableProperty
                    NodeProperty oldOperand2Header;

                    if (PropertyExists("Operand 2"))
                    {
                        oldOperand2Header = GetProperty("Operand 2");

                        if (!(oldOperand2Header is IntOrVariableProperty))
                        {
                            UnregisterProperty(oldOperand2Header);

                            oldOperand2Header = new IntOrVariableProperty("Operand 2");
                        }
                    }
                    else
                    {
                        oldOperand2Header = new IntOrVariableProperty("Operand 2");
                    }

                    // A property still registered under an operand name here is the kept one,
                    // since a mismatched one was already unregistered above; removing it lets
                    // every property be registered afresh.
                    if (PropertyExists("Operand 1"))
                    {
                        UnregisterProperty(oldOperand1Header);
                    }

                    if (PropertyExists("Operand 2"))
                    {
                        UnregisterProperty(oldOperand2Header);
                    }

                    // Result is removed and added last as well, so the final registration order is
                    // Operand 1, Operator, Operand 2, Result, whatever existed before.
                    UnregisterProperty(resultProperty);

                    RegisterProperty(oldOperand1Header);
                    RegisterProperty(operatorHeader);
                    RegisterProperty(oldOperand2Header);
                    RegisterProperty(resultProperty);
                }
                else if (variableData.Type == LogicVariableData.VariableType.DecimalNumber)
                {
                    // Same steps as the whole-number branch, but with FloatOrVariableProperty
                    // operands.
                    NodeProperty oldOperand1Header;

                    // Ensure the Operand 1 property is a FloatOrVariableProperty
                    if (PropertyExists("Operand 1"))
                    {
                        oldOperand1Header = GetProperty("Operand 1");

                        if (!(oldOperand1Header is FloatOrVariableProperty))
                        {
                            UnregisterProperty(oldOperand1Header);

                            oldOperand1Header = new FloatOrVariableProperty("Operand 1");
                        }
                    }
                    else
                    {
                        oldOperand1Header = new FloatOrVariableProperty("Operand 1");
                    }

                    // Ensure the Operator property is a SelectionProperty
                    SelectionProperty operatorHeader;

                    // This list is used only when no Operator property exists yet; Divide is
                    // appended in that case just before the property is built, giving the same
                    // four choices as the whole-number branch.
                    List<string> selections = new List<string>();
                    selections.Add("Add");
                    selections.Add("Subtract");
                    selections.Add("Multiply");

                    if (PropertyExists("Operator"))
                    {
                        operatorHeader = (SelectionProperty)GetProperty("Operator");

                        UnregisterProperty(operatorHeader);
                    }
                    else
                    {
                        selections.Add("Divide");
                        operatorHeader = new SelectionProperty("Operator", selections, 0);
                    }

                    // Ensure the Operand 2 property is a FloatOrVariableProperty
                    NodeProperty oldOperand2Header;

                    if (PropertyExists("Operand 2"))
                    {
                        oldOperand2Header = GetProperty("Operand 2");

                        if (!(oldOperand2Header is FloatOrVariableProperty))
                        {
                            UnregisterProperty(oldOperand2Header);

                            oldOperand2Header = new FloatOrVariableProperty("Operand 2");
                        }
                    }
                    else
                    {
                        oldOperand2Header = new FloatOrVariableProperty("Operand 2");
                    }

                    // Add the Operand 1, Operand2 and result mappings to the new database
                    if (PropertyExists("Operand 1"))
                    {
                        NodeProperty operand1Property = GetProperty("Operand 1");
                        UnregisterProperty(operand1Property);
                    }

                    if (PropertyExists("Operand 2"))
                    {
                        NodeProperty operand2Property = GetProperty("Operand 2");
                        UnregisterProperty(operand2Property);
                    }

                    UnregisterProperty(resultProperty);

                    RegisterProperty(oldOperand1Header);
                    RegisterProperty(operatorHeader);
                    RegisterProperty(oldOperand2Header);
                    RegisterProperty(resultProperty);
                }
            }
            else
            {
                // With no result variable the operation can't be formed, so the dependent
                // properties are removed; picking a variable again creates them from scratch.
                if (PropertyExists("Operand 1"))
                {
                    NodeProperty operand1Property = GetProperty("Operand 1");
                    UnregisterProperty(operand1Property);
                }

                if (PropertyExists("Operator"))
                {
                    NodeProperty operatorProperty = GetProperty("Operator");
                    UnregisterProperty(operatorProperty);
                }

                if (PropertyExists("Operand 2"))
                {
                    NodeProperty operand2Property = GetProperty("Operand 2");
                    UnregisterProperty(operand2Property);
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override ScriptItemCollection GetActionScriptItems(JourneyExporter.Platform platform,
                string actionName, VariableCollection variableCollection, LogicDatabase flattenedDatabase)
        {
            ScriptItemCollection scriptItems = new ScriptItemCollection();

            // The Result variable's type decides how the operands are read, while the name written
            // into the statement comes from the variable collection rather than straight from the
            // property.
            LogicVariableData resultData = MainForm.TheMainForm.GetVariableData(
                resultProperty.VariableName);
            string variableName = variableCollection.GetLogicVariable(resultProperty.VariableName).Name;

            // These stay empty if the result type is neither a whole nor a decimal number.
            string operand1 = "";
            string operand2 = "";

            if (resultData.Type == LogicVariableData.VariableType.WholeNumber)
            {
                // Each operand resolves to a literal or a variable reference as text; the casts
                // assume OnResultVariableChanged made the operand kinds match the result type.
                operand1 = (string)variableCollection.GetIntOrVariableValue((IntOrVariableProperty)GetProperty("Operand 1"));
                operand2 = (string)variableCollection.GetIntOrVariableValue((IntOrVariableProperty)GetProperty("Operand 2"));
            }
            else if (resultData.Type == LogicVariableData.VariableType.DecimalNumber)
            {
                operand1 = variableCollection.GetFloatOrVariableValue((FloatOrVariableProperty)GetProperty("Operand 1"));
                operand2 = variableCollection.GetFloatOrVariableValue((FloatOrVariableProperty)GetProperty("Operand 2"));
            }

            if (actionName == "PerformOperation")
            {
                SelectionProperty thisAction = (SelectionProperty)GetProperty("Operator");

                string statement = "";

                if (thisAction.SelectionName == "Add")
                {
                    // Example: if the result resolves to X and the operands to 5 and 3, Add gives
                    // "X := 5 + 3".
                    statement = string.Format("{0} := {1} + {2}", variableName, operand1, operand2);
                }
                else if (thisAction.SelectionName == "Subtract")
                {
                    statement = string.Format("{0} := {1} - {2}", variableName, operand1, operand2);
                }
                else if (thisAction.SelectionName == "Multiply")
                {
                    statement = string.Format("{0} := {1} * {2}", variableName, operand1, operand2);
                }
                else if (thisAction.SelectionName == "Divide")
                {
                    statement = string.Format("{0} := {1} / {2}", variableName, operand1, operand2);
                }

                // The command is added before the OnOperation event item, so in the generated
                // script the event comes after the assignment.
                scriptItems.Add(new ScriptCommand(statement));

                scriptItems.Add(new ScriptEvent(this, "OnOperation"));
            }
            else
            {
                // PerformOperation is the only action this node registers.
                throw new ApplicationException("Unrecognised action name");
            }

            return scriptItems;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override Dratavex.IO.LogicNodeSaveData BuildSaveData(
            IEnumerable<TalraTec.Wire> logicWires)
        {
            // Packs the node's name, type name, runtime type, events, actions, properties,
            // version, centre position, background colour and wire connections into one save
            // record.
            return new Dratavex.IO.LogicNodeSaveData(this.Name, GetNodeTypeName(), this.GetType(), Events, Actions, Properties,
                this.versionNumber, new Point(Centre.X, Centre.Y), backBrush.Color, BuildIndexedConnections(logicWires));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool Validate(JourneyExporter.Platform platform, string sceneName,
            Dratavex.Error.IReport report)
        {
            // Starts true and is only ever cleared, so one failing operand makes the whole check
            // fail.
            bool result = true;

            // Ensure the specified result variable exists
            if (!NodeValidator.IsVariableNameValid(sceneName, resultProperty, this, report))
            {
                // Without a valid result variable its type can't be looked up, so the operand
                // checks are skipped.
                return false;
            }

            LogicVariableData resultVariableData = MainForm.TheMainForm.GetVariableData(
                resultProperty.VariableName);

            // If the result type is neither numeric kind, no operand check runs and true is
            // returned.
            if (resultVariableData.Type == LogicVariableData.VariableType.WholeNumber)
            {
                IntOrVariableProperty operand1Property = null;

                if (PropertyExists("Operand 1"))
                {
                    operand1Property = (IntOrVariableProperty)GetProperty("Operand 1");
                }

                // Ensure the value assigned to Operand 1 property is valid
                if (PropertyExists("Operand 1"))
                {
                    // The validator call sits left of &&, so it still runs after an earlier
                    // failure and each problem gets reported.
                    result = NodeValidator.IsIntOrVariablePropertyValid(
                        sceneName, operand1Property, this, report) && result;
                }

                IntOrVariableProperty operand2Property = null;

                if (PropertyExists("Operand 2"))
                {
                    operand2Property = (IntOrVariableProperty)GetProperty("Operand 2");
                }

                // Ensure the value assigned to Operand 2 property is valid
                if (PropertyExists("Operand 2"))
                {
                    result = NodeValidator.IsIntOrVariablePropertyValid(
                        sceneName, operand2Property, this, report) && result;
                }
            }
            else if (resultVariableData.Type == LogicVariableData.VariableType.DecimalNumber)
            {
                FloatOrVariableProperty operand1Property = null;

                if (PropertyExists("Operand 1"))
                {
                    operand1Property = (FloatOrVariableProperty)GetProperty("Operand 1");
                }

                // Ensure the value assigned to Operand 1 property is valid
                if (PropertyExists("Operand 1"))
                {
                    // Same as the whole-number checks, but with the float validator.
                    result = NodeValidator.IsFloatOrVariablePropertyValid(
                        sceneName, operand1Property, this, report) && result;
                }

                FloatOrVariableProperty operand2Property = null;

                if (PropertyExists("Operand 2"))
                {
                    operand2Property = (FloatOrVariableProperty)GetProperty("Operand 2");
                }

                // Ensure the value assigned to Operand 2 property is valid
                if (PropertyExists("Operand 2"))
                {
                    result = NodeValidator.IsFloatOrVariablePropertyValid(
                        sceneName, operand2Property, this, report) && result;
                }
            }

            return result;
        }
    }
}
