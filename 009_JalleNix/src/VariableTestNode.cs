/*
 * Defines a logic node that compares a chosen variable with a constant or with another variable,
 * and turns that comparison into script branches when exported. The node holds two properties: a
 * variable picker and a "Value" operand. The operand's concrete type follows the picked variable's
 * type, and the change handler replaces it whenever the selection moves between whole number,
 * decimal and text. On the Test action, the export method checks which comparison events have
 * outgoing wires and emits an if line, braces and the event call for each one, in a fixed order.
 * The loading constructor finds both properties again by name and reattaches the change handler.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Dratavex.IO;

namespace JalleNix
{
	/// <summary>
	/// Comparison node with one action ("Test") and six events, one per relational outcome. The
	/// events are independent, so several of them can fire for one test.
	/// </summary>
	public class VariableTestNode : LogicNode
	{
        #region Methods
		/// <summary>
		/// Keeps the "Value" property's type matched to the newly selected variable. It looks the
		/// variable up through the main form, then creates and registers an int, float or text
		/// operand as needed. An existing "Value" of the right type is left in place, so its
		/// configured constant or variable survives re-selecting a variable of the same type. A
		/// variable of any other type leaves the properties unchanged.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void OnVariableChanged(string newVariableName)
        {
			// "{None}" means the selection was cleared. The operand is unregistered because there
			// is nothing to compare it with, and the method returns before looking up any variable
			// data.
			if (newVariableName == "{None}")
            {
				if (this.valueProperty != null)
                {
					UnregisterProperty(this.valueProperty);
				}
				return;
			}
			LogicVariableData logicVariable = MainForm.TheMainForm.GetVariableData(newVariableName);
            // The three type branches below are identical apart from the property class. For
            // example, switching from a decimal variable to a whole-number variable finds a
            // FloatOrVariableProperty under "Value", unregisters it and registers a fresh
            // IntOrVariableProperty in its place.
            if (logicVariable.Type == LogicVariableData.VariableType.WholeNumber)
			{
				// A "Value" property may already exist, either from an earlier selection or from
				// loaded save data. Its runtime type decides whether it can be reused.
				if (PropertyExists("Value"))
				{
					NodeProperty property = GetProperty("Value");
					if (!(property is IntOrVariableProperty))
					{
						// The old property is unregistered before the new one is registered under
						// the same "Value" name, so the node never holds two properties with that
						// name.
						UnregisterProperty(property);
						this.valueProperty = new IntOrVariableProperty("Value");
						RegisterProperty(this.valueProperty);
					}
				}
                else
				{
					// No "Value" property yet, as on a newly placed node after its first variable
					// pick. The operand is created and registered fresh.
					this.valueProperty = new IntOrVariableProperty("Value");
					RegisterProperty(this.valueProperty);
				}
			}
            else
            {
                if (logicVariable.Type == LogicVariableData.VariableType.DecimalNumber)
                {
                    if (PropertyExists("Value"))
                    {
                        NodeProperty property = GetProperty("Value");
                        if (!(property is FloatOrVariableProperty))
                        {
                            UnregisterProperty(property);
                            this.valueProperty = new FloatOrVariableProperty("Value");
                            RegisterProperty(this.valueProperty);
                        }
                    }
                    else
                    {
                        this.valueProperty = new FloatOrVariableProperty("Value");
                        RegisterProperty(this.valueProperty);
                    }
                }
                else
                {
                    if (logicVariable.Type == LogicVariableData.VariableType.Text)
                    {
                        if (PropertyExists("Value"))
                        {
                            NodeProperty property = GetProperty("Value");
                            if (!(property is TextOrVariableProperty))
                            {
                                UnregisterProperty(property);
                                this.valueProperty = new TextOrVariableProperty("Value");
                                RegisterProperty(this.valueProperty);
                            }
                        }
                        else
                        {
                            this.valueProperty = new TextOrVariableProperty("Value");
                            RegisterProperty(this.valueProperty);
                        }
                    }
                }
			}
		}

		/// <summary>
		/// Builds the script fragment for the Test action. The variable and any variable operand
		/// are resolved to their export names through the given collection, and each comparison
		/// event that has at least one outgoing wire becomes a guarded block. The blocks are
		/// emitted in the order equal, not equal, less, less-or-equal, greater, greater-or-equal,
		/// whatever order the wires were added in. Events with no wire produce nothing, so a node
		/// with no outgoing wires returns an empty collection.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override ScriptItemCollection GetActionScriptItems(JourneyExporter.Platform platform, string actionName, VariableCollection variableCollection, LogicDatabase flattenedDatabase)
        {
			ScriptItemCollection scriptItemCollection = new ScriptItemCollection();
			// Test is the only action this node registers. Any other name throws instead of
			// returning an empty script.
			if (actionName != "Test")
			{
				throw (new System.ApplicationException("Unrecognised action name"));
			}
			// Gathers the distinct event names used by outgoing wires. Two wires on OnEqualTo
			// still produce one block, because the ScriptEvent item is emitted once per event
			// name, not once per wire.
			List<string> list = new List<string>();
			foreach (LogicWire logicWire in base.OutgoingWires)
			{
				if (!list.Contains(logicWire.EventName))
				{
					list.Add(logicWire.EventName);
				}
			}
			// The selected variable's name in the exported script comes from the variable
			// collection, not from the name stored in the property.
			string variableName = variableCollection.GetLogicVariable(this.variableProperty.VariableName).Name;
			// Each block below builds its condition the same way and differs only in the operator.
			// Numbers are compared directly. Text goes through ICompareString and the result is
			// tested against 0, with constants wrapped in double quotes. If the operand is none of
			// the three types, or its mode is neither Constant nor Variable, the condition keeps
			// its initial text and is still emitted.
			if (list.Contains("OnEqualTo"))
			{
				string equalCondition = "";
				if (this.valueProperty is IntOrVariableProperty)
				{
					IntOrVariableProperty intValue = (IntOrVariableProperty)this.valueProperty;
					if (intValue.ValueMode == IntOrVariableProperty.Mode.Constant)
					{
						// Example: a variable exported as score with integer constant 5 gives "if
						// score = 5". Equality uses a single "=" in the emitted script.
						equalCondition = string.Format("if {0} = {1}", variableName, intValue.Value);
					}
                    else if (intValue.ValueMode == IntOrVariableProperty.Mode.Variable)
					{
                        // Variable mode compares two variables. The operand's variable name is
                        // resolved through the same collection, giving for example "if score =
                        // best".
                        string otherName = variableCollection.GetLogicVariable( intValue.VariableName).Name;
						equalCondition = string.Format("if {0} = {1}", variableName, otherName);
					}
				}
                else
                {
                    if (this.valueProperty is FloatOrVariableProperty)
                    {
                        FloatOrVariableProperty floatValue = (FloatOrVariableProperty)this.valueProperty;
                        if (floatValue.ValueMode == FloatOrVariableProperty.Mode.Constant)
                        {
                            equalCondition = string.Format("if {0} = {1}", variableName, floatValue.Value);
                        }
                        else
                        {
                            if (floatValue.ValueMode == FloatOrVariableProperty.Mode.Variable)
                            {
                                string otherName = variableCollection.GetLogicVariable(floatValue.VariableName).Name;
                                equalCondition = string.Format("if {0} = {1}", variableName, otherName);
                            }
                        }
                    }
                    else
                    {
                        if (this.valueProperty is TextOrVariableProperty)
                        {
                            TextOrVariableProperty textValue = (TextOrVariableProperty)this.valueProperty;
                            if (textValue.ValueMode == TextOrVariableProperty.Mode.Constant)
                            {
                                // A text constant is inserted between quotes as it stands. A value
                                // of abc against variable name gives "if ICompareString( name,
                                // "abc" ) = 0".
                                equalCondition = string.Format("if ICompareString( {0}, \"{1}\" ) = 0", variableName, textValue.Value);
                            }
                            else
                            {
                                if (textValue.ValueMode == TextOrVariableProperty.Mode.Variable)
                                {
                                    string otherName = variableCollection.GetLogicVariable(textValue.VariableName).Name;
                                    equalCondition = string.Format("if ICompareString( {0}, {1} ) = 0", variableName, otherName);
                                }
                            }
                        }
                    }
                }
				// Each block is four items: the condition, an opening brace, the event call and a
				// closing brace. The ScriptEvent stands for the actions wired to that event.
				scriptItemCollection.Add(new ScriptCommand(equalCondition));
				scriptItemCollection.Add(new ScriptCommand("{"));
				scriptItemCollection.Add(new ScriptEvent(this, "OnEqualTo"));
				scriptItemCollection.Add(new ScriptCommand("}"));
			}
			// Inequality block. It has the same structure as the equality block but uses "!=", and
			// "!= 0" for text comparisons.
			if (list.Contains("OnNotEqualTo"))
			{
				string notEqualCondition = "";
				if (this.valueProperty is IntOrVariableProperty)
				{
					IntOrVariableProperty intValue = (IntOrVariableProperty)this.valueProperty;
					if (intValue.ValueMode == IntOrVariableProperty.Mode.Constant)
					{
						notEqualCondition = string.Format("if {0} != {1}", variableName, intValue.Value);
					}
                    else
                    {
                        if (intValue.ValueMode == IntOrVariableProperty.Mode.Variable)
                        {
                            string otherName = variableCollection.GetLogicVariable(intValue.VariableName).Name;
                            notEqualCondition = string.Format("if {0} != {1}", variableName, otherName);
                        }
                    }
				}
                else
                {
                    if (this.valueProperty is FloatOrVariableProperty)
                    {
                        FloatOrVariableProperty floatValue = (FloatOrVariableProperty)this.valueProperty;
                        if (floatValue.ValueMode == FloatOrVariableProperty.Mode.Constant)
                        {
                            notEqualCondition = string.Format("if {0} != {1}", variableName, floatValue.Value);
                        }
                        else
                        {
                            if (floatValue.ValueMode == FloatOrVariableProperty.Mode.Variable)
                            {
                                string otherName = variableCollection.GetLogicVariable(floatValue.VariableName).Name;
                                notEqualCondition = string.Format("if {0} != {1}", variableName, otherName);
                            }
                        }
                    }
                    else
                    {
                        if (this.valueProperty is TextOrVariableProperty)
                        {
                            TextOrVariableProperty textValue = (TextOrVariableProperty)this.valueProperty;
                            if (textValue.ValueMode == TextOrVariableProperty.Mode.Constant)
                            {
                                notEqualCondition = string.Format("if ICompareString( {0}, \"{1}\" ) != 0", variableName, textValue.Value);
                            }
                            else
                            {
                                if (textValue.ValueMode == TextOrVariableProperty.Mode.Variable)
                                {
                                    string otherName = variableCollection.GetLogicVariable(textValue.VariableName).Name;
                                    notEqualCondition = string.Format("if ICompareString( {0}, {1} ) != 0", variableName, otherName);
                                }
                            }
                        }
                    }
				}
				scriptItemCollection.Add(new ScriptCommand(notEqualCondition));
				scriptItemCollection.Add(new ScriptCommand("{"));
				scriptItemCollection.Add(new ScriptEvent(this, "OnNotEqualTo"));
				scriptItemCollection.Add(new ScriptCommand("}"));
			}
			// Strict less-than block. For text, "< 0" relies on ICompareString returning a
			// negative result when the first string sorts before the second.
			if (list.Contains("OnLessThan"))
			{
				string lessCondition = "";
				if (this.valueProperty is IntOrVariableProperty)
				{
					IntOrVariableProperty intValue = (IntOrVariableProperty)this.valueProperty;
					if (intValue.ValueMode == IntOrVariableProperty.Mode.Constant)
					{
						lessCondition = string.Format("if {0} < {1}", variableName, intValue.Value);
					}
                    else
                    {
                        if (intValue.ValueMode == IntOrVariableProperty.Mode.Variable)
                        {
                            string otherName = variableCollection.GetLogicVariable(intValue.VariableName).Name;
                            lessCondition = string.Format("if {0} < {1}", variableName, otherName);
                        }
                    }
				}
                else
                {
                    if (this.valueProperty is FloatOrVariableProperty)
                    {
                        FloatOrVariableProperty floatValue = (FloatOrVariableProperty)this.valueProperty;
                        if (floatValue.ValueMode == FloatOrVariableProperty.Mode.Constant)
                        {
                            lessCondition = string.Format("if {0} < {1}", variableName, floatValue.Value);
                        }
                        else
                        {
                            if (floatValue.ValueMode == FloatOrVariableProperty.Mode.Variable)
                            {
                                string otherName = variableCollection.GetLogicVariable(floatValue.VariableName).Name;
                                lessCondition = string.Format("if {0} < {1}", variableName, otherName);
                            }
                        }
                    }
                    else
                    {
                        if (this.valueProperty is TextOrVariableProperty)
                        {
                            TextOrVariableProperty textValue = (TextOrVariableProperty)this.valueProperty;
                            if (textValue.ValueMode == TextOrVariableProperty.Mode.Constant)
                            {
                                lessCondition = string.Format("if ICompareString( {0}, \"{1}\" ) < 0", variableName, textValue.Value);
                            }
                            else
                            {
                                if (textValue.ValueMode == TextOrVariableProperty.Mode.Variable)
                                {
                                    string otherName = variableCollection.GetLogicVariable(textValue.VariableName).Name;
                                    lessCondition = string.Format("if ICompareString( {0}, {1} ) < 0", variableName, otherName);
                                }
                            }
                        }
                    }
                }
				scriptItemCollection.Add(new ScriptCommand(lessCondition));
				scriptItemCollection.Add(new ScriptCommand("{"));
				scriptItemCollection.Add(new ScriptEvent(this, "OnLessThan"));
				scriptItemCollection.Add(new ScriptCommand("}"));
			}
			// Less-than-or-equal block. With integer constant 5 it emits "if score <= 5"; for text
			// it uses "<= 0" on the ICompareString result.
			if (list.Contains("OnLessThanOrEqualTo"))
			{
				string lessOrEqualCondition = "";
				if (this.valueProperty is IntOrVariableProperty)
				{
					IntOrVariableProperty intValue = (IntOrVariableProperty)this.valueProperty;
					if (intValue.ValueMode == IntOrVariableProperty.Mode.Constant)
					{
						lessOrEqualCondition = string.Format("if {0} <= {1}", variableName, intValue.Value);
					}
                    else
                    {
                        if (intValue.ValueMode == IntOrVariableProperty.Mode.Variable)
                        {
                            string otherName = variableCollection.GetLogicVariable(intValue.VariableName).Name;
                            lessOrEqualCondition = string.Format("if {0} <= {1}", variableName, otherName);
                        }
                    }
				}
                else
                {
                    if (this.valueProperty is FloatOrVariableProperty)
                    {
                        FloatOrVariableProperty floatValue = (FloatOrVariableProperty)this.valueProperty;
                        if (floatValue.ValueMode == FloatOrVariableProperty.Mode.Constant)
                        {
                            lessOrEqualCondition = string.Format("if {0} <= {1}", variableName, floatValue.Value);
                        }
                        else
                        {
                            if (floatValue.ValueMode == FloatOrVariableProperty.Mode.Variable)
                            {
                                string otherName = variableCollection.GetLogicVariable(floatValue.VariableName).Name;
                                lessOrEqualCondition = string.Format("if {0} <= {1}", variableName, otherName);
                            }
                        }
                    }
                    else
                    {
                        if (this.valueProperty is TextOrVariableProperty)
                        {
                            TextOrVariableProperty textValue = (TextOrVariableProperty)this.valueProperty;
                            if (textValue.ValueMode == TextOrVariableProperty.Mode.Constant)
                            {
                                lessOrEqualCondition = string.Format("if ICompareString( {0}, \"{1}\" ) <= 0", variableName, textValue.Value);
                            }
                            else
                            {
                                if (textValue.ValueMode == TextOrVariableProperty.Mode.Variable)
                                {
                                    string otherName = variableCollection.GetLogicVariable(textValue.VariableName).Name;
                                    lessOrEqualCondition = string.Format("if ICompareString( {0}, {1} ) <= 0", variableName, otherName);
                                }
                            }
                        }
                    }
				}
				scriptItemCollection.Add(new ScriptCommand(lessOrEqualCondition));
				scriptItemCollection.Add(new ScriptCommand("{"));
				scriptItemCollection.Add(new ScriptEvent(this, "OnLessThanOrEqualTo"));
				scriptItemCollection.Add(new ScriptCommand("}"));
			}
			// Strict greater-than block. It is independent of the blocks above, so a node wired to
			// OnNotEqualTo and OnGreaterThan emits two separate if blocks that can both run.
			if (list.Contains("OnGreaterThan"))
			{
				string greaterCondition = "";
				if (this.valueProperty is IntOrVariableProperty)
				{
					IntOrVariableProperty intValue = (IntOrVariableProperty)this.valueProperty;
					if (intValue.ValueMode == IntOrVariableProperty.Mode.Constant)
					{
						greaterCondition = string.Format("if {0} > {1}", variableName, intValue.Value);
					}
                    else
                    {
                        if (intValue.ValueMode == IntOrVariableProperty.Mode.Variable)
                        {
                            string otherName = variableCollection.GetLogicVariable(intValue.VariableName).Name;
                            greaterCondition = string.Format("if {0} > {1}", variableName, otherName);
                        }
                    }
				}
                else
                {
                    if (this.valueProperty is FloatOrVariableProperty)
                    {
                        FloatOrVariableProperty floatValue = (FloatOrVariableProperty)this.valueProperty;
                        if (floatValue.ValueMode == FloatOrVariableProperty.Mode.Constant)
                        {
                            greaterCondition = string.Format("if {0} > {1}", variableName, floatValue.Value);
                        }
                        else
                        {
                            if (floatValue.ValueMode == FloatOrVariableProperty.Mode.Variable)
                            {
                                string otherName = variableCollection.GetLogicVariable(floatValue.VariableName).Name;
                                greaterCondition = string.Format("if {0} > {1}", variableName, otherName);
                            }
                        }
                    }
                    else
                    {
                        if (this.valueProperty is TextOrVariableProperty)
                        {
                            TextOrVariableProperty textValue = (TextOrVariableProperty)this.valueProperty;
                            if (textValue.ValueMode == TextOrVariableProperty.Mode.Constant)
                            {
                                greaterCondition = string.Format("if ICompareString( {0}, \"{1}\" ) > 0", variableName, textValue.Value);
                            }
                            else
                            {
                                if (textValue.ValueMode == TextOrVariableProperty.Mode.Variable)
                                {
                                    string otherName = variableCollection.GetLogicVariable(textValue.VariableName).Name;
                                    greaterCondition = string.Format("if ICompareString( {0}, {1} ) > 0", variableName, otherName);
                                }
                            }
                        }
                    }
                }
				scriptItemCollection.Add(new ScriptCommand(greaterCondition));
				scriptItemCollection.Add(new ScriptCommand("{"));
				scriptItemCollection.Add(new ScriptEvent(this, "OnGreaterThan"));
				scriptItemCollection.Add(new ScriptCommand("}"));
			}
			// Greater-than-or-equal block, the last in the fixed emission order. For text it uses
			// ">= 0" on the ICompareString result.
			if (list.Contains("OnGreaterThanOrEqualTo"))
			{
				string greaterOrEqualCondition = "";
				if (this.valueProperty is IntOrVariableProperty)
				{
					IntOrVariableProperty intValue = (IntOrVariableProperty)this.valueProperty;
					if (intValue.ValueMode == IntOrVariableProperty.Mode.Constant)
					{
						greaterOrEqualCondition = string.Format("if {0} >= {1}", variableName, intValue.Value);
					}
                    else
                    {
                        if (intValue.ValueMode == IntOrVariableProperty.Mode.Variable)
                        {
                            string otherName = variableCollection.GetLogicVariable(intValue.VariableName).Name;
                            greaterOrEqualCondition = string.Format("if {0} >= {1}", variableName, otherName);
                        }
                    }
				}
                else
                {
                    if (this.valueProperty is FloatOrVariableProperty)
                    {
                        FloatOrVariableProperty floatValue = (FloatOrVariableProperty)this.valueProperty;
                        if (floatValue.ValueMode == FloatOrVariableProperty.Mode.Constant)
                        {
                            greaterOrEqualCondition = string.Format("if {0} >= {1}", variableName, floatValue.Value);
                        }
                        else
                        {
                            if (floatValue.ValueMode == FloatOrVariableProperty.Mode.Variable)
                            {
                                string otherName = variableCollection.GetLogicVariable(floatValue.VariableName).Name;
                                greaterOrEqualCondition = string.Format("if {0} >= {1}", variableName, otherName);
                            }
                        }
                    }
                    else
                    {
                        if (this.valueProperty is TextOrVariableProperty)
                        {
                            TextOrVariableProperty textValue = (TextOrVariableProperty)this.valueProperty;
                            if (textValue.ValueMode == TextOrVariableProperty.Mode.Constant)
                            {
                                greaterOrEqualCondition = string.Format("if ICompareString( {0}, \"{1}\" ) >= 0", variableName, textValue.Value);
                            }
                            else
                            {
                                if (textValue.ValueMode == TextOrVariableProperty.Mode.Variable)
                                {
                                    string otherName = variableCollection.GetLogicVariable(textValue.VariableName).Name;
                                    greaterOrEqualCondition = string.Format("if ICompareString( {0}, {1} ) >= 0", variableName, otherName);
                                }
                            }
                        }
                    }
				}
				scriptItemCollection.Add(new ScriptCommand(greaterOrEqualCondition));
				scriptItemCollection.Add(new ScriptCommand("{"));
				scriptItemCollection.Add(new ScriptEvent(this, "OnGreaterThanOrEqualTo"));
				scriptItemCollection.Add(new ScriptCommand("}"));
			}
			// Returns the blocks accumulated in event order. The collection is empty when no
			// comparison event has an outgoing wire.
			return scriptItemCollection;
		}

		/// <summary>
		/// Packs the node's state for saving: its name, type name, runtime type, event and action
		/// lists, registered properties, version number, centre position, background colour and
		/// wire connections indexed against the given wires. The properties include "Variable" and,
		/// once created, "Value", which the loading constructor reads back by those names.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override Dratavex.IO.LogicNodeSaveData BuildSaveData(IEnumerable<TalraTec.Wire> logicWires)
        {
			// The centre is copied into a new Point built from its X and Y. The type name comes
			// from the static GetNodeTypeName, so every instance records "Variable test".
			return new Dratavex.IO.LogicNodeSaveData(
                Name, 
                GetNodeTypeName(), 
                base.GetType(), 
                Events, 
                Actions, 
                this.Properties, 
                this.versionNumber, 
                new Point(base.Centre.X, base.Centre.Y), this.backBrush.Color, 
                base.BuildIndexedConnections(logicWires) );
		}

		/// <summary>
		/// Only the variable selection is checked here, through the shared node validator, which
		/// receives the report to record problems in. The Value operand is not checked by this
		/// method.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override bool Validate(JourneyExporter.Platform platform, string sceneName, Dratavex.Error.IReport report)
		{
			bool result = true;
			// The validator call comes first in the expression, so it runs even if result were
			// already false. Further checks could follow this same pattern without
			// short-circuiting the earlier ones.
			result = (NodeValidator.IsVariableNameValid(sceneName, this.variableProperty, this, report) && result);
			return result;
		}

		/// <summary>
		/// Places this node type in the PureLogic family.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static NodeFamily.Type GetNodeFamilyType()
        {
			return NodeFamily.Type.PureLogic;
		}

		/// <summary>
		/// Fixed description text for this node type, the same for every instance.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static string GetNodeDescription()
        {
			return "This node is used to test the value of a logic variable.";
		}

		/// <summary>
		/// Marks this node's action as a Control action.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static LogicNode.ActionType GetNodeActionType()
        {
			return LogicNode.ActionType.Control;
		}

		/// <summary>
		/// Fixed display type name. BuildSaveData also writes it into the saved record.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static string GetNodeTypeName()
        {
			return "Variable test";
		}
        #endregion

        #region Fields
		/// <summary>
		/// The variable picker, registered under "Variable". Its change event drives
		/// OnVariableChanged, which rebuilds the operand.
		/// </summary>
		private VariableProperty variableProperty;
		/// <summary>
		/// The comparison operand registered under "Value". It holds an int, float or text property
		/// depending on the picked variable, and stays null until a variable of one of those types
		/// is chosen or a saved "Value" is loaded.
		/// </summary>
		private Dratavex.IO.NodeProperty valueProperty;

		/// <summary>
		/// Creates a new node at the given position. It declares the Test action and the six
		/// comparison events in the order the export method checks them. It registers only the
		/// variable picker; the "Value" operand appears once a variable is selected.
		/// </summary>
		public VariableTestNode(LogicDatabase logicDatabase, Point pos, string name)
			: base(logicDatabase, pos, name, 1)
		{
			Actions.Add("Test");
			Events.Add("OnEqualTo");
			Events.Add("OnNotEqualTo");
			Events.Add("OnLessThan");
			Events.Add("OnLessThanOrEqualTo");
			Events.Add("OnGreaterThan");
			Events.Add("OnGreaterThanOrEqualTo");
			variableProperty = new VariableProperty("Variable", VariableProperty.AllowedTypes.AnyVariable);
			// The handler is attached before the property is registered, so the first selection
			// already creates the matching operand.
			variableProperty.OnVariableChanged += OnVariableChanged;
			RegisterProperty(variableProperty);
		}

		/// <summary>
		/// Rebuilds a node from save data. The properties are fetched by the names used when
		/// saving. The cast to VariableProperty throws InvalidCastException if "Variable" holds
		/// another property type.
		/// </summary>
		public VariableTestNode(LogicDatabase logicDatabase, LogicNodeSaveData savedData)
			: base(logicDatabase, savedData)
		{
			variableProperty = (VariableProperty)GetProperty("Variable");
			// Event subscriptions live only in memory, so the handler is attached again here.
			// Without it, changing the variable after loading would leave a "Value" operand of the
			// wrong type.
			variableProperty.OnVariableChanged += OnVariableChanged;
			// A node saved before any variable was chosen has no "Value" property, so the field
			// stays null in that case.
			if (PropertyExists("Value"))
				valueProperty = GetProperty("Value");
		}
        #endregion
	}
}
