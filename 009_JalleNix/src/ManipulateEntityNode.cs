using System;
using System.Collections.Generic;
using System.Drawing;

using Dratavex.Error;
using Dratavex.IO;
using Dratavex.Utils;

using TalraTec;

namespace JalleNix
{
	/// <summary>
	/// This class represents a node that can manipulate an entity to a specified
	/// marker. So it will manipulate the specified entity's position, rotation and
	/// scale to the position, rotation and scale of the marker
	/// </summary>
	public class ManipulateEntityNode : LogicNode
	{
		#region Variables

		/// <summary>
		/// The entity that receives the transformation updates
		/// </summary>
		private EntityProperty entityProperty;
		
		/// <summary>
		/// The marker entity that defines the transformation 
		/// </summary>
		private EntityProperty markerProperty;
		
		/// <summary>
		/// The length of time in seconds that the transformation should
		/// take place over
		/// </summary>
		private FloatOrVariableProperty durationProperty;

		/// <summary>
		/// The publish id given to this entity
		/// </summary>
		private int publishID = 0;

		/// <summary>
		/// Holds the result of UpdateManipulateEntity each update; a nonzero value ends the
		/// manipulation.
		/// </summary>
		private Variable isFinishedVar;

		/// <summary>
		/// The three velocity variables are passed to both StartManipulateEntity and
		/// UpdateManipulateEntity, so both calls work on the same state.
		/// </summary>
		private Variable velocityVar;

		private Variable angularVelocityVar;

		private Variable scaleVelocityVar;

		public ManipulateEntityNode( LogicDatabase logicDatabase, Point pos, string name )
			: base( logicDatabase, pos, name, 1 )
		{
			Actions.Add( "Manipulate" );
			Events.Add( "OnComplete" );
			entityProperty = new EntityProperty( "Entity", new List<EntityProperty.AllowedType> { EntityProperty.AllowedType.NPC, EntityProperty.AllowedType.SelrovelCharacter, EntityProperty.AllowedType.Object, EntityProperty.AllowedType.PlayerEntity } );
			RegisterProperty( entityProperty );
			markerProperty = new EntityProperty( "Marker", new List<EntityProperty.AllowedType> { EntityProperty.AllowedType.Marker } );
			RegisterProperty( markerProperty );
			durationProperty = new FloatOrVariableProperty( "Duration" );
			durationProperty.Min = 0.0f;
			RegisterProperty( durationProperty );
		}

		public ManipulateEntityNode( LogicDatabase logicDatabase, LogicNodeSaveData savedData )
			: base( logicDatabase, savedData )
		{
			entityProperty = ( EntityProperty )GetProperty( "Entity" );
			markerProperty = ( EntityProperty )GetProperty( "Marker" );
			durationProperty = ( FloatOrVariableProperty )GetProperty( "Duration" );
		}

		#endregion

		#region Variable and Scripting

		/// <inheritdoc />
		public override void GetVariableData( JourneyExporter.Platform platform, VariableCollection variableCollection, LogicDatabase flattenedDatabase )
		{
			isFinishedVar = variableCollection.AddIntVariable( "manipulateEntityFinished1", 0 );
			velocityVar = variableCollection.AddVector3Variable( "manipulateEntityVelocity1" );
			angularVelocityVar = variableCollection.AddVector3Variable( "manipulateEntityAngularVelocity1" );
			scaleVelocityVar = variableCollection.AddVector3Variable( "manipulateEntityScaleVelocity1" );
		}

		/// <inheritdoc />
		public override ScriptItemCollection GetLoopScriptItems( JourneyExporter.Platform platform, VariableCollection variableCollection, LogicDatabase flattenedDatabase )
		{
			HierarchicalStringBuilder scriptBuilder;
			ScriptItemCollection scriptItems;
			string positionVariableName;
			string rotationVariableName;
			string markerScaleVariableName;
			Variable activeVariable;

			scriptBuilder = new HierarchicalStringBuilder();
			scriptItems = new ScriptItemCollection();

			// These are the same marker lookups the action uses, so the loop and the start call
			// refer to the same variables.
			positionVariableName    = variableCollection.GetMarkerPositionVariable( markerProperty.EntityName ).Name;
			rotationVariableName    = variableCollection.GetMarkerRotationVariable( markerProperty.EntityName ).Name;
			markerScaleVariableName = variableCollection.GetMarkerScaleVariable( markerProperty.EntityName ).Name;

			//Run only while the manipulation is active
			activeVariable = variableCollection.GetTempIntVariable();
			// The active flag is read from a shared global array indexed by publishID, so nodes
			// sharing a publishID read the same slot.
			scriptBuilder.AddLine( "{0} := g_manipulateEntityActive[ {1} ]", activeVariable.Name, publishID );
			scriptBuilder.AddLine( "if {0}", activeVariable.Name );

			scriptBuilder.AddLine( "{" );
			scriptBuilder.IncreaseIndent();

			//Keep updating the manipulation position, rotation and scale
			scriptBuilder.AddLine(
			    "{0} := UpdateManipulateEntity( {1}, {2}, {3}, {4}, {5}, {6}, {7} )",
				isFinishedVar.Name,
				publishID,
				positionVariableName,
			    velocityVar.Name,
				rotationVariableName,
			    angularVelocityVar.Name,
			    markerScaleVariableName,
			    scaleVelocityVar.Name );
			// OnComplete fires only on the update where UpdateManipulateEntity reports finished.
			scriptBuilder.AddLine( "if {0}", isFinishedVar.Name );
			scriptBuilder.AddLine( "{" );
			scriptBuilder.IncreaseIndent();
			// The script is split around the event so the event's script is emitted inside both
			// open blocks.
			scriptItems.Add( new ScriptCommand( scriptBuilder.String ) );

			//Fire our event
			scriptItems.Add( new ScriptEvent( this, "OnComplete" ) );

			//Reset the script back to blank
			scriptBuilder.Reset();
			scriptBuilder.IncreaseIndent();
			scriptBuilder.DecreaseIndent();

			//End the ifs
			scriptBuilder.AddLine( "}" );
			// Each DecreaseIndent steps out one block: the first closing brace ends the finished
			// check, the second ends the active check.
			scriptBuilder.DecreaseIndent();
			scriptBuilder.AddLine( "}" );
			scriptItems.Add( new ScriptCommand( scriptBuilder.String ) );

			return scriptItems;
		}

