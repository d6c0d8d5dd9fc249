/*
 * Logic node that pauses the animated material currently shown on a chosen billboard entity. Its
 * one property, Entity, accepts only billboards. When script items are requested, Start produces
 * commands that fetch the billboard's current material into a temporary variable and pause it,
 * Ready produces the OnStopAnimation event, and any other action name throws. Validation checks
 * only the entity name.
 */
using System;
using System.Text;
using System.Drawing;
using System.Collections.Generic;

using Dratavex.Error;
using Dratavex.IO;

using static JalleNix.JourneyExporter;

namespace JalleNix
{
	internal class StopBillboardAnimationNode : LogicNode
	{
		private EntityProperty entityProperty;

		private Variable modelIDVariable;

		/// <summary>
		/// Builds a fresh node, registering the Start action, the OnStopAnimation event and the
		/// billboard-only Entity property that the save-data constructor later fetches by that
		/// name.
		/// </summary>
		public StopBillboardAnimationNode( LogicDatabase logicDatabase, Point pos, string name )
			: base( logicDatabase, pos, name, 1 )
		{
			Actions.Add( "Start" );
			Events.Add( "OnStopAnimation" );
			entityProperty = new EntityProperty( "Entity", new List<EntityProperty.AllowedType> { EntityProperty.AllowedType.Billboard } );
			entityProperty.OnEntityNameChanged += OnEntityNameChanged;
			RegisterProperty( entityProperty );
		}

		/// <summary>
		/// Restoring relies on the saved properties containing one named "Entity", since it is
		/// fetched by name and then cast.
		/// </summary>
		public StopBillboardAnimationNode( LogicDatabase logicDatabase, LogicNodeSaveData savedData )
			: base( logicDatabase, savedData )
		{
			entityProperty = ( EntityProperty )GetProperty( "Entity" );
			entityProperty.OnEntityNameChanged += OnEntityNameChanged;
		}

		#region Overrides

		private void OnEntityNameChanged( string newEntityName )
		{
		}

		public override void GetVariableData( Platform platform, VariableCollection variableCollection, LogicDatabase flattenedDatabase )
		{
			// Adds an int variable named modelID1 with initial value 0 and keeps it in
			// modelIDVariable.
			modelIDVariable = variableCollection.AddIntVariable("modelID1", 0);
		}

		public override ScriptItemCollection GetActionScriptItems( Platform platform, string actionName, VariableCollection variableCollection, LogicDatabase flattenedDatabase )
		{
			ScriptItemCollection scriptItems = new ScriptItemCollection();

			// Ready only raises OnStopAnimation, while Start emits the pause script.
			if (actionName == "Ready")
			{
				scriptItems.Add(new ScriptEvent(this, "OnStopAnimation"));
			}
			else if (actionName == "Start")
			{
				StringBuilder code = new StringBuilder();

				string modelIDVariableName = variableCollection.GetEntityIDVariable( entityProperty.PublishableEntityName ).Name;
				string tempVar = variableCollection.GetTempIntVariable().Name;

				// If the entity ID variable were E and the temp T, the two lines read "T :=
				// GetBillboardEntityCurrentMaterial( E )" and "PauseAnimatedMaterial( T )".
				code.AppendLine( String.Format("{0} := GetBillboardEntityCurrentMaterial( {1} )", tempVar, modelIDVariableName ) );
				code.AppendLine(String.Format("PauseAnimatedMaterial( {0} )", tempVar));

				scriptItems.Add(new ScriptCommand(code.ToString()));
			}
			else
			{
				throw new ApplicationException("Unrecognised action name");
			}

			return scriptItems;
		}

		public void EntityChanged()
		{
		}

		/// <summary>
		/// Saves the node's centre point and background colour with its events, actions and
		/// properties, and turns the wires into indexed connections.
		/// </summary>
		public override LogicNodeSaveData BuildSaveData(IEnumerable<TalraTec.Wire> logicWires)
		{
			return new LogicNodeSaveData(Name, GetNodeTypeName(), GetType(),
				Events, Actions, Properties, versionNumber, new Point(
				Centre.X, Centre.Y), backBrush.Color, BuildIndexedConnections(logicWires));
		}

		public override bool Validate( Platform platform, string sceneName, IReport report )
		{
			bool isValid = true;

			// The entity check is the only check, so its result alone decides validity.
			isValid &= NodeValidator.IsEntityNameValid( sceneName, entityProperty, this, report);

			return isValid;
		}

		#region Description

		public static NodeFamily.Type GetNodeFamilyType()
		{
			return NodeFamily.Type.InputOutput;
		}

		public static string GetNodeDescription()
		{
			return "This node is used to stop the current animation on the specified billboard.";
		}

		public static LogicNode.ActionType GetNodeActionType()
		{
			return LogicNode.ActionType.Control;
		}

		public static string GetNodeTypeName()
		{
			return "Stop billboard animation";
		}

		/// <summary>
		/// Reads and writes pass through the Entity property, so the node keeps no copy of the
		/// name.
		/// </summary>
		public string EntityName
		{
			get
			{
				return entityProperty.EntityName;
			}
			set
			{
				entityProperty.EntityName = (string)value;
			}
		}

		#endregion Description

		#endregion
	}
}
