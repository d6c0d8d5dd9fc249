using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;

using Dratavex.Error;
using TalraTec;
using static JalleNix.JourneyExporter;
using Dratavex.IO;
using Dratavex.Resource;

namespace JalleNix
{
	/// <summary>
	/// Class for the AdjustVolumeNode objects.
	/// </summary>
	public class AdjustVolumeNode : LogicNode
	{
		/// <summary>
		/// Names the logic variable holding the sound channel. The scripts use the resolved
		/// variable name, not this property directly.
		/// </summary>
		private VariableProperty soundClipProperty;
		private FloatOrVariableProperty targetVolumeProperty;
		private FloatOrVariableProperty durationProperty;

		public AdjustVolumeNode(LogicDatabase logicDatabase, Point pos, string name)
			: base(logicDatabase, pos, name, 2)
		{
			Actions.Add("Adjust");
			Events.Add("OnComplete");
			soundClipProperty = new VariableProperty("Sound Clip", VariableProperty.AllowedTypes.SoundClip);
			RegisterProperty(soundClipProperty);
			targetVolumeProperty = new FloatOrVariableProperty("Target Volume");
			targetVolumeProperty.Min = 0.0f;
			targetVolumeProperty.Max = 100.0f;
			RegisterProperty(targetVolumeProperty);
			durationProperty = new FloatOrVariableProperty("Duration");
			durationProperty.Min = 0.0f;
			RegisterProperty(durationProperty);
		}

		public AdjustVolumeNode(LogicDatabase logicDatabase, LogicNodeSaveData savedData)
			: base(logicDatabase, savedData)
		{
			soundClipProperty = (VariableProperty)GetProperty("Sound Clip");
			targetVolumeProperty = (FloatOrVariableProperty)GetProperty("Target Volume");
			durationProperty = (FloatOrVariableProperty)GetProperty("Duration");
		}

		/// <summary>
		/// These variables are set in GetVariableData. The script generators read their names, so
		/// GetVariableData must run before either generator.
		/// </summary>
		private Variable isRunningVariable;
		private Variable startVolumeVariable;
		private Variable startTimeVariable;
		private Variable volumeChangeVariable;
		
		private Variable scaleFactorVariable;
		private Variable thisUpdateVolumeVariable;

		/// <summary>
		/// Adds the variables used by this node to the variable collection.
		/// </summary>
		/// <param name="variableCollection"></param>
		/// <param name="flattenedDatabase"></param>
		public override void GetVariableData(
			Platform platform, 
			VariableCollection variableCollection, 
			LogicDatabase flattenedDatabase)
		{
				// Each name is suffixed with the node ID, so several AdjustVolumeNode instances in
				// one scene get their own state.
				isRunningVariable = (Variable)variableCollection.AddIntVariable(
					"adjustVolumeIsRunning1", 0);

				startVolumeVariable = (Variable)variableCollection.AddFloatVariable(
					"adjustVolumeStartVolume1", 0.0f);

				startTimeVariable = (Variable)variableCollection.AddFloatVariable(   
					"adjustVolumeStartTime1", 0.0f);

				volumeChangeVariable = (Variable)variableCollection.AddFloatVariable(
					"adjustVolumeVolumeChange1", 0.0f);

				// Holds the elapsed fraction of the duration. The loop script writes it on every
				// frame.
				scaleFactorVariable = variableCollection.AddFloatVariable(           
					"adjustVolumeScaleFactor1", 0.0f);

				thisUpdateVolumeVariable = (Variable)variableCollection.AddFloatVariable(  
					"adjustVolumeThisUpdateVolume1", 0.0f);
			
		}

