/*
 * Defines a logic node with one action, Stop, that emits script to stop a running flash movie and
 * then raises OnFlashStop. It registers no properties, so Validate has nothing to check and always
 * returns true.
 */
using System;
using System.Collections.Generic;
using Dratavex.IO;
using System.Drawing;
using TalraTec;
using Dratavex.Error;
using static JalleNix.JourneyExporter;
using Dratavex.Utils;

namespace JalleNix
{
    public class StopFlashNode : LogicNode
    {
        public StopFlashNode(LogicDatabase logicDatabase, Point pos, string name)
            : base(logicDatabase, pos, name, 1)
        {
            Actions.Add("Stop");
            Events.Add("OnFlashStop");
        }

        /// <summary>
        /// Adds nothing itself; the actions and events stored by BuildSaveData arrive through
        /// savedData in the base constructor.
        /// </summary>
        public StopFlashNode(LogicDatabase logicDatabase, LogicNodeSaveData savedData)
            : base(logicDatabase, savedData)
        {
        }

        public override ScriptItemCollection GetActionScriptItems(Platform platform, string actionName, VariableCollection variableCollection, LogicDatabase flattenedDatabase)
        {
            ScriptItemCollection retVal = null;
            if (actionName == "Stop")
            {
                // Builds script of the form "if IsFlashRunning() { StopFlashMovie() }", with the
                // call indented one level, so the stop runs only while a movie is playing.
                HierarchicalStringBuilder script = new HierarchicalStringBuilder();
                script.AddLine("if IsFlashRunning()");
                script.AddLine("{");
                script.IncreaseIndent();
                script.AddLine("StopFlashMovie()");
                script.DecreaseIndent();
                script.AddLine("}");

                retVal = new ScriptItemCollection();
                retVal.Add(new ScriptCommand(script.String));               
            }
            else
            {
                // Only Stop is registered, so any other name throws; this also keeps retVal
                // non-null for the event added below.
                throw new ApplicationException("Unrecognised action name");
            }

            // OnFlashStop is raised whether or not a movie was running, since the event sits
            // outside the generated if block.
            retVal.Add(new ScriptEvent(this, "OnFlashStop"));

            return retVal;
        }

        public override LogicNodeSaveData BuildSaveData(IEnumerable<Wire> logicWires)
        {
            return new LogicNodeSaveData(Name, GetNodeTypeName(), this.GetType(), Events, Actions, Properties, versionNumber, new Point(Centre.X, Centre.Y), backBrush.Color, BuildIndexedConnections(logicWires));
        }

        public override bool Validate(Platform platform, string sceneName, IReport report)
        {
            bool retValue = true;

            return retValue;        
        }


        public static NodeFamily.Type GetNodeFamilyType()
        {
            return NodeFamily.Type.InputOutput;
        }
        public static string GetNodeDescription()
        {
            return "This node is used to stop currently running flash movie.";
        }
        public static ActionType GetNodeActionType()
        {
            return ActionType.Control;
        }
        public static string GetNodeTypeName()
        {
            return "Stop flash";
        }
    }
}
