/*
 * Builds a logic node whose exported per-loop script checks whether a chosen entity is inside or
 * outside a trigger volume and raises OnConditionMet. The Start and Stop actions set an enabled
 * flag variable; the loop script does its test only while that flag is nonzero and clears it when
 * the condition holds, so the event fires once per Start. GetVariableData must run before
 * GetLoopScriptItems or GetActionScriptItems, because both read isEnabledVar, which stays null
 * until then. The editor constructor registers the three properties, and the loading constructor
 * looks them up by the same names.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Design;
using TalraTec;
using Dratavex.IO;
using Dratavex.Utils;

namespace JalleNix
{
	public class TriggerVolumeWatchNode
		: LogicNode
	{
		/// <summary>
		/// Shared by every instance and never reset, so each node created in the process gets a
		/// distinct suffix, including nodes loaded from saved data.
		/// </summary>
		private static int nextID = 1;
		
		/// <summary>
		/// Appended to the local names in the generated script, such as entityTranslation and xDis,
		/// so two watch nodes in the same loop do not declare the same names.
		/// </summary>
		private string watchID;
		
		private EntityProperty triggerVolumeProperty;

		private EntityProperty entityProperty;

		private SelectionProperty conditionProperty;
		
		/// <summary>
		/// Assigned only in GetVariableData; the name passed there is fixed and the initial value
		/// is 0, so the watch starts disabled.
		/// </summary>
		private Variable isEnabledVar = null;

		public TriggerVolumeWatchNode( LogicDatabase logicDatabase, Point pos, string name )
			: base( logicDatabase, pos, name, 1 )
		{
			watchID = GetNextID();
			Actions.Add( "Start" );
			Actions.Add( "Stop" );
			Events.Add( "OnConditionMet" );
			triggerVolumeProperty = new EntityProperty( "Trigger Volume", new List<EntityProperty.AllowedType> { EntityProperty.AllowedType.TriggerVolume } );
			RegisterProperty( triggerVolumeProperty );
			entityProperty = new EntityProperty( "Entity", new List<EntityProperty.AllowedType> { EntityProperty.AllowedType.PlayerEntity, EntityProperty.AllowedType.NPC, EntityProperty.AllowedType.SelrovelCharacter, EntityProperty.AllowedType.Object } );
			RegisterProperty( entityProperty );
			// Index 0 selects the inside test and index 1 the outside test; the default is 0.
			conditionProperty = new SelectionProperty( "Condition", new string[] { "Entity is inside", "Entity is outside" }, 0 );
			RegisterProperty( conditionProperty );
		}

		public TriggerVolumeWatchNode( LogicDatabase logicDatabase, LogicNodeSaveData savedData )
			: base( logicDatabase, savedData )
		{
			watchID = GetNextID();
			// The base constructor restores properties from the saved data; these casts depend on
			// the names matching the ones registered in the other constructor.
			triggerVolumeProperty = ( EntityProperty )GetProperty( "Trigger Volume" );
			entityProperty = ( EntityProperty )GetProperty( "Entity" );
			conditionProperty = ( SelectionProperty )GetProperty( "Condition" );
		}

		public static string GetNextID()
		{
			// For example, the first call returns "TriggerVolumeWatch1" and leaves nextID at 2.
			string id = string.Format( "TriggerVolumeWatch{0}", nextID );
			nextID++;
			return id;
		}
		
		public override void GetVariableData( JourneyExporter.Platform platform, VariableCollection variableCollection, LogicDatabase flattenedDatabase )
		{
			isEnabledVar = variableCollection.AddIntVariable( "triggerVolumeWatchWatchEnabled1", 0 );
		}

		public override ScriptItemCollection GetLoopScriptItems( JourneyExporter.Platform platform, VariableCollection variableCollection, LogicDatabase flattenedDatabase )
		{
			ScriptItemCollection scriptItems = new ScriptItemCollection();
			
			HierarchicalStringBuilder stringBuilder = new HierarchicalStringBuilder();
			// Every test below sits inside this block, so nothing is evaluated while the flag is
			// 0.
			stringBuilder.AddLine( "if( {0} )", isEnabledVar.Name );
			stringBuilder.AddLine( "{" );
			stringBuilder.IncreaseIndent();

			Variable triggerVolumePositionVariable = variableCollection.GetTriggerVolumePositionVariable( triggerVolumeProperty.EntityName );
			Dratavex.IO.TriggerVolumeData triggerVolumeData = MainForm.CurrentSceneFile.TriggerVolumeData[triggerVolumeProperty.EntityName];

			stringBuilder.AddLine( "Vector3 entityTranslation{0}", watchID );
			GenerateEntityInitScript( stringBuilder, entityProperty.PublishableEntityName, variableCollection );
			if( triggerVolumeData.Shape == TriggerVolumeData.TriggerVolumeShape.Cube )
			{
				Variable sizeVariable = variableCollection.GetCubeTriggerVolumeHalfSizeVariable( triggerVolumeProperty.EntityName );

				// The horizontal offsets are absolute, but the vertical offset keeps its sign and
				// is measured upward from the volume position.
				stringBuilder.AddLine( "float xDis{1} := FloatAbs( {0}[ 0 ] - entityTranslation{1}[ 0 ] )", triggerVolumePositionVariable.Name, watchID );
				stringBuilder.AddLine( "float zDis{1} := FloatAbs( {0}[ 2 ] - entityTranslation{1}[ 2 ] )", triggerVolumePositionVariable.Name, watchID );
				stringBuilder.AddLine( "float yDis{1} := entityTranslation{1}[ 1 ] - {0}[ 1 ]", triggerVolumePositionVariable.Name, watchID );
				if( conditionProperty.SelectionIndex == 0 )
				{
					// Inside means both horizontal offsets are within the half-size and the height
					// lies between -10 and twice the half-size; with a half-size of 5 and an
					// entity 8 above the position, yDis is 8 and 8 <= 10 passes.
					stringBuilder.AddLine( "if( xDis{1} <= {0} and zDis{1} <= {0} and yDis{1} <= ( {0} * 2 ) and yDis{1} >= -10)", sizeVariable.Name, watchID );
				}
				else
				{
					// The exact negation of the inside test, so exactly one of the two conditions
					// holds for any position.
					stringBuilder.AddLine( "if( xDis{1} > {0} or zDis{1} > {0} or ( yDis{1} > ( {0} * 2 ) or yDis{1} < -10 ))", sizeVariable.Name, watchID );
				}
			}
			else
			{
				Variable radiusVariable = variableCollection.GetCylinderTriggerVolumeRadiusVariable( triggerVolumeProperty.EntityName );
				Variable heightVariable = variableCollection.GetCylinderTriggerVolumeHeightVariable( triggerVolumeProperty.EntityName );
				
				// The squared horizontal distance is compared directly with the radius variable's
				// value.
				stringBuilder.AddLine( "float xzDis{1} := XZDistanceSquaredVector3( {0}, entityTranslation{1} )", triggerVolumePositionVariable.Name, watchID );
				stringBuilder.AddLine( "float yDis{1} := entityTranslation{1}[ 1 ] - {0}[ 1 ]", triggerVolumePositionVariable.Name, watchID );
				if( conditionProperty.SelectionIndex == 0 )
				{
					// Inside also needs the entity at or above the base and no higher than the
					// height variable.
					stringBuilder.AddLine( "if( xzDis{1} <= {0} and yDis{1} <= {2} and yDis{1} >= 0)", radiusVariable.Name, watchID, heightVariable.Name );
				}
				else
				{
					stringBuilder.AddLine( "if( xzDis{1} > {0} or ( yDis{1} > {2} or yDis{1} < 0 ))", radiusVariable.Name, watchID, heightVariable.Name );
				}
			}
			stringBuilder.AddLine( "{" );
			stringBuilder.IncreaseIndent();
			// Clearing the flag before the event runs stops the event from firing again on later
			// loops until Start runs again.
			stringBuilder.AddLine( "{0} := 0", isEnabledVar.Name );
			// The output is split here so the OnConditionMet event items are placed inside the
			// open condition block.
			scriptItems.Add( new ScriptCommand( stringBuilder.String ) );
			scriptItems.Add( new ScriptEvent( this, "OnConditionMet" ) );
			// The builder is reused to emit the two braces that close the condition block and the
			// enabled block.
			stringBuilder.Reset();
			stringBuilder.IncreaseIndent();
			stringBuilder.AddLine( "}" );
			stringBuilder.AddLine( "}" );
			stringBuilder.DecreaseIndent();
			scriptItems.Add( new ScriptCommand( stringBuilder.String ) );
			
			return scriptItems;
		}

		private void GenerateEntityInitScript( HierarchicalStringBuilder stringBuilder, string entityName, VariableCollection variableCollection )
		{
			// The player is read from the playerTranslation variable; any other entity is looked
			// up through its entity ID variable.
			if( entityName == "Player" )
			{
				stringBuilder.AddLine( "CopyVector3( entityTranslation{0}, playerTranslation )", watchID );
			}
			else
			{
				string entityIDVariableName = variableCollection.GetEntityIDVariable( entityName ).Name;
				stringBuilder.AddLine( "GetEntityTranslation( {0}, entityTranslation{1} )", entityIDVariableName, watchID );
			}
		}

		public override ScriptItemCollection GetActionScriptItems( JourneyExporter.Platform platform, string actionName, VariableCollection variableCollection, LogicDatabase flattenedDatabase )
		{
			ScriptItemCollection scriptItems = new ScriptItemCollection();
			
			if( actionName == "Start" )
			{
				string command = string.Format( "{0} := 1", isEnabledVar.Name );
				scriptItems.Add( new ScriptCommand( command ) );
			}
			else if( actionName == "Stop" )
			{
				string command = string.Format( "{0} := 0", isEnabledVar.Name );
				scriptItems.Add( new ScriptCommand( command ) );
			}
			else
			{
				// Only "Start" and "Stop" are valid, which matches the two actions added in the
				// editor constructor.
				throw new System.ApplicationException( "Unrecognised action name" );
			}
			
			return scriptItems;
		}
		
		public override LogicNodeSaveData BuildSaveData( IEnumerable<Wire> logicWires )
		{
			return new LogicNodeSaveData( Name,
										  GetNodeTypeName(),
										  this.GetType(),
										  Events,
										  Actions,
										  Properties, 
			                              versionNumber,
			                              new Point( Centre.X, Centre.Y ),
									      backBrush.Color,
			                              BuildIndexedConnections( logicWires ) );
		}
		
		public override bool Validate( JourneyExporter.Platform platform, string sceneName, Dratavex.Error.IReport report )
		{
			bool retVal = true;
			
			// Both checks always run, even when the first fails, so the report collects every
			// invalid name in one pass.
			if( NodeValidator.IsEntityNameValid( sceneName, this.triggerVolumeProperty, this, report ) == false )
			{
				retVal = false;
			}
			
			if( NodeValidator.IsEntityNameValid( sceneName, this.entityProperty, this, report ) == false )
			{
				retVal = false;
			}
			
			return retVal;
		}
		
		/// <summary>
		/// These static members give the editor this node type's family, description, action type
		/// and display name; GetNodeTypeName is also written into the save data.
		/// </summary>
		public static NodeFamily.Type GetNodeFamilyType()
		{
			return NodeFamily.Type.EntityWatch;
		}

		public static string GetNodeDescription()
		{
			return "This node is used to test the whether an entity intersects a bounding volume.";
		}

		public static LogicNode.ActionType GetNodeActionType()
		{
			return ActionType.Listen;
		}

		public static string GetNodeTypeName()
		{
			return "Trigger volume watch";
		}
	}
}
