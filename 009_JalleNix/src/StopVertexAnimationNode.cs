/*
 * Builds a logic node whose "Stop" action emits script that fetches the model of a chosen
 * vertex-animation entity and stops its vertex animation, then fires OnStopAnimation.
 * GetVariableData creates the integer variable that holds the model ID, and GetActionScriptItems
 * reads it, so GetVariableData has to run first on the same instance. The saved-data constructor
 * leaves that variable unset as well. Validate checks only the entity name.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using Dratavex.IO;

namespace JalleNix
{
	internal class StopVertexAnimationNode : LogicNode
	{
		private EntityProperty entityProperty;
		/// <summary>
		/// Set only by GetVariableData; null until that call.
		/// </summary>
		private Variable modelIDVariable;


		public StopVertexAnimationNode(LogicDatabase logicDatabase, System.Drawing.Point pos, string name)
			: base(logicDatabase, pos, name, 1)
		{
			Actions.Add("Stop");
			Events.Add("OnStopAnimation");
			// Only vertex-animation objects may be picked as the entity.
			entityProperty = new EntityProperty("Entity", new List<EntityProperty.AllowedType> { EntityProperty.AllowedType.VertexAnimationObject });
			RegisterProperty(entityProperty);
		}

		public StopVertexAnimationNode(LogicDatabase logicDatabase, Dratavex.IO.LogicNodeSaveData savedData)
			: base(logicDatabase, savedData)
		{
			// Looked up by the name "Entity" registered in the other constructor.
			entityProperty = (EntityProperty)GetProperty("Entity");
		}

		public override void GetVariableData(JourneyExporter.Platform platform, VariableCollection variableCollection, LogicDatabase flattenedDatabase)
		{
			// Registers an int variable named "modelID1" with initial value 0 and keeps the
			// returned Variable for the script.
			modelIDVariable = variableCollection.AddIntVariable("modelID1", 0);
		}

		public override ScriptItemCollection GetActionScriptItems(JourneyExporter.Platform platform, string actionName, VariableCollection variableCollection, LogicDatabase flattenedDatabase)
		{
			ScriptItemCollection items;

			if (actionName == "Stop")
			{
				items = new ScriptItemCollection();

				// The entity's ID variable is found by its publishable name, not its display name.
				string entityIDVariableName = variableCollection.GetEntityIDVariable(entityProperty.PublishableEntityName).Name;

				StringBuilder builder = new StringBuilder();
				// Both statements go into one ScriptCommand, separated by the newlines AppendLine
				// adds; the model ID must be assigned before the stop call uses it.
				builder.AppendLine(string.Format("{0} := GetEntityModel( {1} )", modelIDVariable.Name, entityIDVariableName));
				builder.AppendLine(string.Format("StopModelVertexAnimation( {0} )", modelIDVariable.Name));
				items.Add(new ScriptCommand(builder.ToString()));
				items.Add(new ScriptEvent(this, "OnStopAnimation"));

			}
			else
			{
				throw new ApplicationException("Unrecognised action name");
			}

			return items;
		}

		public override Dratavex.IO.LogicNodeSaveData BuildSaveData(IEnumerable<TalraTec.Wire> logicWires)
		{
			return new Dratavex.IO.LogicNodeSaveData(Name, GetNodeTypeName(), GetType(), Events, Actions, Properties, versionNumber,
				new Point(Centre.X, Centre.Y), backBrush.Color, BuildIndexedConnections(logicWires));
		}

		public override bool Validate(JourneyExporter.Platform platform, string sceneName, Dratavex.Error.IReport report)
		{
			bool isValid = true;

			// Once isValid is false it stays false, so further checks in this form cannot reset
			// it.
			isValid = !NodeValidator.IsEntityNameValid(sceneName, entityProperty, this, report) ? false : isValid;

			return isValid;
		}

		public static NodeFamily.Type GetNodeFamilyType()
		{
			return NodeFamily.Type.InputOutput;
		}

		public static string GetNodeDescription()
		{
			return "This node is used to stop a vertex animation on the specified object.";
		}

		public static ActionType GetNodeActionType()
		{
			return ActionType.Control;
		}

		public static string GetNodeTypeName()
		{
			return "Stop vertex animation";
		}

		/// <summary>Name of the entity on which vertex 
		/// animation will be stopped</summary>
		public string EntityName
		{
			// Reads through to the entity property and has no setter.
			get { return entityProperty.EntityName; }
		}
	}
}
