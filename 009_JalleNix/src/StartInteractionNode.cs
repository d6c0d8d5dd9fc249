/*
 * A logic-graph node that, on export, emits script which saves the target entity's current
 * interaction ID, stops the running interaction, starts the configured interaction for the player
 * entity, and then writes the saved ID back onto the entity. Its outgoing events are rebuilt from
 * the selected interaction's data type whenever the interaction property reports a name change,
 * through a handler attached in the constructor. GetVariableData must run before
 * GetActionScriptItems, because the script reads interactionIDVar, which only GetVariableData
 * assigns. Validation checks the entity and the interaction and writes any problems into the
 * supplied report.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using Dratavex.IO;
using Dratavex.Error;
using Dratavex.Resource;
using TalraTec;

namespace JalleNix
{
    /// <summary>
    /// Node that starts an interaction and fires events based on its outcome.
    /// </summary>
    class StartInteractionNode : LogicNode, IInteractionReferee
    {
        #region Properties

        /// <summary>
        /// Name of the published interaction
        /// </summary>
        public string PublishedInteractionName
        {
            // Held only on the node; GetVariableData uses it as the key when it registers the
            // interaction ID variable.
            get { return publishedInteractionName; }
            set { publishedInteractionName = value; }
        }

        /// <summary>
        /// Name of the published entity
        /// </summary>
        public string EntityName
        {
            // Reads and writes through to the "Entity" property object fetched in the constructor,
            // so the node keeps no copy of its own.
            get { return entityProperty.EntityName; }
            set { entityProperty.EntityName = value; }
        }

        /// <summary>
        /// Name of the interaction
        /// </summary>
        public string InteractionName
        {
            // Forwards to the same property object whose name-change event drives
            // OnInteractionNameChanged.
            get { return interactionProperty.InteractionName; }
            set { interactionProperty.InteractionName = value; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Builds the script items for the given action
        /// </summary>
        public override ScriptItemCollection GetActionScriptItems(
            JourneyExporter.Platform platform,
            string actionName,
            VariableCollection variableCollection,
            LogicDatabase flattenedDatabase)
        {
            ScriptItemCollection scriptItemCollection = new ScriptItemCollection();

            // Both variables are looked up by PublishableEntityName, not by EntityName.
            string publishedEntityIDVar = variableCollection.GetEntityIDVariable(entityProperty.PublishableEntityName).Name;
            string resultVar = variableCollection.GetEntityLastInteractionIDVariable(entityProperty.PublishableEntityName).Name;

            // Only "Enable" is handled; any other action name throws.
            switch (actionName)
            {
                case "Enable":
                    {
                        string commands;

                        // set resultVar to 0 if the entity doesnt have an interaction
                        commands = string.Format("\t{0} := 0\r\n", resultVar);
                        // All of these lines are tab-indented, CRLF-terminated and sent as one
                        // ScriptCommand; with resultVar "r" and entity variable "e" the result is
                        // "\tr := 0", "\tif DoesEntityHaveInteraction(e)", "\t{", "\t\tr :=
                        // GetEntityInteraction(e)", "\t}".
                        commands += string.Format("\tif DoesEntityHaveInteraction({0})\r\n", publishedEntityIDVar);
                        commands += "\t{\r\n";
                        commands += string.Format("\t\t{0} := GetEntityInteraction({1})\r\n", resultVar, publishedEntityIDVar);
                        commands += "\t}\r\n";

                        scriptItemCollection.Add(new ScriptCommand(commands));

                        // stop the current interaction
                        string commands1 = "InteractionStop()\r\n";
                        scriptItemCollection.Add(new ScriptCommand(commands1));
                        // interactionIDVar is set only by GetVariableData; if that has not run for
                        // this export, .Name throws a NullReferenceException.
                        string commands2 = string.Format("StartInteraction( {0}, {1}, playerEntity )\r\n", interactionIDVar.Name, publishedEntityIDVar);
                        scriptItemCollection.Add(new ScriptCommand(commands2));

                        // reset the entity interactionID
                        string commands3 = (string.Format("SetEntityInteraction({0}, {1})", publishedEntityIDVar, resultVar));
                        // Runs after StartInteraction and puts back the ID saved in resultVar, or
                        // 0 when the entity had no interaction.
                        scriptItemCollection.Add(new ScriptCommand(commands3));

                        return scriptItemCollection;
                    }
                default:
                    {
                        throw new ApplicationException("Unrecognised action name");
                    }
            }
        }

        /// <summary>
        /// Build save data for this node
        /// </summary>
        public override LogicNodeSaveData BuildSaveData(IEnumerable<Wire> logicWires)
        {
            // Centre is copied into a new Point, and the node type is saved under the same string
            // GetNodeTypeName returns.
            return new LogicNodeSaveData(
                Name,
                GetNodeTypeName(),
                this.GetType(),
                this.Events,
                this.Actions,
                this.Properties,
                versionNumber,
                new Point(Centre.X, Centre.Y),
                backBrush.Color,
                BuildIndexedConnections(logicWires));
        }

        /// <summary>
        /// This gets fired if the interactionProperty interactionName changes.
        /// </summary>
        /// <param name="newInteractionName"></param>
        private void OnInteractionNameChanged(string newInteractionName)
        {
            // We need to update our value controls based on the type.

            // Clear the old event values.
            Events.Clear();

            // If the interaction control exists, set the new events.
            if (MainForm.TheMainForm.InteractionManager.InteractionExists(newInteractionName))
            {
                // Events were cleared above even when the name is unknown, so an unknown name
                // leaves the node with no events, and the wire cleanup below then removes wires
                // from the old ones.
                InteractionData interactionData = MainForm.TheMainForm.InteractionManager.GetInteraction(newInteractionName);

                // MCQ, option list, check list and label interactions all produce the same two
                // events, OnPass and OnFail.
                if (interactionData is MCQInteractionData)
                {
                    Events.Add("OnPass");
                    Events.Add("OnFail");
                }
                else if (interactionData is OptionListInteractionData || interactionData is CheckListInteractionData)
                {
                    Events.Add("OnPass");
                    Events.Add("OnFail");
                }
                else if (interactionData is LabelInteractionData)
                {
                    Events.Add("OnPass");
                    Events.Add("OnFail");
                }
                else if (interactionData is BranchInteractionData)
                {
                    BranchInteractionData branchInteractionData = (BranchInteractionData)interactionData;

                    foreach (BranchInteractionItemData itemData in branchInteractionData.ItemData)
                    {
                        // One event per branch item; an identifier "Left" gives "OnLeft", and
                        // duplicate identifiers add duplicate event names.
                        Events.Add(string.Format("On{0}", itemData.Identifier));
                    }
                }
                else if (interactionData is FreeformBranchInteractionData)
                {
                    FreeformBranchInteractionData freeformBranchInteractionData = (FreeformBranchInteractionData)interactionData;

                    // The counter goes up only for button controls, so numbering is 1-based over
                    // buttons alone: a label, then buttons "Yes" and "No" give "On Option 1 (Yes)"
                    // and "On Option 2 (No)".
                    int buttonCount = 0;
                    foreach (LayoutControlFileData layoutControlFileData in freeformBranchInteractionData.LayoutData.LayoutControls)
                    {                        
                        if (layoutControlFileData is LayoutButtonFileData)
                        {
                            Events.Add(string.Format("On Option {0} ({1})", ++buttonCount, layoutControlFileData.Name));
                        }
                    }
                }
                else if (interactionData is ConversationInteractionData)
                {
                    Events.Add("OnInteractionComplete");
                }
                else if (interactionData is CustomInteractionData)
                {
                    CustomInteractionData customInteractionData = (CustomInteractionData)interactionData;
                    foreach (LayoutControlFileData layoutControlFileData in customInteractionData.LayoutData.LayoutControls)
                    {                        
                        if (layoutControlFileData is LayoutButtonFileData)
                        {
                            // Named from the button only, without numbering: a button "Submit"
                            // gives "OnSubmitButton".
                            Events.Add(string.Format("On{0}Button", layoutControlFileData.Name));
                        }
                    }
                }
                else
                {
                    // By the time this throws, Events has already been cleared, and the wire
                    // cleanup after the if is skipped.
                    throw new ApplicationException("Unrecognised interaction type");
                }
            }

            // Remove any wires that have a now dead connection.
            RemoveInvalidOutgoingWires();
        }

        /// <summary>
        /// This returns true if the node is valid, or false otherwise.
        /// </summary>
        /// <param name="sceneName"></param>
        /// <param name="report"></param>
        /// <returns>bool</returns>
        public override bool Validate(
            JourneyExporter.Platform platform,
            string sceneName,
            IReport report)
        {
            bool retVal;
            // The second check is placed before && so that it always runs and adds its own report
            // entries, even when the entity check has already failed.
            retVal = NodeValidator.IsEntityNameValid(sceneName, entityProperty, this, report);
            // Looks names up in the database's interaction manager, while the event rebuild uses
            // the main form's manager.
            retVal = NodeValidator.IsInteractionNameValid(sceneName, logicDatabase.InteractionManager, interactionProperty, this, report) && retVal;
            return retVal;
        }

        /// <summary>
        /// Also used by BuildSaveData as the saved node type name.
        /// </summary>
        public static string GetNodeTypeName()
        {
            return "Start interaction";
        }

        public static NodeFamily.Type GetNodeFamilyType()
        {
            // This node does stuff with interactions.
            return NodeFamily.Type.InteractionControl;
        }

        public static string GetNodeDescription()
        {
            return "This node is deprecated and will not work as it was originally designed to.  You should use the interaction control node instead.";
        }

        public static LogicNode.Availability GetAvailability()
        {
            // Agrees with the description text returned by GetNodeDescription.
            return LogicNode.Availability.Deprecated;
        }

        public static LogicNode.ActionType GetNodeActionType()
        {
            return LogicNode.ActionType.Listen;
        }

        /// <summary>
        /// Gets the name of the interaction that this node points to.
        /// </summary>
        /// <returns></returns>
        public string GetInteractionName()
        {
            return interactionProperty.InteractionName;
        }

        /// <summary>
        /// Gets the interaction types this node can use.
        /// </summary>
        /// <returns></returns>
        private List<Interaction.Type> GetAllowedInteractionTypes()
        {
            // A new list is built on every call; its eight types are the same ones that
            // OnInteractionNameChanged gives events for.
            List<Interaction.Type> allowedInteractionDataTypes = new List<Interaction.Type>();

            // Add the types we can use.
            allowedInteractionDataTypes.Add(Interaction.Type.MCQ);
            allowedInteractionDataTypes.Add(Interaction.Type.OptionList);
            allowedInteractionDataTypes.Add(Interaction.Type.Branch);
            allowedInteractionDataTypes.Add(Interaction.Type.FreeformBranch);
            allowedInteractionDataTypes.Add(Interaction.Type.Label);
            allowedInteractionDataTypes.Add(Interaction.Type.Conversation);
            allowedInteractionDataTypes.Add(Interaction.Type.CheckList);
            allowedInteractionDataTypes.Add(Interaction.Type.Custom);

            return allowedInteractionDataTypes;
        }
        #endregion

        #region Fields

        private EntityProperty entityProperty;
        private InteractionProperty interactionProperty;
        private string publishedInteractionName;

        /// <summary>
        /// Assigned only in GetVariableData and read by the Enable script.
        /// </summary>
        private Variable interactionIDVar;

        public StartInteractionNode(LogicDatabase logicDatabase, LogicNodeSaveData savedData)
            : base(logicDatabase, savedData)
        {
            // The properties are found by their names "Entity" and "Interaction"; a cast throws if
            // the property under that name is of another type.
            entityProperty = (EntityProperty)GetProperty("Entity");
            interactionProperty = (InteractionProperty)GetProperty("Interaction");
            // The manager is set before the handler is attached, so the property can resolve names
            // from the same database.
            interactionProperty.InteractionManager = logicDatabase.InteractionManager;
            // Events are rebuilt only for name changes raised after this point, not for the value
            // loaded during construction.
            interactionProperty.OnInteractionNameChanged += OnInteractionNameChanged;
        }

        #endregion
        #region Variable Collection Members

        public override void GetVariableData(JourneyExporter.Platform platform, VariableCollection variableCollection, LogicDatabase flattenedDatabase)
        {
            // Keyed by publishedInteractionName, and replaced on every export pass, so changing
            // the published name takes effect at the next export.
            interactionIDVar = variableCollection.AddInteractionIDVariable(publishedInteractionName);
        }

        #endregion

    }
}