		/// <summary>
		/// Get the script items for this node which appear in the named action.
		/// </summary>
		/// <param name="actionName"></param>
		/// <param name="variableCollection"></param>
		/// <param name="flattenedDatabase"></param>
		/// <returns></returns>
		public override ScriptItemCollection GetActionScriptItems(
			Platform platform, 
			string actionName,
			VariableCollection variableCollection, 
			LogicDatabase flattenedDatabase)
		{
			ScriptItemCollection scriptItems = new ScriptItemCollection();
			StringBuilder textStringBuilder = new StringBuilder();
			string variableName;

			if( actionName == "Adjust" )
			{
				variableName = variableCollection.GetLogicVariable(soundClipProperty.VariableName).Name;
					// The fade is guarded by the running flag, so triggering Adjust again mid-fade
					// does not reset the start volume or the start time.
					textStringBuilder.AppendLine(string.Format("if {0} = 0", isRunningVariable.Name));
					textStringBuilder.AppendLine("{");
					textStringBuilder.AppendLine(String.Format("\t{0} := 1", isRunningVariable.Name));
					textStringBuilder.AppendLine(String.Format("\tif IsSoundChannelPlaying( {0} )", variableName));
					textStringBuilder.AppendLine("\t{");
					textStringBuilder.AppendLine(String.Format("\t\t{0} := GetSoundChannelVolume( {1} )", startVolumeVariable.Name, variableName));
					
					// The start time is recorded in both branches, because the loop measures
					// progress as g_timeElapsed minus this value.
					textStringBuilder.AppendLine(String.Format("\t\t{0} := g_timeElapsed", startTimeVariable.Name));
					textStringBuilder.AppendLine("\t}");
					// A channel that is not playing has no volume to read, so the fade is taken to
					// start from 100.
					textStringBuilder.AppendLine("\telse");
					textStringBuilder.AppendLine("\t{");
					textStringBuilder.AppendLine(String.Format("\t\t{0} := 100", startVolumeVariable.Name));
					textStringBuilder.AppendLine(String.Format("\t\t{0} := g_timeElapsed", startTimeVariable.Name));
					textStringBuilder.AppendLine("\t}");
					textStringBuilder.AppendLine("}");
				scriptItems.Add(new ScriptCommand(textStringBuilder.ToString()));
			}
			else
			{
				// Adjust is the only action this node accepts.
				throw new ApplicationException("Unrecognised action name");
			}
			
			return scriptItems;
		}

		/// <summary>
		/// Gets the script items for this node which appear in this node's loop. Each loop
		/// item can only have one set of script items which appear in the "while
		/// (stillChanging) {}"loop. 
		/// </summary>
		/// <param name="variableCollection"></param>
		/// <param name="flattenedDatabase"></param>
		/// <returns></returns>
		public override ScriptItemCollection GetLoopScriptItems(Platform platform, VariableCollection variableCollection, LogicDatabase flattenedDatabase)
		{
			StringBuilder loopStringBuilder = new StringBuilder();
			StringBuilder finisherStringBuilder = new StringBuilder();
			ScriptItemCollection scriptItems = new ScriptItemCollection();
			//  Get the name of the sound clip which we are altering
			string soundClipName;

				finisherStringBuilder.AppendLine(string.Format("if {0} = 1", isRunningVariable.Name));
				finisherStringBuilder.AppendLine("{");
				finisherStringBuilder.AppendLine(string.Format("\tif g_timeElapsed - {0} >= {1}", startTimeVariable.Name, variableCollection.GetFloatOrVariableValue(durationProperty)));
				finisherStringBuilder.AppendLine("\t{");				
				// This script item deliberately leaves two braces open. The OnComplete event is
				// emitted next, inside the "time is up" branch, and the loop text below closes
				// both braces, so these three items must stay in this order and together.
				scriptItems.Add( new ScriptCommand(finisherStringBuilder.ToString()) );

				// The completion event only fires on the frame where the elapsed time first
				// reaches the duration, because that same branch clears the running flag straight
				// after.
				scriptItems.Add( new ScriptEvent(this, "OnComplete") );
				
					// Clearing the flag stops further fading and lets a later Adjust action start
					// a new fade.
					loopStringBuilder.AppendLine(string.Format("{0} := 0", isRunningVariable.Name));
					loopStringBuilder.AppendLine("\t}");
					loopStringBuilder.AppendLine("\telse");
					loopStringBuilder.AppendLine("\t{");                    
					// The scale factor is the fraction of the duration that has passed, from 0
					// toward 1. For example, with a duration of 4 and 1 second elapsed, it is 1 /
					// 4 = 0.25. With a duration of zero, the ">=" test above is already true on
					// the first frame, so this branch is never reached.
					loopStringBuilder.AppendLine(string.Format("\t\t{0} := g_timeElapsed - {1}", scaleFactorVariable.Name, startTimeVariable.Name));

					loopStringBuilder.AppendLine (string.Format("\t\t{0} := {0} / {1}", scaleFactorVariable.Name, variableCollection.GetFloatOrVariableValue(durationProperty)));

					soundClipName = variableCollection.GetLogicVariable( soundClipProperty.VariableName ).Name;

					// There are separate rising and falling branches, so the volume change is
					// always positive. When the target equals the start volume, neither branch
					// runs and the volume is left untouched.
					loopStringBuilder.AppendLine(string.Format("\t\tif {0} > {1}", variableCollection.GetFloatOrVariableValue(targetVolumeProperty), startVolumeVariable.Name));
					loopStringBuilder.AppendLine("\t\t{");                    
					loopStringBuilder.AppendLine(string.Format("\t\t\t{0} := {1} - {2}", volumeChangeVariable.Name, variableCollection.GetFloatOrVariableValue(targetVolumeProperty), startVolumeVariable.Name));

					// This is a linear fade upward. For example, with a start of 20, a target of
					// 80 and a factor of 0.25, the volume is 20 + 0.25 * 60 = 35.
					loopStringBuilder.AppendLine(string.Format("\t\t\t{0} := {1} + {2} * {3}",thisUpdateVolumeVariable.Name, startVolumeVariable.Name, scaleFactorVariable.Name, volumeChangeVariable.Name ));
					// The volume is only set on a playing channel. The fade still runs to
					// completion and raises OnComplete when the channel is silent.
					loopStringBuilder.AppendLine(string.Format("\t\t\tif IsSoundChannelPlaying( {0} )", soundClipName));
					loopStringBuilder.AppendLine("\t\t\t{");                    
					loopStringBuilder.AppendLine(string.Format("\t\t\t\tSetSoundChannelVolume( {0}, {1} )", soundClipName, thisUpdateVolumeVariable.Name));
					loopStringBuilder.AppendLine("\t\t\t}");
					loopStringBuilder.AppendLine("\t\t}");

					loopStringBuilder.AppendLine(string.Format("\t\tif {0} < {1}", variableCollection.GetFloatOrVariableValue(targetVolumeProperty), startVolumeVariable.Name));
					loopStringBuilder.AppendLine("\t\t{");
					loopStringBuilder.AppendLine(string.Format("\t\t\t{0} := {1} - {2}", volumeChangeVariable.Name, startVolumeVariable.Name, variableCollection.GetFloatOrVariableValue(targetVolumeProperty)));
					// This is a linear fade downward. For example, with a start of 100, a target
					// of 40 and a factor of 0.5, the volume is 100 - 0.5 * 60 = 70.
					loopStringBuilder.AppendLine(string.Format("\t\t\t{0} := {1} - {2} * {3}", thisUpdateVolumeVariable.Name, startVolumeVariable.Name, scaleFactorVariable.Name, volumeChangeVariable.Name));
					loopStringBuilder.AppendLine(string.Format("\t\t\tif IsSoundChannelPlaying( {0} )", soundClipName));
					loopStringBuilder.AppendLine("\t\t\t{");
					loopStringBuilder.AppendLine(string.Format("\t\t\t\tSetSoundChannelVolume( {0}, {1} )", soundClipName, thisUpdateVolumeVariable.Name));
					loopStringBuilder.AppendLine("\t\t\t}");
					loopStringBuilder.AppendLine("\t\t}");	
					loopStringBuilder.AppendLine("\t}");
					loopStringBuilder.AppendLine("}");
				scriptItems.Add( new ScriptCommand(loopStringBuilder.ToString()) );
			return scriptItems;
		}

