/*
 * Generates the script commands that show, hide or drive heads-up display elements when a logic
 * graph is exported. The node has one action, "Alter HUD", and one event, "OnComplete". A
 * selection property holds which of fifteen HUD changes to make. At export, GetActionScriptItems
 * reads that selection and emits the matching script text, and it looks up a camera-mask entity
 * variable only when a CameraMaskNode is among the flattened database's connected nodes. Each call
 * that does not throw ends by raising OnComplete, and BuildSaveData together with the loading
 * constructor round-trips the node.
 */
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
    /// A generic node for making changes to the control screen (heads up display) elements.
    /// </summary>
    class HUDControlNode : LogicNode
    {
        #region Fields
        /// <summary>
        /// Holds the chosen HUD change. It is created in the first constructor and recovered by the
        /// name "Action" in the loading constructor.
        /// </summary>
        SelectionProperty actionProperty;
        #endregion

        #region Constructor
        public HUDControlNode(LogicDatabase logicDatabase, Point pos, string name)
            : base(logicDatabase, pos, name, 1)
        {
            Actions.Add("Alter HUD");
            Events.Add("OnComplete");
            // These strings must match the case labels in GetActionScriptItems exactly, since a
            // mismatch falls to the default branch and emits no HUD command. Index 0 makes "Show
            // Radar" the initial choice.
            actionProperty = new SelectionProperty("Action", new string[] { "Show Radar", "Hide Radar", "Show Camera Mask", "Hide Camera Mask", "Show Game Timer", "Hide Game Timer", "Start Game Timer (up)", "Start Game Timer (down)", "Stop Game Timer", "Show Game Score", "Hide Game Score", "Show Player Lives", "Hide Player Lives", "Show Inventory Button", "Hide Inventory Button" }, 0);
            RegisterProperty(actionProperty);
        }

        /// <summary>
        /// Creates a new HUDControlNode given a HUDControlNodeSaveData retrieved
        /// from loading a save file from disk.
        /// </summary>
        /// <param name="logicDatabase">The database containing this node.</param>
        /// <param name="savedData">Saved data previously loaded from file.</param>
        public HUDControlNode(LogicDatabase logicDatabase, LogicNodeSaveData savedData)
            : base(logicDatabase, savedData)
        {
            // The name must equal the one registered in the other constructor. The cast throws
            // InvalidCastException if the loaded property under that name is not a
            // SelectionProperty.
            actionProperty = (SelectionProperty)this.GetProperty("Action");
        }
        #endregion

        /// <summary>
        /// Builds the script for one action. It first checks whether a camera mask exists, then
        /// maps the selected HUD change to commands, and finally appends the OnComplete event.
        /// </summary>
        public override ScriptItemCollection GetActionScriptItems
            (Platform platform, string actionName, VariableCollection variableCollection, LogicDatabase flattenedDatabase)
        {
            Variable cameraMask;
            cameraMask = null;
            // Search for the presence of a camera mask node
            bool hasCameraMask = false;
            // Only the first CameraMaskNode found matters. The loop breaks there after fetching
            // the shared "CameraMask_Entity2DID" variable.
            foreach (LogicNode node in
                flattenedDatabase.ConnectedNodes)
            {
                if (node is CameraMaskNode)
                {
                    hasCameraMask = true;
                    cameraMask = variableCollection.GetEntity2DIDVariable
                        ("CameraMask_Entity2DID");
                    break;
                }
            }
            ScriptItemCollection scriptCode = new ScriptItemCollection();
            switch (actionName)
            {
                case "Alter HUD":
                    // Each selection adds between zero and three commands. For example, "Hide Game
                    // Score" yields the single command ShowGameScore( 0 ).
                    switch ((string)actionProperty.SelectionName)
                    {
                        case "Hide Radar":
                            scriptCode.Add(new ScriptCommand("ShowRadar( 0 )"));
                            break;
                        case "Show Camera Mask":
                            // cameraMask is assigned only when a mask node was found. This check
                            // keeps cameraMask.Name from being read while null, so without a mask
                            // node the show and hide mask cases emit nothing.
                            if (hasCameraMask)
                                scriptCode.Add(new ScriptCommand(string.Format(
                                    "SetEntity2DRender( {0}, 1 )", cameraMask.Name)));
                            break;
                        case "Hide Camera Mask":
                            if (hasCameraMask)
                                scriptCode.Add(new ScriptCommand(string.Format(
                                    "SetEntity2DRender( {0}, 0 )", cameraMask.Name)));
                            break;
                        case "Show Game Timer":
                            scriptCode.Add(new ScriptCommand("ShowGameTimer( 1 )"));
                            break;
                        case "Show Game Score":
                            scriptCode.Add(new ScriptCommand("ShowGameScore( 1 )"));
                            break;
                        case "Hide Game Score":
                            scriptCode.Add(new ScriptCommand("ShowGameScore( 0 )"));
                            break;
                        case "Hide Game Timer":
                            scriptCode.Add(new ScriptCommand("ShowGameTimer( 0 )"));
                            break;
                        case "Start Game Timer (up)":
                            scriptCode.Add(new ScriptCommand("StartGameTimerUp( )"));
                            break;
                        case "Start Game Timer (down)":
                            scriptCode.Add(new ScriptCommand("StartGameTimerDown( )"));
                            break;
                        case "Stop Game Timer":
                            scriptCode.Add(new ScriptCommand("StopGameTimer( )"));
                            break;
                        case "Show Player Lives":
                            scriptCode.Add(new ScriptCommand("ShowPlayerLives( 1 )"));
                            break;
                        case "Hide Player Lives":
                            scriptCode.Add(new ScriptCommand("ShowPlayerLives( 0 )"));
                            break;
                        case "Show Radar":
                            scriptCode.Add(new ScriptCommand("ShowRadar( 1 )"));
                            break;
                        case "Show Inventory Button":
                            // A temporary integer variable receives the entity handle from
                            // GetEntity2D and is then passed to SetEntity2DRender, so the two
                            // commands must stay in this order. The Hide case below reuses this
                            // local because all switch sections share one scope.
                            string reservedInt = variableCollection.GetTempIntVariable().Name;
                            scriptCode.Add(new ScriptCommand(string.Format(
                                "{0} := GetEntity2D( \"_HUDInventoryButton\" )",
                                reservedInt)));
                            scriptCode.Add(new ScriptCommand(string.Format(
                                "SetEntity2DRender( {0}, 1 )", reservedInt)));
                            // Besides toggling rendering, this sets the script global
                            // g_showInventoryButton to 1 when shown; the Hide case sets it to 0.
                            scriptCode.Add(new ScriptCommand("g_showInventoryButton := 1"));
                            break;
                        case "Hide Inventory Button":
                            reservedInt = variableCollection.GetTempIntVariable().Name;
                            scriptCode.Add(new ScriptCommand(string.Format(
                                "{0} := GetEntity2D( \"_HUDInventoryButton\" )",
                                reservedInt)));
                            scriptCode.Add(new ScriptCommand(string.Format(
                                "SetEntity2DRender( {0}, 0 )", reservedInt)));
                            scriptCode.Add(new ScriptCommand("g_showInventoryButton := 0"));
                            break;
                        // An unmatched selection adds no command, but OnComplete is still appended
                        // below.
                        default:
                            break;
                    }
                    break;
                default:
                    // "Alter HUD" is the only action this node registers, so any other name throws
                    // here before OnComplete is added.
                    throw new ApplicationException("Unrecognised action name");
            }
            // Added last so that nodes wired to OnComplete run after the HUD command in the
            // script.
            scriptCode.Add(new ScriptEvent(this, "OnComplete"));
            return scriptCode;
        }

        /// <summary>
        /// Packs the name, type name and type, events, actions, properties, version, centre point,
        /// background colour and the wire connections indexed by BuildIndexedConnections.
        /// </summary>
        public override LogicNodeSaveData BuildSaveData(IEnumerable<Wire> logicWires)
        {
            return new LogicNodeSaveData(Name,
                GetNodeTypeName(), GetType(),
                Events, Actions, Properties,
                versionNumber,
                new Point(Centre.X, Centre.Y),
                backBrush.Color,
                BuildIndexedConnections(logicWires));
        }

        /// <summary>
        /// Performs no checks: it returns true for every platform and scene and writes nothing to
        /// the report.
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
            // Marks the node as InputOutput, and GetNodeActionType below marks it as a Control
            // node.
            return NodeFamily.Type.InputOutput;
        }
        /// <summary>
        /// Gets a brief description of what this node does.
        /// </summary>
        /// <returns>The description string.</returns>
        public static string GetNodeDescription()
        {
            return "This node is used to alter control screen (HUD) elements.";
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
            return "HUD control";
        }
        #endregion
    }
}
