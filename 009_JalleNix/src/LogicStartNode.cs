/*
 * Defines the node that marks where a scene's logic begins: it has no properties and a single
 * OnStart event. Exporting its LogicStart action yields nothing but that event, so the export of
 * the entry point consists only of firing OnStart. The static methods classify it as a
 * scene-limits control node available only in root logic. Validate accepts every node, and
 * BuildSaveData stores the same fields as other nodes.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;

using Dratavex.Resource;
using Dratavex.Asset;
using Dratavex.IO;
using Dratavex.Error;
using Dratavex.Engine;
using Dratavex.Maths;

using TalraTec;

namespace JalleNix
{
    /// <summary>
    /// The logic node class that represents the scene "Start" record.
    /// </summary>
    public class LogicStartNode : LogicNode
    {
        /// <summary>
        /// Non-inherited constructors.
        /// </summary>
        public LogicStartNode(LogicDatabase logicDatabase, Point pos, String name)
            : base(logicDatabase, pos, name, 1)
        {
            // Only a new node adds OnStart; the save-state constructor below adds no events
            // itself.
            Events.Add("OnStart");
        }

        /// <summary>
        /// Save state constructor
        /// </summary>
        public LogicStartNode(LogicDatabase logicDatabase, LogicNodeSaveData savedData)
            : base(logicDatabase, savedData)
        {
        }

        /// <summary>
        /// Returns the list of script items for the named action of this LogicNode.
        /// </summary>
        public override ScriptItemCollection GetActionScriptItems(JourneyExporter.Platform platform,
                    String actionName, VariableCollection variableCollection,
                    LogicDatabase flattenedDatabase)
        {
            ScriptItemCollection scriptItemCollection;
            switch (actionName)
            {
                // The accepted name is LogicStart, which neither constructor adds to Actions;
                // calling with any other name throws.
                case "LogicStart":
                    scriptItemCollection = new ScriptItemCollection();
                    // The list holds only the OnStart event, with no script commands before it.
                    scriptItemCollection.Add(new ScriptEvent(this, "OnStart"));
                    break;
                default:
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
            // Stores the name, type name, events, actions, properties, centre position and
            // background colour, plus the indexed connections built from logicWires.
            return new LogicNodeSaveData(Name, GetNodeTypeName(), GetType(), Events,
                Actions, Properties, versionNumber, new Point(Centre.X, Centre.Y),
                backBrush.Color, BuildIndexedConnections(logicWires));
        }

        public override Boolean Validate(JourneyExporter.Platform platform, String sceneName, IReport report)
        {
            return true;
        }

        public static NodeFamily.Type GetNodeFamilyType() { return NodeFamily.Type.SceneLimits; }
        public static String GetNodeDescription()
        {
            return "This node marks the entry point for the scene logic.";
        }
        /// <summary>
        /// Limits this entry-point node to the root logic.
        /// </summary>
        public static Availability GetAvailability() { return Availability.RootLogicOnly; }
        public static ActionType GetNodeActionType() { return ActionType.Control; }
        public static String GetNodeTypeName() { return "Scene start"; }
    }
}