		/// <summary>
		/// Gets the save data for this node.
		/// </summary>
		/// <param name="logicWires"></param>
		/// <returns></returns>
		public override LogicNodeSaveData BuildSaveData(IEnumerable<Wire> logicWires)
		{
			return new LogicNodeSaveData(
				Name,
				GetNodeTypeName(),
				GetType(),
				Events,
				Actions,
				Properties,
				versionNumber,
				new System.Drawing.Point(Centre.X, Centre.Y),
				backBrush.Color,
				BuildIndexedConnections(logicWires));
		}
		
		/// <summary>
		/// Checks that the node is valid. If errors are found they are added to the reporter.
		/// </summary>
		/// <param name="sceneName"></param>
		/// <param name="report">Used to report about errors found.</param>
		/// <returns>True if all is valid.</returns>
		public override bool Validate(Platform platform, string sceneName, IReport report)
		{
			bool ret = true;

			// Only the sound clip variable is checked. The target volume and the duration are not
			// validated here.
			ret = NodeValidator.IsVariableNameValid(sceneName, 
				this.soundClipProperty, 
				this, 
				report);

			return ret;
		}

		/// <summary>
		/// Gets the type of this node (InputOutput, Input or Output). Which
		/// defines what kind of connections are allowed to it.
		/// </summary>
		/// <returns></returns>
		public static NodeFamily.Type GetNodeFamilyType()
		{
			return NodeFamily.Type.InputOutput;
		}

		/// <summary>
		/// Gets the description of this node.
		/// </summary>
		/// <returns></returns>
		public static string GetNodeDescription()
		{
			return "This node is used to alter the volume of a sound clip over time.";
		}

		/// <summary>
		/// Gets the action type of this node.
		/// </summary>
		/// <returns></returns>
		public static LogicNode.ActionType GetNodeActionType()
		{
			return ActionType.Listen;
		}
	
		/// <summary>
		/// Get the display name of this node ("Actor" for ActorNode's for example).
		/// </summary>
		/// <returns></returns>
		public static string GetNodeTypeName()
		{
			return "Adjust volume";
		}



	}
}
