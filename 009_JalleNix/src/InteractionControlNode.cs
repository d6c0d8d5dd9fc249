/*
 * Defines a logic-graph node that ties an entity to an interaction and exports script that either
 * makes that interaction the entity's own or starts it at once. Choosing an interaction in the
 * Interaction property fires OnInteractionNameChanged, which rebuilds the node's event list and
 * variable properties from the interaction's data and adds matching variables to the current scene
 * file. For checklist, label, multiple-choice and option-list interactions, an extra Yes/No
 * property turns per-item reporting variables on and off through
 * OnAdditionalReportingPropertyChanged. At export, GetVariableData must run before
 * GetActionScriptItems, because it fills the interaction ID variable that the script text refers
 * to.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Dratavex.IO;
using TalraTec;

namespace JalleNix
{
    /// <summary>
    /// Node offering the actions Set and Start. It keeps the entity, interaction and optional
    /// reporting properties in fields so the export code and the change handlers can read them
    /// without looking them up by name.
    /// </summary>
    internal class InteractionControlNode : LogicNode, IInteractionReferee
	{
		/// <summary>
		/// One name is used to create, find and register the reporting property. The loading
		/// constructor finds saved nodes by this exact text, so changing it would stop existing
		/// save data from getting its reporting handler back.
		/// </summary>
		private static string additionalReportingPropName = "Additional Reporting";

		private EntityProperty entityProperty;
		private InteractionProperty interactionProperty;
		/// <summary>
		/// Stays null until an interaction type with scoring is first chosen, or when saved data
		/// holds no such property. Code that reads it checks for null first.
		/// </summary>
		private SelectionProperty additionalReportingProperty;

		/// <summary>
		/// Name given to the exported interaction ID variable. It is set only through
		/// PublishedInteractionName and is not among the values BuildSaveData passes on.
		/// </summary>
		private string publishedInteractionName;

		/// <summary>
		/// Filled by GetVariableData during export. GetActionScriptItems reads its Name, so the two
		/// must be called in that order.
		/// </summary>
		private Variable interactionIDVar;

		/// <summary>
		/// Builds a fresh node: it adds the actions, then the entity property limited to NPC,
		/// character and object entities, then the interaction property. The name-change handler is
		/// attached before registration, so later selections rebuild events and variables. No
		/// reporting property exists yet.
		/// </summary>
		public InteractionControlNode(LogicDatabase logicDatabase, Point pos, string name)
			: base(logicDatabase, pos, name, 1)
		{
			// These action names must match the strings tested in GetActionScriptItems, which
			// throws on any other name.
			this.Actions.Add("Set");
			this.Actions.Add("Start");
			this.entityProperty = new EntityProperty("Entity", new List<EntityProperty.AllowedType> { EntityProperty.AllowedType.NPC, EntityProperty.AllowedType.SelrovelCharacter, EntityProperty.AllowedType.Object });
			this.RegisterProperty(this.entityProperty);
			this.interactionProperty = new InteractionProperty(logicDatabase.InteractionManager, "Interaction", GetAllowedInteractionTypes());
			this.interactionProperty.OnInteractionNameChanged += new InteractionProperty.InteractionNameChanged(this.OnInteractionNameChanged);
			this.RegisterProperty(this.interactionProperty);
		}

		/// <summary>
		/// Rebuilds a node from saved data. The fields are pointed at the properties found by name,
		/// and the change handlers are attached again as in the other constructor, so later edits
		/// still rebuild events and variables.
		/// </summary>
		public InteractionControlNode(LogicDatabase logicDatabase, LogicNodeSaveData savedData)
			: base(logicDatabase, savedData)
		{
			this.entityProperty = (EntityProperty)this.GetProperty("Entity");
			this.interactionProperty = (InteractionProperty)this.GetProperty("Interaction");
			// Sets the manager from the current database so the property resolves interaction
			// names against it.
			this.interactionProperty.InteractionManager = logicDatabase.InteractionManager;
			this.interactionProperty.OnInteractionNameChanged += new InteractionProperty.InteractionNameChanged(this.OnInteractionNameChanged);
			// The reporting property only exists if it was created before the node was saved. When
			// it is absent, that is normal and leaves the field null.
			if (this.PropertyExists(additionalReportingPropName))
			{
				this.additionalReportingProperty = (SelectionProperty)this.GetProperty(additionalReportingPropName);
				this.additionalReportingProperty.OnSelectionNameChanged += new SelectionProperty.SelectionNameChanged(this.OnAdditionalReportingPropertyChanged);
			}
		}

		public string PublishedInteractionName
		{
			get { return publishedInteractionName; }
			set { publishedInteractionName = value; }
		}

		public string EntityName
		{
			get { return entityProperty.EntityName; }
			set { entityProperty.EntityName = value; }
		}

		public string InteractionName
		{
			get { return interactionProperty.InteractionName; }
			set { interactionProperty.InteractionName = value; }
		}

		public bool ReportAdditionalVariables
		{
			// False when no reporting property exists. Otherwise only the exact selection "Yes"
			// counts, matching the choices created in OnInteractionNameChanged.
			get { return additionalReportingProperty != null && additionalReportingProperty.SelectionName == "Yes"; }
		}

		public string GetInteractionName()
		{
			return interactionProperty.InteractionName;
		}

		/// <summary>
		/// Passed to the interaction property to limit which interaction types can be picked for
		/// this node.
		/// </summary>
		private List<Interaction.Type> GetAllowedInteractionTypes()
		{
			return new List<Interaction.Type>()
			{
				Interaction.Type.MCQ,
				Interaction.Type.Conversation,
				Interaction.Type.CheckList,
				Interaction.Type.FreeformBranch,
				Interaction.Type.Label,
				Interaction.Type.Custom,
				Interaction.Type.OptionList,
				Interaction.Type.Branch
			};
		}

		/// <summary>
		/// Turns one action into script commands for export. Set gives a single command that makes
		/// the chosen interaction the entity's own. Start gives four commands, described below. Any
		/// other action name throws.
		/// </summary>
		public override ScriptItemCollection GetActionScriptItems(JourneyExporter.Platform platform, string actionName, VariableCollection variableCollection, LogicDatabase flattenedDatabase)
		{
			ScriptItemCollection scriptItems = new ScriptItemCollection();

			// The names used in the script come from the variable collection, found by the
			// entity's publishable name rather than by EntityName.
			string entityIDName = variableCollection.GetEntityIDVariable(entityProperty.PublishableEntityName).Name;

			string entityLastInteractionIDName = variableCollection.GetEntityLastInteractionIDVariable(entityProperty.PublishableEntityName).Name;

			if (actionName == "Set")
			{
				// update entity's interaction
				string scriptText = string.Format("SetEntityInteraction( {0}, {1} )", entityIDName, interactionIDVar.Name);
				scriptItems.Add(new ScriptCommand(scriptText));
			}
			else if (actionName == "Start")
			{
				// Start first copies the entity's current interaction into the last-interaction
				// variable, which stays 0 when the entity has none, so it can be put back later.
				// The block is one command text with tab indents and CRLF line breaks.
				string scriptText = string.Format("\t{0} := 0\r\n", entityLastInteractionIDName);
				scriptText += string.Format("\tif DoesEntityHaveInteraction({0})\r\n", entityIDName);
				scriptText += "\t{\r\n";
				scriptText += string.Format("\t\t{0} := GetEntityInteraction({1})\r\n", entityLastInteractionIDName, entityIDName);
				scriptText += "\t}\r\n";
				scriptItems.Add(new ScriptCommand(scriptText));

				// start new interaction
				string interactionStopCommand = "InteractionStop()\r\n";
				// Stops any running interaction before the new one is started.
				scriptItems.Add(new ScriptCommand(interactionStopCommand));

				// Starts the chosen interaction between this entity and the playerEntity script
				// variable.
				string startInteractionCommand = string.Format("StartInteraction( {0}, {1}, playerEntity )\r\n", interactionIDVar.Name, entityIDName);
				scriptItems.Add(new ScriptCommand(startInteractionCommand));

				// set entity's current interaction
				string setEntityInteractionCommand = string.Format("SetEntityInteraction({0}, {1})", entityIDName, entityLastInteractionIDName);
				// Puts the saved interaction back, so Start runs the chosen interaction once
				// without replacing the entity's own. When nothing was saved, this passes 0.
				scriptItems.Add(new ScriptCommand(setEntityInteractionCommand));
			}
			else
			{
				throw new System.ApplicationException("Unrecognised action name");
			}

			return scriptItems;
		}

		public override void GetVariableData(JourneyExporter.Platform platform, VariableCollection variableCollection, LogicDatabase flattenedDatabase)
		{
			// Registers the interaction ID variable under the published name and keeps it for the
			// script text, so publishedInteractionName must be set before export.
			interactionIDVar = variableCollection.AddInteractionIDVariable(this.publishedInteractionName);
		}

		public override LogicNodeSaveData BuildSaveData(IEnumerable<TalraTec.Wire> logicWires)
		{
			// Saves the name, type name, events, actions and every registered property, including
			// any variable and reporting properties, together with the version, centre position,
			// colour and wire connections.
			return new LogicNodeSaveData(this.Name, GetNodeTypeName(), base.GetType(), this.Events, this.Actions, this.Properties, base.versionNumber, new Point(base.Centre.X, base.Centre.Y), base.backBrush.Color, base.BuildIndexedConnections(logicWires));
		}

		/// <summary>
		/// Rebuilds the node to match the newly chosen interaction. Events are cleared in every
		/// case. If the name is unknown, the node is left with no events and keeps its old variable
		/// properties. For a known interaction, the old VariableProperty entries are dropped, the
		/// branch for its type adds events and new variable properties, those are registered at the
		/// end, and the outgoing wires are checked last.
		/// </summary>
		private void OnInteractionNameChanged(string newInteractionName)
		{
			this.Events.Clear();

			// Looks the name up through the main form's interaction manager, not the manager held
			// by the property.
			if (MainForm.TheMainForm.InteractionManager.InteractionExists(newInteractionName))
			{
				InteractionData interaction = MainForm.TheMainForm.InteractionManager.GetInteraction(newInteractionName);

				// remove the old variable properties
				List<NodeProperty> propertiesToRemove = new List<NodeProperty>();

				foreach (NodeProperty nodeProperty in this.Properties)
				{
					if (nodeProperty is VariableProperty)
					{
						propertiesToRemove.Add(nodeProperty);
					}
				}

				foreach (NodeProperty nodeProperty in propertiesToRemove)
				{
					this.UnregisterProperty(nodeProperty);
				}

				// New variable properties are gathered here and registered only after the type
				// branch finishes. An unknown type throws before that point, with events already
				// cleared and old variables already removed.
				List<VariableProperty> variableProperties = new List<VariableProperty>();

				if (interaction is BranchInteractionData)
				{
					BranchInteractionData branchInteraction = (BranchInteractionData)interaction;

					// events
					foreach (BranchInteractionItemData branchItem in branchInteraction.ItemData)
					{
						// One event per branch item. For example, an item with identifier Left
						// gives the event OnLeft.
						this.Events.Add(string.Format("On{0}", branchItem.Identifier));
					}
				}
				else if (interaction is ConversationInteractionData)
				{
					this.Events.Add("OnInteractionComplete");
				}
				else if (interaction is CheckListInteractionData)
				{
					this.Events.Add("OnInteractionComplete");

					// All four scoring types follow this pattern. On first use the reporting
					// property is created with default index 0 (Yes) or 1 (No) taken from the user
					// setting, and that setting decides reporting now. An existing property keeps
					// its current selection.
					bool bReportAdditional = false;

					if (this.additionalReportingProperty == null)
					{
						bool bDefaultReporting = JalleNix.Properties.Settings.Default.AdditionalInteractionReporting;

						this.additionalReportingProperty = new SelectionProperty(additionalReportingPropName, new string[] { "Yes", "No" }, bDefaultReporting ? 0 : 1);
						this.additionalReportingProperty.OnSelectionNameChanged += new SelectionProperty.SelectionNameChanged(this.OnAdditionalReportingPropertyChanged);
						this.RegisterProperty(this.additionalReportingProperty);
						bReportAdditional = JalleNix.Properties.Settings.Default.AdditionalInteractionReporting;
					}
					else
					{
						bReportAdditional = this.additionalReportingProperty.SelectionName == "Yes";
					}

					// Each scoring type gets Correct, Incorrect and Time whole-number variables
					// named after the interaction. For example, Quiz gives QuizCorrect,
					// QuizIncorrect and QuizTime, and each is added to the scene if it is missing.
					variableProperties.Add(new VariableProperty("Correct", string.Format("{0}Correct", newInteractionName), VariableProperty.AllowedTypes.WholeNumbersOnly));
					variableProperties.Add(new VariableProperty("Incorrect", string.Format("{0}Incorrect", newInteractionName), VariableProperty.AllowedTypes.WholeNumbersOnly));
					variableProperties.Add(new VariableProperty("Time", string.Format("{0}Time", newInteractionName), VariableProperty.AllowedTypes.WholeNumbersOnly));
					this.AddVariableToScene(string.Format("{0}Correct", newInteractionName), LogicVariableData.VariableType.WholeNumber);
					this.AddVariableToScene(string.Format("{0}Incorrect", newInteractionName), LogicVariableData.VariableType.WholeNumber);
					this.AddVariableToScene(string.Format("{0}Time", newInteractionName), LogicVariableData.VariableType.WholeNumber);

					if (bReportAdditional)
					{
						CheckListInteractionData checkListInteraction = (CheckListInteractionData)interaction;

						// Numbering starts at 1. A checklist named Tasks with three items gives
						// Item1Check to Item3Check, bound to TasksItem1Check to TasksItem3Check.
						for (int i = 0; i < checkListInteraction.ItemData.Count; i++)
						{
							string itemName = string.Format("Item{0}Check", i + 1);
							string itemSlotName = string.Format("{0}Item{1}Check", newInteractionName, i + 1);

							variableProperties.Add(new VariableProperty(itemName, itemSlotName, VariableProperty.AllowedTypes.WholeNumbersOnly));

							this.AddVariableToScene(string.Format(itemSlotName, newInteractionName), LogicVariableData.VariableType.WholeNumber);
						}
					}
				}
				else if (interaction is CustomInteractionData)
				{
					CustomInteractionData customInteraction = (CustomInteractionData)interaction;

					foreach (LayoutControlFileData layoutControl in customInteraction.LayoutData.LayoutControls)
					{
						if (layoutControl is LayoutButtonFileData)
						{
							// Only button controls raise events. A button named Go gives the event
							// OnGoButton.
							this.Events.Add(string.Format("On{0}Button", ((LayoutButtonFileData)layoutControl).Name));
						}
					}
				}
				else if (interaction is FreeformBranchInteractionData)
				{
					FreeformBranchInteractionData freeformInteraction = (FreeformBranchInteractionData)interaction;

					int i = 0;

					// The counter advances only for buttons. With a text control between buttons
					// Yes and No, the events are On Option 1 (Yes) and On Option 2 (No).
					foreach (LayoutControlFileData layoutControl in freeformInteraction.LayoutData.LayoutControls)
					{
						if (layoutControl is LayoutButtonFileData)
						{
							this.Events.Add(string.Format("On Option {0} ({1})", ++i, ((LayoutButtonFileData)layoutControl).Name));
						}
					}
				}
				else if (interaction is LabelInteractionData)
				{
					this.Events.Add("OnInteractionComplete");

					bool bReportAdditional = false;

					if (this.additionalReportingProperty == null)
					{
						bool bDefaultReporting = JalleNix.Properties.Settings.Default.AdditionalInteractionReporting;

						this.additionalReportingProperty = new SelectionProperty(additionalReportingPropName, new string[] { "Yes", "No" }, bDefaultReporting ? 0 : 1);
						this.additionalReportingProperty.OnSelectionNameChanged += new SelectionProperty.SelectionNameChanged(this.OnAdditionalReportingPropertyChanged);
						this.RegisterProperty(this.additionalReportingProperty);
						bReportAdditional = JalleNix.Properties.Settings.Default.AdditionalInteractionReporting;

					}
					else
					{
						bReportAdditional = this.additionalReportingProperty.SelectionName == "Yes";
					}

					variableProperties.Add(new VariableProperty("Correct", string.Format("{0}Correct", newInteractionName), VariableProperty.AllowedTypes.WholeNumbersOnly));
					variableProperties.Add(new VariableProperty("Incorrect", string.Format("{0}Incorrect", newInteractionName), VariableProperty.AllowedTypes.WholeNumbersOnly));
					variableProperties.Add(new VariableProperty("Time", string.Format("{0}Time", newInteractionName), VariableProperty.AllowedTypes.WholeNumbersOnly));
					this.AddVariableToScene(string.Format("{0}Correct", newInteractionName), LogicVariableData.VariableType.WholeNumber);
					this.AddVariableToScene(string.Format("{0}Incorrect", newInteractionName), LogicVariableData.VariableType.WholeNumber);
					this.AddVariableToScene(string.Format("{0}Time", newInteractionName), LogicVariableData.VariableType.WholeNumber);

					if (bReportAdditional)
					{
						// Label items
						LabelInteractionData labelInteraction = (LabelInteractionData)interaction;

						// Each label item gives a text variable. An item Box1 gives the property
						// Box1Slot, bound to the node's InteractionName followed by Box1Slot.
						foreach (LayoutControlFileData layoutControl in labelInteraction.LayoutData.LayoutControls)
						{
							if (layoutControl is LayoutLabelItemFileData)
							{
								LayoutLabelItemFileData layoutLabelItem = (LayoutLabelItemFileData)layoutControl;

								string slotName = string.Format("{0}Slot", layoutLabelItem.Name);
								string textVariableName = string.Format("{0}{1}Slot", this.InteractionName, layoutLabelItem.Name);

								variableProperties.Add(new VariableProperty(slotName, textVariableName, VariableProperty.AllowedTypes.TextOnly));

								this.AddVariableToScene(string.Format(textVariableName, newInteractionName), LogicVariableData.VariableType.Text);
							}
						}
					}
				}
				else if (interaction is MCQInteractionData)
				{
					this.Events.Add("OnInteractionComplete");

					bool bReportAdditional = false;

					if (this.additionalReportingProperty == null)
					{
						bool bDefaultReporting = JalleNix.Properties.Settings.Default.AdditionalInteractionReporting;

						this.additionalReportingProperty = new SelectionProperty(additionalReportingPropName, new string[] { "Yes", "No" }, bDefaultReporting ? 0 : 1);
						this.additionalReportingProperty.OnSelectionNameChanged += new SelectionProperty.SelectionNameChanged(this.OnAdditionalReportingPropertyChanged);
						this.RegisterProperty(this.additionalReportingProperty);
						bReportAdditional = JalleNix.Properties.Settings.Default.AdditionalInteractionReporting;
					}
					else
					{
						bReportAdditional = this.additionalReportingProperty.SelectionName == "Yes";
					}

					variableProperties.Add(new VariableProperty("Correct", string.Format("{0}Correct", newInteractionName), VariableProperty.AllowedTypes.WholeNumbersOnly));
					variableProperties.Add(new VariableProperty("Incorrect", string.Format("{0}Incorrect", newInteractionName), VariableProperty.AllowedTypes.WholeNumbersOnly));
					variableProperties.Add(new VariableProperty("Time", string.Format("{0}Time", newInteractionName), VariableProperty.AllowedTypes.WholeNumbersOnly));
					this.AddVariableToScene(string.Format("{0}Correct", newInteractionName), LogicVariableData.VariableType.WholeNumber);
					this.AddVariableToScene(string.Format("{0}Incorrect", newInteractionName), LogicVariableData.VariableType.WholeNumber);
					this.AddVariableToScene(string.Format("{0}Time", newInteractionName), LogicVariableData.VariableType.WholeNumber);

					if (bReportAdditional)
					{
						MCQInteractionData mcqInteraction = (MCQInteractionData)interaction;

						// an answer for each question
						for (int i = 0; i < mcqInteraction.Questions.Count; i++)
						{
							string answerName = string.Format("Q{0}Answer", (i + 1));
							string fullAnswerName = string.Format("{0}Q{1}Answer", newInteractionName, (i + 1));

							variableProperties.Add(new VariableProperty(answerName, fullAnswerName, VariableProperty.AllowedTypes.WholeNumbersOnly));

							this.AddVariableToScene(string.Format(fullAnswerName, newInteractionName), LogicVariableData.VariableType.WholeNumber);
						}
					}
				}
				else if (interaction is OptionListInteractionData)
				{
					this.Events.Add("OnInteractionComplete");

					bool bReportAdditional = false;

					if (this.additionalReportingProperty == null)
					{
						bool bDefaultReporting = JalleNix.Properties.Settings.Default.AdditionalInteractionReporting;

						this.additionalReportingProperty = new SelectionProperty(additionalReportingPropName, new string[] { "Yes", "No" }, bDefaultReporting ? 0 : 1);
						this.additionalReportingProperty.OnSelectionNameChanged += new SelectionProperty.SelectionNameChanged(this.OnAdditionalReportingPropertyChanged);
						this.RegisterProperty(this.additionalReportingProperty);
						bReportAdditional = JalleNix.Properties.Settings.Default.AdditionalInteractionReporting;
					}
					else
					{
						bReportAdditional = this.additionalReportingProperty.SelectionName == "Yes";
					}

					variableProperties.Add(new VariableProperty("Correct", string.Format("{0}Correct", newInteractionName), VariableProperty.AllowedTypes.WholeNumbersOnly));
					variableProperties.Add(new VariableProperty("Incorrect", string.Format("{0}Incorrect", newInteractionName), VariableProperty.AllowedTypes.WholeNumbersOnly));
					variableProperties.Add(new VariableProperty("Time", string.Format("{0}Time", newInteractionName), VariableProperty.AllowedTypes.WholeNumbersOnly));
					this.AddVariableToScene(string.Format("{0}Correct", newInteractionName), LogicVariableData.VariableType.WholeNumber);
					this.AddVariableToScene(string.Format("{0}Incorrect", newInteractionName), LogicVariableData.VariableType.WholeNumber);
					this.AddVariableToScene(string.Format("{0}Time", newInteractionName), LogicVariableData.VariableType.WholeNumber);

					if (bReportAdditional)
					{
						OptionListInteractionData optionListInteraction = (OptionListInteractionData)interaction;

						// One whole-number variable per option set, numbered from 1 as
						// ItemNOption.
						for (int i = 0; i < optionListInteraction.Sets.Count; i++)
						{
							string itemName = string.Format("Item{0}Option", (i + 1));
							string itemSlotName = string.Format("{0}Item{1}Option", newInteractionName, (i + 1));

							variableProperties.Add(new VariableProperty(itemName, itemSlotName, VariableProperty.AllowedTypes.WholeNumbersOnly));

							this.AddVariableToScene(string.Format(itemSlotName, newInteractionName), LogicVariableData.VariableType.WholeNumber);
						}
					}
				}
				else
				{
					throw new System.ApplicationException("Unrecognised interaction type");
				}

				foreach (VariableProperty prop in variableProperties)
				{
					this.RegisterProperty(prop);
				}
			}

			// Called in every case once the event list has been rebuilt, including when the
			// interaction name was not found.
			this.RemoveInvalidOutgoingWires();
		}

		/// <summary>
		/// Adds or removes the per-item reporting variables when the Yes/No choice changes, working
		/// from the interaction the node currently names. Correct, Incorrect and Time are left
		/// alone either way. Interaction types outside the four scoring kinds add and remove
		/// nothing.
		/// </summary>
		private void OnAdditionalReportingPropertyChanged(string newSelectionName)
		{
			// Only the exact text "Yes" turns reporting on. Any other selection takes the removal
			// path.
			bool bReportAdditionalVariables = (newSelectionName == "Yes");

			InteractionData interaction = MainForm.TheMainForm.InteractionManager.GetInteraction(this.InteractionName);

			if (bReportAdditionalVariables)
			{
				// add the additional reporting variables
				List<VariableProperty> variableProperties = new List<VariableProperty>();

				if (interaction is CheckListInteractionData)
				{
					CheckListInteractionData checkListInteraction = (CheckListInteractionData)interaction;

					for (int i = 0; i < checkListInteraction.ItemData.Count; i++)
					{
						string itemName = string.Format("Item{0}Check", i + 1);
						string itemSlotName = string.Format("{0}Item{1}Check", this.InteractionName, i + 1);

						variableProperties.Add(new VariableProperty(itemName, itemSlotName, VariableProperty.AllowedTypes.WholeNumbersOnly));

						this.AddVariableToScene(string.Format(itemSlotName, this.InteractionName), LogicVariableData.VariableType.WholeNumber);
					}
				}
				else if (interaction is LabelInteractionData)
				{
					// Label items
					LabelInteractionData labelInteraction = (LabelInteractionData)interaction;

					foreach (LayoutControlFileData layoutControl in labelInteraction.LayoutData.LayoutControls)
					{
						if (layoutControl is LayoutLabelItemFileData)
						{
							LayoutLabelItemFileData layoutLabelItem = (LayoutLabelItemFileData)layoutControl;

							string slotName = string.Format("{0}Slot", layoutLabelItem.Name);
							string textVariableName = string.Format("{0}{1}Slot", this.InteractionName, layoutLabelItem.Name);

							variableProperties.Add(new VariableProperty(slotName, textVariableName, VariableProperty.AllowedTypes.TextOnly));

							this.AddVariableToScene(string.Format(textVariableName, this.InteractionName), LogicVariableData.VariableType.Text);
						}
					}
				}
				else if (interaction is MCQInteractionData)
				{
					MCQInteractionData mcqInteraction = (MCQInteractionData)interaction;

					// an answer for each question
					for (int i = 0; i < mcqInteraction.Questions.Count; i++)
					{
						string answerName = string.Format("Q{0}Answer", (i + 1));
						string fullAnswerName = string.Format("{0}Q{1}Answer", this.InteractionName, (i + 1));

						variableProperties.Add(new VariableProperty(answerName, fullAnswerName, VariableProperty.AllowedTypes.WholeNumbersOnly));

						this.AddVariableToScene(string.Format(fullAnswerName, this.InteractionName), LogicVariableData.VariableType.WholeNumber);
					}
				}
				else if (interaction is OptionListInteractionData)
				{
					OptionListInteractionData optionListInteraction = (OptionListInteractionData)interaction;

					for (int i = 0; i < optionListInteraction.Sets.Count; i++)
					{
						string itemName = string.Format("Item{0}Option", i + 1);
						string itemSlotName = string.Format("{0}Item{1}Option", this.InteractionName, i + 1);

						variableProperties.Add(new VariableProperty(itemName, itemSlotName, VariableProperty.AllowedTypes.WholeNumbersOnly));

						this.AddVariableToScene(string.Format(itemSlotName, this.InteractionName), LogicVariableData.VariableType.WholeNumber);
					}
				}

				// Only the per-item properties are registered here. The base Correct, Incorrect
				// and Time properties were registered when the interaction was chosen.
				foreach (VariableProperty prop in variableProperties)
				{
					this.RegisterProperty(prop);
				}
			}
			else
			{
				// remove the variables that are now invalid
				List<NodeProperty> propertiesToRemove = new List<NodeProperty>();

				// Removal works by name. Each type's item properties contain one fixed word
				// (Check, Slot, Answer or Option), and every property whose name contains that
				// word is unregistered.
				string namePart = null;

				if (interaction is CheckListInteractionData)
				{
					namePart = "Check";
				}
				else if (interaction is LabelInteractionData)
				{
					namePart = "Slot";
				}
				else if (interaction is MCQInteractionData)
				{
					namePart = "Answer";
				}
				else if (interaction is OptionListInteractionData)
				{
					namePart = "Option";
				}

				if (namePart != null)
				{
					foreach (NodeProperty nodeProperty in this.Properties)
					{
						if (nodeProperty.Name.Contains(namePart))
						{
							propertiesToRemove.Add(nodeProperty);
						}
					}
				}

				foreach (NodeProperty nodeProperty in propertiesToRemove)
				{
					this.UnregisterProperty(nodeProperty);
				}
			}
		}

		/// <summary>
		/// Adds a scene-level variable to the current scene file unless one with the exact,
		/// case-sensitive name is already there. An existing variable keeps its type even if a
		/// different type is asked for, and choosing the same interaction again adds no duplicates.
		/// </summary>
		private void AddVariableToScene(string variableName, LogicVariableData.VariableType variableType)
		{
			bool bContainsVar = false;

			foreach (LogicVariableData varData in MainForm.CurrentSceneFile.LogicVariables)
			{
				if (varData.Name.Equals(variableName))
				{
					bContainsVar = true;
					break;
				}
			}

			if (!bContainsVar)
			{
				MainForm.CurrentSceneFile.LogicVariables.Add(new LogicVariableData(LogicVariableData.ContextType.Scene, variableName, variableType));
			}
		}

		/// <summary>
		/// Same check as AddVariableToScene, with the type fixed to whole number.
		/// </summary>
		private void AddWholeNumberVariableToScene(string variableName)
		{
			bool bContainsVar = false;

			foreach (LogicVariableData varData in MainForm.CurrentSceneFile.LogicVariables)
			{
				if (varData.Name.Equals(variableName))
				{
					bContainsVar = true;
					break;
				}
			}

			if (!bContainsVar)
			{
				MainForm.CurrentSceneFile.LogicVariables.Add(new LogicVariableData(LogicVariableData.ContextType.Scene, variableName, LogicVariableData.VariableType.WholeNumber));
			}
		}

		/// <summary>
		/// The static members below give the node's family, description, action type and display
		/// name.
		/// </summary>
		public static NodeFamily.Type GetNodeFamilyType()
		{
			return NodeFamily.Type.InteractionControl;
		}

		/// <summary>
		/// Runs both checks even when the first one fails, so the report collects every error.
		/// Returns true only if the entity and the interaction name are both valid for the scene.
		/// </summary>
		public override bool Validate(JourneyExporter.Platform platform, string sceneName, Dratavex.Error.IReport report)
		{
			bool bSuccess = true;

			if (!NodeValidator.IsEntityNameValid(sceneName, this.entityProperty, this, report))
			{
				bSuccess = false;
			}

			if (!NodeValidator.IsInteractionNameValid(sceneName, this.logicDatabase.InteractionManager, this.interactionProperty, this, report))
			{
				bSuccess = false;
			}

			return bSuccess;
		}

		public static string GetNodeDescription()
		{
			return "This node is used to set the 'ambient' interaction associated with the specified entity and/or immediately start an interaction with the specified entity.";
		}

		public static LogicNode.ActionType GetNodeActionType()
		{
			return LogicNode.ActionType.Listen;
		}

		/// <summary>
		/// BuildSaveData also passes this text into the save data.
		/// </summary>
		public static string GetNodeTypeName()
		{
			return "Interaction control";
		}
	}
}
