/*
 * Defines a logic node that sets a character's idle animation by pairing an animation resource
 * property with an entity property. The kinds of entity allowed depend on the resource type. When
 * the resource changes, OnAnimationResourceChanged compares the file extensions of the new and
 * previous resource names and rebuilds the entity property only when the type switches, keeping
 * the previous name in oldResourceName. On export, the Set action resolves the entity and
 * animation ID variables and emits script that sets the idle animation. If the entity is idle, the
 * script also cycles its state machine back into Idle, and then OnSet is raised.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using Dratavex.IO;
using TalraTec;
using Dratavex.Error;
using Dratavex.Maths;
using Dratavex.Utils;

using static JalleNix.JourneyExporter;

namespace JalleNix
{
    public class SetIdleAnimationNode : LogicNode
    {
        private AnimationResourceProperty animationResourceProperty;
        private EntityProperty entityProperty;
        /// <summary>
        /// Holds the name of the last resource seen, which is compared by extension. It is empty
        /// when nothing has been chosen, so the first selection always rebuilds the entity
        /// property, because "" contains neither extension.
        /// </summary>
        private string oldResourceName;

        public SetIdleAnimationNode(LogicDatabase logicDatabase, Point pos, string name)
            : base(logicDatabase, pos, name, 2)
        {
            oldResourceName = "";
            Actions.Add("Set");
            Events.Add("OnSet");
            animationResourceProperty = new AnimationResourceProperty("Animation Resource");
            animationResourceProperty.OnAnimationResourceChanged += new AnimationResourceProperty.AnimationResourceChanged(OnAnimationResourceChanged);
            RegisterProperty(animationResourceProperty);
            entityProperty = new EntityProperty("Entity", new List<EntityProperty.AllowedType> { EntityProperty.AllowedType.NPC });
            RegisterProperty(entityProperty);
        }

        public SetIdleAnimationNode(LogicDatabase logicDatabase, LogicNodeSaveData savedData)
            : base(logicDatabase, savedData)
        {
            animationResourceProperty = (AnimationResourceProperty)GetProperty("Animation Resource");
            // Subscribes the loaded property so that later resource changes still reach
            // OnAnimationResourceChanged.
            animationResourceProperty.OnAnimationResourceChanged += new AnimationResourceProperty.AnimationResourceChanged(OnAnimationResourceChanged);
            entityProperty = (EntityProperty)GetProperty("Entity");
            // Seeds the previous name from the loaded selection, so a later switch to a resource
            // of the same type keeps the existing entity property.
            oldResourceName = animationResourceProperty.SelectedResourceGuid != Guid.Empty ? animationResourceProperty.ToString() : "";
        }

        #region Callback methods
        /// <summary>
        /// Example: with old "walk.anim" and new "idle.rtm", neither early return matches, so the
        /// entity property is replaced by one that allows only SelrovelCharacter; with old "a.rtm"
        /// and new "b.rtm", only oldResourceName is updated.
        /// </summary>
        private void OnAnimationResourceChanged(string newAnimationResource)
        {
            // If both sets of animations are the same type don't change the dropdown box
            if (newAnimationResource.Contains(".rtm") && oldResourceName.Contains(".rtm"))
            {
                oldResourceName = newAnimationResource;
                return;
            }

            if (newAnimationResource.Contains(".anim") && oldResourceName.Contains(".anim"))
            {
                oldResourceName = newAnimationResource;
                return;
            }

            // The old entity property is unregistered before its replacement is registered under
            // the same name. The replacement is built from scratch, so the previously chosen
            // entity is not copied over.
            UnregisterProperty(entityProperty);

            // A new animation resource has been selected, if it is a Havok one allow selrovel characters in the entity selection,
            // otherwise allow NPCs
            List<EntityProperty.AllowedType> allowedTypes = new List<EntityProperty.AllowedType>();

            if (newAnimationResource.Contains(".rtm"))
            {
                allowedTypes.Add(EntityProperty.AllowedType.SelrovelCharacter);
            }
            else
            {
                allowedTypes.Add(EntityProperty.AllowedType.NPC);
            }

            entityProperty = new EntityProperty("Entity", allowedTypes);
            RegisterProperty(entityProperty);

            oldResourceName = newAnimationResource;
        }

        #endregion

        #region LogicNode Methods

        public override ScriptItemCollection GetActionScriptItems(JourneyExporter.Platform platform, string actionName, VariableCollection variableCollection, LogicDatabase flattenedDatabase)
        {
            ScriptItemCollection scriptItems = null;

            string entityIDVariableName = "";
            string animationIDVariableName = "";
            string animationCommand = "";

            scriptItems = new ScriptItemCollection();

            // Both ID variables are resolved before the action name is checked.
            entityIDVariableName = variableCollection.GetEntityIDVariable(entityProperty.PublishableEntityName).Name;
            animationIDVariableName = variableCollection.GetAnimationIDVariableFromGuid(animationResourceProperty.SelectedResourceGuid).Name;

            if (actionName == "Set")
            {
                animationCommand = "";
                animationCommand += string.Format("SetActorIdleAnimation( {0}, {1} )\r\n", entityIDVariableName, animationIDVariableName);
                // Only when the entity's FSM state compares equal to "Idle" (a result of 0) is the
                // state set to WalkTo and straight back to Idle, which re-enters Idle after the
                // new idle animation has been set.
                animationCommand += string.Format("\tif ICompareString( GetEntityFSMState( {0} ), \"Idle\" ) = 0\r\n", entityIDVariableName);
                animationCommand += "\t{\r\n";
                animationCommand += string.Format("\t\tSetEntityFSMState( {0}, \"WalkTo\" )\r\n", entityIDVariableName);
                animationCommand += string.Format("\t\tSetEntityFSMState( {0}, \"Idle\" )\r\n", entityIDVariableName);
                animationCommand += "\t}\r\n";

                scriptItems.Add(new ScriptCommand(animationCommand));
                scriptItems.Add(new ScriptEvent(this, "OnSet"));
            }
            else
            {
                throw new ApplicationException("Unrecognised action name");
            }

            return scriptItems;
        }

        public override LogicNodeSaveData BuildSaveData(IEnumerable<Wire> logicWires)
        {
            return new LogicNodeSaveData(Name, GetNodeTypeName(), this.GetType(), base.Events, base.Actions, this.Properties, versionNumber, new Point(Centre.X, Centre.Y), backBrush.Color, BuildIndexedConnections(logicWires));
        }

        public override bool Validate(JourneyExporter.Platform platform, string sceneName, IReport report)
        {
            bool retVal = true;

            if (!NodeValidator.IsEntityNameValid(sceneName, entityProperty, this, report))
            {
                retVal = false;
            }

            // Both checks always run, even after the first one fails, so the report can list both
            // problems.
            if (!NodeValidator.IsAnimationResourceValid(sceneName, animationResourceProperty, this, report))
            {
                retVal = false;
            }

            return retVal;
        }

        public static NodeFamily.Type GetNodeFamilyType()
        {
            return NodeFamily.Type.InputOutput;
        }

        public static string GetNodeDescription()
        {
            return "This node is used to change the idle animation set on the specified character.";
        }

        public static LogicNode.ActionType GetNodeActionType()
        {
            return LogicNode.ActionType.Termination;
        }

        public static string GetNodeTypeName()
        {
            return "Set idle animation";
        }

        #endregion LogicNode Methods
    }
}
