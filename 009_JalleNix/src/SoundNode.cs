/*
 * Generates script text for a logic node that plays a sound and reports when the sound finishes.
 * GetVariableData must run before either script method, because it creates the playing flag and
 * play-time variables whose names both methods write into the script. The Play action emits a
 * PlaySound call, resets the play time and sets the flag, then raises OnSoundPlay. The per-loop
 * script adds timeStep to the play time and raises OnSoundFinish once that time reaches the
 * sound's length.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;

using Dratavex.Asset;
using Dratavex.Error;
using Dratavex.IO;
using Dratavex.Maths;
using Dratavex.Resource;
using Dratavex.Utils;

using TalraTec;

using static JalleNix.JourneyExporter;

namespace JalleNix
{
	public class SoundNode : LogicNode
	{
		private VariableProperty soundClipProperty;
		private SoundResourceProperty soundResourceProperty;
		private FloatProperty volumeProperty;
		private FloatProperty frequencyMultiplierProperty;
		private SelectionProperty loopProperty;

		/// <summary>
		/// The property names registered here are the keys the loading constructor uses to find
		/// them again, so the two sets of strings must stay the same.
		/// </summary>
		public SoundNode( LogicDatabase logicDatabase, Point pos, string name )
			: base( logicDatabase, pos, name, 2 )
		{
			this.Actions.Add( "Play" );
			this.Events.Add( "OnSoundPlay" );
			this.Events.Add( "OnSoundFinish" );
			this.soundResourceProperty = new SoundResourceProperty( "Sound Resource" );
			this.RegisterProperty( this.soundResourceProperty );
			this.volumeProperty = new FloatProperty( "Volume", 100.0f, 0.0f, 100.0f );
			this.RegisterProperty( this.volumeProperty );
			this.frequencyMultiplierProperty = new FloatProperty( "Frequency Multiplier", 1.0f, 0.0f, 10.0f );
			this.RegisterProperty( this.frequencyMultiplierProperty );
			// Selection index 0 means "Off" and 1 means "On", and the index itself is written into
			// the PlaySound call as the loop argument.
			this.loopProperty = new SelectionProperty( "Loop", new string[] { "Off", "On" }, 0 );
			this.RegisterProperty( this.loopProperty );
			this.soundClipProperty = new VariableProperty( "Sound Clip", VariableProperty.AllowedTypes.SoundClip );
			this.RegisterProperty( this.soundClipProperty );
		}

		/// <summary>
		/// Each cast throws if the saved property stored under that name has a different type.
		/// </summary>
		public SoundNode( LogicDatabase logicDatabase, LogicNodeSaveData savedData )
			: base( logicDatabase, savedData )
		{
			this.soundResourceProperty = ( SoundResourceProperty )GetProperty( "Sound Resource" );
			this.volumeProperty = ( FloatProperty )GetProperty( "Volume" );
			this.frequencyMultiplierProperty = ( FloatProperty )GetProperty( "Frequency Multiplier" );
			this.loopProperty = ( SelectionProperty )GetProperty( "Loop" );
			this.soundClipProperty = ( VariableProperty )GetProperty( "Sound Clip" );
		}

		/// <summary>
		/// These stay null until GetVariableData runs, and both script methods dereference them.
		/// </summary>
		private Variable isPlayingVar;
		private Variable playTimeVar;

		public override void GetVariableData( Platform platform, VariableCollection variableCollection, LogicDatabase flattenedDatabase )
		{
			this.isPlayingVar = variableCollection.AddIntVariable( "soundPlaying", 0 );
			this.playTimeVar = variableCollection.AddFloatVariable( "soundPlayTime", 0 );
		}

		public override ScriptItemCollection GetActionScriptItems( Platform platform, string actionName, VariableCollection variableCollection, LogicDatabase flattenedDatabase )
		{
			ScriptItemCollection sic = new ScriptItemCollection();
			string sndClipName;

			sndClipName = variableCollection.GetSoundIDVariableFromGuid( this.soundResourceProperty.SelectedSoundGuid ).Name;

			if( actionName == "Play" )
			{
				HierarchicalStringBuilder hsb = new HierarchicalStringBuilder();
				// "{None}" means no clip variable was chosen, so the handle returned by PlaySound
				// is not stored anywhere.
				if( this.soundClipProperty.VariableName != "{None}" )
				{
					// The F8 format writes eight decimals, so a volume of 100 becomes
					// "100.00000000" and a frequency multiplier of 1 becomes "1.00000000".
					hsb.AddLine( "{0} := PlaySound( {1}, {2:F8}, {3:F8}, {4} )", variableCollection.GetLogicVariable( this.soundClipProperty.VariableName ).Name, sndClipName, this.volumeProperty.Value, this.frequencyMultiplierProperty.Value, this.loopProperty.SelectionIndex );
				}
				else
				{
					hsb.AddLine( "PlaySound( {0}, {1:F8}, {2:F8}, {3} )", sndClipName, this.volumeProperty.Value, this.frequencyMultiplierProperty.Value, this.loopProperty.SelectionIndex );
				}

				// Clearing the timer on every play makes a replay count from zero, and the flag
				// switches on the counting in the loop script.
				hsb.AddLine( "{0} := 0", this.playTimeVar.Name );
				hsb.AddLine( "{0} := 1", this.isPlayingVar.Name );

				sic.Add( new ScriptCommand( hsb.String ) );

				// The event item follows the command, so handlers wired to OnSoundPlay come after
				// the sound has started.
				sic.Add( new ScriptEvent( this, "OnSoundPlay" ) );
			}
			else
			{
				// Play is the only action this node adds, so any other name throws.
				throw new ApplicationException( "Unrecognised action name" );
			}

			return sic;
		}

		public override ScriptItemCollection GetLoopScriptItems( Platform platform, VariableCollection variableCollection, LogicDatabase flattenedDatabase )
		{
			ScriptItemCollection sic = new ScriptItemCollection();
			Variable sndTotLen;
			string sndClipName;
			List<string> connEventList;

			sndTotLen = variableCollection.GetTempFloatVariable();
			sndClipName = variableCollection.GetSoundIDVariableFromGuid( this.soundResourceProperty.SelectedSoundGuid ).Name;

			connEventList = new List<string>();
			// Collects each distinct event name on the outgoing wires. Without a wire on
			// OnSoundFinish no loop script is emitted, and the play time is never advanced.
			foreach( LogicWire w in this.OutgoingWires )
			{
				if( !connEventList.Contains( w.EventName ) )
				{
					connEventList.Add( w.EventName );
				}
			}

			if( connEventList.Contains( "OnSoundFinish" ) )
			{
				HierarchicalStringBuilder hsb = new HierarchicalStringBuilder();

				// The text is split around the event: the first command opens both ifs and clears
				// the flag, the event follows, and the closing braces come last, so the event sits
				// inside the inner if. With timeStep 0.5 and a length of 1.2, the third loop
				// reaches 1.5 ≥ 1.2, and the event fires once.
				hsb.AddLine( "if( {0} = 1 )", this.isPlayingVar.Name );
				hsb.AddLine( "{" );
				hsb.IncreaseIndent();
				{
					hsb.AddLine( "{0} := {0} + timeStep", this.playTimeVar.Name );
					// The length is read again on every loop into a temporary variable.
					hsb.AddLine( "{0} := GetSoundLength( {1} )", sndTotLen.Name, sndClipName );
					hsb.AddLine( "if( {0} >= {1} )", this.playTimeVar.Name, sndTotLen.Name );
					hsb.AddLine( "{" );
					hsb.IncreaseIndent();
					hsb.AddLine( "{0} := 0", this.isPlayingVar.Name );

					sic.Add( new ScriptCommand( hsb.String ) );
					hsb.Reset();

					sic.Add( new ScriptEvent( this, "OnSoundFinish" ) );
				}
				hsb.DecreaseIndent();
				hsb.AddLine( "}" );
				hsb.DecreaseIndent();
				hsb.AddLine( "}" );

				sic.Add( new ScriptCommand( hsb.String ) );
			}

			return sic;
		}

		public override LogicNodeSaveData BuildSaveData( IEnumerable<Wire> logicWires )
		{
			// Saves the node's centre as its position and stores the wires as indexed connections.
			return new LogicNodeSaveData( this.Name, GetNodeTypeName(), this.GetType(), this.Events, this.Actions, this.Properties, this.versionNumber, new Point( this.Centre.X, this.Centre.Y ), this.backBrush.Color, BuildIndexedConnections( logicWires ) );
		}

		public override bool Validate( Platform platform, string sceneName, IReport report )
		{
			bool valid = true;

			// This check replaces the initial true, so validity rests only on the sound resource.
			valid = NodeValidator.IsSoundResourceValid( sceneName, this.soundResourceProperty, this, report );

			return valid;
		}

		public static NodeFamily.Type GetNodeFamilyType()
		{
			return NodeFamily.Type.InputOutput;
		}

		public static string GetNodeDescription()
		{
			return "This node is used to play the specified sound.  If the user wishes top reference the sound clip started here, a sound clip variable must be provided.";
		}

		/// <summary>
		/// The script methods and Validate all read the selected sound from this field.
		/// </summary>
		public SoundResourceProperty SoundResourceProperty
		{
			get
			{
				return this.soundResourceProperty;
			}

			set
			{
				this.soundResourceProperty = value;
			}
		}

		public static LogicNode.ActionType GetNodeActionType()
		{
			return ActionType.Control;
		}

		public static string GetNodeTypeName()
		{
			return "Play sound";
		}
	}
}
