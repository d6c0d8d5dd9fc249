/*
 * Defines a control node whose "Start" action tests whether a chosen collectable object is in the
 * inventory and raises "Object present" or "Object absent". Script is generated only for events
 * that have an outgoing wire, so an unwired event adds no test. When neither event is wired, Start
 * yields an empty collection.
 */
using System;
using System.Collections.Generic;
using TalraTec;
using System.Drawing;
using static JalleNix.JourneyExporter;
using Dratavex.IO;
using Dratavex.Engine;
using Dratavex.Error;

namespace JalleNix
{
    public class IsEntityInInventoryNode : LogicNode
    {
        /// <summary>
        /// These shared brace lines wrap each emitted event, so its script runs only inside the
        /// preceding if.
        /// </summary>
        private static string openBraceLine = "{";
        private static string endBraceLine = "}";
        private EntityProperty entityProperty;

        public IsEntityInInventoryNode(LogicDatabase logicDatabase, Point pos, string name)
            : base(logicDatabase, pos, name, 1)
        {
            this.Actions.Add("Start");
            this.Events.Add("Object present");
            this.Events.Add("Object absent");
            // Only collectable objects may be chosen as the tested entity.
            this.entityProperty = new EntityProperty("Entity", new List<EntityProperty.AllowedType> { EntityProperty.AllowedType.CollectableObject });
            this.RegisterProperty(this.entityProperty);
        }

        public IsEntityInInventoryNode(LogicDatabase logicDatabase, LogicNodeSaveData savedData)
            : base(logicDatabase, savedData)
        {
            this.entityProperty = (EntityProperty)this.GetProperty("Entity");
        }

		public override ScriptItemCollection GetActionScriptItems(Platform platform, string actionName, VariableCollection variableCollection, LogicDatabase flattenedDatabase)
		{
			ScriptItemCollection scriptItems = new ScriptItemCollection();

			// The lookup happens before the action name is checked, so the entity variable is
			// requested even for a name that then throws.
			string entityVariableName = variableCollection.GetEntityIDVariable(this.entityProperty.PublishableEntityName).Name;

			if (actionName == "Start")
			{
				// generate the command sequence
				List<string> connectedToList = new List<string>();
				string appendLine;

				// The do ... while (false) body runs exactly once.
				do
				{
					// Collects each distinct event name across the outgoing wires. For example,
					// two wires on "Object present" and one on "Object absent" give a list of two
					// names.
					foreach (LogicWire wire in this.OutgoingWires)
					{
						if (connectedToList.Contains(wire.EventName))
							continue;

						connectedToList.Add(wire.EventName);
					}

					// When both events are wired, both blocks are emitted. The second repeats the
					// inventory test negated rather than using an else.
					if (connectedToList.Contains("Object present"))
					{
						appendLine = string.Format("if IsEntityInInventory( {0} )",
							entityVariableName);

						// Each block is the if line, an open brace, the event, and a close brace,
						// in that order.
						scriptItems.Add(new ScriptCommand(appendLine));

						scriptItems.Add(new ScriptCommand(openBraceLine));
						scriptItems.Add(new ScriptEvent(this, "Object present"));
						scriptItems.Add(new ScriptCommand(endBraceLine));
					}

					if (connectedToList.Contains("Object absent"))
					{
						appendLine = string.Format("if not IsEntityInInventory( {0} )",
							entityVariableName);

						scriptItems.Add(new ScriptCommand(appendLine));

						scriptItems.Add(new ScriptCommand(openBraceLine));
						scriptItems.Add(new ScriptEvent(this, "Object absent"));
						scriptItems.Add(new ScriptCommand(endBraceLine));
					}
				} while (false);
			}
			else
				throw new ApplicationException("Unrecognised action name");

			return scriptItems;
		}

		public override LogicNodeSaveData BuildSaveData(IEnumerable<Wire> logicWires)
		{
			return new LogicNodeSaveData(this.Name, GetNodeTypeName(), this.GetType(), this.Events, this.Actions, this.Properties, versionNumber, new Point(this.Centre.X, this.Centre.Y), this.backBrush.Color, this.BuildIndexedConnections(logicWires));
		}

		/// <summary>
		/// Only the entity name is checked against the scene.
		/// </summary>
		public override bool Validate(Platform platform, string sceneName, IReport report)
		{
			bool validated = true;

			if (NodeValidator.IsEntityNameValid(sceneName, this.entityProperty, this, report) == false)
				validated = false;

			return validated;
		}

		public static NodeFamily.Type GetNodeFamilyType()
		{
			return NodeFamily.Type.EntityWatch;
		}

		public static string GetNodeDescription()
		{
			return "Determines if an object is in the inventory.";
		}

		public static LogicNode.ActionType GetNodeActionType()
		{
			return LogicNode.ActionType.Control;
		}

		public static string GetNodeTypeName()
		{
			return "Test if object is in inventory";
		}
	}
}
