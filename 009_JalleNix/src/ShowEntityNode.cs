/*
 * Defines a logic node that makes one chosen entity render again. A new node registers a single
 * "Show" action, an "OnComplete" event and an "Entity" property limited to four entity kinds. A
 * node loaded from save data takes the same property back by name. On export, the "Show" action
 * becomes a script command followed by the OnComplete event. Validation checks the entity name
 * against the scene. The static methods report the node's family, description, action type and
 * display name, and mark it as deprecated.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.CompilerServices;

using Dratavex.IO;
using TalraTec;
using Dratavex.Error;

namespace JalleNix
{
	public class ShowEntityNode : LogicNode
	{
		private EntityProperty entityProperty;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public ShowEntityNode(LogicDatabase logicDatabase, Point pos, string name)
			: base(logicDatabase, pos, name, 1)
		{
			Actions.Add("Show");
			Events.Add("OnComplete");
			// Only NPCs, SelrovelCharacters, objects and billboards may be chosen as the entity.
			entityProperty = new EntityProperty("Entity", new List<EntityProperty.AllowedType> { EntityProperty.AllowedType.NPC, EntityProperty.AllowedType.SelrovelCharacter, EntityProperty.AllowedType.Object, EntityProperty.AllowedType.Billboard });
			RegisterProperty(entityProperty);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public ShowEntityNode(LogicDatabase logicDatabase, LogicNodeSaveData savedData)
			: base(logicDatabase, savedData)
		{
			// The cast expects the saved properties to contain one named "Entity" of type
			// EntityProperty.
			entityProperty = (EntityProperty)GetProperty("Entity");
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override ScriptItemCollection GetActionScriptItems(JourneyExporter.Platform platform, string actionName, VariableCollection variableCollection, LogicDatabase flattenedDatabase)
		{
			ScriptItemCollection scriptItemCollection;
			string temp;

			scriptItemCollection = new ScriptItemCollection();
			// The entity's variable name is resolved before the action name is checked, so the
			// lookup runs even for an action that is then rejected.
			temp = variableCollection.GetEntityIDVariable(entityProperty.PublishableEntityName).Name;

			// "Show" is the only action handled; any other name throws ApplicationException.
			if (actionName == "Show")
			{
				// If the variable is named "v1", this emits "SetEntityRender( v1, 1 )" followed by
				// CRLF.
				scriptItemCollection.Add(new ScriptCommand(string.Format("SetEntityRender( {0}, 1 )\r\n", temp))); //show entity
				// The event is added after the command, so OnComplete comes after the entity is
				// shown in the script order.
				scriptItemCollection.Add(new ScriptEvent(this, "OnComplete"));
			}
			else throw new ApplicationException("Unrecognised action name");

			return scriptItemCollection;
		}

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override LogicNodeSaveData BuildSaveData(IEnumerable<Wire> logicWires)
        {
            // The save data uses the node type name returned by GetNodeTypeName. The centre
            // position is copied into a new Point, and the connections are indexed from the given
            // wires.
            return new LogicNodeSaveData(
                    Name,
                    GetNodeTypeName(),
                    this.GetType(),
                    Events,
                    Actions,
                    Properties,
                    versionNumber,
                    new Point(Centre.X, Centre.Y),
                    backBrush.Color,                   
                    BuildIndexedConnections(logicWires));            
        }

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool Validate(JourneyExporter.Platform platform, string sceneName, IReport report)
		{
			bool returnValue = true;

			// returnValue starts true and becomes false only if the entity-name check fails.
			returnValue = NodeValidator.IsEntityNameValid(sceneName, entityProperty, this, report) ? returnValue : false;
            return returnValue;
		}
		
		#region static methods
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static NodeFamily.Type GetNodeFamilyType()
		{
			return NodeFamily.Type.EntityControl;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string GetNodeDescription()
		{
			return "This node is used to show the specified entity if it was previously hidden.";
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static LogicNode.Availability GetAvailability()
		{
			// This node is still available but is marked deprecated.
			return Availability.Deprecated;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static ActionType GetNodeActionType()
		{
			return ActionType.Control;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string GetNodeTypeName()
		{
			return "Show entity";
		}
		#endregion
	}
}
