using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using TalraTec;
using static JalleNix.JourneyExporter;
using Dratavex.Asset;
using Dratavex.Utils;
using Microsoft.Win32;
using Dratavex.Resource;
using Dratavex.IO;
using Dratavex.Error;

namespace JalleNix
{
	/// <summary>
	/// This node is used to buid custom string of any length.
	/// </summary>
	internal class TextBuildNode : LogicNode
	{
		private VariableProperty	stringVariableProperty;

		#region Text Processing
		private TextProperty	textProperty;

		// The current number of variables in the text.
		private int	numVariables;
		// The number of variables in the text the last time it changed.
		private int	numOldVariables;

		public TextBuildNode(LogicDatabase logicDatabase, Point pos, string name)
			: base(logicDatabase, pos, name, 1)
		{
			Actions.Add("BuildString");
			Events.Add("OnComplete");
			textProperty = new TextProperty("Text", "", false, "Text build");
			textProperty.OnTextChanged += OnTextPropertyChanged;
			RegisterProperty(textProperty);
			stringVariableProperty = new VariableProperty("Result", VariableProperty.AllowedTypes.TextOnly);
			RegisterProperty(stringVariableProperty);
		}

		public TextBuildNode(LogicDatabase logicDatabase, LogicNodeSaveData savedData)
			: base(logicDatabase, savedData)
		{
			textProperty = (TextProperty)GetProperty("Text");
			textProperty.OnTextChanged += OnTextPropertyChanged;
			stringVariableProperty = (VariableProperty)GetProperty("Result");
			GetNumberOfVariablesInText(textProperty.Text);
			numOldVariables = numVariables;
		}

		/// <summary>
		/// Counts the number of '{}' pairs in a string.
		/// </summary>
		/// <param name="text"></param>
		private void GetNumberOfVariablesInText(string	text)
		{
			// Start at the beginning.
			int	position	=	0;
			// Zero numVariables.
			numVariables	=	0;
			do
			{
				// Search from the current position.
				position	=	text.IndexOf("{}",	position);
				if (position	!=	-1)
				{
					// If we found something to replace,
					// count it and move the position along 2 (to get past the {}).
					numVariables++;
					position	+=	2;
				}
			// while we're still finding things to replace.
			}while	(position	!=	-1)	;
		}
		/// <summary>
		/// Called whenever text changes.
		/// Adds / removes input slots as necessary.
		/// </summary>
		/// <param name="newText"></param>
		private void	OnTextPropertyChanged(string	newText)
		{
			// Count the number of variables.
			GetNumberOfVariablesInText(newText);

			if	(numVariables	>	numOldVariables)
			{
				// If we've got more variables than we used to, make some more properties.
				for	(int	variableIndex	=	numOldVariables;	variableIndex	<	numVariables;	variableIndex++)
				{
					// Make the new property.
					VariableProperty	newProperty	=	new VariableProperty(	"Variable " + (variableIndex+1),
													VariableProperty.AllowedTypes.AnyVariable);			
					// Add it to the node.
					RegisterProperty(newProperty);
				}
			}
			else if	(numVariables	<	numOldVariables)
			{
				// Remove properties that we don't need anymore.
				for	(int	variableIndex	=	numVariables;	variableIndex	<	numOldVariables;	variableIndex++)
				{
					VariableProperty	property	=	(VariableProperty)this.GetProperty("Variable " + (variableIndex+1));
					// Remove the property.
					UnregisterProperty(property);
				}

			}
			// Set the number of variables.
			numOldVariables	=	numVariables;
		}
		#endregion

