/*
 * Defines a listening logic node that turns a chosen scene entity, an accuracy level and a HUD
 * option into script text. Once started, that script watches for mouse button 0 pressing on the
 * entity and then raises "OnClick". GetVariableData must run before either script method, because
 * it is the only place the shared enable-flag variable is assigned. The "Start" and "Stop" actions
 * write 1 or 0 to that flag, and the per-loop script reads it. A matched click also clears the
 * flag, so each Start yields at most one OnClick.
 */
using System;
using System.Collections.Generic;
using TalraTec;
using System.Drawing;
using static JalleNix.JourneyExporter;
using Dratavex.IO;
using Dratavex.Engine;
using Dratavex.Utils;
using Dratavex.Error;

namespace JalleNix
{
	public class EntityClickWatchNode : LogicNode
	{
		private EntityProperty entityProperty;
		private SelectionProperty accuracyProperty;
		private SelectionProperty clickThroughHUDProperty;
		/// <summary>
		/// Handle to the integer enable flag. It stays null until GetVariableData runs, and both
		/// the loop script and the Start/Stop actions read its name.
		/// </summary>
		private Variable isEnabledVar;

		/// <summary>
		/// Accepts NPCs, characters, objects or billboards as the watched entity. Both options
		/// default to index 0, which is "High" accuracy and "Yes" for clicking through the HUD.
		/// </summary>
		public EntityClickWatchNode(LogicDatabase logicDatabase, Point pos, string name)
			: base(logicDatabase, pos, name, 1)
		{
			this.Actions.Add("Start");
			this.Actions.Add("Stop");
			this.Events.Add("OnClick");
			this.entityProperty = new EntityProperty("Entity", new List<EntityProperty.AllowedType> { EntityProperty.AllowedType.NPC, EntityProperty.AllowedType.SelrovelCharacter, EntityProperty.AllowedType.Object, EntityProperty.AllowedType.Billboard });
			this.RegisterProperty(this.entityProperty);
			AddAccuracyProperty();
			AddClickThroughHUDProperty();
		}

		public EntityClickWatchNode(LogicDatabase logicDatabase, LogicNodeSaveData savedData)
			: base(logicDatabase, savedData)
		{
			// Properties are found by name, so "Entity" must match the name registered in the
			// other constructor.
			this.entityProperty = (EntityProperty)GetProperty("Entity");
			// Nodes saved before these options existed get them with their defaults.
			if (PropertyExists("Accuracy"))
				this.accuracyProperty = (SelectionProperty)GetProperty("Accuracy");
			else
				AddAccuracyProperty();
			if (PropertyExists("Click Through HUD"))
				this.clickThroughHUDProperty = (SelectionProperty)GetProperty("Click Through HUD");
			else
				AddClickThroughHUDProperty();
		}

		/// <summary>
		/// Options are stored by index. GetLoopScriptItems maps index 0, 1 and 2 to tolerances 0,
		/// 0.025 and 0.05, so their order matters.
		/// </summary>
		private void AddAccuracyProperty()
		{
			List<string> options = new List<string>();
			options.Add("High");
			options.Add("Medium");
			options.Add("Low");

			this.accuracyProperty = new SelectionProperty("Accuracy", options, 0);
			this.RegisterProperty(this.accuracyProperty);
		}

		/// <summary>
		/// The loop script compares SelectionName against the literal "Yes", so renaming that
		/// option changes which mouse test is emitted.
		/// </summary>
		private void AddClickThroughHUDProperty()
		{
			List<string> options = new List<string>();
			options.Add("Yes");
			options.Add("No");
			this.clickThroughHUDProperty = new SelectionProperty("Click Through HUD", options, 0);
			this.RegisterProperty(this.clickThroughHUDProperty);
		}

		public override void GetVariableData(Platform platform, VariableCollection variableCollection, LogicDatabase flattenedDatabase)
		{
			// The flag starts at 0, so the watch stays idle until the Start action sets it.
			this.isEnabledVar = variableCollection.AddIntVariable("entityClickWatchEnabled1", 0);
		}

