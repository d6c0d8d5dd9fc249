/*
 * A logic node that forces a conversation interaction between two non-player entities. Its
 * "Enable" action generates script that saves each entity's current interaction into a per-entity
 * variable. The script then stops any running interaction, starts the configured conversation
 * between the two entities, and restores each entity's saved interaction. GetVariableData must run
 * before GetActionScriptItems: it builds interactionIDVar from PublishedInteractionName, which
 * therefore has to be set first. The entity and conversation properties are created by the first
 * constructor or looked up by name from saved data.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Xml.Serialization;
using System.Windows.Forms;
using System.Drawing;
using TalraTec;
using Dratavex.IO;
using Dratavex.Error;
using Interaction = Dratavex.IO.Interaction;
using JalleNix.Properties;

namespace JalleNix
{
	/// <summary>
	/// Summary description for NonPlayerConversationNode.
	/// </summary>
	class NonPlayerConversationNode : LogicNode, IInteractionReferee
	{
		#region		NonPlayerConversationNode members

        // Properties
        EntityProperty entity1Property,
                       entity2Property;
        /// <summary>
        /// Restricted to conversation interactions through GetAllowedInteractionTypes.
        /// </summary>
        InteractionProperty interactionProperty;
        /// <summary>
        /// Set only through the PublishedInteractionName property and passed to
        /// AddInteractionIDVariable when variables are gathered.
        /// </summary>
        string publishedInteractionName;
        /// <summary>
        /// Assigned in GetVariableData and dereferenced in GetActionScriptItems, so variable
        /// gathering has to come first.
        /// </summary>
        Variable interactionIDVar;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public NonPlayerConversationNode( LogicDatabase logicDatabase, Point pos, string name )
            : base( logicDatabase, pos, name, 1 )
        {
            // Only the action is added here; events are filled in by OnInteractionNameChanged
            // according to the chosen interaction.
            Actions.Add( "Enable" );
            // Both entity properties receive the same list instance, allowing NPCs and
            // SelrovelCharacter entities.
            List<EntityProperty.AllowedType> allowedTypes = new List<EntityProperty.AllowedType> { EntityProperty.AllowedType.NPC, EntityProperty.AllowedType.SelrovelCharacter };
            entity1Property = new EntityProperty( "Entity 1", allowedTypes );
            RegisterProperty( entity1Property );
            entity2Property = new EntityProperty( "Entity 2", allowedTypes );
            RegisterProperty( entity2Property );
            // "Conversation" is the key the saved-data constructor uses to find this property
            // again.
            interactionProperty = new InteractionProperty( logicDatabase.InteractionManager, "Conversation", GetAllowedInteractionTypes() );
            RegisterProperty( interactionProperty );
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public NonPlayerConversationNode( LogicDatabase logicDatabase, LogicNodeSaveData savedData )
            : base( logicDatabase, savedData )
        {
            entity1Property = ( EntityProperty )GetProperty( "Entity 1" );
            entity2Property = ( EntityProperty )GetProperty( "Entity 2" );
            interactionProperty = ( InteractionProperty )GetProperty( "Conversation" );
            // The loaded property is given this database's InteractionManager, matching what the
            // first constructor passes at creation.
            interactionProperty.InteractionManager = logicDatabase.InteractionManager;
        }

        #region		IInteractionReferee Members

        [MethodImpl(MethodImplOptions.NoInlining)]
		public string GetInteractionName()
		{
            return interactionProperty.InteractionName;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        List<Interaction.Type> GetAllowedInteractionTypes()
        {
            // A new list is built on each call, holding only Conversation.
            return new List<Interaction.Type> { Interaction.Type.Conversation };
        }

        #endregion

        [MethodImpl(MethodImplOptions.NoInlining)]
		public override void GetVariableData(JourneyExporter.Platform platform, VariableCollection variableCollection, LogicDatabase flattenedDatabase)
		{
			// Create the interaction id variable
			interactionIDVar = variableCollection.AddInteractionIDVariable(publishedInteractionName);
		}

        [MethodImpl(MethodImplOptions.NoInlining)]
		private void OnInteractionNameChanged(string newInteractionName)
		{
            // Events are cleared first, so a name that does not exist leaves the node with no
            // events. A conversation adds "OnInteractionComplete", and any other interaction data
            // type throws.
            Events.Clear();

            InteractionData interactionData;

            if (MainForm.TheMainForm.InteractionManager.InteractionExists(newInteractionName))
            {
                // This lookup uses the main form's InteractionManager, not the logicDatabase
                // passed to the constructors.
                interactionData = ((InteractionManager)MainForm.TheMainForm.InteractionManager).GetInteraction(newInteractionName);

                if (interactionData is ConversationInteractionData)
                {
                    Events.Add("OnInteractionComplete");
                }
                else
                {
                    throw new ApplicationException("Unrecognised interaction type");
                }
            }

            // Called only after the event list has been rebuilt, so wire handling sees the new
            // events.
            RemoveInvalidOutgoingWires();
		}

        #endregion

		#region		LogicNode overrides

        /// <summary>
        /// Unlike the three properties below, which forward to the registered properties, this one
        /// wraps a plain field.
        /// </summary>
        public string PublishedInteractionName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return publishedInteractionName; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { publishedInteractionName = value; }
        }

        public string Entity1Name
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return entity1Property.EntityName; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { entity1Property.EntityName = value; }
        }

        public string Entity2Name
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return entity2Property.EntityName; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { entity2Property.EntityName = value; }
        }

        public string InteractionName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return interactionProperty.InteractionName; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { interactionProperty.InteractionName = value; }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
		public override ScriptItemCollection GetActionScriptItems( JourneyExporter.Platform platform, string actionName,
            VariableCollection variableCollection, LogicDatabase flattenedDatabase )
		{
            ScriptItemCollection items = new ScriptItemCollection();
			
			string entityId, oldInteraction, entityId2, oldInteraction2, script;

            // The variable names are resolved from each entity's publishable name before the
            // action name is checked, so these lookups also run for an unrecognised action.
            entityId = variableCollection.GetEntityIDVariable(entity1Property.PublishableEntityName).Name;
            oldInteraction = variableCollection.GetEntityLastInteractionIDVariable(entity1Property.PublishableEntityName).Name;
            entityId2 = variableCollection.GetEntityIDVariable(entity2Property.PublishableEntityName).Name;
            oldInteraction2 = variableCollection.GetEntityLastInteractionIDVariable(entity2Property.PublishableEntityName).Name;

			if( actionName=="Enable" ) {
				// For each entity, the saved-interaction variable is reset to 0, then replaced
				// with the entity's current interaction if it has one. An entity with no
				// interaction therefore ends up with 0.
				script = string.Format("\t{0} := 0\r\n", oldInteraction);
				script += string.Format("\tif DoesEntityHaveInteraction({0})\r\n", entityId);
				script += "\t{\r\n";
				script += string.Format("\t\t{0} := GetEntityInteraction({1})\r\n", oldInteraction, entityId);
				script += "\t}\r\n";
				script += string.Format("\t{0} := 0\r\n", oldInteraction2);
				script += string.Format("\tif DoesEntityHaveInteraction({0})\r\n", entityId2);
				script += "\t{\r\n";
				script += string.Format("\t\t{0} := GetEntityInteraction({1})\r\n", oldInteraction2, entityId2);
				script += "\t}\r\n";
				ScriptCommand command = new ScriptCommand(script);
				items.Add(command);

				// Stop any running interaction
				script = "InteractionStop()\r\n";
				command = new ScriptCommand(script);
				items.Add(command);
				
				// Start a conversation
				script = string.Format("StartInteraction( {0}, {1}, {2} )\r\n",
										interactionIDVar.Name, entityId2, entityId);
				command = new ScriptCommand(script);
				items.Add(command);

                // Set the interaction for the source entity
                script = string.Format("SetEntityInteraction({0}, {1})\r\n", entityId, oldInteraction);
				// Set the interaction for the destination entity
				script += string.Format("SetEntityInteraction({0}, {1})", entityId2, oldInteraction2);
				command = new ScriptCommand(script);
				items.Add(command);
			}
            else
            {
                // Only "Enable" is supported; any other name throws.
                throw new ApplicationException("Unrecognised action name");
            }
			return items;
		}

        [MethodImpl(MethodImplOptions.NoInlining)]
		public override LogicNodeSaveData BuildSaveData( IEnumerable<Wire> logicWires )
		{
			// The runtime type is saved alongside the display type name.
			Type nodeType = this.GetType();

			return new LogicNodeSaveData( Name,
											GetNodeTypeName(),
											nodeType,
											Events,
											Actions,
											Properties,
											versionNumber,
											new Point(Centre.X,Centre.Y),
											backBrush.Color,
											BuildIndexedConnections(logicWires) );
		}

        [MethodImpl(MethodImplOptions.NoInlining)]
		public override bool Validate( JourneyExporter.Platform platform, string sceneName, IReport report )
		{
			// The entity checks both run, so each can report before passed is cleared. A failed
			// interaction check returns false at once.
			bool passed = false;
			
			passed = true;

			// Check Entity 1
			passed  = (NodeValidator.IsEntityNameValid(sceneName, entity1Property, this, report))
					? passed : false;
			
			// Check Entity 2
			passed  = (NodeValidator.IsEntityNameValid(sceneName, entity2Property, this, report))
					? passed : false;
			
			if( !NodeValidator.IsInteractionNameValid(sceneName, logicDatabase.InteractionManager, interactionProperty, this, report) ) {
				return false;
			}
			
			return passed;
		}

        [MethodImpl(MethodImplOptions.NoInlining)]
		public static NodeFamily.Type GetNodeFamilyType()
		{
			// Grouped with the interaction-control nodes.
			return NodeFamily.Type.InteractionControl;
		}

        [MethodImpl(MethodImplOptions.NoInlining)]
		public static string GetNodeDescription()
		{
			return "This node is used to force the specified interaction between one non player entity and another non player entity";
		}
		
        [MethodImpl(MethodImplOptions.NoInlining)]
		public static LogicNode.ActionType GetNodeActionType()
		{
			// Reports the Listen action type, unlike the Control type of the custom logic node.
			return ActionType.Listen;
		}

        [MethodImpl(MethodImplOptions.NoInlining)]
		public static string GetNodeTypeName() 
		{
			// This name is also stored in the save data by BuildSaveData.
			return "Start non player conversation";
		}
		#endregion

	}
}
