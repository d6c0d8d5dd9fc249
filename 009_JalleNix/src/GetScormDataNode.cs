/*
 * Builds a logic node with a single "Start" action that emits script to read an external parameter
 * into a chosen variable and then fires OnComplete. The position-based constructor creates and
 * registers the "Data Path" and "Variable" properties. The saved-data constructor fetches them
 * back by those exact names, so renaming either breaks loading. Validate reports the placeholder
 * path and an unassigned variable before export.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using static JalleNix.JourneyExporter;
using Dratavex.IO;

namespace JalleNix
{
	internal class GetScormDataNode : LogicNode
	{
		private TextProperty scormDataPathProperty;
		private VariableProperty variableProperty;

		public GetScormDataNode(LogicDatabase logicDatabase, Point pos, string name)
			: base(logicDatabase, pos, name, 1)
		{
			Actions.Add("Start");
			Events.Add("OnComplete");
			scormDataPathProperty = new TextProperty("Data Path", "[Enter data path here]", false, "SCORM data path");
			RegisterProperty(scormDataPathProperty);
			variableProperty = new VariableProperty("Variable", VariableProperty.AllowedTypes.AnyVariable);
			RegisterProperty(variableProperty);
		}

		public GetScormDataNode(LogicDatabase logicDatabase, LogicNodeSaveData savedData)
			: base(logicDatabase, savedData)
		{
			// Casts assume the saved properties have these names and types.
			scormDataPathProperty = (TextProperty)GetProperty("Data Path");
			variableProperty = (VariableProperty)GetProperty("Variable");
		}

		public override LogicNodeSaveData BuildSaveData(IEnumerable<TalraTec.Wire> logicWires)
		{
			return new LogicNodeSaveData(Name, GetNodeTypeName(), GetType(), Events, Actions, Properties, versionNumber,
				new Point(Centre.X, Centre.Y), backBrush.Color, BuildIndexedConnections(logicWires));
		}

		public override ScriptItemCollection GetActionScriptItems(Platform platform, string actionName, VariableCollection variableCollection, LogicDatabase logicDatabase)
		{
			ScriptItemCollection items;


			if (actionName == "Start")
			{
                // The logic variable is resolved from the name chosen in the property.
                string destinationVariableName = (variableCollection.GetLogicVariable(variableProperty.VariableName)).Name;

				items = new ScriptItemCollection();

				// The runtime parameter name comes from the destination variable's name with
				// "LogicVariableValue" removed, not from the Data Path text; for example
				// "LogicVariableValueScore" becomes "Score".
				string dataPath = destinationVariableName.Replace("LogicVariableValue", "");
				string variableType = MainForm.TheMainForm.GetVariableData(variableProperty.VariableName).Type.ToString();
                string tempVariableForStrings = variableCollection.GetTempStringVariable().Name;

                // The temp string variable first holds the parameter name, because
                // ExternalParamValue is given a variable, not a literal.
                items.Add(new ScriptCommand(string.Format("{0} := \"{1}\"", tempVariableForStrings, dataPath)));

				switch(variableType)
				{
					case "Text":
						// Text variables take the looked-up string directly.
						items.Add(new ScriptCommand(string.Format("{0} := ExternalParamValue( {1} )", destinationVariableName, tempVariableForStrings)));
						break;
					default:
						// Any other type reuses the temp variable to hold the returned string,
						// then StringToNumber converts it into the destination.
						items.Add(new ScriptCommand(string.Format("{0} := ExternalParamValue( {1} )", tempVariableForStrings, tempVariableForStrings)));
						items.Add(new ScriptCommand(string.Format("{0} := StringToNumber( {1} )", destinationVariableName, tempVariableForStrings)));
						break;
				}

				// Prints the stored value, then raises OnComplete after the assignment.
				items.Add(new ScriptCommand(string.Format("Print( {0} )", destinationVariableName)));
				items.Add(new ScriptEvent(this, "OnComplete"));
			}
			else
			{
				throw new ApplicationException("Unrecognised action name");
			}

			return items;
		}

		public override bool Validate(Platform platform, string sceneName, Dratavex.Error.IReport report)
		{
			bool isValid = true;

			// Compares against the exact placeholder passed in the constructor; both strings must
			// stay identical.
			if(scormDataPathProperty.Text == "[Enter data path here]")
			{
				string title = string.Format("Scene \"{0}\" - No data path set", sceneName);
				string description = String.Format("Node \"{1}\" ({0}) has property \"{2}\" set to [Enter data path here].  Set a data path to fix this error.", 
					GetNodeTypeName(), Name, scormDataPathProperty.Name);
				report.AddError(title, description, this);
				isValid = false;
			}

			// "{None}" marks a variable property with no variable chosen.
			if(variableProperty.VariableName == "{None}")
			{
				string title = string.Format("Scene \"{0}\" - Invalid SCORM assignment", sceneName);
				string description = String.Format("Node \"{1}\" ({0}) is not storing any data. Assign a variable to fix this error.", 
					GetNodeTypeName(), Name);
				report.AddError(title, description, this);
				isValid = false;
			}

			// Both checks always run, so one call can report two errors.
			return isValid;
		}

		public static NodeFamily.Type GetNodeFamilyType()
		{
			return NodeFamily.Type.InputOutput;
		}

		public static string GetNodeDescription()
		{
			return "This node is used to get SCORM data.";
		}

		public static ActionType GetNodeActionType()
		{
			return ActionType.Control;
		}

		public static string GetNodeTypeName()
		{
			return "Get SCORM data";
		}
	}
}
