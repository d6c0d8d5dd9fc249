/*
 * Emits script for a logic node that halts a chosen entity: on the "Enable" action it clears any
 * spline walk, conditionally moves the entity's FSM state through "WalkTo" to "Idle", marks it
 * static and then raises "OnComplete". The entity comes from the saved "Entity" property, and that
 * one field feeds both script building and validation. The static members describe the node to the
 * node manager as a deprecated entity-control node named "Stand still".
 */
using System;
using System.Collections.Generic;
using System.Drawing;

using Dratavex.IO;
using Dratavex.Error;

namespace JalleNix
{
	class CharacterStandStillNode : LogicNode
	{
		#region Member variables

		/// <summary>
		/// Entity targeted by the generated script; its publishable name selects the script
		/// variable that holds the entity ID.
		/// </summary>
		private EntityProperty entityProperty;

		#endregion

		#region Member functions

		public CharacterStandStillNode( LogicDatabase logicDatabase, LogicNodeSaveData savedData )
			: base( logicDatabase, savedData )
		{
            // The field is recovered by name from the saved properties; the cast throws
            // InvalidCastException if the stored "Entity" property is of another type.
            entityProperty = (EntityProperty)GetProperty( "Entity" );
		}

        #region Asset building

        public override ScriptItemCollection GetActionScriptItems( JourneyExporter.Platform platform, string actionName, VariableCollection variableCollection, LogicDatabase flattenedDatabase )
		{
			ScriptItemCollection scriptItems = new ScriptItemCollection();
			// The entity ID variable name is resolved before the action name is checked.
			string entityID = variableCollection.GetEntityIDVariable( entityProperty.PublishableEntityName ).Name;
			
			if ( actionName == "Enable" )
			{
				string scriptCommand;
				scriptCommand = string.Format( "ClearNPCWalkAlongSpline( {0} )", entityID );
				scriptItems.Add( new ScriptCommand( scriptCommand ) );

                    // This multi-line block goes out as a single command: when ICompareString of
                    // the current FSM state against "Idle" gives 0, the entity is put into
                    // "WalkTo" and then straight back into "Idle".
                    scriptCommand = string.Format( "if ICompareString( GetEntityFSMState( {0} ), \"Idle\" ) = 0\r\n", entityID );
				    scriptCommand = scriptCommand + "{\r\n";
				    scriptCommand = scriptCommand + string.Format( "\t\tSetEntityFSMState( {0}, \"WalkTo\" )\r\n", entityID );
				    scriptCommand = scriptCommand + string.Format( "SetEntityFSMState( {0}, \"Idle\" )\r\n", entityID );
				    scriptCommand = scriptCommand + "}\r\n";
				    scriptItems.Add( new ScriptCommand( scriptCommand ) );
				    // Static is set only after the walk is cleared and the state block has run,
				    // and OnComplete is added after all three commands in the collection.
				    scriptCommand = string.Format( "SetEntityStatic( {0}, 1 )", entityID );
				    scriptItems.Add( new ScriptCommand( scriptCommand ) );
                    scriptItems.Add( new ScriptEvent( this, "OnComplete" ) );

				return scriptItems;
			
			}
			else
				throw new System.ApplicationException( "Unrecognised action name" );
		}

        #endregion

        public override LogicNodeSaveData BuildSaveData( IEnumerable<TalraTec.Wire> logicWires )
		{
			return new LogicNodeSaveData( Name, GetNodeTypeName(), this.GetType(), Events, Actions, Properties, versionNumber, new Point( Centre.X, Centre.Y ), backBrush.Color, BuildIndexedConnections( logicWires ) );
		}

        #region Validation functions

        public override bool Validate( JourneyExporter.Platform platform, string sceneName, IReport report )
		{
			bool valid = true;
			// The entity-name check is the only one, and the validator writes any problem to
			// report.
			if ( !NodeValidator.IsEntityNameValid( sceneName, entityProperty, this, report ) )
				valid = false;

			return valid;
		}

        #endregion
		
		#endregion

		#region Functions for node manager

        public static NodeFamily.Type GetNodeFamilyType()
		{
			return NodeFamily.Type.EntityControl;
		}

		public static string GetNodeDescription()
		{
            return "This node is used make a specified entity remain at rest";
		}

		public static LogicNode.Availability GetAvailability()
		{
			return Availability.Deprecated;
		}

		public static LogicNode.ActionType GetNodeActionType()
		{
			return LogicNode.ActionType.Control;
		}

		public static string GetNodeTypeName()
		{
			return "Stand still";
		}

		#endregion
	}
}
