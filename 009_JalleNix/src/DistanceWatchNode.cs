using System;
using System.Collections.Generic;
using System.Drawing;
using Dratavex.Error;
using Dratavex.IO;
using TalraTec;
using static JalleNix.JourneyExporter;

namespace JalleNix
{
	/// <summary>
	/// Implements a logic node that tests the distance between two entire 3D objects.
	/// </summary>
	public class DistanceWatchNode : LogicNode
	{
		#region Private fields
		String				watchID;

		EntityProperty		entity1Property;
		EntityProperty		entity2Property;
		FloatOrVariableProperty
							distanceProperty;
		SelectionProperty	conditionProperty;
		
		private Variable isEnabledVar;

        private static int nextID = 1;

        public DistanceWatchNode( LogicDatabase logicDatabase, Point pos, string name )
            : base( logicDatabase, pos, name, 1 )
        {
            watchID = GetNextID();
            Actions.Add( "Start" );
            Actions.Add( "Stop" );
            Events.Add( "OnWithinRange" );
            List<EntityProperty.AllowedType> allowedTypes = new List<EntityProperty.AllowedType> { EntityProperty.AllowedType.NPC, EntityProperty.AllowedType.SelrovelCharacter, EntityProperty.AllowedType.Object, EntityProperty.AllowedType.Marker, EntityProperty.AllowedType.PlayerEntity };
            entity1Property = new EntityProperty( "Entity 1", allowedTypes );
            RegisterProperty( entity1Property );
            entity2Property = new EntityProperty( "Entity 2", allowedTypes );
            RegisterProperty( entity2Property );
            distanceProperty = new FloatOrVariableProperty( "Distance" );
            distanceProperty.Min = 0.0f;
            RegisterProperty( distanceProperty );
            conditionProperty = new SelectionProperty( "Condition", new string[] { "Entities are closer than", "Entities are farther than" }, 0 );
            RegisterProperty( conditionProperty );
        }

        public DistanceWatchNode( LogicDatabase logicDatabase, LogicNodeSaveData savedData )
            : base( logicDatabase, savedData )
        {
            watchID = GetNextID();
            entity1Property = ( EntityProperty )GetProperty( "Entity 1" );
            entity2Property = ( EntityProperty )GetProperty( "Entity 2" );
            distanceProperty = ( FloatOrVariableProperty )GetProperty( "Distance" );
            conditionProperty = ( SelectionProperty )GetProperty( "Condition" );
        }

		#endregion


		/// <summary>
		/// Returns a name that this node can use to uniquely identify itself in the
		/// context of the publish process.  This function ensure the returned identifier is
		/// unique.
		/// </summary>
		public static String GetNextID()
		{
			// Uniqueness holds only within one run of the editor, because the counter is static
			// and never reset; it is not thread-safe.
			String	watchID = String.Format( "DistanceWatch{0}", nextID );
			
			++nextID;
			
			return watchID;
		}

		/// <summary>
		/// Add any variables needed by this node.
		/// </summary>
		/// <param name="variableCollection">The variable collection that should be added to.</param>
		public override void GetVariableData( Platform platform, VariableCollection variableCollection,
			LogicDatabase flattenedDatabase )
		{
			// Every instance registers the same variable name, so whether two watch nodes share
			// one flag depends on how the collection treats duplicate names.
			isEnabledVar					= variableCollection.AddIntVariable( "distanceWatchEnabled1", 0 );
		}

