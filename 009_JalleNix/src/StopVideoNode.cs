using System;
using System.Collections.Generic;
using System.Drawing;
using Dratavex.Utils;
using Dratavex.Maths;
using Dratavex.IO;
using Dratavex.Error;
using System.Collections;
using System.Windows.Forms;
using TalraTec;

namespace JalleNix
{
    /// <summary>
    /// Class defined for a node that stops an entities video playing.
    /// </summary>
    public class StopVideoNode : LogicNode
    {
        #region Data Members

        /// <summary>
        /// Property for selecting entity with a video.
        /// </summary>
        private EntityProperty entityProperty;

        #endregion

        public StopVideoNode(LogicDatabase logicDatabase, Point pos, string name)
            : base(logicDatabase, pos, name, 1)
        {
            Actions.Add("Stop");
            Events.Add("Complete");
            entityProperty = new EntityProperty("Entity", new List<EntityProperty.AllowedType> { EntityProperty.AllowedType.VideoObject });
            RegisterProperty(entityProperty);
        }

        /// <summary>
        /// Constructor of the StopVideoNode class.
        /// </summary>
        public StopVideoNode(LogicDatabase logicDatabase, LogicNodeSaveData savedData)
            : base(logicDatabase, savedData)
        {
            // The property is fetched by the name "Entity"; the cast throws if the saved data
            // holds another property type.
            entityProperty = (EntityProperty)GetProperty("Entity");
        }

        /// <summary>
        /// Generates the script items for the action that stops the video.
        /// </summary>
        public override ScriptItemCollection GetActionScriptItems(JourneyExporter.Platform platform, string actionName, VariableCollection variableCollection, LogicDatabase flattenedDatabase)
        {
            HierarchicalStringBuilder code;
            ScriptItemCollection scriptItems;
            string entityVar;

            // The lookup goes by video ID, not entity name, so the video reference must be valid
            // even though the name is also validated.
            entityVar = variableCollection.GetVideoIDVariable(entityProperty.VideoID).Name;

            code = new HierarchicalStringBuilder();
            code.AddLine("StopVideo( {0} )", entityVar);

            // send it.
            scriptItems = new ScriptItemCollection();

            scriptItems.Add(new ScriptCommand(code.String));
            // The action name is never checked, so every action emits StopVideo followed by
            // Complete.
            scriptItems.Add(new ScriptEvent(this, "Complete"));

            return scriptItems;
        }

        /// <summary>
        /// Perform logic link.
        /// </summary>
        /// <size>
        /// TSize(logicWires) == TSize(IndexedConnection)
        /// </size>
        public override LogicNodeSaveData BuildSaveData(IEnumerable<Wire> logicWires)
        {
            return new LogicNodeSaveData
            (
                Name,
                GetNodeTypeName(),
                this.GetType(),
                Events,
                Actions,
                Properties,
                versionNumber,
                new System.Drawing.Point(this.Centre.X, this.Centre.Y),
                backBrush.Color,
                this.BuildIndexedConnections(logicWires)
            );
        }

        /// <summary>
        /// Use to validate data.
        /// </summary>
        public override bool Validate(JourneyExporter.Platform platform, string sceneName, IReport report)
        {
            bool valid;

            valid = true;
            // Both validators always run, so every problem is reported in a single pass.
            valid = NodeValidator.IsEntityNameValid(sceneName, entityProperty, this, report) && valid;

            //You should also validate other data in the node, such as 'variables' file references in addition to this
            valid = NodeValidator.IsEntityVideoRefValid(sceneName, entityProperty, this, report) && valid;

            return valid;
        }

        #region Properties

        /// <summary>
        /// Gets and sets the property used to specify the entity.
        /// </summary>
        public EntityProperty EntityProperty
        {
            get { return this.entityProperty; }
            // Replacing the property after construction changes what later script generation and
            // validation read.
            set { this.entityProperty = value; }
        }

        #endregion

        #region Implementation of abstract methods in LogicNode

        /// <summary>
        /// See LogicNode.GetNodeFamilyType.
        /// </summary>
        public static NodeFamily.Type GetNodeFamilyType()
        {
            return NodeFamily.Type.InputOutput;
        }

        /// <summary>
        /// Brief discription of what this node does
        /// </summary>
        /// <returns>
        /// </returns>
        public static string GetNodeDescription()
        {
            return "This node is used to stop a video playing on a specified entity";
        }

        #endregion

        #region Internal methods in LogicNode

        /// <summary>
        /// See LogicNode.GetNodeActionType.
        /// </summary>
        public static LogicNode.ActionType GetNodeActionType()
        {
            return LogicNode.ActionType.Control;
        }

        /// <summary>
        /// See LogicNode.GetNodeTypeName.
        /// </summary>
        public static string GetNodeTypeName()
        {
            return "Stop Video";
        }

        #endregion
    }
}
