using System;
using System.Collections.Generic;
using System.Drawing;

using Dratavex.IO;
using Dratavex.Maths;

using TalraTec;

namespace JalleNix
{
    /// <summary>
    /// Provides a node whose purpose is to count things.
    /// </summary>
    public class AccumulatorNode : LogicNode
    {
		IntProperty thresholdProperty;
		Variable currentValueVar, thresholdVar, isActiveVar;

		/// <summary>
		/// Provides a constructor that builds the node and its properties.
		/// </summary>
		public AccumulatorNode(LogicDatabase logicDatabase, Point pos, string name)
			: base(logicDatabase, pos, name, 1)
		{
			Actions.Add("Increment");
			Actions.Add("Decrement");
			Events.Add("OnCountReached");
			thresholdProperty = new IntProperty("Threshold", 1, 0, 0);
			RegisterProperty(thresholdProperty);
		}

		public AccumulatorNode(LogicDatabase logicDatabase,LogicNodeSaveData savedData)
			:base(logicDatabase,savedData)
		{
			thresholdProperty = (IntProperty)GetProperty("Threshold");
		}

		/// <summary>
		/// Runs during the variable configuration stage of the script exporter.  Its role here is to 
		/// provide memory to store the node's state e.g. value to be compared against when viewing a logic 
		/// watch and the state of the light to store isActive.
		/// </summary>
		public override void GetVariableData(JourneyExporter.Platform platform, VariableCollection variableCollection,LogicDatabase flattenedDatabase)
        {
			// Variables are created here rather than in the constructor, so GetLoopScriptItems and
			// GetActionScriptItems rely on this having run first for the same export; otherwise
			// the fields are still null.
			currentValueVar = variableCollection.AddIntVariable("accumulatorCurrentValue1", 0);
			// The threshold is copied into the script when the variables are set up, so later
			// edits to the property only take effect on the next export.
			thresholdVar = variableCollection.AddIntVariable("accumulatorThreshold1", thresholdProperty.Value);
			// The node starts armed (1), and the loop disarms it by writing 0 once the count is
			// reached.
			isActiveVar = variableCollection.AddIntVariable("accumulatorIsActive1", 1);
        }

		/// <summary>
		/// Gets the scripting commands that need to be in the trigger loop, here this is a comparison to see if the count has been met.
		/// </summary>
        public override ScriptItemCollection GetLoopScriptItems(JourneyExporter.Platform platform,VariableCollection variableCollection,LogicDatabase flattenedDatabase)
		{
			ScriptItemCollection scriptItemCollection;
			string loopString = "";

			//the check that the variable should be changed
			loopString += string.Format("\t\tif( {0} = 1 )\r\n", isActiveVar.Name);
			loopString += "\t\t{\r\n";

			//a check for where the light is on
			loopString += string.Format("\t\t\tif( {0} >= {1} )\r\n", currentValueVar.Name,thresholdVar.Name);
			loopString += "\t\t\t{\r\n";

			// Clearing the flag before the event runs makes the event fire once only, even if the
			// count stays at or above the threshold on later loops.
			loopString += string.Format("\t\t\t\t{0} := 0\r\n", isActiveVar.Name);
			loopString += "\t\t\t\t\r\n";
			scriptItemCollection = new ScriptItemCollection();
			// The loop is split into three items so the event's own script is placed inside both
			// open braces; the braces are closed by the final command below.
			scriptItemCollection.Add(new ScriptCommand(loopString));

			scriptItemCollection.Add(new ScriptEvent(this,"OnCountReached"));
			loopString = "";
			loopString += "\t\t\t}\r\n";
			loopString += "\t\t}\r\n";


			scriptItemCollection.Add(new ScriptCommand(loopString));


			return scriptItemCollection;
        }

		/// <summary>
		/// Get the scripting commands that are required by a given action name, here the options are to increment or decrement.
		/// </summary>
		public override ScriptItemCollection GetActionScriptItems(JourneyExporter.Platform platform,string actionName, VariableCollection variableCollection,LogicDatabase flattenedDatabase)
		{
			ScriptItemCollection scriptItemCollection = new ScriptItemCollection();
			string actionString;

			// These two names are the only actions this node accepts; any other name stops the
			// export with an exception.
			switch (actionName)
			{
				case "Increment":
					actionString = string.Format("{0} := {0} + 1", currentValueVar.Name);
					scriptItemCollection.Add(new ScriptCommand(actionString));
					break;

				case "Decrement":
					// Nothing limits the count at zero, so decrements can take it negative and
					// more increments are then needed to reach the threshold.
					actionString = string.Format("{0} := {0} - 1", currentValueVar.Name);
					scriptItemCollection.Add(new ScriptCommand(actionString));
					break;

				default:
					throw new ApplicationException("Unrecognised action name");
			}

			return scriptItemCollection;
		}

		/// <summary>
		/// Builds the required data structure for saving the node.
		/// </summary>
		public override LogicNodeSaveData BuildSaveData(IEnumerable<Wire> logicWires)
		{
			// The versionNumber, position and colour saved here are what the base constructor
			// reads back from the save data.
			return new LogicNodeSaveData(this.Name,GetNodeTypeName(),this.GetType(),Events,
				Actions,this.Properties,versionNumber,new Point(this.Centre.X,this.Centre.Y),
				backBrush.Color,this.BuildIndexedConnections(logicWires));
		}

		/// <summary>
		/// Provides a function that does nothing, this node has no validation.
		/// </summary>
		public override bool Validate(JourneyExporter.Platform platform,string sceneName,Dratavex.Error.IReport report)
		{
			return true;
		}
    
		/// <summary>
		/// Gets the node family type that this belongs to e.g. a trigger, a light tester, debug.
		/// </summary>
		public static NodeFamily.Type GetNodeFamilyType()
		{
			return NodeFamily.Type.LogicWatch;
		}

		/// <summary>
		/// Gets a string, which is used for the tool tip.
		/// </summary>
		public static string GetNodeDescription()
		{
			return "This node is used for simple counting operations.  An accumulator with a threshold of 1 can be used as an 'or' gate.  An accumulator with a threshold of more than 1 can be used as an 'and' gate.";
		}

		/// <summary>
		/// One of the two types for the node to implement, either action (causes some action to occur e.g the state of a light changing),
		/// or listen (caused by something else, e.g a scene load event)
		/// </summary>
		public static LogicNode.ActionType GetNodeActionType()
		{
			return LogicNode.ActionType.Listen;
		}

		/// <summary>
		/// Get a string value, that is the text that is displayed on the node.
		/// </summary>
		public static string GetNodeTypeName()
		{
			return "Accumulator";
		}
    }
}