		/// <summary>
		/// Generate one or more script items that should be associated with a logic loop call from this node.
		/// Typically these script items are commands.
		/// </summary>
		public override ScriptItemCollection GetLoopScriptItems( Platform platform,
																 VariableCollection variableCollection,
																 LogicDatabase flattenedDatabase )
		{
			ScriptItemCollection	scriptItemCollection = new ScriptItemCollection();

			// If a "watch" action has been triggered, do the watch!
			String	scriptStr = "";
			scriptStr += String.Format( "\t\tif( {0} = 1 )\r\n", isEnabledVar.Name );
			scriptStr += "\t\t{\r\n";

			// The per-node watchID suffix keeps the generated locals of several watch nodes apart
			// in one loop.
			scriptStr += String.Format( "\t\t\tVector3 entity1Translation{0}\r\n", watchID );
			scriptStr += String.Format( "\t\t\tVector3 entity2Translation{0}\r\n", watchID );
			scriptStr += "\r\n";
			scriptStr += GetEntityInitScript( 1, entity1Property.PublishableEntityName, variableCollection );

			scriptStr += GetEntityInitScript( 2, entity2Property.PublishableEntityName, variableCollection );
			scriptStr += "\r\n";
	
			scriptStr += String.Format( "\t\t\tfloat dis{0}\r\n", watchID );
			// The distance ignores height, because only the X and Z axes enter the measure.
			scriptStr += String.Format( "\t\t\tdis{0} := XZDistanceSquaredVector3( entity1Translation{0}, entity2Translation{0} )\r\n", watchID );

			String	distanceStr = variableCollection.GetFloatOrVariableValue( distanceProperty );

			

			// The match is on the exact display text of the selection, so renaming an entry in the
			// selection list silently changes which branch runs.
			if( conditionProperty.SelectionName == "Entities are closer than" )
			{
				// Both sides stay squared because dis holds a squared XZ distance, so no square
				// root is needed. The factor 39.3700787 is inches per metre; a distance of 2 gives
				// the bound (78.74 * 78.74), about 6200.
				scriptStr += String.Format( "\t\t\tif dis{0} < ( {1} * 39.3700787 ) * ( {1} * 39.3700787 )\r\n", watchID, distanceStr );
				scriptStr += "\t\t\t{\r\n";

				// Clearing the enabled flag before the event makes the watch fire once per Start;
				// it stays silent until Start runs again.
				scriptStr += String.Format("\t\t\t\t{0} := 0\r\n", isEnabledVar.Name);

				// The command is split around the event so the event's script lands inside the
				// open braces; the closing braces are emitted as a separate command afterwards.
				ScriptCommand	scriptCommand = new ScriptCommand( scriptStr );

				scriptItemCollection.Add( scriptCommand );

				// Fire an event to trigger another node

				scriptItemCollection.Add( new ScriptEvent( this, "OnWithinRange" ) );

				scriptStr = "";
				scriptStr += "\t\t\t}\r\n";
				scriptStr += "\t\t}\r\n";

				scriptCommand = new ScriptCommand( scriptStr );

				scriptItemCollection.Add( scriptCommand );

				return scriptItemCollection;
			}

			// When neither text matches, no if line is emitted and the braces that follow form a
			// bare block, so the event fires on every loop while the node is enabled.
			if( conditionProperty.SelectionName == "Entities are farther than" )
			{
				scriptStr += String.Format( "\t\t\tif dis{0} > ( {1} * 39.3700787 ) * ( {1} * 39.3700787 )\r\n", watchID, distanceStr );
			}

			scriptStr += "\t\t\t{\r\n";

			scriptStr += String.Format( "\t\t\t\t{0} := 0\r\n", isEnabledVar.Name );

			ScriptCommand	scriptCommandFarther = new ScriptCommand( scriptStr );

			scriptItemCollection.Add( scriptCommandFarther );

			// Fire an event to trigger another node

			scriptItemCollection.Add( new ScriptEvent( this, "OnWithinRange" ) );

			scriptStr = "";
			scriptStr += "\t\t\t}\r\n";
			scriptStr += "\t\t}\r\n";

			scriptCommandFarther = new ScriptCommand( scriptStr );

			scriptItemCollection.Add( scriptCommandFarther );

			return scriptItemCollection;
		}

