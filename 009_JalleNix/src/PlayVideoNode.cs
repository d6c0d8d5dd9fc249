/*
 * Defines a logic node that plays a video on a chosen scene entity. The constructor registers an
 * "Entity" property limited to video objects, and the saved-data constructor looks that property
 * up again by the same name. On export, the "Play" action becomes a PlayVideo command that takes
 * the video ID variable resolved from the variable collection, followed by the node's "Complete"
 * event. Validation checks the entity name first and checks the video reference only when the name
 * is valid.
 */
using System;
using System.Collections.Generic;
using TalraTec;
using Dratavex.IO;
using Dratavex.Error;
using System.Drawing;
using Dratavex.Resource;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;

namespace JalleNix
{
    [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    public class PlayVideoNode : LogicNode
    {
        private EntityProperty entityProperty;

        public PlayVideoNode(LogicDatabase logicDatabase, Point pos, string name)
            : base(logicDatabase, pos, name, 1)
        {
            Actions.Add("Play");
            Events.Add("Complete");
            // Restricting the allowed types to VideoObject limits which entities can be picked for
            // this property.
            entityProperty = new EntityProperty("Entity", new List<EntityProperty.AllowedType> { EntityProperty.AllowedType.VideoObject });
            RegisterProperty(entityProperty);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public PlayVideoNode(LogicDatabase logicDatabase, LogicNodeSaveData savedData) : base(logicDatabase, savedData) 
        {
            // Must use the same "Entity" key as the constructor above, or the lookup will not find
            // the restored property.
            entityProperty = (EntityProperty)GetProperty("Entity");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override ScriptItemCollection GetActionScriptItems(JourneyExporter.Platform platform, string actionName, VariableCollection variableCollection, LogicDatabase flattenedDatabase)
        {
            Dratavex.Utils.HierarchicalStringBuilder exitStringBuilder = new Dratavex.Utils.HierarchicalStringBuilder();

            ScriptItemCollection scriptItems = new ScriptItemCollection();

            string entityName;

            // Resolves the exported ID variable for the entity named by the property.
            Variable entityIDVariable = variableCollection.GetEntityIDVariable(entityProperty.PublishableEntityName);

            entityName = entityIDVariable.Name;

            // The command refers to the video by the variable's name, giving for example a line
            // like "PlayVideo( someVideoVar )".
            string videoID = (string)variableCollection.GetVideoIDVariable(entityProperty.VideoID).Name;
            exitStringBuilder.AddLine("PlayVideo( {0} )", videoID);

            // The command comes before the Complete event, so wiring off Complete is exported
            // after the play command.
            scriptItems.Add(new ScriptCommand((string)exitStringBuilder.String));

            // The action name is not checked, so any action name produces these same two items.
            scriptItems.Add(new ScriptEvent(this, "Complete"));

            return scriptItems;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override LogicNodeSaveData BuildSaveData(IEnumerable<Wire> logicWires)
        {
            return new LogicNodeSaveData(Name, GetNodeTypeName(), GetType(), Events, Actions, Properties, versionNumber, new Point(Centre.X, Centre.Y), backBrush.Color, BuildIndexedConnections(logicWires));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool Validate(JourneyExporter.Platform platform, string sceneName, IReport report)
        {
            bool isDataValid = true;

            // Checks run in order: an invalid entity name gives false without the video reference
            // being checked. Otherwise the result is the video-reference check.
            if ( NodeValidator.IsEntityNameValid(sceneName, entityProperty, this, report))
            {
                isDataValid =  NodeValidator.IsEntityVideoRefValid(sceneName, entityProperty, this, report);
            }
            else
            {
                isDataValid = false;
            }

            return isDataValid;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static NodeFamily.Type GetNodeFamilyType()
        {
            return NodeFamily.Type.InputOutput;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetNodeDescription()
        {
            return "This node is used to play a specified video on the specified object";
        }

        public EntityProperty EntityProperty
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return entityProperty; }
            
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { entityProperty = value; }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ActionType GetNodeActionType()
        {
            return ActionType.Control;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetNodeTypeName()
        {
            return "Play Video";
        }
    }
}
