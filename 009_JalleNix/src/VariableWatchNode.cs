/*
 * Defines a logic node that watches one logic variable and, once armed, fires a single event the
 * first time that variable compares equal to, greater than or less than a chosen value. Picking a
 * variable in the editor swaps the "Value" property for an int, float or text kind to match the
 * variable's type. At export, GetVariableData must run before the script methods, because it
 * creates the enable flag they both name. The "Watch" action sets that flag to 1, and the loop
 * script clears it just before raising the event, so each arming yields at most one event.
 */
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
	/// Node with one action ("Watch") and three events, whose "Value" property changes kind to
	/// follow the type of the watched variable.
	/// </summary>
	public class VariableWatchNode : LogicNode
	{
		/// <summary>
		/// Selects the watched variable; its change handler decides which kind of "Value" property
		/// exists.
		/// </summary>
		private VariableProperty variableProperty;

		/// <summary>
		/// Holds the comparison value; its runtime type (int, float or text kind) chooses the
		/// comparison syntax written by GetLoopScriptItems.
		/// </summary>
		private NodeProperty valueProperty;

		/// <summary>
		/// Enable flag created in GetVariableData; it is read by the loop script and the Watch
		/// action, so those must be called after it is set.
		/// </summary>
		private Variable isEnabledVar;

		/// <summary>
		/// Builds a new node with only the "Variable" property; "Value" is added later by
		/// OnVariableChanged once a variable is picked.
		/// </summary>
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

		/// <summary>
		/// Restores a saved node, looking properties up by name, so "Variable" and "Value" must
		/// match the names used when they were registered; "Value" may be absent if no variable was
		/// chosen before saving.
		/// </summary>
		public VariableWatchNode(LogicDatabase logicDatabase, LogicNodeSaveData savedData)
			: base(logicDatabase, savedData)
		{
			variableProperty = (VariableProperty)GetProperty("Variable");
			// Subscribing again here keeps the value property in step with later variable changes
			// on a loaded node.
			variableProperty.OnVariableChanged += OnVariableChanged;
			if (PropertyExists("Value"))
				valueProperty = GetProperty("Value");
		}

		/// <summary>
		/// Replaces the "Value" property with the kind matching the new variable's type, keeping an
		/// existing property when it is already of that kind so its entered value survives.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnVariableChanged(string newVariableName)
		{
			// Choosing "{None}" removes the value property.
			if (newVariableName == "{None}")
			{
				if (this.valueProperty != null)
				{
					this.UnregisterProperty(this.valueProperty);
				}
			}
			else
			{
				// Looks up the variable's declared type by name to decide the property kind.
				LogicVariableData variableData = MainForm.TheMainForm.GetVariableData(newVariableName);
				if (variableData.Type == LogicVariableData.VariableType.DecimalNumber)
				{
					if (this.PropertyExists("Value"))
					{
						if (!(this.GetProperty("Value") is FloatOrVariableProperty))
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
					// Decimal, whole number and text each get their own property kind; for any
					// other type the existing property is left untouched.
					if (variableData.Type != LogicVariableData.VariableType.WholeNumber)
					{
						if (variableData.Type == LogicVariableData.VariableType.Text)
						{
							if (this.PropertyExists("Value"))
							{
								if (!(this.GetProperty("Value") is TextOrVariableProperty))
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
						if (this.PropertyExists("Value"))
						{
							if (!(this.GetProperty("Value") is IntOrVariableProperty))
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
			// Creates the enable flag with initial value 0, so the watch stays disarmed until the
			// Watch action runs; later code uses the returned variable's Name rather than this
			// literal.
			this.isEnabledVar = variableCollection.AddIntVariable("variableWatchIsEnabled1", 0);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override ScriptItemCollection GetLoopScriptItems(JourneyExporter.Platform platform, VariableCollection variableCollection, LogicDatabase flattenedDatabase)
		{
			ScriptItemCollection result = new ScriptItemCollection();
			// Collects the distinct event names found on outgoing wires.
			List<string> list = new List<string>();
			using (IEnumerator<TalraTec.Wire> enumerator = base.OutgoingWires.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					LogicWire logicWire = (LogicWire)enumerator.Current;
					if (!list.Contains(logicWire.EventName))
					{
						list.Add(logicWire.EventName);
					}
				}
			}
			// Resolves the watched variable's script name through the collection, as is also done
			// for a compared variable.
			string watchedName = variableCollection.GetLogicVariable(this.variableProperty.VariableName).Name;
			if (list.Contains("OnceEqualTo"))
			{
				string equalCondition = "";
				// Int and float compare with =, > or <; text compares through ICompareString
				// against 0, quoting a literal value but not a variable name.
				if (this.valueProperty is IntOrVariableProperty)
				{
					IntOrVariableProperty intValue = (IntOrVariableProperty)this.valueProperty;
					if (intValue.ValueMode == IntOrVariableProperty.Mode.Scalar)
					{
						equalCondition = string.Format("if {0} = {1}", watchedName, intValue.Value);
					}
					else
					{
						if (intValue.ValueMode == IntOrVariableProperty.Mode.Variable)
						{
							string otherName = variableCollection.GetLogicVariable(intValue.VariableName).Name;
							equalCondition = string.Format("if {0} = {1}", watchedName, otherName);
						}
					}
				}
				else
				{
					if (this.valueProperty is FloatOrVariableProperty)
					{
						FloatOrVariableProperty floatValue = (FloatOrVariableProperty)this.valueProperty;
						if (floatValue.ValueMode == FloatOrVariableProperty.Mode.Scalar)
						{
							equalCondition = string.Format("if {0} = {1}", watchedName, floatValue.Value);
						}
						else
						{
							if (floatValue.ValueMode == FloatOrVariableProperty.Mode.Variable)
							{
								string otherName = variableCollection.GetLogicVariable(floatValue.VariableName).Name;
								equalCondition = string.Format("if {0} = {1}", watchedName, otherName);
							}
						}
					}
					else
					{
						if (this.valueProperty is TextOrVariableProperty)
						{
							TextOrVariableProperty textValue = (TextOrVariableProperty)this.valueProperty;
							if (textValue.ValueMode == TextOrVariableProperty.Mode.Scalar)
							{
								equalCondition = string.Format("if ICompareString( {0}, \"{1}\" ) = 0", watchedName, textValue.Value);
							}
							else
							{
								if (textValue.ValueMode == TextOrVariableProperty.Mode.Variable)
								{
									string otherName = variableCollection.GetLogicVariable(textValue.VariableName).Name;
									equalCondition = string.Format("if ICompareString( {0}, {1} ) = 0", watchedName, otherName);
								}
							}
						}
					}
				}
				string equalBlockStart = "";
				// For watched name v1, scalar int 5 and flag e this start block reads "if( e = 1
				// )", "{", "if v1 = 5", "{", "e := 0", then a blank line; the event's script
				// follows and equalBlockEnd closes both braces.
				equalBlockStart += string.Format("if( {0} = 1 )\r\n", this.isEnabledVar.Name);
				equalBlockStart += "{\r\n";
				equalBlockStart += equalCondition + "\r\n";
				equalBlockStart += "{\r\n";
				// Clearing the flag before the event runs stops the event repeating on later loops
				// until Watch arms it again.
				equalBlockStart += string.Format("{0} := 0\r\n", this.isEnabledVar.Name);
				equalBlockStart += "\r\n";
				result.Add(new ScriptCommand(equalBlockStart));
				// The event placeholder sits between the two command blocks so the wired script
				// lands inside both conditions.
				result.Add(new ScriptEvent(this, "OnceEqualTo"));
				string equalBlockEnd = "";
				equalBlockEnd += "}\r\n";
				equalBlockEnd += "}\r\n";
				result.Add(new ScriptCommand(equalBlockEnd));
			}
			else
			{
				if (list.Contains("OnceGreaterThan"))
				{
					string greaterCondition = "";
					if (this.valueProperty is IntOrVariableProperty)
					{
						IntOrVariableProperty intValue = (IntOrVariableProperty)this.valueProperty;
						if (intValue.ValueMode == IntOrVariableProperty.Mode.Scalar)
						{
							greaterCondition = string.Format("if {0} > {1}", watchedName, intValue.Value);
						}
						else
						{
							if (intValue.ValueMode == IntOrVariableProperty.Mode.Variable)
							{
								string otherName = variableCollection.GetLogicVariable(intValue.VariableName).Name;
								greaterCondition = string.Format("if {0} > {1}", watchedName, otherName);
							}
						}
					}
					else
					{
						if (this.valueProperty is FloatOrVariableProperty)
						{
							FloatOrVariableProperty floatValue = (FloatOrVariableProperty)this.valueProperty;
							if (floatValue.ValueMode == FloatOrVariableProperty.Mode.Scalar)
							{
								greaterCondition = string.Format("if {0} > {1}", watchedName, floatValue.Value);
							}
							else
							{
								if (floatValue.ValueMode == FloatOrVariableProperty.Mode.Variable)
								{
									string otherName = variableCollection.GetLogicVariable(floatValue.VariableName).Name;
									greaterCondition = string.Format("if {0} > {1}", watchedName, otherName);
								}
							}
						}
						else
						{
							if (this.valueProperty is TextOrVariableProperty)
							{
								TextOrVariableProperty textValue = (TextOrVariableProperty)this.valueProperty;
								if (textValue.ValueMode == TextOrVariableProperty.Mode.Scalar)
								{
									greaterCondition = string.Format("if ICompareString( {0}, \"{1}\" ) > 0", watchedName, textValue.Value);
								}
								else
								{
									if (textValue.ValueMode == TextOrVariableProperty.Mode.Variable)
									{
										string otherName = variableCollection.GetLogicVariable(textValue.VariableName).Name;
										greaterCondition = string.Format("if ICompareString( {0}, {1} ) > 0", watchedName, otherName);
									}
								}
							}
						}
					}
					// Same block layout as the equal case, with the greater-than condition.
					string greaterBlockStart = "";
					greaterBlockStart += string.Format("if( {0} = 1 )\r\n", this.isEnabledVar.Name);
					greaterBlockStart += "{\r\n";
					greaterBlockStart += greaterCondition + "\r\n";
					greaterBlockStart += "{\r\n";
					greaterBlockStart += string.Format("{0} := 0\r\n", this.isEnabledVar.Name);
					greaterBlockStart += "\r\n";
					result.Add(new ScriptCommand(greaterBlockStart));
					result.Add(new ScriptEvent(this, "OnceGreaterThan"));
					string greaterBlockEnd = "";
					greaterBlockEnd += "}\r\n";
					greaterBlockEnd += "}\r\n";
					result.Add(new ScriptCommand(greaterBlockEnd));
				}
				else
				{
					if (list.Contains("OnceLessThan"))
					{
						string lessCondition = "";
						if (this.valueProperty is IntOrVariableProperty)
						{
							IntOrVariableProperty intValue = (IntOrVariableProperty)this.valueProperty;
							if (intValue.ValueMode == IntOrVariableProperty.Mode.Scalar)
							{
								lessCondition = string.Format("if {0} < {1}", watchedName, intValue.Value);
							}
							else
							{
								if (intValue.ValueMode == IntOrVariableProperty.Mode.Variable)
								{
									string otherName = variableCollection.GetLogicVariable(intValue.VariableName).Name;
									lessCondition = string.Format("if {0} < {1}", watchedName, otherName);
								}
							}
						}
						else
						{
							if (this.valueProperty is FloatOrVariableProperty)
							{
								FloatOrVariableProperty floatValue = (FloatOrVariableProperty)this.valueProperty;
								if (floatValue.ValueMode == FloatOrVariableProperty.Mode.Scalar)
								{
									lessCondition = string.Format("if {0} < {1}", watchedName, floatValue.Value);
								}
								else
								{
									if (floatValue.ValueMode == FloatOrVariableProperty.Mode.Variable)
									{
										string otherName = variableCollection.GetLogicVariable(floatValue.VariableName).Name;
										lessCondition = string.Format("if {0} < {1}", watchedName, otherName);
									}
								}
							}
							else
							{
								if (this.valueProperty is TextOrVariableProperty)
								{
									TextOrVariableProperty textValue = (TextOrVariableProperty)this.valueProperty;
									if (textValue.ValueMode == TextOrVariableProperty.Mode.Scalar)
									{
										lessCondition = string.Format("if ICompareString( {0}, \"{1}\" ) < 0", watchedName, textValue.Value);
									}
									else
									{
										if (textValue.ValueMode == TextOrVariableProperty.Mode.Variable)
										{
											string otherName = variableCollection.GetLogicVariable(textValue.VariableName).Name;
											lessCondition = string.Format("if ICompareString( {0}, {1} ) < 0", watchedName, otherName);
										}
									}
								}
							}
						}
						// Same block layout as the equal case, with the less-than condition.
						string lessBlockStart = "";
						lessBlockStart += string.Format("if( {0} = 1 )\r\n", this.isEnabledVar.Name);
						lessBlockStart += "{\r\n";
						lessBlockStart += lessCondition + "\r\n";
						lessBlockStart += "{\r\n";
						lessBlockStart += string.Format("{0} := 0\r\n", this.isEnabledVar.Name);
						lessBlockStart += "\r\n";
						result.Add(new ScriptCommand(lessBlockStart));
						result.Add(new ScriptEvent(this, "OnceLessThan"));
						string lessBlockEnd = "";
						lessBlockEnd += "}\r\n";
						lessBlockEnd += "}\r\n";
						result.Add(new ScriptCommand(lessBlockEnd));
					}
				}
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override ScriptItemCollection GetActionScriptItems(JourneyExporter.Platform platform, string actionName, VariableCollection variableCollection, LogicDatabase flattenedDatabase)
		{
			ScriptItemCollection scriptItemCollection = default(ScriptItemCollection);
			if (actionName == "Watch")
			{
				scriptItemCollection = new ScriptItemCollection();
				scriptItemCollection.Add(new ScriptCommand(string.Format("{0} := 1", this.isEnabledVar.Name)));
			}
			else
			{
				// Reached for any action name other than "Watch".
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
			// The watched variable must have a valid name in this scene.
			if (!NodeValidator.IsVariableNameValid(sceneName, this.variableProperty, this, report))
			{
				result = false;
			}
			// Distinct event names on outgoing wires; because duplicates are dropped, a count
			// above 1 means another event name is wired too.
			List<string> list = new List<string>();
			using (IEnumerator<TalraTec.Wire> enumerator = base.OutgoingWires.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					LogicWire logicWire = (LogicWire)enumerator.Current;
					if (!list.Contains(logicWire.EventName))
					{
						list.Add(logicWire.EventName);
					}
				}
			}
			// Each watch event must be the only event wired; for example, wires on OnceEqualTo and
			// OnceLessThan fail both this check and the OnceLessThan check, adding two errors.
			if (list.Contains("OnceEqualTo") && list.Count > 1)
			{
				string error = string.Format("Scene \"{0}\" - contradiction in outgoing wire contexts", sceneName);
				string description = string.Format("Node \"{1}\" ({0}) must handle OnceEqualTo events exclusively", VariableWatchNode.GetNodeTypeName(), this.Name);
				report.AddError(error, description, this);
				result = false;
			}
			if (list.Contains("OnceGreaterThan") && list.Count > 1)
			{
				string error = string.Format("Scene \"{0}\" - contradiction in outgoing wire contexts", sceneName);
				string description = string.Format("Node \"{1}\" ({0}) must handle OnceGreaterThan events exclusively", VariableWatchNode.GetNodeTypeName(), this.Name);
				report.AddError(error, description, this);
				result = false;
			}
			if (list.Contains("OnceLessThan") && list.Count > 1)
			{
				string error = string.Format("Scene \"{0}\" - contradiction in outgoing wire contexts", sceneName);
				string description = string.Format("Node \"{1}\" ({0}) must handle OnceLessThan events exclusively", VariableWatchNode.GetNodeTypeName(), this.Name);
				report.AddError(error, description, this);
				result = false;
			}
			return result;
		}

		/// <summary>
		/// Static metadata for the node: its family, description text, action type and display
		/// name; GetNodeTypeName is also used in saved data and validation messages.
		/// </summary>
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