		/// <summary>
		/// Gets the script action to do this.
		/// </summary>
		/// <param name="platform"></param>
		/// <param name="actionName"></param>
		/// <param name="variableCollection"></param>
		/// <returns></returns>
		public override ScriptItemCollection GetActionScriptItems(JourneyExporter.Platform platform, string actionName, VariableCollection variableCollection, LogicDatabase flattenedDatabase)
		{
			ScriptItemCollection	result	=	new ScriptItemCollection();

			switch	(actionName)
			{
				case "PerformOperation":
				case "BuildString":
					string	resultVarName	=	variableCollection.GetLogicVariable(stringVariableProperty.VariableName).Name;
					// Quotes in the text are escaped as \" so each piece stays inside its string literal.
					string[] textAtoms	=	System.Text.RegularExpressions.Regex.Split(this.textProperty.Text.Replace("\"", "\\\""),	"{}");
					for (int variableIndex = 0; variableIndex < textAtoms.Length-1; variableIndex++)
					{
						result.Add(new ScriptCommand(string.Format("AppendString({0}, \"{1}\")",	resultVarName,	textAtoms[variableIndex])));
						VariableProperty	variable	=	(VariableProperty)this.GetProperty("Variable " + (variableIndex+1));
						string	inputValueVarName	=	variableCollection.GetLogicVariable(variable.VariableName).Name;
						result.Add(new ScriptCommand(string.Format("AppendString({0}, {1})",	resultVarName,	inputValueVarName)));
					}
					if	(!textProperty.Text.EndsWith("{}"))
					{
						result.Add(new ScriptCommand(string.Format("AppendString({0}, \"{1}\")",	resultVarName,	textAtoms[textAtoms.Length-1])));
					}
					result.Add(new ScriptCommand(string.Format("Print({0})",	resultVarName)));
					result.Add(new ScriptEvent(this,	"OnComplete"));
					break;
				default:
					throw new System.ApplicationException("Unrecognised action name");
			}
			return result;
		}

		/// <summary>
		/// Constructs save data structure
		/// </summary>
		/// <returns></returns>
		public override LogicNodeSaveData	BuildSaveData(IEnumerable<Wire>	logicWires)
		{
			return new LogicNodeSaveData(	this.Name,	TextBuildNode.GetNodeTypeName(),	this.GetType(),
											this.Events,	this.Actions,	this.Properties,	this.versionNumber,
											new	System.Drawing.Point(this.Centre.X,	this.Centre.Y),	this.backBrush.Color,
											this.BuildIndexedConnections(logicWires));
		}
		/// <summary>
		/// Returns true if the node does something useful, and won't crash the program again.
		/// </summary>
		/// <param name="sceneName"></param>
		/// <param name="report"></param>
		/// <returns></returns>
		public override bool	Validate(JourneyExporter.Platform platform, string sceneName,	IReport	report)
		{
			bool	result	=	true;
			result	=	NodeValidator.IsVariableNameValid(sceneName,	stringVariableProperty,	this,	report)	&&	result;

			for (int variableIndex = 0; variableIndex < numVariables; variableIndex++)
			{
				VariableProperty	varProperty	=	(VariableProperty)this.GetProperty("Variable " + (variableIndex+1));
				result	=	NodeValidator.IsVariableNameValid(sceneName,	varProperty,	this,	report)	&&	result;
			}
			return result;
		}

		/// <summary>
		/// Returns the node type
		/// </summary>
		/// <returns></returns>
		public static NodeFamily.Type	GetNodeFamilyType()
		{
			return	NodeFamily.Type.InputOutput;
		}

		/// <summary>
		/// Gets a description of the node.
		/// </summary>
		/// <returns></returns>
		public static string GetNodeDescription()
		{
			return	"This node is used to build custom strings.";
		}	
		/// <summary>
		/// Gets the action type of the node.
		/// </summary>
		/// <returns></returns>
		public	static LogicNode.ActionType	GetNodeActionType()
		{
			return	LogicNode.ActionType.Control;
		}
		/// <summary>
		/// Get the node type name from the design info.
		/// </summary>
		/// <returns></returns>
		public static string GetNodeTypeName()
		{
			return	"Text Builder";
		}
	}
}
