/*
 * Builds the "Display communication" logic node, which turns one "Display" action into script that
 * moves the communicator entity in front of the player and starts a communication interaction with
 * it. GetVariableData must run before GetActionScriptItems, because it fills interactionIDVar,
 * whose name the generated script uses. The node's interaction choice lives in an
 * InteractionProperty named "Communication". That property is created and registered by the first
 * constructor and taken back from saved data by the second. Validate checks it against the logic
 * database's interaction manager.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Dratavex.IO;

namespace JalleNix
{
	public class DisplayCommunicationNode : LogicNode, IInteractionReferee
	{
		public string GetInteractionName()
		{
			return interactionProperty.InteractionName;
		}

		/// <summary>
		/// Kept apart from InteractionName, and this is the name used to register the interaction
		/// ID variable in GetVariableData.
		/// </summary>
		public string PublishedInteractionName { get { return publishedInteractionName; } set { publishedInteractionName = value; } }
		public string InteractionName { get { return interactionProperty.InteractionName; } set { interactionProperty.InteractionName = value; } }

		public override void GetVariableData( JourneyExporter.Platform platform, VariableCollection variableCollection, LogicDatabase flattenedDatabase )
		{
			// Stored for the later GetActionScriptItems call, which reads its Name.
			interactionIDVar = variableCollection.AddInteractionIDVariable( publishedInteractionName );
		}

		public override ScriptItemCollection GetActionScriptItems( JourneyExporter.Platform platform, string actionName, VariableCollection variableCollection, LogicDatabase flattenedDatabase )
		{
			ScriptItemCollection ret;
			string code;

			switch ( actionName )
			{
				case "Display":
					{
						ret = new ScriptItemCollection();
						code = "";

						// The uniqueVarID suffix keeps declarations from clashing when several
						// nodes are exported into one script: the first call declares commTrans1
						// and rotation1, the next commTrans2 and rotation2.
						code += string.Format( "Vector3 commTrans{0}\r\n", uniqueVarID );
						code += string.Format( "CopyVector3( commTrans{0}, playerTranslation )\r\n", uniqueVarID );
						// Index 1 of the copied translation is raised by the player's head height.
						code += string.Format( "commTrans{0}[ 1 ] := commTrans{0}[ 1 ] + GetActorHeadHeight( playerEntity )\r\n", uniqueVarID );
						code += string.Format( "Vector3 rotation{0}\r\n", uniqueVarID );
						code += string.Format( "GetEntityEulerRotation( playerEntity, rotation{0} )\r\n", uniqueVarID );

						// Passes the player's rotation component 1 and 100.0 to place the
						// communicator point before it is applied to g_communicatorEntity.
						code += string.Format( "ProjectVector3( commTrans{0}, 0, rotation{0}[ 1 ], 100.0 )\r\n", uniqueVarID );
						code += string.Format( "SetEntityTranslationVector( g_communicatorEntity, commTrans{0} )\r\n", uniqueVarID );
						// We need to stop the sim
						code += string.Format( "InteractionStop()\r\n" );
						code += string.Format( "StartInteraction( {0}, g_communicatorEntity, playerEntity )\r\n", interactionIDVar.Name );

						ret.Add( new ScriptCommand( code ) );
					}
					break;
				default:
					// Any action other than "Display" throws here, so uniqueVarID is not advanced.
					throw new ApplicationException( "Unrecognised action name" );
			}

			// Static, so the counter is shared by every instance and grows across the whole
			// export.
			uniqueVarID++;

			return ret;
		}

		public override LogicNodeSaveData BuildSaveData( IEnumerable<TalraTec.Wire> logicWires )
		{
			return new LogicNodeSaveData( Name, GetNodeTypeName(), this.GetType(), base.Events, base.Actions, base.Properties, versionNumber, new Point( base.Centre.X, base.Centre.Y ), this.backBrush.Color, BuildIndexedConnections( logicWires ) );
		}

		public override bool Validate( JourneyExporter.Platform platform, string sceneName, Dratavex.Error.IReport report )
		{
			bool ret = true;

			// This local shadows the field and fetches the property fresh from the registered
			// properties by its "Communication" key.
			InteractionProperty interactionProperty = ( InteractionProperty )this.GetProperty( "Communication" );

			if ( !NodeValidator.IsInteractionNameValid( sceneName, logicDatabase.InteractionManager, interactionProperty, this, report ) )
			{
				ret = false;
			}

			return ret;
		}



		public static NodeFamily.Type GetNodeFamilyType()
		{
			return NodeFamily.Type.InteractionControl;
		}

		public static string GetNodeDescription()
		{
			return "This node is used to stop the simulation and present the player with a communication interaction.";
		}

		public static LogicNode.ActionType GetNodeActionType()
		{
			return LogicNode.ActionType.Listen;
		}

		public static string GetNodeTypeName()
		{
			return "Display communication";
		}



		/// <summary>
		/// Starts at 1, so the first generated names end in 1.
		/// </summary>
		private static int uniqueVarID = 1;

		private InteractionProperty interactionProperty;
		private string publishedInteractionName;

		private Variable interactionIDVar;

		public DisplayCommunicationNode( LogicDatabase logicDatabase, Point pos, string name )
			: base( logicDatabase, pos, name, 1 )
		{
			Actions.Add( "Display" );
			interactionProperty = new InteractionProperty( logicDatabase.InteractionManager, "Communication", new List<Interaction.Type> { Interaction.Type.Communication } );
			RegisterProperty( interactionProperty );
		}

		public DisplayCommunicationNode( LogicDatabase logicDatabase, LogicNodeSaveData savedData )
			: base( logicDatabase, savedData )
		{
			// No new property is created here; the registered one from the saved data is cast back
			// and reused.
			interactionProperty = ( InteractionProperty )GetProperty( "Communication" );
		}
	}
}
