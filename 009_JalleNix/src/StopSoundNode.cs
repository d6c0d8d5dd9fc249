/*
 * Defines a logic node that stops a sound clip. Its Stop action emits script that halts the clip's
 * channel and then fires OnSoundStop. The clip is chosen through a variable property limited to
 * sound clips, which Validate checks through NodeValidator before export. The static methods give
 * the editor the node's family, description, action type and display name.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

using Dratavex.Utils;
using Dratavex.IO;
using Dratavex.Error;
using TalraTec;

namespace JalleNix
{
	public class StopSoundNode : LogicNode
	{
		//
		// Members
		//
		VariableProperty soundClipProperty;

		//
		// Methods
		//
		public StopSoundNode( LogicDatabase logicDatabase, Point pos, string name )
			: base( logicDatabase, pos, name, 2 )
		{
			Actions.Add( "Stop" );
			Events.Add( "OnSoundStop" );
			soundClipProperty = new VariableProperty( "Sound Clip", VariableProperty.AllowedTypes.SoundClip );
			RegisterProperty( soundClipProperty );
		}

		public StopSoundNode( LogicDatabase logicDatabase, LogicNodeSaveData savedData )
			: base( logicDatabase, savedData )
		{
			// Reattaches the field to the property restored from save data, using its registered
			// name "Sound Clip".
			soundClipProperty = (VariableProperty)GetProperty( "Sound Clip" );
		}

		public override ScriptItemCollection GetActionScriptItems( JourneyExporter.Platform platform, string actionName, VariableCollection variableCollection, LogicDatabase flattenedDatabase )
		{
			ScriptItemCollection scriptItems = null;
			switch( actionName )
			{
			case "Stop":
				{
					scriptItems = new ScriptItemCollection();

					// The property holds only a variable name, so the script refers to the clip by
					// the name of the logic variable it resolves to in the export's variable
					// collection.
					string soundClipName = variableCollection.GetLogicVariable( soundClipProperty.VariableName ).Name;
					string script = "";
					// The stop is guarded by IsSoundChannelPlaying, so a clip that is not playing
					// is left alone. Script lines end in CRLF and use tab indentation.
					script += string.Format( "if IsSoundChannelPlaying( {0} )\r\n", soundClipName );
					script +=  "\t{\r\n";
					script += string.Format( "\t\tStopSoundChannel ( {0} )\r\n", soundClipName );
					script +=  "\t}\r\n";
					scriptItems.Add( new ScriptCommand( script ) );

					scriptItems.Add( new ScriptEvent( this, "OnSoundStop" ) );
				}
				break;

			default:
				throw new ApplicationException( "Unrecognised action name" );
			}

			return scriptItems;
		}

		public override LogicNodeSaveData BuildSaveData( IEnumerable<TalraTec.Wire> logicWires )
		{
			return new LogicNodeSaveData( Name, GetNodeTypeName(), GetType(), Events, Actions, Properties, versionNumber, new System.Drawing.Point( Centre.X, Centre.Y ), backBrush.Color, BuildIndexedConnections( logicWires ) );
		}

		public override bool Validate( JourneyExporter.Platform platform, string sceneName, IReport report )
		{
			bool valid = true;

			// The sound clip shouldn't be null
			if( valid )
			{
				// Validity rests entirely on the sound clip variable name check, which reports its
				// own errors.
				valid = NodeValidator.IsVariableNameValid( sceneName, soundClipProperty, this, report );
			}

			return valid;
		}

		public static new NodeFamily.Type GetNodeFamilyType()
		{
			return NodeFamily.Type.InputOutput;
		}

		public static string GetNodeDescription()
		{
			return "This node is used to stop playing the specified sound.";
		}

		public static ActionType GetNodeActionType()
		{
			return ActionType.Control;
		}

		public static new string GetNodeTypeName()
		{
			return "Stop sound";
		}
	}
}
