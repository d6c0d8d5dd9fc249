/*
 * A logic node that gives an entity an interaction and, on export, emits a SetEntityInteraction
 * script command for its "Enable" action. The constructor links the interaction property to the
 * database's interaction manager and subscribes to name changes. Each change rebuilds the node's
 * Events from the kind of interaction, then prunes outgoing wires. GetVariableData must run before
 * GetActionScriptItems, because it stores the interaction ID variable that the Enable script
 * reads. The static members mark the node as deprecated, of listen action type, in the interaction
 * control family.
 */
using System;
using System.Collections.Generic;
using Dratavex.IO;
using TalraTec;
using System.Drawing;

namespace JalleNix
{
    class SetInteractionNode : LogicNode, IInteractionReferee
    {
        #region IInteractionReferee

        public string GetInteractionName()
        {
            return interactionProperty.InteractionName;
        }

        #endregion

        EntityProperty entityProperty;
        InteractionProperty interactionProperty;
        /// <summary>
        /// Set only through PublishedInteractionName; it is the name used to register the
        /// interaction ID variable, not InteractionName.
        /// </summary>
        string publishedInteractionName;
        /// <summary>
        /// Null until GetVariableData runs; GetActionScriptItems reads its Name.
        /// </summary>
        Variable interactionIDVar;

        public SetInteractionNode(LogicDatabase logicDatabase, LogicNodeSaveData savedData)
            : base(logicDatabase, savedData)
        {
            // The casts require the saved data to hold properties named "Entity" and "Interaction"
            // of these types; otherwise an InvalidCastException is thrown.
            entityProperty = (EntityProperty)GetProperty("Entity");
            interactionProperty = (InteractionProperty)GetProperty("Interaction");
            interactionProperty.InteractionManager = logicDatabase.InteractionManager;
            interactionProperty.OnInteractionNameChanged += OnInteractionNameChanged;
        }

        /// <summary>
        /// Builds a new list of eight types on every call, so a caller may change the result
        /// without affecting later calls.
        /// </summary>
        List<Dratavex.IO.Interaction.Type> GetAllowedInteractionTypes()
        {
            System.Collections.Generic.List<Dratavex.IO.Interaction.Type> list = new System.Collections.Generic.List<Dratavex.IO.Interaction.Type>();
            list.Add(Dratavex.IO.Interaction.Type.CheckList);
            list.Add(Dratavex.IO.Interaction.Type.Conversation);
            list.Add(Dratavex.IO.Interaction.Type.MCQ);
            list.Add(Dratavex.IO.Interaction.Type.Label);
            list.Add(Dratavex.IO.Interaction.Type.Branch);
            list.Add(Dratavex.IO.Interaction.Type.FreeformBranch);
            list.Add(Dratavex.IO.Interaction.Type.Custom);
            list.Add(Dratavex.IO.Interaction.Type.OptionList);
            return list;
        }

        public override void GetVariableData(JourneyExporter.Platform platform, VariableCollection variableCollection, LogicDatabase flattenedDatabase)
        {
            // Overwrites any variable stored by an earlier export pass.
            interactionIDVar = variableCollection.AddInteractionIDVariable(publishedInteractionName);
        }

        #region Properties

        public string PublishedInteractionName
        {
            get { return publishedInteractionName; }
            set { publishedInteractionName = value; }
        }

        public string EntityName
        {
            get { return (string)entityProperty.EntityName; }
            set { entityProperty.EntityName = value; }
        }

        public string InteractionName
        {
            get { return interactionProperty.InteractionName; }
            set { interactionProperty.InteractionName = value; }
        }

        #endregion

