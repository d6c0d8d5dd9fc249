using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.CompilerServices;
using TalraTec;
using Dratavex.Error;
using Dratavex.IO;
using static JalleNix.JourneyExporter;

namespace JalleNix
{
    #region Logic Nodes

    /// <summary>
    /// This node deals with the initialisation of SCORM data.
    /// </summary>
    class InitialiseScormNode : LogicNode
    {
        #region Initialisation

        /// <summary>
        /// Constructor.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public InitialiseScormNode(LogicDatabase logicDatabase, Point pos, string name)
            : base(logicDatabase, pos, name, 1)
        {
            Actions.Add("Start");
            Events.Add("OnComplete");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]

        public InitialiseScormNode(LogicDatabase logicDatabase, LogicNodeSaveData savedData)
            : base(logicDatabase, savedData)
        {
        }
        #endregion

        #region Overridden For Update Saving

        /// <summary>
        /// Used to create node save data.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override LogicNodeSaveData BuildSaveData(IEnumerable<Wire> logicWires)
        {
            // construct the saved data
            return new LogicNodeSaveData
                (
                Name,
                GetNodeTypeName(),
                GetType(),
                Events,
                Actions,
                Properties,
                versionNumber,
                new Point(Centre.X, Centre.Y),
                backBrush.Color,
                BuildIndexedConnections(logicWires)// we need this for completing connections for wires
                );
        }
        #endregion

        #region Overridden For Exporting

        /// <summary>
        /// Returns an array of strings that will be used as the script.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override ScriptItemCollection GetActionScriptItems(Platform platform, string actionName, VariableCollection variableCollection, LogicDatabase logicDatabase)
        {
            // Every handled action adds its commands to this collection, which is returned to the
            // exporter.
            ScriptItemCollection scriptCommands = new ScriptItemCollection();

            switch (actionName)
            {
                case "Start":
                    {   
                        // The first command binds the call text to a script variable and the
                        // second passes that variable to JavaScriptInvoke, so this pair must stay
                        // in this order.
                        scriptCommands.Add(new ScriptCommand("string JavaScriptCommandInitialize := \"doLMSInitialize()\""));
                        scriptCommands.Add(new ScriptCommand("JavaScriptInvoke( JavaScriptCommandInitialize )"));

                        // OnComplete is queued only after the initialise call, so nodes wired to
                        // it run once the SCORM session has been started with the LMS.
                        scriptCommands.Add(new ScriptEvent(this, "OnComplete"));
                    }
                    break;

                default:
                    {
                        // Only "Start" is handled, so any other action name stops the export here
                        // instead of emitting an empty script.
                        throw new System.ApplicationException("Unrecognised action name");
                    }
            }

            return scriptCommands;
        }
        #endregion

        #region Overridden For Validation

        /// <summary>
        /// This function returns true if the node currently is valid else false. Used in validation.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool Validate(Platform platform, string sceneName, IReport report)
        {
            // There are no properties or connections to check, so this node always passes
            // validation and never writes to the report.
            bool isValid = true;

            return isValid;
        }
        #endregion

        #region Listing Node Types

        /// <summary>
        /// This function is used to provide the family name for the this node type.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static NodeFamily.Type GetNodeFamilyType()
        {
            return NodeFamily.Type.InputOutput;
        }


        /// <summary>
        /// This function is used to provide a description for this node type.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetNodeDescription()
        {
            return "This node is used to initialise SCORM data.";
        }


        /// <summary>
        /// This function is used to provide the action type for this node type.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ActionType GetNodeActionType()
        {
            return ActionType.Control;
        }

        /// <summary>
        /// This function is used to get a unique node type name.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetNodeTypeName()
        {
            // This string is also written into the save data by BuildSaveData, so changing it
            // changes the type name stored for every saved node of this kind.
            return "Initialise SCORM";
        }

        #endregion
    }
    #endregion
}