		private String GetEntityInitScript( int entityIndex, String entityName,
			VariableCollection variableCollection )
		{
			String	scriptText;
			String	translationIDStr;

			// Player is matched by literal name before marker and entity lookups, so an entity or
			// marker with that name is never reached.
			if( entityName == "Player" )
			{
				scriptText = String.Format( "\t\t\tCopyVector3( entity{0}Translation{1}, playerTranslation )\r\n", 
						entityIndex, watchID );
			} else if( MainForm.CurrentSceneFile.MarkerData.ContainsKey( entityName ) )
			{
				scriptText = String.Format( "\t\t\tCopyVector3( entity{0}Translation{1}, {2} )\r\n", entityIndex, watchID,
						variableCollection.GetMarkerPositionVariable( entityName ).Name );
			} else
			{
				translationIDStr	= variableCollection.GetEntityIDVariable( entityName ).Name;

				scriptText = String.Format( "\t\t\tGetEntityTranslation( {0}, entity{1}Translation{2} )\r\n", 
						translationIDStr, entityIndex, watchID );
			}

			return scriptText;
		}
	
		/// <summary>
		/// Given an action name, return one or more script items that execute the action.
		/// </summary>
		public override ScriptItemCollection GetActionScriptItems( Platform platform, String actionName,
																   VariableCollection variableCollection, 
																   LogicDatabase flattenedDatabase )
		{
			String				scriptText;
			ScriptItemCollection scriptItemCollection;

			if( actionName == "Start" )
			{
				scriptItemCollection = new ScriptItemCollection();

				// Start only raises the flag; the loop script does the work on following loops.
				scriptText = String.Format( "{0} := 1", isEnabledVar.Name );

				ScriptCommand	scriptCommand = new ScriptCommand( scriptText );

				scriptItemCollection.Add( scriptCommand );

				return scriptItemCollection;
			}

			if( actionName == "Stop" )
			{
				scriptText = String.Format( "{0} := 0", isEnabledVar.Name );
				
				scriptItemCollection = new ScriptItemCollection();
				
				ScriptCommand	scriptCommand = new ScriptCommand( scriptText );

				scriptItemCollection.Add( scriptCommand );

				return scriptItemCollection;
			}


			// Only Start and Stop are supported; any other action name is a programming error.
			throw new System.ApplicationException( "Unrecognised action name" );
		}
 
		/// <summary>
		/// Using the given list of wire connections, return the save data for this node.
		/// </summary>
		public override LogicNodeSaveData BuildSaveData( IEnumerable<Wire> logicWires )
		{
			return new LogicNodeSaveData( Name, GetNodeTypeName(), GetType(), Events, Actions, Properties,
				versionNumber, new Point( Centre.X, Centre.Y ), backBrush.Color,
				BuildIndexedConnections( logicWires ) );
		}

		/// <summary>
		/// Run-time validation of content - returns true if the content is valid.
		/// </summary>
		public override bool Validate( Platform platform, String sceneName, IReport report )
		{
			bool	valid = true;

			// Both entities are checked even after the first fails, so the report lists every bad
			// name.
			if( !NodeValidator.IsEntityNameValid( sceneName, entity1Property, this, report ) )
			{
				valid = false;
			}

			if( !NodeValidator.IsEntityNameValid( sceneName, entity2Property, this, report ) )
			{
				valid = false;
			}

			return valid;
		}


		/// <summary>
		/// Returns the logic node 'family' type.
		/// </summary>
		public static NodeFamily.Type GetNodeFamilyType()
		{
			return NodeFamily.Type.EntityWatch;
		}

		/// <summary>
		/// Returns a description of this logic node type.
		/// </summary>
		public static String GetNodeDescription()
		{
			return "This node is used to test the distance between two entities in the world.";
		}

		/// <summary>
		/// Returns the logic node 'ActionType' - this is either 'OneOff' or 'Listen'.
		/// </summary>
		public static LogicNode.ActionType GetNodeActionType()
		{
			return LogicNode.ActionType.Listen;
		}

		/// <summary>
		/// Returns the 'type name' of this node.
		/// </summary>
		public static String GetNodeTypeName()
		{
			return "Distance watch";
		}
	}
}
