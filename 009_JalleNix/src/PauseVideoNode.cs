using System;
using System.Collections.Generic;
using TalraTec;
using Dratavex.IO;
using Dratavex.Theme;
using System.Drawing;
using Dratavex.Utils;
using Dratavex.Error;

namespace JalleNix
{
    public class PauseVideoNode : LogicNode
    {
        private EntityProperty entityProperty;

        public PauseVideoNode(LogicDatabase logicDatabase, Point pos, string name)
            : base(logicDatabase, pos, name, 1)
        {
            Actions.Add("Pause");
            Events.Add("Complete");
            entityProperty = new EntityProperty("Entity", new List<EntityProperty.AllowedType> { EntityProperty.AllowedType.VideoObject });
            RegisterProperty(entityProperty);
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public PauseVideoNode(LogicDatabase logicDatabase, LogicNodeSaveData savedData)
            : base(logicDatabase, savedData)
        {
            // The cast assumes the saved "Entity" property is an EntityProperty; any other type
            // throws here and the node cannot be built.
            this.entityProperty = (EntityProperty)this.GetProperty("Entity");
        }

        /// <summary>
        /// Get the script items for entered action
        /// </summary>
        public override ScriptItemCollection GetActionScriptItems(JourneyExporter.Platform platform, string actionName, VariableCollection variableCollection, LogicDatabase flattenedDatabase)
        {
            HierarchicalStringBuilder hierarchicalSB;
            ScriptItemCollection scriptItemCollection;

            scriptItemCollection = new ScriptItemCollection();

            hierarchicalSB = new HierarchicalStringBuilder();

            // The script refers to the video through the variable registered for this entity's
            // VideoID, not through the entity name, so the collection must already hold that video
            // variable.
            string VideoVariableName = variableCollection.GetVideoIDVariable(this.entityProperty.VideoID).Name;

            hierarchicalSB.AddLine("PauseVideo( {0} )", VideoVariableName);

            // The pause command goes in before the "Complete" event, so anything wired to Complete
            // runs after the pause has been issued.
            scriptItemCollection.Add(new ScriptCommand(hierarchicalSB.String));
            scriptItemCollection.Add(new ScriptEvent(this, "Complete"));

            return scriptItemCollection;
        }

        /// <summary>
        /// Builds a save data entry for this node instance
        /// </summary>
        public override LogicNodeSaveData BuildSaveData(IEnumerable<Wire> logicWires)
        {
            // The centre is copied into a new Point, so the save data keeps the position the node
            // had when it was saved.
            LogicNodeSaveData node = new LogicNodeSaveData(this.Name, GetNodeTypeName(), this.GetType(), this.Events, this.Actions, this.Properties, versionNumber, new Point(this.Centre.X, this.Centre.Y), this.backBrush.Color, base.BuildIndexedConnections(logicWires));

            return node;
        }

        /// <summary>
        /// Makes sure that this node is properly set up
        /// </summary>
        public override bool Validate(JourneyExporter.Platform platform, string sceneName, IReport report)
        {
            // Both checks always run, so the report gets every problem found, not only the first
            // one.
            bool result;
            // check for valid entity
            result = NodeValidator.IsEntityNameValid(sceneName, this.entityProperty, this, report);
            // check for entity specific requirement
            if (!NodeValidator.IsEntityVideoRefValid(sceneName, this.entityProperty, this, report))
            {
                // A bad video reference fails the node whatever the entity name check returned.
                return false;
            }

            // Reached only when the video reference is valid, so the result here is the entity
            // name check alone.
            return result;
        }

        /// <summary>
        /// Get the node family type of this node
        /// </summary>
        public static NodeFamily.Type GetNodeFamilyType()
        {
            // The family, description, action type and type name are static so they can be read
            // without an instance; GetNodeTypeName also gives the type name written by
            // BuildSaveData.
            return NodeFamily.Type.InputOutput;
        }

        /// <summary>
        /// Get the description of this node
        /// </summary>
        public static string GetNodeDescription()
        {
            return "This node is used to pause a video playing on a specified entity";
        }

        /// <summary>
        /// Gets and sets the entity
        /// </summary>
        public EntityProperty EntityProperty
        {
            get
            {
                return this.entityProperty;
            }
            set
            {
                this.entityProperty = value;
            }
        }

        /// <summary>
        /// Get the action type of this node
        /// </summary>
        public static ActionType GetNodeActionType()
        {
            return ActionType.Control;
        }

        /// <summary>
        /// Get the type name of this node
        /// </summary>
        public static string GetNodeTypeName()
        {
            return "Pause Video";
        }
    }
}