        void OnInteractionNameChanged(string newInteractionName)
        {
            // Clearing first stops events from the previous interaction from surviving; if the new
            // name does not exist, the node is left with no events before wire pruning.
            Events.Clear();

            // The lookup goes through the main form's interaction manager, not the one assigned to
            // the property in the constructor.
            if (MainForm.TheMainForm.InteractionManager.InteractionExists(newInteractionName))
            {
                Dratavex.IO.InteractionData data = (Dratavex.IO.InteractionData)MainForm.TheMainForm.InteractionManager.GetInteraction(newInteractionName);

                // Since is also matches derived types, the first branch whose test passes decides
                // the events.
                if (data is Dratavex.IO.MCQInteractionData)
                {
                    Events.Add("OnPass");
                    Events.Add("OnFail");
                }
                else if (data is Dratavex.IO.ConversationInteractionData)
                {
                    Events.Add("OnInteractionComplete");
                }
                else if (data is Dratavex.IO.OptionListInteractionData || data is Dratavex.IO.CheckListInteractionData || data is Dratavex.IO.LabelInteractionData)
                {
                    Events.Add("OnPass");
                    Events.Add("OnFail");
                }
                else if (data is Dratavex.IO.BranchInteractionData)
                {
                    Dratavex.IO.BranchInteractionData branchInteraction = (Dratavex.IO.BranchInteractionData)data;

                    foreach (Dratavex.IO.BranchInteractionItemData item in branchInteraction.ItemData)
                    {
                        // One event per branch item, e.g. identifier "Yes" gives "OnYes".
                        Events.Add(string.Format("On{0}", item.Identifier));
                    }
                }
                else if (data is Dratavex.IO.FreeformBranchInteractionData)
                {
                    Dratavex.IO.FreeformBranchInteractionData fbInteraction = (Dratavex.IO.FreeformBranchInteractionData)data;

                    // Only buttons advance the counter, and the pre-increment makes it 1-based: a
                    // label, then buttons "Go" and "Stop", give "On Option 1 (Go)" and "On Option
                    // 2 (Stop)".
                    int count = 0;
                    foreach (Dratavex.IO.LayoutControlFileData layoutControl in fbInteraction.LayoutData.LayoutControls)
                    {
                        if (layoutControl is Dratavex.IO.LayoutButtonFileData)
                        {
                            Events.Add(string.Format("On Option {0} ({1})", ++count, layoutControl.Name));
                        }
                    }
                }
                else if (data is Dratavex.IO.CustomInteractionData)
                {
                    Dratavex.IO.CustomInteractionData custom = (Dratavex.IO.CustomInteractionData)data;

                    foreach (Dratavex.IO.LayoutControlFileData layoutControl in custom.LayoutData.LayoutControls)
                    {
                        if (layoutControl is Dratavex.IO.LayoutButtonFileData)
                        {
                            // A button named "Next" gives "OnNextButton"; unlike the freeform
                            // case, no number is added.
                            Events.Add(string.Format("On{0}Button", layoutControl.Name));
                        }
                    }
                }
                else
                {
                    // Reached for an existing interaction of any other data type; Events is
                    // already cleared and the wire pruning below is skipped.
                    throw new ApplicationException("Unrecognised interaction type");
                }
            }

            // Runs after Events is rebuilt, so wires are checked against the new event list.
            RemoveInvalidOutgoingWires();
        }

        #region LogicNode overrides

        public override ScriptItemCollection GetActionScriptItems(JourneyExporter.Platform platform, string actionName, VariableCollection variableCollection, LogicDatabase flattenedDatabase)
        {
            ScriptItemCollection scriptItems = new ScriptItemCollection();

            // The entity ID variable is found by the publishable entity name, not EntityName.
            string entityIDName = (string)variableCollection.GetEntityIDVariable((string)entityProperty.PublishableEntityName).Name;

            // "Enable" is the only supported action; any other name throws.
            if (actionName == "Enable")
            {
                // With entity variable "ent_3" and interaction variable "int_7" this yields
                // "SetEntityInteraction( ent_3, int_7 )".
                string script = string.Format("SetEntityInteraction( {0}, {1} )", entityIDName, interactionIDVar.Name);

                scriptItems.Add(new ScriptCommand(script));
            }
            else
            {
                throw new ApplicationException("Unrecognised action name");
            }

            return scriptItems;
        }

        public override Dratavex.IO.LogicNodeSaveData BuildSaveData(IEnumerable<Wire> logicWires)
        {
            Dratavex.IO.LogicNodeSaveData data = null;

            // Saves the current Events, so the list built from the interaction is stored along
            // with the node's position, colour and wire connections.
            data = new Dratavex.IO.LogicNodeSaveData(Name, GetNodeTypeName(), GetType(), Events, Actions, Properties, versionNumber, new Point(Centre.X, Centre.Y), this.backBrush.Color, BuildIndexedConnections(logicWires));
            return data;
        }

        public static NodeFamily.Type GetNodeFamilyType()
        {
            return NodeFamily.Type.InteractionControl;
        }

        public static string GetNodeDescription()
        {
            return "This node is deprecated and will not work as it was originally designed to.  You should use the interaction control node instead.";
        }

        public static Availability GetAvailability()
        {
            return LogicNode.Availability.Deprecated;
        }

        public static ActionType GetNodeActionType()
        {
            return LogicNode.ActionType.Listen;
        }

        public static string GetNodeTypeName()
        {
            return "Set interaction";
        }

        public override bool Validate(JourneyExporter.Platform platform, string sceneName, Dratavex.Error.IReport report)
        {
            bool isValid = true;

            // isValid sits after the && so that both validators always run and every problem
            // reaches the report, even when the first check fails.
            isValid = NodeValidator.IsEntityNameValid(sceneName, entityProperty, this, report) && isValid;
            isValid = NodeValidator.IsInteractionNameValid(sceneName, logicDatabase.InteractionManager, interactionProperty, this, report) && isValid;

            return isValid;
        }

        #endregion
    }
}
