using System;
using System.Collections.Generic;
using System.Drawing;
using Dratavex.IO;

namespace JalleNix
{
	public class VariableTestNode : LogicNode
	{
        #region Methods
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void OnVariableChanged(string newVariableName)
        {
			// {None} means no variable is chosen, so any Value property is taken off the node and
			// nothing else is resolved.
			if (newVariableName == "{None}")
            {
				if (this.valueProperty != null)
                {
					UnregisterProperty(this.valueProperty);
				}
				return;
			}
			// Variable data is looked up through the main form, so this only works while that form
			// exists and knows the chosen name.
			LogicVariableData logicVariable = MainForm.TheMainForm.GetVariableData(newVariableName);
            if (logicVariable.Type == LogicVariableData.VariableType.WholeNumber)
			{
				// An existing Value of the right kind is kept, so switching between two variables
				// of the same type leaves the entered constant or second variable in place. Only a
				// change of kind replaces it, and the old entry is then lost.
				if (PropertyExists("Value"))
				{
					NodeProperty property2 = GetProperty("Value");
					if (!(property2 is IntOrVariableProperty))
					{
						// The old property is unregistered before the new one is registered,
						// because both use the name Value and only one may be present at a time.
						UnregisterProperty(property2);
						this.valueProperty = new IntOrVariableProperty("Value");
						RegisterProperty(this.valueProperty);
					}
				}
                else
				{
					// The first choice of a variable creates Value from nothing.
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
                        NodeProperty property3 = GetProperty("Value");
                        if (!(property3 is FloatOrVariableProperty))
                        {
                            UnregisterProperty(property3);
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
                    // A variable type other than Int, Float or Text leaves the current Value
                    // property unchanged.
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

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override ScriptItemCollection GetActionScriptItems(JourneyExporter.Platform platform, string actionName, VariableCollection variableCollection, LogicDatabase flattenedDatabase)
        {
			ScriptItemCollection scriptItemCollection = new ScriptItemCollection();
			// Test is the only action this node exports. Any other name throws instead of
			// returning an empty collection, so a caller asking for another action fails at export
			// time.
			if (actionName != "Test")
			{
				throw (new System.ApplicationException("Unrecognised action name"));
			}
			// Distinct event names of the outgoing wires. Several wires can share one outcome, and
			// de-duplicating here means each outcome produces exactly one if-block however many
			// wires leave it.
			List<string> list = new List<string>();
			// Only wired outcomes are exported. A node with no outgoing wires returns an empty
			// collection, and an outcome with no wire gets no branch at all.
			foreach (LogicWire logicWire in base.OutgoingWires)
			{
				if (!list.Contains(logicWire.EventName))
				{
					list.Add(logicWire.EventName);
				}
			}
			// The compared variable is resolved once through the export's variable collection, and
			// each branch writes that resolved name rather than the designer's label, so every
			// generated condition names the same exported variable.
			string variableName = variableCollection.GetLogicVariable(this.variableProperty.VariableName).Name;
			// Each outcome is tested separately, so several branches can be emitted and more than
			// one can fire at runtime. With wires on both OnLessThan and OnLessThanOrEqualTo, a
			// value below the target runs both events. Branch order in the output follows the
			// order of these checks, not the order of the wires.
			if (list.Contains("OnEqualTo"))
			{
				string text = "";
				// The value property's runtime class decides the comparison form. Whole and
				// decimal values use the script's own operators, while text goes through
				// ICompareString.
				if (this.valueProperty is IntOrVariableProperty)
				{
					IntOrVariableProperty intOrVariableProperty = (IntOrVariableProperty)this.valueProperty;
					if (intOrVariableProperty.ValueMode == IntOrVariableProperty.Mode.Constant)
					{
						// A constant is written directly into the condition. For a variable named
						// Score and the constant 5 this gives "if Score = 5".
						text = string.Format("if {0} = {1}", variableName, intOrVariableProperty.Value);
					}
                    else if (intOrVariableProperty.ValueMode == IntOrVariableProperty.Mode.Variable)
					{
                        string variableName2 = variableCollection.GetLogicVariable( intOrVariableProperty.VariableName).Name;
						text = string.Format("if {0} = {1}", variableName, variableName2);
					}
				}
                else
                {
                    if (this.valueProperty is FloatOrVariableProperty)
                    {
                        FloatOrVariableProperty floatOrVariableProperty = (FloatOrVariableProperty)this.valueProperty;
                        if (floatOrVariableProperty.ValueMode == FloatOrVariableProperty.Mode.Constant)
                        {
                            // The decimal is formatted with string.Format and so with the current
                            // culture, which controls the decimal separator that reaches the
                            // script.
                            text = string.Format("if {0} = {1}", variableName, floatOrVariableProperty.Value);
                        }
                        else
                        {
                            if (floatOrVariableProperty.ValueMode == FloatOrVariableProperty.Mode.Variable)
                            {
                                string variableName3 = variableCollection.GetLogicVariable(floatOrVariableProperty.VariableName).Name;
                                text = string.Format("if {0} = {1}", variableName, variableName3);
                            }
                        }
                    }
                    else
                    {
                        if (this.valueProperty is TextOrVariableProperty)
                        {
                            TextOrVariableProperty textOrVariableProperty = (TextOrVariableProperty)this.valueProperty;
                            if (textOrVariableProperty.ValueMode == TextOrVariableProperty.Mode.Constant)
                            {
                                // Text is compared through ICompareString, whose result is tested
                                // against zero: equal when the result is 0. The constant is placed
                                // between quotes as it stands, so a value of abc is written as
                                // "abc".
                                text = string.Format("if ICompareString( {0}, \"{1}\" ) = 0", variableName, textOrVariableProperty.Value);
                            }
                            else
                            {
                                if (textOrVariableProperty.ValueMode == TextOrVariableProperty.Mode.Variable)
                                {
                                    string variableName4 = variableCollection.GetLogicVariable(textOrVariableProperty.VariableName).Name;
                                    // When the target is another variable, its resolved name is
                                    // written unquoted so the script compares the two variables'
                                    // contents.
                                    text = string.Format("if ICompareString( {0}, {1} ) = 0", variableName, variableName4);
                                }
                            }
                        }
                    }
                }
				// The branch is written as four items: the condition, an opening brace, the event
				// that runs whatever is wired to this outcome, and a closing brace. The braces
				// must stay paired around the event so the outcome's actions stay inside the
				// condition.
				scriptItemCollection.Add(new ScriptCommand(text));
				scriptItemCollection.Add(new ScriptCommand("{"));
				scriptItemCollection.Add(new ScriptEvent(this, "OnEqualTo"));
				scriptItemCollection.Add(new ScriptCommand("}"));
			}
			// Not equal uses != for numbers, and ICompareString not equal to 0 for text.
			if (list.Contains("OnNotEqualTo"))
			{
				string text2 = "";
				if (this.valueProperty is IntOrVariableProperty)
				{
					IntOrVariableProperty intOrVariableProperty2 = (IntOrVariableProperty)this.valueProperty;
					if (intOrVariableProperty2.ValueMode == IntOrVariableProperty.Mode.Constant)
					{
						text2 = string.Format("if {0} != {1}", variableName, intOrVariableProperty2.Value);
					}
                    else
                    {
                        if (intOrVariableProperty2.ValueMode == IntOrVariableProperty.Mode.Variable)
                        {
                            string variableName5 = variableCollection.GetLogicVariable(intOrVariableProperty2.VariableName).Name;
                            text2 = string.Format("if {0} != {1}", variableName, variableName5);
                        }
                    }
				}
                else
                {
                    if (this.valueProperty is FloatOrVariableProperty)
                    {
                        FloatOrVariableProperty floatOrVariableProperty2 = (FloatOrVariableProperty)this.valueProperty;
                        if (floatOrVariableProperty2.ValueMode == FloatOrVariableProperty.Mode.Constant)
                        {
                            text2 = string.Format("if {0} != {1}", variableName, floatOrVariableProperty2.Value);
                        }
                        else
                        {
                            if (floatOrVariableProperty2.ValueMode == FloatOrVariableProperty.Mode.Variable)
                            {
                                string variableName6 = variableCollection.GetLogicVariable(floatOrVariableProperty2.VariableName).Name;
                                text2 = string.Format("if {0} != {1}", variableName, variableName6);
                            }
                        }
                    }
                    else
                    {
                        if (this.valueProperty is TextOrVariableProperty)
                        {
                            TextOrVariableProperty textOrVariableProperty2 = (TextOrVariableProperty)this.valueProperty;
                            if (textOrVariableProperty2.ValueMode == TextOrVariableProperty.Mode.Constant)
                            {
                                text2 = string.Format("if ICompareString( {0}, \"{1}\" ) != 0", variableName, textOrVariableProperty2.Value);
                            }
                            else
                            {
                                if (textOrVariableProperty2.ValueMode == TextOrVariableProperty.Mode.Variable)
                                {
                                    string variableName7 = variableCollection.GetLogicVariable(textOrVariableProperty2.VariableName).Name;
                                    text2 = string.Format("if ICompareString( {0}, {1} ) != 0", variableName, variableName7);
                                }
                            }
                        }
                    }
				}
				scriptItemCollection.Add(new ScriptCommand(text2));
				scriptItemCollection.Add(new ScriptCommand("{"));
				scriptItemCollection.Add(new ScriptEvent(this, "OnNotEqualTo"));
				scriptItemCollection.Add(new ScriptCommand("}"));
			}
			// For text, less than means ICompareString returns a negative result.
			if (list.Contains("OnLessThan"))
			{
				string text3 = "";
				if (this.valueProperty is IntOrVariableProperty)
				{
					IntOrVariableProperty intOrVariableProperty3 = (IntOrVariableProperty)this.valueProperty;
					if (intOrVariableProperty3.ValueMode == IntOrVariableProperty.Mode.Constant)
					{
						text3 = string.Format("if {0} < {1}", variableName, intOrVariableProperty3.Value);
					}
                    else
                    {
                        if (intOrVariableProperty3.ValueMode == IntOrVariableProperty.Mode.Variable)
                        {
                            string variableName8 = variableCollection.GetLogicVariable(intOrVariableProperty3.VariableName).Name;
                            text3 = string.Format("if {0} < {1}", variableName, variableName8);
                        }
                    }
				}
                else
                {
                    if (this.valueProperty is FloatOrVariableProperty)
                    {
                        FloatOrVariableProperty floatOrVariableProperty3 = (FloatOrVariableProperty)this.valueProperty;
                        if (floatOrVariableProperty3.ValueMode == FloatOrVariableProperty.Mode.Constant)
                        {
                            text3 = string.Format("if {0} < {1}", variableName, floatOrVariableProperty3.Value);
                        }
                        else
                        {
                            if (floatOrVariableProperty3.ValueMode == FloatOrVariableProperty.Mode.Variable)
                            {
                                string variableName9 = variableCollection.GetLogicVariable(floatOrVariableProperty3.VariableName).Name;
                                text3 = string.Format("if {0} < {1}", variableName, variableName9);
                            }
                        }
                    }
                    else
                    {
                        if (this.valueProperty is TextOrVariableProperty)
                        {
                            TextOrVariableProperty textOrVariableProperty3 = (TextOrVariableProperty)this.valueProperty;
                            if (textOrVariableProperty3.ValueMode == TextOrVariableProperty.Mode.Constant)
                            {
                                text3 = string.Format("if ICompareString( {0}, \"{1}\" ) < 0", variableName, textOrVariableProperty3.Value);
                            }
                            else
                            {
                                if (textOrVariableProperty3.ValueMode == TextOrVariableProperty.Mode.Variable)
                                {
                                    string variableName10 = variableCollection.GetLogicVariable(textOrVariableProperty3.VariableName).Name;
                                    text3 = string.Format("if ICompareString( {0}, {1} ) < 0", variableName, variableName10);
                                }
                            }
                        }
                    }
                }
				scriptItemCollection.Add(new ScriptCommand(text3));
				scriptItemCollection.Add(new ScriptCommand("{"));
				scriptItemCollection.Add(new ScriptEvent(this, "OnLessThan"));
				scriptItemCollection.Add(new ScriptCommand("}"));
			}
			if (list.Contains("OnLessThanOrEqualTo"))
			{
				string text5 = "";
				if (this.valueProperty is IntOrVariableProperty)
				{
					IntOrVariableProperty intOrVariableProperty5 = (IntOrVariableProperty)this.valueProperty;
					if (intOrVariableProperty5.ValueMode == IntOrVariableProperty.Mode.Constant)
					{
						text5 = string.Format("if {0} <= {1}", variableName, intOrVariableProperty5.Value);
					}
                    else
                    {
                        if (intOrVariableProperty5.ValueMode == IntOrVariableProperty.Mode.Variable)
                        {
                            string variableName14 = variableCollection.GetLogicVariable(intOrVariableProperty5.VariableName).Name;
                            text5 = string.Format("if {0} <= {1}", variableName, variableName14);
                        }
                    }
				}
                else
                {
                    if (this.valueProperty is FloatOrVariableProperty)
                    {
                        FloatOrVariableProperty floatOrVariableProperty5 = (FloatOrVariableProperty)this.valueProperty;
                        if (floatOrVariableProperty5.ValueMode == FloatOrVariableProperty.Mode.Constant)
                        {
                            text5 = string.Format("if {0} <= {1}", variableName, floatOrVariableProperty5.Value);
                        }
                        else
                        {
                            if (floatOrVariableProperty5.ValueMode == FloatOrVariableProperty.Mode.Variable)
                            {
                                string variableName15 = variableCollection.GetLogicVariable(floatOrVariableProperty5.VariableName).Name;
                                text5 = string.Format("if {0} <= {1}", variableName, variableName15);
                            }
                        }
                    }
                    else
                    {
                        if (this.valueProperty is TextOrVariableProperty)
                        {
                            TextOrVariableProperty textOrVariableProperty5 = (TextOrVariableProperty)this.valueProperty;
                            if (textOrVariableProperty5.ValueMode == TextOrVariableProperty.Mode.Constant)
                            {
                                text5 = string.Format("if ICompareString( {0}, \"{1}\" ) <= 0", variableName, textOrVariableProperty5.Value);
                            }
                            else
                            {
                                if (textOrVariableProperty5.ValueMode == TextOrVariableProperty.Mode.Variable)
                                {
                                    string variableName16 = variableCollection.GetLogicVariable(textOrVariableProperty5.VariableName).Name;
                                    text5 = string.Format("if ICompareString( {0}, {1} ) <= 0", variableName, variableName16);
                                }
                            }
                        }
                    }
				}
				scriptItemCollection.Add(new ScriptCommand(text5));
				scriptItemCollection.Add(new ScriptCommand("{"));
				scriptItemCollection.Add(new ScriptEvent(this, "OnLessThanOrEqualTo"));
				scriptItemCollection.Add(new ScriptCommand("}"));
			}
			// For text, greater than means ICompareString returns a positive result.
			if (list.Contains("OnGreaterThan"))
			{
				string text4 = "";
				if (this.valueProperty is IntOrVariableProperty)
				{
					IntOrVariableProperty intOrVariableProperty4 = (IntOrVariableProperty)this.valueProperty;
					if (intOrVariableProperty4.ValueMode == IntOrVariableProperty.Mode.Constant)
					{
						text4 = string.Format("if {0} > {1}", variableName, intOrVariableProperty4.Value);
					}
                    else
                    {
                        if (intOrVariableProperty4.ValueMode == IntOrVariableProperty.Mode.Variable)
                        {
                            string variableName11 = variableCollection.GetLogicVariable(intOrVariableProperty4.VariableName).Name;
                            text4 = string.Format("if {0} > {1}", variableName, variableName11);
                        }
                    }
				}
                else
                {
                    if (this.valueProperty is FloatOrVariableProperty)
                    {
                        FloatOrVariableProperty floatOrVariableProperty4 = (FloatOrVariableProperty)this.valueProperty;
                        if (floatOrVariableProperty4.ValueMode == FloatOrVariableProperty.Mode.Constant)
                        {
                            text4 = string.Format("if {0} > {1}", variableName, floatOrVariableProperty4.Value);
                        }
                        else
                        {
                            if (floatOrVariableProperty4.ValueMode == FloatOrVariableProperty.Mode.Variable)
                            {
                                string variableName12 = variableCollection.GetLogicVariable(floatOrVariableProperty4.VariableName).Name;
                                text4 = string.Format("if {0} > {1}", variableName, variableName12);
                            }
                        }
                    }
                    else
                    {
                        if (this.valueProperty is TextOrVariableProperty)
                        {
                            TextOrVariableProperty textOrVariableProperty4 = (TextOrVariableProperty)this.valueProperty;
                            if (textOrVariableProperty4.ValueMode == TextOrVariableProperty.Mode.Constant)
                            {
                                text4 = string.Format("if ICompareString( {0}, \"{1}\" ) > 0", variableName, textOrVariableProperty4.Value);
                            }
                            else
                            {
                                if (textOrVariableProperty4.ValueMode == TextOrVariableProperty.Mode.Variable)
                                {
                                    string variableName13 = variableCollection.GetLogicVariable(textOrVariableProperty4.VariableName).Name;
                                    text4 = string.Format("if ICompareString( {0}, {1} ) > 0", variableName, variableName13);
                                }
                            }
                        }
                    }
                }
				scriptItemCollection.Add(new ScriptCommand(text4));
				scriptItemCollection.Add(new ScriptCommand("{"));
				scriptItemCollection.Add(new ScriptEvent(this, "OnGreaterThan"));
				scriptItemCollection.Add(new ScriptCommand("}"));
			}
			if (list.Contains("OnGreaterThanOrEqualTo"))
			{
				string text6 = "";
				if (this.valueProperty is IntOrVariableProperty)
				{
					IntOrVariableProperty intOrVariableProperty6 = (IntOrVariableProperty)this.valueProperty;
					if (intOrVariableProperty6.ValueMode == IntOrVariableProperty.Mode.Constant)
					{
						text6 = string.Format("if {0} >= {1}", variableName, intOrVariableProperty6.Value);
					}
                    else
                    {
                        if (intOrVariableProperty6.ValueMode == IntOrVariableProperty.Mode.Variable)
                        {
                            string variableName17 = variableCollection.GetLogicVariable(intOrVariableProperty6.VariableName).Name;
                            text6 = string.Format("if {0} >= {1}", variableName, variableName17);
                        }
                    }
				}
                else
                {
                    if (this.valueProperty is FloatOrVariableProperty)
                    {
                        FloatOrVariableProperty floatOrVariableProperty6 = (FloatOrVariableProperty)this.valueProperty;
                        if (floatOrVariableProperty6.ValueMode == FloatOrVariableProperty.Mode.Constant)
                        {
                            text6 = string.Format("if {0} >= {1}", variableName, floatOrVariableProperty6.Value);
                        }
                        else
                        {
                            if (floatOrVariableProperty6.ValueMode == FloatOrVariableProperty.Mode.Variable)
                            {
                                string variableName18 = variableCollection.GetLogicVariable(floatOrVariableProperty6.VariableName).Name;
                                text6 = string.Format("if {0} >= {1}", variableName, variableName18);
                            }
                        }
                    }
                    else
                    {
                        if (this.valueProperty is TextOrVariableProperty)
                        {
                            TextOrVariableProperty textOrVariableProperty6 = (TextOrVariableProperty)this.valueProperty;
                            if (textOrVariableProperty6.ValueMode == TextOrVariableProperty.Mode.Constant)
                            {
                                text6 = string.Format("if ICompareString( {0}, \"{1}\" ) >= 0", variableName, textOrVariableProperty6.Value);
                            }
                            else
                            {
                                if (textOrVariableProperty6.ValueMode == TextOrVariableProperty.Mode.Variable)
                                {
                                    string variableName19 = variableCollection.GetLogicVariable(textOrVariableProperty6.VariableName).Name;
                                    text6 = string.Format("if ICompareString( {0}, {1} ) >= 0", variableName, variableName19);
                                }
                            }
                        }
                    }
				}
				scriptItemCollection.Add(new ScriptCommand(text6));
				scriptItemCollection.Add(new ScriptCommand("{"));
				scriptItemCollection.Add(new ScriptEvent(this, "OnGreaterThanOrEqualTo"));
				scriptItemCollection.Add(new ScriptCommand("}"));
			}
			return scriptItemCollection;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override Dratavex.IO.LogicNodeSaveData BuildSaveData(IEnumerable<TalraTec.Wire> logicWires)
        {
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

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override bool Validate(JourneyExporter.Platform platform, string sceneName, Dratavex.Error.IReport report)
		{
			bool result = true;
			// The validator call comes first in the expression so it always runs and writes to the
			// report, even once result is already false.
			result = (NodeValidator.IsVariableNameValid(sceneName, this.variableProperty, this, report) && result);
			return result;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static NodeFamily.Type GetNodeFamilyType()
        {
			// Pure logic: the node only branches and drives nothing in the scene itself.
			return NodeFamily.Type.PureLogic;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static string GetNodeDescription()
        {
			return "This node is used to test the value of a logic variable.";
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static LogicNode.ActionType GetNodeActionType()
        {
			// Control: the Test action chooses which outcome events fire rather than changing
			// data.
			return LogicNode.ActionType.Control;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static string GetNodeTypeName()
        {
			// This name is also the type name written into the save data, so changing it changes
			// what saved files contain.
			return "Variable test";
		}
        #endregion

        #region Fields
		/// <summary>
		/// The variable under test. Its name is checked by Validate and resolved during export.
		/// </summary>
		private VariableProperty variableProperty;
		/// <summary>
		/// The comparison target. Its runtime class is IntOrVariableProperty,
		/// FloatOrVariableProperty or TextOrVariableProperty to match the tested variable, and
		/// OnVariableChanged replaces it when that type changes.
		/// </summary>
		private Dratavex.IO.NodeProperty valueProperty;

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
			variableProperty.OnVariableChanged += OnVariableChanged;
			RegisterProperty(variableProperty);
		}

		public VariableTestNode(LogicDatabase logicDatabase, LogicNodeSaveData savedData)
			: base(logicDatabase, savedData)
		{
			variableProperty = (VariableProperty)GetProperty("Variable");
			variableProperty.OnVariableChanged += OnVariableChanged;
			if (PropertyExists("Value"))
				valueProperty = GetProperty("Value");
		}
        #endregion
	}
}