		public override ScriptItemCollection GetLoopScriptItems(Platform platform, VariableCollection variableCollection, LogicDatabase flattenedDatabase)
		{
		  ScriptItemCollection scriptItems = new ScriptItemCollection();

		  string entityVariableName = variableCollection.GetEntityIDVariable(this.entityProperty.PublishableEntityName).Name;
		  string touchedEntityVariable = variableCollection.GetTempIntVariable().Name;
		  string mouseVariableName = variableCollection.GetTempVector2Variable().Name;

		  // For example, "Medium" (index 1) emits GetClosestEntityUnderPoint( m, 0.025 ). Any
		  // index other than 1 or 2 falls back to 0.
		  float accuracy = 0.0f;
		  if (this.accuracyProperty.SelectionIndex == 1)
		    accuracy = 0.025f;
		  else if (this.accuracyProperty.SelectionIndex == 2)
		    accuracy = 0.05f;

		  HierarchicalStringBuilder builder = new HierarchicalStringBuilder();
		  // Besides the enable flag, the outer test requires that no interaction is running.
		  builder.AddLine("if( {0} = 1  and not interaction)", isEnabledVar.Name);
		  builder.AddLine("{");
		  builder.IncreaseIndent();

		  // "Yes" emits the plain press test, and any other selection emits the HUD-checking
		  // variant.
		  if (this.clickThroughHUDProperty.SelectionName == "Yes")
			  builder.AddLine("if WasMouseButtonPressed( 0 )");
		  else
			  builder.AddLine("if WasMouseButtonPressedCheckHUD( 0 )");

		  builder.AddLine("{");
		  builder.IncreaseIndent();

		  builder.AddLine("GetMousePosition( {0} )", mouseVariableName);
		  builder.AddLine("");

		  // The closest entity under the mouse point is stored in a temp variable and compared
		  // with the watched entity's ID variable.
		  builder.AddLine("{0} := GetClosestEntityUnderPoint( {1}, {2} )", touchedEntityVariable, mouseVariableName, accuracy);
		  builder.AddLine("if {0} = {1}", touchedEntityVariable, entityVariableName);
		  builder.AddLine("{");
		  builder.IncreaseIndent();

		  // The flag is cleared before the event is raised, which makes the watch one-shot per
		  // Start.
		  builder.AddLine("{0} := 0", this.isEnabledVar.Name);

		  // The text so far ends inside three open blocks. It is emitted as one command ahead of
		  // the OnClick event, so the event sits inside the match block.
		  scriptItems.Add(new ScriptCommand(builder.String));
		  
		  // fire the output event
		  scriptItems.Add(new ScriptEvent(this, "OnClick"));

		  // Reset starts fresh text for the closing part. The three decreases and braces close the
		  // match, click and enable blocks in that order.
		  builder.Reset();

		  builder.DecreaseIndent();
		  builder.AddLine("}");

		  builder.DecreaseIndent();
		  builder.AddLine("}");

		  builder.DecreaseIndent();
		  builder.AddLine("}");

		  scriptItems.Add(new ScriptCommand(builder.String));

		  return scriptItems;
		}

		public override ScriptItemCollection GetActionScriptItems(Platform platform, string actionName, VariableCollection variableCollection, LogicDatabase flattenedDatabase)
		{
			ScriptItemCollection scriptItems = new ScriptItemCollection();

			// Only "Start" and "Stop" are handled, and any other name throws.
			if (actionName == "Start")
			{
				string appendLine = String.Format("{0} := 1", this.isEnabledVar.Name);
				scriptItems.Add(new ScriptCommand(appendLine));
			}
			else if (actionName == "Stop")
			{
				string appendLine = String.Format("{0} := 0", this.isEnabledVar.Name);
				scriptItems.Add(new ScriptCommand(appendLine));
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
        /// Only the entity name is checked, and the accuracy and HUD selections are not.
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
            return "This node is used to watch for the player clicking on an entity. The node will only fire if the object is the closest entity to the mouse click.";
        }

        public static LogicNode.ActionType GetNodeActionType()
        {
            return LogicNode.ActionType.Listen;
        }

        public static string GetNodeTypeName()
        {
            return "Is entity clicked?";
        }
    }
}
