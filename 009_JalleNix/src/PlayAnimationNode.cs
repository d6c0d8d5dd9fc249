/*
 * Plays an animation on a character entity and reports, from per-frame script, when it has
 * finished. Each instance takes a number from a shared static counter as its flag ID. The Play
 * action writes that ID into the entity's animation flag variable, and the loop script fires
 * OnAnimationComplete only while the flag still holds this node's ID, then clears it to 0. The two
 * change handlers keep the properties consistent. Switching the resource between ".anim" and
 * ".rtm" (or picking the first one) rebuilds the Entity property with matching allowed types.
 * Switching the entity between an NPC and a Selrovel character replaces the resource property with
 * an empty one.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Drawing;
using JalleNix;
using Dratavex.Resource;
using Dratavex.Error;
using Dratavex.IO;
using Dratavex.Utils;
using TalraTec;

namespace JalleNix
{
    /// <summary>
    /// Logic node for playing an animation.
    /// </summary>
    public class PlayAnimationNode : LogicNode
    {
        /// <summary>
        /// Shared by every instance and never saved. Because it is incremented before use, the
        /// first ID handed out is 1, so IDs start above the 0 the loop script writes once an
        /// animation finishes.
        /// </summary>
        private static int nextFlagID;
        private AnimationResourceProperty animationResourceProperty;
        private EntityProperty entityProperty;
        private FloatProperty animationSpeedProperty;
        private SelectionProperty loopProperty;
        /// <summary>
        /// Value this node writes into the entity's animation flag on Play and compares against
        /// each frame.
        /// </summary>
        private int flagID;
        /// <summary>
        /// Previous selections. The handlers compare them with the new value to detect a change of
        /// kind; an empty string means nothing has been chosen yet.
        /// </summary>
        private string oldResourceName;
        private string oldEntityName;

        public PlayAnimationNode(LogicDatabase logicDatabase, Point pos, string name)
            : base(logicDatabase, pos, name, 2)
        {
            // Takes a fresh ID so this node's flag value differs from nodes created earlier in the
            // session.
            flagID = GetNextFlagID();
            oldResourceName = "";
            oldEntityName = "";
            Actions.Add("Play");
            Events.Add("OnAnimationComplete");
            animationResourceProperty = new AnimationResourceProperty("Animation Resource");
            animationResourceProperty.OnAnimationResourceChanged += new AnimationResourceProperty.AnimationResourceChanged(OnAnimationResourceChanged);
            RegisterProperty(animationResourceProperty);
            // A new node starts with the entity limited to NPCs, until a ".rtm" resource is
            // chosen.
            entityProperty = new EntityProperty("Entity", new List<EntityProperty.AllowedType> { EntityProperty.AllowedType.NPC });
            entityProperty.OnEntityNameChanged += new EntityProperty.EntityNameChanged(OnEntityNameChanged);
            RegisterProperty(entityProperty);
            // Defaults to normal speed 1.0, within -1000 to 1000. OnAnimationResourceChanged
            // rebuilds it with the same values.
            animationSpeedProperty = new FloatProperty("Speed", 1.0f, -1000.0f, 1000.0f);
            RegisterProperty(animationSpeedProperty);
            loopProperty = new SelectionProperty("Loop", new string[] { "Off", "On" }, 0);
            RegisterProperty(loopProperty);
        }

        public PlayAnimationNode(LogicDatabase logicDatabase, LogicNodeSaveData savedData)
            : base(logicDatabase, savedData)
        {
            // The flag ID is not part of the save data, so a loaded node gets a new one from the
            // counter.
            flagID = GetNextFlagID();
            animationResourceProperty = (AnimationResourceProperty)GetProperty("Animation Resource");
            // The handlers are subscribed here as well, so edits made after loading trigger the
            // same rebuilds as on a new node.
            animationResourceProperty.OnAnimationResourceChanged += new AnimationResourceProperty.AnimationResourceChanged(OnAnimationResourceChanged);
            entityProperty = (EntityProperty)GetProperty("Entity");
            entityProperty.OnEntityNameChanged += new EntityProperty.EntityNameChanged(OnEntityNameChanged);
            animationSpeedProperty = (FloatProperty)GetProperty("Speed");
            loopProperty = (SelectionProperty)GetProperty("Loop");
            // With no resource selected (Guid.Empty) this stays empty. The next resource choice
            // then counts as a change of kind and rebuilds the Entity property.
            oldResourceName = animationResourceProperty.SelectedResourceGuid != Guid.Empty ? animationResourceProperty.ToString() : "";
            oldEntityName = entityProperty.EntityName;
        }

        /// <summary>
        /// Gets the next free flag ID.
        /// </summary>
        /// <returns>The flagID</returns>
        public static int GetNextFlagID()
        {
            // For example, the first call returns 1 and the second returns 2.
            nextFlagID++;
            return nextFlagID;
        }

        /// <summary>
        /// Event listener for entity name changing events
        /// </summary>
        /// <param name="newEntityName">The new entity name</param>
        private void OnEntityNameChanged(string newEntityName)
        {
            SceneFile sceneFile;

            sceneFile = MainForm.CurrentSceneFile;

            // The rebuild happens only when the entity moves between the two lists. For example,
            // if the old name is a key of NPCData and the new one a key of SelrovelCharacterData,
            // the chosen animation no longer fits, so a blank resource property replaces it. A
            // change from one NPC to another keeps the resource.
            if ((sceneFile.SelrovelCharacterData.ContainsKey(newEntityName) == true && sceneFile.NPCData.ContainsKey(oldEntityName) == true) ||
                (sceneFile.NPCData.ContainsKey(newEntityName) == true && sceneFile.SelrovelCharacterData.ContainsKey(oldEntityName) == true))
            {
                // Reset to empty to match the blank resource property.
                oldResourceName = "";
                UnregisterProperty(animationResourceProperty);
                animationResourceProperty = new AnimationResourceProperty("Animation Resource");
                animationResourceProperty.OnAnimationResourceChanged += new AnimationResourceProperty.AnimationResourceChanged(OnAnimationResourceChanged);
                RegisterProperty(animationResourceProperty);
            }

            // Recorded whether or not a rebuild happened, so the next change is compared with the
            // current entity.
            oldEntityName = newEntityName;
        }

        /// <summary>
        /// Event listener for animation resource changing events
        /// </summary>
        /// <param name="newAnimationResource">The new animation resource</param>
        private void OnAnimationResourceChanged(string newAnimationResource)
        {
            List<EntityProperty.AllowedType> allowedEntityTypes;
            List<string> loopProperties;

            // Old "walk.anim" with new "wave.rtm" rebuilds the Entity property. Old "walk.anim"
            // with new "run.anim" keeps it. An empty old name always rebuilds.
            if ((newAnimationResource.EndsWith(".anim") && oldResourceName.EndsWith(".rtm")) ||
                (newAnimationResource.EndsWith(".rtm") && oldResourceName.EndsWith(".anim")) ||
                oldResourceName == "")
            {
                // The replacement Entity property starts with no entity, so the remembered name is
                // cleared to match.
                oldEntityName = "";
                UnregisterProperty(entityProperty);
                allowedEntityTypes = new List<EntityProperty.AllowedType>();
                // ".rtm" resources are offered only Selrovel characters; everything else is limited
                // to NPCs.
                if (newAnimationResource.Contains(".rtm"))
                {
                    allowedEntityTypes.Add(EntityProperty.AllowedType.SelrovelCharacter);
                }
                else
                {
                    allowedEntityTypes.Add(EntityProperty.AllowedType.NPC);
                }
                entityProperty = new EntityProperty("Entity", allowedEntityTypes);
                entityProperty.OnEntityNameChanged += new EntityProperty.EntityNameChanged(OnEntityNameChanged);
                RegisterProperty(entityProperty);
            }

            // Speed and Loop go back to their defaults on every resource change, even when the
            // kind stays the same.
            UnregisterProperty(animationSpeedProperty);
            animationSpeedProperty = new FloatProperty("Speed", 1.0f, -1000.0f, 1000.0f);
            RegisterProperty(animationSpeedProperty);
            loopProperties = new List<string>();
            loopProperties.Add("Off");
            loopProperties.Add("On");
            UnregisterProperty(loopProperty);
            loopProperty = new SelectionProperty("Loop", loopProperties, 0);
            RegisterProperty(loopProperty);

            // Remembered for the extension comparison on the next change.
            oldResourceName = newAnimationResource;
        }

        /// <summary>
        /// Get the loop script items to execute each frame.
        /// </summary>
        /// <returns>The script item collection.</returns>
        public override ScriptItemCollection GetLoopScriptItems(JourneyExporter.Platform platform, VariableCollection variableCollection, LogicDatabase flattenedDatabase)
        {
            HierarchicalStringBuilder hierarchicalStringBuilder;
            ScriptItemCollection scriptItemCollection;
            string entityIDName;
            string entityAnimationFlagName;

            hierarchicalStringBuilder = new HierarchicalStringBuilder();
            scriptItemCollection = new ScriptItemCollection();
            // These are the same variable lookups the Play action uses, so both scripts read and
            // write one flag per entity.
            entityIDName = variableCollection.GetEntityIDVariable(entityProperty.PublishableEntityName).Name;
            entityAnimationFlagName = variableCollection.GetEntityAnimationFlagVariable(entityProperty.PublishableEntityName).Name;

            // This outer test limits the completion check to the case where this node started the
            // entity's current animation. A later Play by another node overwrites the flag with
            // its own ID.
            hierarchicalStringBuilder.AddLine("if( {0} = {1} )", new object[] { entityAnimationFlagName, flagID });

            hierarchicalStringBuilder.AddLine("{");
            hierarchicalStringBuilder.IncreaseIndent();
            hierarchicalStringBuilder.AddLine("if( HasActorAnimationFinished( {0} ) )", entityIDName);
            hierarchicalStringBuilder.AddLine("{");
            hierarchicalStringBuilder.IncreaseIndent();
            // Clearing the flag stops the event from firing again on later frames.
            hierarchicalStringBuilder.AddLine("{0} := 0", entityAnimationFlagName);
            hierarchicalStringBuilder.AddLine("");

            // The script is split into two commands around the ScriptEvent, so the event's script
            // falls inside the inner block, after the flag is cleared.
            scriptItemCollection.Add(new ScriptCommand(hierarchicalStringBuilder.String));
            scriptItemCollection.Add(new ScriptEvent(this, "OnAnimationComplete"));

            // Starts a second command that holds only the closing braces of the two blocks opened
            // above. The indent is raised first so they continue that nesting.
            hierarchicalStringBuilder.Reset();

            hierarchicalStringBuilder.IncreaseIndent();
            hierarchicalStringBuilder.IncreaseIndent();
            hierarchicalStringBuilder.AddLine("}");
            hierarchicalStringBuilder.DecreaseIndent();
            hierarchicalStringBuilder.AddLine("}");
            hierarchicalStringBuilder.DecreaseIndent();

            scriptItemCollection.Add(new ScriptCommand(hierarchicalStringBuilder.String));

            return scriptItemCollection;
        }

        /// <summary>
        /// Get the script items to execute when the node's action is called.
        /// </summary>
        /// <returns>The script item collection.</returns>
        public override ScriptItemCollection GetActionScriptItems(JourneyExporter.Platform platform, string actionName, VariableCollection variableCollection, LogicDatabase flattenedDatabase)
        {
            ScriptItemCollection scriptItemCollection;

            string entityIDName = "";
            string entityAnimationFlagName = "";
            string animationIDName = "";
            string commandString = "";

            scriptItemCollection = new ScriptItemCollection();
            entityIDName = variableCollection.GetEntityIDVariable(entityProperty.PublishableEntityName).Name;
            entityAnimationFlagName = variableCollection.GetEntityAnimationFlagVariable(entityProperty.PublishableEntityName).Name;
            // All three lookups run before the action name is checked, so they also happen for an
            // unrecognised action.
            animationIDName = variableCollection.GetAnimationIDVariableFromGuid(animationResourceProperty.SelectedResourceGuid).Name;

            if (actionName == "Play")
            {
                // InvariantCulture with F8 keeps a "." decimal point in every locale. For example,
                // speed 1.5, loop On and flag 3 give "SetActorAnimation( e, a, 1.50000000, 1 )"
                // followed by "flagVar := 3".
                commandString = string.Format(CultureInfo.InvariantCulture, "SetActorAnimation( {0}, {1}, {2:F8}, {3} )\r\n", entityIDName, animationIDName, animationSpeedProperty.Value, loopProperty.SelectionIndex);
                commandString += string.Format("{0} := {1}\r\n", entityAnimationFlagName, flagID);
                // No event is added here; OnAnimationComplete comes from the loop script once the
                // animation ends.
                scriptItemCollection.Add(new ScriptCommand(commandString));
            }
            else
            {
                // "Play" is the only action this node registers.
                throw new ApplicationException("Unrecognised action name");
            }

            return scriptItemCollection;
        }

        /// <summary>
        /// Build a serialisable save data object for this instance
        /// </summary>
        /// <returns>The save data object</returns>
        public override LogicNodeSaveData BuildSaveData(IEnumerable<Wire> logicWires)
        {
            // flagID is not among the saved values, which is why the loading constructor assigns a
            // new one.
            return new LogicNodeSaveData(this.Name, GetNodeTypeName(), this.GetType(), this.Events, this.Actions, this.Properties, versionNumber,
                new Point(this.Centre.X, this.Centre.Y), backBrush.Color, BuildIndexedConnections(logicWires));
        }

        /// <summary>
        /// Validates that the node is valid.
        /// </summary>
        /// <returns>Whether the node is valid</returns>
        public override bool Validate(JourneyExporter.Platform platform, string sceneName, IReport report)
        {
            bool valid = true;

            // Both checks always run, so the report collects every problem instead of stopping at
            // the first.
            if (!NodeValidator.IsEntityNameValid(sceneName, entityProperty, this, report))
            {
                valid = false;
            }

            if (!NodeValidator.IsAnimationResourceValid(sceneName, animationResourceProperty, this, report))
            {
                valid = false;
            }

            return valid;
        }

        /// <summary>
        /// Gets the family that this type of node belongs to.
        /// Must be overridden in all deriving classes.
        /// </summary>
        /// <returns>The node family.</returns>
        public static NodeFamily.Type GetNodeFamilyType()
        {
            return NodeFamily.Type.InputOutput;
        }

        /// <summary>
        /// Get the description of what this node does.
        /// Must be overridden in all deriving classes.
        /// </summary>
        /// <returns>The string description</returns>
        public static string GetNodeDescription()
        {
            return "This node is used to play the specified animation on the specified character entity.";
        }

        /// <summary>
        /// Indicates the action type for the logic node. This type may not be overloaded
        /// since it is a static method. Control nodes represent actions that happen as a
        /// direct result of someone explicitly calling the action. Listen nodes represent
        /// actions that respond to world events and such that happen without someone calling
        /// an action (eg. when a character is selected).
        /// </summary>
        public static LogicNode.ActionType GetNodeActionType()
        {
            // Listen, because OnAnimationComplete fires from the per-frame check when the
            // animation ends, not directly from the Play call.
            return ActionType.Listen;
        }

        /// <summary>
        /// Get the type name.
        /// </summary>
        /// <returns>Type name</returns>
        public static string GetNodeTypeName()
        {
            return "Play animation";
        }
    }
}
