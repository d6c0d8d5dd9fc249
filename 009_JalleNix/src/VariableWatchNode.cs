using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Dratavex.Error;
using Dratavex.IO;
using Dratavex.Maths;
using Dratavex.Resource;

namespace JalleNix
{
	/// <summary>
	/// Logic node that watches one variable and fires a single event once a comparison with Value
	/// holds. The Watch action arms it, and it disarms itself after firing.
	/// </summary>
	public class VariableWatchNode : LogicNode
	{
		private VariableProperty variableProperty;

		private NodeProperty valueProperty;

		private Variable isEnabledVar;

		public VariableWatchNode(LogicDatabase logicDatabase, System.Drawing.Point pos, string name)
			: base(logicDatabase, pos, name, 1)
		{
			Actions.Add("Watch");
			Events.Add("OnceEqualTo");
			Events.Add("OnceGreaterThan");
			Events.Add("OnceLessThan");
			variableProperty = new VariableProperty("Variable", VariableProperty.AllowedTypes.AnyVariable);
			variableProperty.OnVariableChanged += OnVariableChanged;
			RegisterProperty(variableProperty);
		}

		public VariableWatchNode(LogicDatabase logicDatabase, LogicNodeSaveData savedData)
			: base(logicDatabase, savedData)
		{
			variableProperty = (VariableProperty)GetProperty("Variable");
			variableProperty.OnVariableChanged += OnVariableChanged;
			if (PropertyExists("Value"))
				valueProperty = GetProperty("Value");
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnVariableChanged(string newVariableName)
		{
			// "{None}" means no variable is chosen, so the Value property is removed.
			bool flag = newVariableName == "{None}";
			if (flag)
			{
				bool flag2 = this.valueProperty != null;
				if (flag2)
				{
					this.UnregisterProperty(this.valueProperty);
				}
			}
			else
			{
				LogicVariableData variableData = MainForm.TheMainForm.GetVariableData(newVariableName);
				// Looks up variable data for any name other than "{None}". Variable types other
				// than Scalar, Integer or String leave the property unchanged.
				bool flag3 = variableData.Type == LogicVariableData.VariableType.DecimalNumber;
				if (flag3)
				{
					bool flag4 = this.PropertyExists("Value");
					if (flag4)
					{
						bool flag5 = !(this.GetProperty("Value") is FloatOrVariableProperty);
						if (flag5)
						{
							this.UnregisterProperty(this.GetProperty("Value"));
							this.valueProperty = new FloatOrVariableProperty("Value");
							this.RegisterProperty(this.valueProperty);
						}
					}
					else
					{
						this.valueProperty = new FloatOrVariableProperty("Value");
						this.RegisterProperty(this.valueProperty);
					}
				}
				else
				{
					bool flag6 = variableData.Type != LogicVariableData.VariableType.WholeNumber;
					if (flag6)
					{
						bool flag7 = variableData.Type == LogicVariableData.VariableType.Text;
						if (flag7)
						{
							bool flag8 = this.PropertyExists("Value");
							if (flag8)
							{
								bool flag9 = !(this.GetProperty("Value") is TextOrVariableProperty);
								if (flag9)
								{
									this.UnregisterProperty(this.GetProperty("Value"));
									this.valueProperty = new TextOrVariableProperty("Value");
									this.RegisterProperty(this.valueProperty);
								}
							}
							else
							{
								this.valueProperty = new TextOrVariableProperty("Value");
								this.RegisterProperty(this.valueProperty);
							}
						}
					}
					else
					{
						bool flag10 = this.PropertyExists("Value");
						if (flag10)
						{
							bool flag11 = !(this.GetProperty("Value") is IntOrVariableProperty);
							if (flag11)
							{
								this.UnregisterProperty(this.GetProperty("Value"));
								this.valueProperty = new IntOrVariableProperty("Value");
								this.RegisterProperty(this.valueProperty);
							}
						}
						else
						{
							this.valueProperty = new IntOrVariableProperty("Value");
							this.RegisterProperty(this.valueProperty);
						}
					}
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void GetVariableData(JourneyExporter.Platform platform, VariableCollection variableCollection, LogicDatabase flattenedDatabase)
		{
			// Creates the flag that gates the watch, starting at 0 so nothing fires until the
			// Watch action runs. The loop and action script both read isEnabledVar, so this must
			// run before either of them.
			this.isEnabledVar = variableCollection.AddIntVariable("variableWatchIsEnabled1", 0);
		}

		/// <summary>
		/// Emits the per-loop test for at most one condition. The events are checked in the order
		/// OnceEqualTo, OnceGreaterThan, OnceLessThan, and only the first one wired is generated.
		/// Validate reports an error when these are mixed with other events, so normally at most
		/// one is present.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override ScriptItemCollection GetLoopScriptItems(JourneyExporter.Platform platform, VariableCollection variableCollection, LogicDatabase flattenedDatabase)
		{
			ScriptItemCollection result = new ScriptItemCollection();
			List<string> list = new List<string>();
			// Collects the distinct event names on outgoing wires. Several wires carrying the same
			// event count once.
			using (IEnumerator<TalraTec.Wire> enumerator = base.OutgoingWires.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					LogicWire logicWire = (LogicWire)enumerator.Current;
					bool flag = list.Contains(logicWire.EventName);
					if (!flag)
					{
						list.Add(logicWire.EventName);
					}
				}
			}
			// The watched variable must resolve in the collection. Validate checks the name, but
			// this line does not guard against an unresolved one.
			string text = variableCollection.GetLogicVariable(this.variableProperty.VariableName).Name;
			bool flag4 = list.Contains("OnceEqualTo");
			if (flag4)
			{
				// Stays empty if the value property is missing or its mode is neither Scalar nor
				// Variable. The emitted block then has no condition line.
				string text2 = "";
				bool flag5 = this.valueProperty is IntOrVariableProperty;
				if (flag5)
				{
					IntOrVariableProperty intOrVariableProperty = (IntOrVariableProperty)this.valueProperty;
					bool flag6 = intOrVariableProperty.ValueMode == IntOrVariableProperty.Mode.Scalar;
					if (flag6)
					{
						text2 = string.Format("if {0} = {1}", text, intOrVariableProperty.Value);
					}
					else
					{
						bool flag7 = intOrVariableProperty.ValueMode == IntOrVariableProperty.Mode.Variable;
						if (flag7)
						{
							string text3 = variableCollection.GetLogicVariable(intOrVariableProperty.VariableName).Name;
							text2 = string.Format("if {0} = {1}", text, text3);
						}
					}
				}
				else
				{
					bool flag8 = this.valueProperty is FloatOrVariableProperty;
					if (flag8)
					{
						FloatOrVariableProperty floatOrVariableProperty = (FloatOrVariableProperty)this.valueProperty;
						bool flag9 = floatOrVariableProperty.ValueMode == FloatOrVariableProperty.Mode.Scalar;
						if (flag9)
						{
							text2 = string.Format("if {0} = {1}", text, floatOrVariableProperty.Value);
						}
						else
						{
							bool flag10 = floatOrVariableProperty.ValueMode == FloatOrVariableProperty.Mode.Variable;
							if (flag10)
							{
								string text4 = variableCollection.GetLogicVariable(((FloatOrVariableProperty)this.valueProperty).VariableName).Name;
								text2 = string.Format("if {0} = {1}", text, text4);
							}
						}
					}
					else
					{
						bool flag11 = this.valueProperty is TextOrVariableProperty;
						if (flag11)
						{
							TextOrVariableProperty textOrVariableProperty = (TextOrVariableProperty)this.valueProperty;
							bool flag12 = textOrVariableProperty.ValueMode == TextOrVariableProperty.Mode.Scalar;
							if (flag12)
							{
								// A literal text value is wrapped in quotes, while a variable
								// operand in the Variable branch is not. The condition holds when
								// ICompareString returns 0.
								text2 = string.Format("if ICompareString( {0}, \"{1}\" ) = 0", text, textOrVariableProperty.Value);
							}
							else
							{
								bool flag13 = textOrVariableProperty.ValueMode == TextOrVariableProperty.Mode.Variable;
								if (flag13)
								{
									string text5 = variableCollection.GetLogicVariable(textOrVariableProperty.VariableName).Name;
									text2 = string.Format("if ICompareString( {0}, {1} ) = 0", text, text5);
								}
							}
						}
					}
				}
				// Builds the block "if( flag = 1 ) { <condition> { flag := 0". The flag is cleared
				// before the event script so the event fires once per Watch, not on every loop
				// while the condition holds.
				string text6 = "";
				text6 += string.Format("if( {0} = 1 )\r\n", this.isEnabledVar.Name);
				text6 += "{\r\n";
				text6 += text2 + "\r\n";
				text6 += "{\r\n";
				text6 += string.Format("{0} := 0\r\n", this.isEnabledVar.Name);
				text6 += "\r\n";
				// The event's own script is inserted between this opening part and the closing
				// braces. That places it inside both the enabled check and the condition.
				result.Add(new ScriptCommand(text6));
				result.Add(new ScriptEvent(this, "OnceEqualTo"));
				// Closes the two blocks opened above. The count must match the two "{" lines
				// written earlier.
				string text7 = "";
				text7 += "}\r\n";
				text7 += "}\r\n";
				result.Add(new ScriptCommand(text7));
			}
			else
			{
				bool flag14 = list.Contains("OnceGreaterThan");
				if (flag14)
				{
					string text8 = "";
					bool flag15 = this.valueProperty is IntOrVariableProperty;
					if (flag15)
					{
						IntOrVariableProperty intOrVariableProperty2 = (IntOrVariableProperty)this.valueProperty;
						bool flag16 = intOrVariableProperty2.ValueMode == IntOrVariableProperty.Mode.Scalar;
						if (flag16)
						{
							text8 = string.Format("if {0} > {1}", text, intOrVariableProperty2.Value);
						}
						else
						{
							bool flag17 = intOrVariableProperty2.ValueMode == IntOrVariableProperty.Mode.Variable;
							if (flag17)
							{
								string text9 = variableCollection.GetLogicVariable(intOrVariableProperty2.VariableName).Name;
								text8 = string.Format("if {0} > {1}", text, text9);
							}
						}
					}
					else
					{
						bool flag18 = this.valueProperty is FloatOrVariableProperty;
						if (flag18)
						{
							FloatOrVariableProperty floatOrVariableProperty2 = (FloatOrVariableProperty)this.valueProperty;
							bool flag19 = floatOrVariableProperty2.ValueMode == FloatOrVariableProperty.Mode.Scalar;
							if (flag19)
							{
								text8 = string.Format("if {0} > {1}", text, floatOrVariableProperty2.Value);
							}
							else
							{
								bool flag20 = floatOrVariableProperty2.ValueMode == FloatOrVariableProperty.Mode.Variable;
								if (flag20)
								{
									string text10 = variableCollection.GetLogicVariable(((FloatOrVariableProperty)this.valueProperty).VariableName).Name;
									text8 = string.Format("if {0} > {1}", text, text10);
								}
							}
						}
						else
						{
							bool flag21 = this.valueProperty is TextOrVariableProperty;
							if (flag21)
							{
								TextOrVariableProperty textOrVariableProperty2 = (TextOrVariableProperty)this.valueProperty;
								bool flag22 = textOrVariableProperty2.ValueMode == TextOrVariableProperty.Mode.Scalar;
								if (flag22)
								{
									// Greater than means ICompareString returns a positive result.
									text8 = string.Format("if ICompareString( {0}, \"{1}\" ) > 0", text, textOrVariableProperty2.Value);
								}
								else
								{
									bool flag23 = textOrVariableProperty2.ValueMode == TextOrVariableProperty.Mode.Variable;
									if (flag23)
									{
										string text11 = variableCollection.GetLogicVariable(textOrVariableProperty2.VariableName).Name;
										text8 = string.Format("if ICompareString( {0}, {1} ) > 0", text, text11);
									}
								}
							}
						}
					}
					// Same layout as the OnceEqualTo block: check the flag, test the condition,
					// clear the flag, fire the event, close both braces.
					string text12 = "";
					text12 += string.Format("if( {0} = 1 )\r\n", this.isEnabledVar.Name);
					text12 += "{\r\n";
					text12 += text8 + "\r\n";
					text12 += "{\r\n";
					text12 += string.Format("{0} := 0\r\n", this.isEnabledVar.Name);
					text12 += "\r\n";
					result.Add(new ScriptCommand(text12));
					result.Add(new ScriptEvent(this, "OnceGreaterThan"));
					string text13 = "";
					text13 += "}\r\n";
					text13 += "}\r\n";
					result.Add(new ScriptCommand(text13));
				}
				else
				{
					bool flag24 = list.Contains("OnceLessThan");
					if (flag24)
					{
						string text14 = "";
						bool flag25 = this.valueProperty is IntOrVariableProperty;
						if (flag25)
						{
							IntOrVariableProperty intOrVariableProperty3 = (IntOrVariableProperty)this.valueProperty;
							bool flag26 = intOrVariableProperty3.ValueMode == IntOrVariableProperty.Mode.Scalar;
							if (flag26)
							{
								text14 = string.Format("if {0} < {1}", text, intOrVariableProperty3.Value);
							}
							else
							{
								bool flag27 = intOrVariableProperty3.ValueMode == IntOrVariableProperty.Mode.Variable;
								if (flag27)
								{
									string text15 = variableCollection.GetLogicVariable(intOrVariableProperty3.VariableName).Name;
									text14 = string.Format("if {0} < {1}", text, text15);
								}
							}
						}
						else
						{
							bool flag28 = this.valueProperty is FloatOrVariableProperty;
							if (flag28)
							{
								FloatOrVariableProperty floatOrVariableProperty3 = (FloatOrVariableProperty)this.valueProperty;
								bool flag29 = floatOrVariableProperty3.ValueMode == FloatOrVariableProperty.Mode.Scalar;
								if (flag29)
								{
									text14 = string.Format("if {0} < {1}", text, floatOrVariableProperty3.Value);
								}
								else
								{
									bool flag30 = floatOrVariableProperty3.ValueMode == FloatOrVariableProperty.Mode.Variable;
									if (flag30)
									{
										string text16 = variableCollection.GetLogicVariable(((FloatOrVariableProperty)this.valueProperty).VariableName).Name;
										text14 = string.Format("if {0} < {1}", text, text16);
									}
								}
							}
							else
							{
								bool flag31 = this.valueProperty is TextOrVariableProperty;
								if (flag31)
								{
									TextOrVariableProperty textOrVariableProperty3 = (TextOrVariableProperty)this.valueProperty;
									bool flag32 = textOrVariableProperty3.ValueMode == TextOrVariableProperty.Mode.Scalar;
									if (flag32)
									{
										// Less than means ICompareString returns a negative
										// result.
										text14 = string.Format("if ICompareString( {0}, \"{1}\" ) < 0", text, textOrVariableProperty3.Value);
									}
									else
									{
										bool flag33 = textOrVariableProperty3.ValueMode == TextOrVariableProperty.Mode.Variable;
										if (flag33)
										{
											string text17 = variableCollection.GetLogicVariable(textOrVariableProperty3.VariableName).Name;
											text14 = string.Format("if ICompareString( {0}, {1} ) < 0", text, text17);
										}
									}
								}
							}
						}
						// Same layout as the OnceEqualTo block, firing OnceLessThan.
						string text18 = "";
						text18 += string.Format("if( {0} = 1 )\r\n", this.isEnabledVar.Name);
						text18 += "{\r\n";
						text18 += text14 + "\r\n";
						text18 += "{\r\n";
						text18 += string.Format("{0} := 0\r\n", this.isEnabledVar.Name);
						text18 += "\r\n";
						result.Add(new ScriptCommand(text18));
						result.Add(new ScriptEvent(this, "OnceLessThan"));
						string text19 = "";
						text19 += "}\r\n";
						text19 += "}\r\n";
						result.Add(new ScriptCommand(text19));
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Only "Watch" is supported. It sets the flag to 1, which arms the loop test again after a
		/// previous firing cleared it. Any other name throws.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override ScriptItemCollection GetActionScriptItems(JourneyExporter.Platform platform, string actionName, VariableCollection variableCollection, LogicDatabase flattenedDatabase)
		{
			ScriptItemCollection scriptItemCollection = default(ScriptItemCollection);
			bool flag = actionName == "Watch";
			if (flag)
			{
				scriptItemCollection = new ScriptItemCollection();
				scriptItemCollection.Add(new ScriptCommand(string.Format("{0} := 1", this.isEnabledVar.Name)));
			}
			else
			{
				throw new ApplicationException("Unrecognised action name");
			}
			return scriptItemCollection;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override LogicNodeSaveData BuildSaveData(IEnumerable<TalraTec.Wire> logicWires)
		{
			return new LogicNodeSaveData(this.Name, VariableWatchNode.GetNodeTypeName(), base.GetType(), this.Events, this.Actions, this.Properties, this.versionNumber, new System.Drawing.Point(base.Centre.X, base.Centre.Y), this.backBrush.Color, this.BuildIndexedConnections(logicWires));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool Validate(JourneyExporter.Platform platform, string sceneName, IReport report)
		{
			bool result = true;
			bool flag = !NodeValidator.IsVariableNameValid(sceneName, this.variableProperty, this, report);
			if (flag)
			{
				result = false;
			}
			List<string> list = new List<string>();
			using (IEnumerator<TalraTec.Wire> enumerator = base.OutgoingWires.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					LogicWire logicWire = (LogicWire)enumerator.Current;
					bool flag2 = list.Contains(logicWire.EventName);
					if (!flag2)
					{
						list.Add(logicWire.EventName);
					}
				}
			}
			// Count is taken over distinct names. Two wires that both carry OnceEqualTo give a
			// count of 1 and pass.
			bool flag3 = list.Contains("OnceEqualTo") && list.Count > 1;
			if (flag3)
			{
				string concat = string.Format("Scene \"{0}\" - contradiction in outgoing wire contexts", sceneName);
				// The format arguments are used out of order: {1} is the node name and {0} is the
				// type name.
				string message = string.Format("Node \"{1}\" ({0}) must handle OnceEqualTo events exclusively", VariableWatchNode.GetNodeTypeName(), this.Name);
				report.AddError(concat, message, this);
				result = false;
			}
			bool flag4 = list.Contains("OnceGreaterThan") && list.Count > 1;
			if (flag4)
			{
				string concat2 = string.Format("Scene \"{0}\" - contradiction in outgoing wire contexts", sceneName);
				string message2 = string.Format("Node \"{1}\" ({0}) must handle OnceGreaterThan events exclusively", VariableWatchNode.GetNodeTypeName(), this.Name);
				report.AddError(concat2, message2, this);
				result = false;
			}
			bool flag5 = list.Contains("OnceLessThan") && list.Count > 1;
			if (flag5)
			{
				string concat3 = string.Format("Scene \"{0}\" - contradiction in outgoing wire contexts", sceneName);
				string message3 = string.Format("Node \"{1}\" ({0}) must handle OnceLessThan events exclusively", VariableWatchNode.GetNodeTypeName(), this.Name);
				report.AddError(concat3, message3, this);
				result = false;
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static NodeFamily.Type GetNodeFamilyType()
		{
			return NodeFamily.Type.PureLogic;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string GetNodeDescription()
		{
			return "This node is used to watch the value of a logic variable attaining a certain condition.";
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static LogicNode.ActionType GetNodeActionType()
		{
			return LogicNode.ActionType.Listen;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string GetNodeTypeName()
		{
			return "Variable watch";
		}
	}
}
