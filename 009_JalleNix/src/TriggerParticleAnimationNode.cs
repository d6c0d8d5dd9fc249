/*
 * Builds a logic node that turns its Start action into a script command: it puts a position into
 * g_authoringTempVector and then calls the chosen stock particle effect, followed by the
 * OnComplete event. The first constructor creates a new node and registers the Entity and Effect
 * properties. The second rebuilds a saved node and finds those properties again by the same names,
 * so the names must stay the same in both constructors. Validate checks only the entity, and the
 * static methods describe the node type to the editor.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Design;
using System.Drawing;
using System.Windows.Forms;
using TalraTec;
using Dratavex.IO;
using static JalleNix.JourneyExporter;
using Dratavex.Error;
using Dratavex.Maths;

namespace JalleNix
{
    public class TriggerParticleAnimationNode : LogicNode
    {
        EntityProperty entityProperty;
        /// <summary>
        /// The effect chosen here is matched by exact string in GetActionScriptItems, so each
        /// option must have a branch there with the same spelling.
        /// </summary>
        public SelectionProperty conditionProperty;

        public TriggerParticleAnimationNode(LogicDatabase logicDatabase, Point pos, string name)
            : base(logicDatabase, pos, name, 1)
        {
            Actions.Add("Start");
            Events.Add("OnComplete");
            entityProperty = new EntityProperty("Entity", new List<EntityProperty.AllowedType> { EntityProperty.AllowedType.Marker, EntityProperty.AllowedType.Object, EntityProperty.AllowedType.NPC, EntityProperty.AllowedType.SelrovelCharacter });
            RegisterProperty(entityProperty);
            // The last argument selects index 0, so a new node defaults to "Explosion - Small". An
            // option added here without a matching branch causes a throw when the script is
            // generated.
            conditionProperty = new SelectionProperty("Effect", new string[] { "Explosion - Small", "Explosion - Big", "Steam", "Shockwave - Big", "Shockwave - Small", "Smoke - Downwards", "Smoke - Upwards", "Fire", "Fountain", "Snow", "Rain", "Character Death" }, 0);
            RegisterProperty(conditionProperty);
        }

        public TriggerParticleAnimationNode(LogicDatabase logicDatabase, LogicNodeSaveData savedData)
            : base(logicDatabase, savedData)
        {
            // The properties come back from the saved data by name, and the cast fails if a saved
            // property has a different type.
            entityProperty = (EntityProperty)GetProperty("Entity");
            conditionProperty = (SelectionProperty)GetProperty("Effect");
        }


        public override ScriptItemCollection GetActionScriptItems(Platform platform, string actionName, VariableCollection variableCollection, LogicDatabase flattenedDatabase)
        {
            ScriptItemCollection actionItems = new ScriptItemCollection();

            // "Start" is the only action this node registers.
            if (actionName != "Start")
                throw new ApplicationException("Unrecognised action name");

            string particleString = "";

            // A name found in the scene's marker data is treated as a marker and its stored
            // position is copied. Any other name is treated as an entity, and its current
            // translation is read through its publishable name.
            if (MainForm.CurrentSceneFile.MarkerData.ContainsKey(entityProperty.EntityName))
            {
                string markerName = variableCollection.GetMarkerPositionVariable(entityProperty.EntityName).Name;

                particleString += "CopyVector3( g_authoringTempVector, " + markerName + " )\r\n";
            }

            else
            {
                string entityVariableName = variableCollection.GetEntityIDVariable(entityProperty.PublishableEntityName).Name;

                particleString += "GetEntityTranslation( " + entityVariableName + ", g_authoringTempVector )\r\n";
            }

            // For example, choosing "Fire" on a marker whose position variable is P gives
            // "CopyVector3( g_authoringTempVector, P )" and "StartFire( g_authoringTempVector )"
            // on two lines. Snow and Rain take no argument, but the vector is still filled.
            if (conditionProperty.SelectionName == "Explosion - Small")
                particleString += "ExplosionSmall( g_authoringTempVector )";

            else if (conditionProperty.SelectionName == "Explosion - Big")
                particleString += "ExplosionBig( g_authoringTempVector )";

            else if (conditionProperty.SelectionName == "Steam")
                particleString += "StartSteam( g_authoringTempVector )";

            else if (conditionProperty.SelectionName == "Shockwave - Big")
                particleString += "ShockwaveBig( g_authoringTempVector )";

            else if (conditionProperty.SelectionName == "Shockwave - Small")
                particleString += "ShockwaveSmall( g_authoringTempVector )";

            else if (conditionProperty.SelectionName == "Smoke - Downwards")
                particleString += "StartSmokeDown( g_authoringTempVector )";

            else if (conditionProperty.SelectionName == "Smoke - Upwards")
                particleString += "StartSmokeUp( g_authoringTempVector )";

            else if (conditionProperty.SelectionName == "Fire")
                particleString += "StartFire( g_authoringTempVector )";

            else if (conditionProperty.SelectionName == "Fountain")
                particleString += "StartFountain( g_authoringTempVector )";

            else if (conditionProperty.SelectionName == "Snow")
                particleString += "StartSnow()";

            else if (conditionProperty.SelectionName == "Rain")
                particleString += "StartRain()";


            // Character Death

            else if (conditionProperty.SelectionName == "Character Death")
                particleString += "CharacterDeath( g_authoringTempVector )";

            else
                throw new ApplicationException("Unrecognised condition name");

            // Both generated lines go into a single command because of the embedded \r\n.
            actionItems.Add(new ScriptCommand(particleString));

            // The event comes after the command in the collection, so anything wired to OnComplete
            // follows the effect call.
            actionItems.Add(new ScriptEvent(this, "OnComplete"));


            return actionItems;
        }


        public override LogicNodeSaveData BuildSaveData(IEnumerable<Wire> logicWires)
        {
            // The save data records the node's centre point, its background colour, and its wire
            // connections indexed from the given wires.
            return new LogicNodeSaveData(Name, GetNodeTypeName(), GetType(), Events, Actions, Properties, versionNumber, new Point(Centre.X, Centre.Y), backBrush.Color, BuildIndexedConnections(logicWires));
        }

        public override bool Validate(Platform platform, string sceneName, IReport report)
        {
            // Only the entity is checked. The effect selection is not validated here.
            bool canBuild = true;

            // entity
            if (!NodeValidator.IsEntityNameValid(sceneName, entityProperty, this, report)) { canBuild = false; }

            return canBuild;
        }


        public static NodeFamily.Type GetNodeFamilyType()
        {
            return NodeFamily.Type.InputOutput;
        }

        public static string GetNodeDescription()
        {
            return "Triggers a preset particle animation.";
        }

        public static LogicNode.ActionType GetNodeActionType()
        {
            return ActionType.Control;
        }

        public static string GetNodeTypeName()
        {
            return "Trigger stock particle animation";
        }

    }
}
