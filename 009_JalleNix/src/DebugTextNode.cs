/*
 * Defines a logic node that, when its Output action is exported, emits a script Print command
 * carrying its Text property and then fires its OnComplete event. A new node registers that
 * action, event and Text property itself. A node rebuilt from save data instead looks the property
 * up by name, so the "Text" name must stay the same in both constructors. BuildSaveData and the
 * static description methods supply what is saved and shown for the node, and Validate accepts
 * every node.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Collections;
using System.Web;
using System.Web.UI;

using Dratavex.Resource;
using Dratavex.Asset;
using Dratavex.IO;
using Dratavex.Error;
using Dratavex.Engine;

using TalraTec;

namespace JalleNix
{
    /// <summary>
    /// The logic node class that represents the scene "OutPut" record.
    /// </summary>
    public class DebugTextNode : LogicNode
    {
        /// <summary>
        /// Accessors for node properties
        /// </summary>
        private TextProperty textProperty;
        public DebugTextNode(LogicDatabase logicDatabase, Point pos, string name)
            : base(logicDatabase, pos, name, 1)
        {
            Actions.Add("Output");
            Events.Add("OnComplete");
            textProperty = new TextProperty("Text", "", false, "Debug text");
            RegisterProperty(textProperty);
        }

        /// <summary>
        /// Save state constructor
        /// </summary>
        public DebugTextNode(LogicDatabase logicDatabase, LogicNodeSaveData savedData)
            : base(logicDatabase, savedData)
        {
            // This name must match the one registered in the other constructor so that the
            // restored Text value is found and cast to TextProperty.
            textProperty = (TextProperty)GetProperty("Text");
        }

        public override ScriptItemCollection GetActionScriptItems(JourneyExporter.Platform platform,
                    String actionName, VariableCollection variableCollection,
                    LogicDatabase flattenedDatabase)
        {
            ScriptItemCollection scriptItemCollection;
            switch (actionName)
            {
                case "Output":
                    scriptItemCollection = new ScriptItemCollection();
                    // For example, a Text of Hello produces Print( "Hello" ) followed by a
                    // carriage return and line feed, added ahead of the OnComplete event in the
                    // item list.
                    scriptItemCollection.Add(new ScriptCommand("Print( \""+textProperty.Text+"\" )\r\n"));
                    scriptItemCollection.Add(new ScriptEvent(this, "OnComplete"));
                    break;
                default:
                    // Only "Output" is handled, matching the single action added in the
                    // constructor; any other name throws.
                    throw new ApplicationException("Unrecognised action name");
            }
            return scriptItemCollection;
        }
        /// <summary>
        /// Write the node data to the Save Data structure.
        /// </summary>
        /// <returns>The saved data.</returns>
        public override LogicNodeSaveData BuildSaveData(IEnumerable<Wire> logicWires)
        {
            return new LogicNodeSaveData(Name, GetNodeTypeName(), GetType(), Events,
                Actions, Properties, versionNumber, new Point(Centre.X, Centre.Y),
                backBrush.Color, BuildIndexedConnections(logicWires));
        }

        public override Boolean Validate(JourneyExporter.Platform platform, String sceneName, IReport report)
        {
            // No property is checked, so an empty Text still passes.
            return true;
        }
        public static NodeFamily.Type GetNodeFamilyType() { return NodeFamily.Type.InputOutput; }

        public static String GetNodeDescription()
        {
            return "This node is used to write the specified text to the log.";
        }
        public static ActionType GetNodeActionType() { return ActionType.Control; }
        public static String GetNodeTypeName() { return "Log message"; }
    }
}
