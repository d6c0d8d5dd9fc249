/*
 * Compiles a logic node that watches one collectable entity and raises OnCollection once it is
 * found in the inventory. The node offers Start and Stop actions and one entity property,
 * "Collectable", which is limited to collectable objects. During export, GetVariableData creates
 * the int enable flag. The loop and action script generators both read that flag, so
 * GetVariableData must run before them. The loop script fires the event only while the flag is 1,
 * and it clears the flag first, so each Start gives at most one OnCollection.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

using Dratavex.Utils;
using Dratavex.IO;
using Dratavex.Error;
using TalraTec;

namespace JalleNix
{
	public class CollectableWatchNode : LogicNode
	{
		#region Constructors

		public CollectableWatchNode( LogicDatabase logicDatabase, Point pos, string name )
			: base( logicDatabase, pos, name, 1 )
		{
			Actions.Add( "Start" );
			Actions.Add( "Stop" );
			Events.Add( "OnCollection" );
			// The entity picker only accepts CollectableObject entities, and the generated loop
			// script tests this entity's inventory state.
			entityProperty = new EntityProperty( "Collectable", new List<EntityProperty.AllowedType> { EntityProperty.AllowedType.CollectableObject } );
			RegisterProperty( entityProperty );
		}

		public CollectableWatchNode( LogicDatabase logicDatabase, LogicNodeSaveData savedData )
			: base( logicDatabase, savedData )
		{
			// Looks up the property by the same "Collectable" name that the first constructor
			// registers, and casts it back to EntityProperty.
			entityProperty = (EntityProperty)GetProperty( "Collectable" );
		}

		#endregion

		#region Public

		#region IRuntimeLogicNode Implementation

		public override void GetVariableData( JourneyExporter.Platform platform, VariableCollection variableCollection, LogicDatabase flattenedDatabase )
		{
			// The flag starts at 0, so the node does not watch until a Start action sets it to 1.
			isEnabledVar = variableCollection.AddIntVariable( "collectableWatchEnabled1", 0 );
		}

		public override ScriptItemCollection GetLoopScriptItems( JourneyExporter.Platform platform, VariableCollection variableCollection, LogicDatabase flattenedDatabase )
		{
			ScriptItemCollection itemCollection = new ScriptItemCollection();

			HierarchicalStringBuilder sb = new HierarchicalStringBuilder();
			// The builder starts two indent levels deep before any line is added.
			sb.IncreaseIndent();
			sb.IncreaseIndent();

			string entityIDVarName = variableCollection.GetEntityIDVariable( entityProperty.PublishableEntityName ).Name;

			// Only watch while the node is enabled.
			sb.AddLine( "if( {0} = 1 )", isEnabledVar.Name );
			sb.AddLine( "{" );
			sb.IncreaseIndent();

				// If the Collectable has been collected then run the On Collection scr event.
				sb.AddLine( "if IsEntityInInventory( {0} )", entityIDVarName );
				sb.AddLine( "{" );
				sb.IncreaseIndent();
					// The flag is cleared before the event runs, so a later loop pass cannot fire
					// OnCollection again unless Start runs again.
					sb.AddLine( "{0} := 0", isEnabledVar.Name );
					// The script is emitted in two parts around the event: this command holds the
					// text up to the flag reset. The ScriptEvent follows it, and the closing
					// braces come after Reset, so the event's script sits inside both if blocks.
					itemCollection.Add( new ScriptCommand( sb.String ) );
					
					itemCollection.Add( new ScriptEvent( this, "OnCollection" ) );
					
					sb.Reset();
				sb.DecreaseIndent();
				sb.AddLine( "}" );

			sb.DecreaseIndent();
			sb.AddLine( "}" );
			itemCollection.Add( new ScriptCommand( sb.String ) );

			return itemCollection;
		}

		public override ScriptItemCollection GetActionScriptItems( JourneyExporter.Platform platform, string actionName, VariableCollection variableCollection, LogicDatabase flattenedDatabase )
		{
			ScriptItemCollection itemCollection = new ScriptItemCollection();
			
			switch( actionName )
			{
				case "Start":
				{
					string text = string.Format( "{0} := 1", isEnabledVar.Name );
					itemCollection.Add( new ScriptCommand( text ) );
					break;
				}

				case "Stop":
				{
					string text = string.Format( "{0} := 0", isEnabledVar.Name );
					itemCollection.Add( new ScriptCommand( text ) );
					break;
				}

				default:
					// Any action other than Start or Stop throws instead of returning an empty
					// collection.
					throw new ApplicationException( "Unrecognised action name" );
			}

			return itemCollection;
		}

		#endregion

		#region IFileLogicNode Implementation

		public override LogicNodeSaveData BuildSaveData( IEnumerable<Wire> logicWires )
		{
			return new LogicNodeSaveData(
				Name,
				GetNodeTypeName(),
				GetType(),
				Events,
				Actions,
				Properties,
				versionNumber,
				new System.Drawing.Point( Centre.X, Centre.Y ),
				backBrush.Color,
				BuildIndexedConnections( logicWires ) );
		}

		#endregion

		public override bool Validate( JourneyExporter.Platform platform, string sceneName, Dratavex.Error.IReport report )
		{
			bool reportedError = false;

			// Validate entity name
			reportedError = reportedError || !NodeValidator.IsObjectNameValid( sceneName, entityProperty, this, report );

			return !reportedError;
		}

		#endregion

		#region Plugin Dispatcher

		static public NodeFamily.Type GetNodeFamilyType()
		{
			return NodeFamily.Type.EntityWatch;
		}

		static public string GetNodeDescription()
		{
			return "This node is used to watch for the player collecting an object that has been marked as 'collectable'.";
		}

		static public LogicNode.ActionType GetNodeActionType()
		{
			return ActionType.Listen;
		}

		static public string GetNodeTypeName()
		{
			return "Is object collected?";
		}

		#endregion

		#region Private

		#region Private Member Data

		// Properties
		private EntityProperty entityProperty;

		private Variable isEnabledVar;

		#endregion

		#endregion
	}
}