		/// <inheritdoc/>
		public override ScriptItemCollection GetActionScriptItems( JourneyExporter.Platform platform, string actionName, VariableCollection variableCollection, LogicDatabase flattenedDatabase )
		{
			ScriptItemCollection scriptItems;
			HierarchicalStringBuilder scriptBuilder;
			string communcator;
			string positionVariableName;
			string rotationVariableName;
			string markerScaleVariableName;
			string durationValue;

			// Resolves to the text placed in the script for the duration, whether the designer
			// gave a fixed number or chose a variable.
			durationValue = variableCollection.GetFloatOrVariableValue( durationProperty );

			if( actionName == "Manipulate" )
			{
				scriptItems = new ScriptItemCollection();
				
				//Build script command
				scriptBuilder = new HierarchicalStringBuilder();

				// The duration is written before StartManipulateEntity, so it is already set when
				// that call runs.
				scriptBuilder.AddLine( "g_manipulateEntityDuration[ {0} ] := {1}", publishID, durationValue );

				//The player entity has its own script variable
				if( entityProperty.EntityName == "Player" )
				{
					communcator = "playerEntity";
				}
				else
				{
					// Other entities are addressed through the ID variable for their publishable
					// name.
					communcator = variableCollection.GetEntityIDVariable( entityProperty.PublishableEntityName ).Name;
				}

				positionVariableName    = variableCollection.GetMarkerPositionVariable( markerProperty.EntityName ).Name;
				rotationVariableName    = variableCollection.GetMarkerRotationVariable( markerProperty.EntityName ).Name;
				markerScaleVariableName = variableCollection.GetMarkerScaleVariable( markerProperty.EntityName ).Name;
				scriptBuilder.AddLine(
				    "StartManipulateEntity( {0}, {1}, {2}, {3}, {4}, {5}, {6}, {7} )",
					publishID,
				    communcator,
				    positionVariableName,
				    velocityVar.Name,
				    rotationVariableName,
				    angularVelocityVar.Name,
				    markerScaleVariableName,
				    scaleVelocityVar.Name );

				//Send off command
				scriptItems.Add( new ScriptCommand( scriptBuilder.String ) );

				return scriptItems;
			}
			else
			{
				// Manipulate is the only action this node handles.
				throw new ApplicationException( "Unrecognised action name" );
			}
		}

		#endregion

		#region Save and Load

		/// <inheritdoc />
		public override LogicNodeSaveData BuildSaveData( IEnumerable<Wire> logicWires )
		{
			return new LogicNodeSaveData( Name, GetNodeTypeName(), GetType(), Events, Actions, Properties, versionNumber, new Point( Centre.X, Centre.Y ), backBrush.Color, BuildIndexedConnections( logicWires ) );
		}

		#endregion

		#region Validation

		/// <inheritdoc />
		public override bool Validate( JourneyExporter.Platform platform, string sceneName, IReport report )
		{
			bool valid = true;

			// The check is placed before "&& valid" so it always runs, and both entity and marker
			// report their errors even when one has already failed.
			valid = ( NodeValidator.IsEntityNameValid( sceneName, entityProperty, this, report ) ) && valid;

			valid = ( NodeValidator.IsEntityNameValid( sceneName, markerProperty, this, report ) ) && valid;

			return valid;
		}

		#endregion

		#region Type Specific Methods

		/// <summary>
		/// Gets the type of node, used to categorise nodes by their functionality
		/// </summary>
		/// <returns>type of node</returns>
		public static NodeFamily.Type GetNodeFamilyType()
		{
			return NodeFamily.Type.EntityControl;
		}

		/// <summary>
		/// Gets the description of the node
		/// </summary>
		/// <returns>node description</returns>
		public static string GetNodeDescription()
		{
			return "This node is used to manipulate the position, rotation and " +
			"scale of an entity over a specified time.  The specified entity will be " +
			"manipulated to the position, rotation and scale of the specified marker " +
			"over that time.";
		}

		/// <summary>
		/// Gets the type of action that the node performs, this is used to categorize nodes
		/// into groups of similar actions
		/// </summary>
		/// <returns></returns>
		public static ActionType GetNodeActionType()
		{
			return ActionType.Listen;
		}

		/// <summary>
		/// Gets the name that describes the action that the node performs. This string is
		/// displayed on the node in the logic tree. This method is static, and should be
		/// overriden by derived classes
		/// </summary>
		/// <returns>node name</returns>
		public static string GetNodeTypeName()
		{
			return "Manipulate entity";
		}

		/// <summary>
		/// Gets or sets the id given to this entity at publish time
		/// </summary>
		public int PublishID
		{
			get { return publishID; }
			set { publishID = value; }
		}

		#endregion
    }
}
