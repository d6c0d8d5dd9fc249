using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using static JalleNix.JourneyExporter;
using TalraTec;
using Dratavex.Error;
using Dratavex.IO;

namespace JalleNix
{
    /// <summary>
    /// A group node allows other nodes to be grouped into a black-box.
    /// 
    /// The action property points towards a local logic database.
    /// The hosting flat database has the logic-remote nodes altered
    /// to directly connect to nodes in the local database.
    /// The local database can be opened by double clicking on this node,
    /// but this node does not actually allow changing the connections
    /// directly in the local database (that will result in a warning).
    /// </summary>
    public class LogicGroupNode : LogicNode
    {
        #region Fields
        LogicGroupProperty logicGroupProperty;
        #endregion

        #region Constructed properties
        /// <summary>
        /// The data manager this node is linked to.
        /// </summary>
        public LogicDatabase DataManager
        {
            get { return logicGroupProperty.LogicDatabase; }
            set { logicGroupProperty.LogicDatabase = value; }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Creates a new, empty LogicGroupNode with a local database of its own.
        /// </summary>
        public LogicGroupNode(LogicDatabase logicDatabase, Point pos, string name)
            : base(logicDatabase, pos, name, 1)
        {
            Actions.Add("StartGroup");
            Events.Add("OnComplete");
            logicGroupProperty = new LogicGroupProperty("Logic Group",
                new LogicDatabase(logicDatabase.InteractionManager, logicDatabase.NodeColourManager, logicDatabase.LogicContext), name);
            RegisterProperty(logicGroupProperty);
        }

        /// <summary>
        /// Creates a new LogicGroupNode given a LogicGroupNodeSaveData retrieved
        /// from loading a save file from disk.
        /// </summary>
        /// <param name="logicDatabase">The database containing this node.</param>
        /// <param name="savedData">Saved data previously loaded from file.</param>
        public LogicGroupNode(LogicDatabase logicDatabase, LogicNodeSaveData savedData)
            : base(logicDatabase, savedData)
        {
            // The property is looked up by its display name, so renaming "Logic Group" elsewhere
            // leaves this field null and the DataManager and Name accessors then throw.
            logicGroupProperty = (LogicGroupProperty)this.GetProperty("Logic Group");
        }
        #endregion

        /// <summary>
        /// Only "StartGroup" is accepted; any other action name throws, so renaming the action must
        /// be matched here.
        /// </summary>
        public override ScriptItemCollection GetActionScriptItems
            (Platform platform, string actionName, VariableCollection variableCollection, LogicDatabase flattenedDatabase)
        {
            ScriptItemCollection scriptCode = new ScriptItemCollection();
            switch (actionName)
            {
                // No script commands are emitted for the group itself; only the OnComplete event
                // below is produced.
                case "StartGroup":
                    
                    break;
                default:
                    throw new ApplicationException("Unrecognised action name");
            }
            // OnComplete is always appended last, after any commands, so connected nodes run once
            // this node's script has been emitted.
            scriptCode.Add(new ScriptEvent(this, "OnComplete"));
            return scriptCode;
        }

        public override LogicNodeSaveData BuildSaveData(IEnumerable<Wire> logicWires)
        {
            // Save data is built from the current name, type, position, colour and wire
            // connections; all of these are restored by the loading constructor.
            return new LogicNodeSaveData(Name,
                GetNodeTypeName(), GetType(),
                Events, Actions, Properties,
                versionNumber,
                new Point(Centre.X, Centre.Y),
                backBrush.Color,
                BuildIndexedConnections(logicWires));
        }

        /// <summary>
        /// Always reports the node as valid; nothing is written to the report.
        /// </summary>
        public override bool Validate(Platform platform, string sceneName, IReport report)
        {
            bool isValid = true;

            return isValid;
        }

        #region Public static summaries
        /// <summary>
        /// Gets whether this node is an InputOutput or a PureLogic type.
        /// </summary>
        /// <returns>The type of this node.</returns>
        public static NodeFamily.Type GetNodeFamilyType()
        {
            return NodeFamily.Type.PureLogic;
        }
        /// <summary>
        /// Gets a brief description of what this node does.
        /// </summary>
        /// <returns>The description string.</returns>
        public static string GetNodeDescription()
        {
            return "This node is used to group other logic nodes together.";
        }
        /// <summary>
        /// Gets whether this node is an Action or Control type.
        /// </summary>
        /// <returns>The type of this node.</returns>
        public static ActionType GetNodeActionType()
        {
            return ActionType.Control;
        }
        /// <summary>
        /// Gets the name associated with this node type.
        /// </summary>
        /// <returns>The name of this node type.</returns>
        public static string GetNodeTypeName()
        {
            return "Logic group";
        }
        #endregion

        #region Overriden Name property
        public override string Name
        {
            get { return base.Name; }
            // The group property's name is kept in step with the node's name on every assignment,
            // so the two never diverge after a rename.
            set { base.Name = value; logicGroupProperty.GroupName = value; }
        }
        /// <summary>
        /// Gets a reference to the logic group property of this node.
        /// </summary>
        public LogicGroupProperty LogicGroupProperty
        {
            get { return logicGroupProperty; }
        }
        #endregion
    }
}
