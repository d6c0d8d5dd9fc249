/*
 * A logic node with the single action "Enable", which ends the current scene when a journey is
 * exported. For that action it emits one script command: a load of the scene that follows the
 * current one in the journey's scene list, or an exit from the world when none follows. It saves
 * its name, position, colour, connections and action list, always passes validation, and reports
 * static metadata about its family, type and description.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using TalraTec;
using static JalleNix.JourneyExporter;
using Dratavex.Error;
using Dratavex.IO;

namespace JalleNix
{
    public class EndCurrentSceneNode : LogicNode
    {
        public EndCurrentSceneNode(LogicDatabase logicDatabase, Point pos, string name)
            : base(logicDatabase, pos, name, 1)
        {
            // "Enable" is the only action name GetActionScriptItems accepts; any other name
            // throws.
            this.Actions.Add("Enable");
        }

        public EndCurrentSceneNode(LogicDatabase logicDatabase, LogicNodeSaveData savedData)
            : base(logicDatabase, savedData)
        {
        }

        public override ScriptItemCollection GetActionScriptItems(JourneyExporter.Platform platform, string actionName, VariableCollection variableCollection, LogicDatabase flattenedDatabase)
        {
            ScriptItemCollection scriptItems = null;

            if (actionName == "Enable")
            {
                scriptItems = new ScriptItemCollection();

                string conversationDir = MainForm.CurrentJourneyFile.Name;
                SceneInfo nextSceneInfo = null;

                // The next scene is chosen by list position: with scenes [A, B, C] and current B,
                // index is 1, which is below 2, so C is loaded; with current C, index 2 is not
                // below 2, so the node emits ExitWorld().
                int index = MainForm.CurrentJourneyFile.SceneFileInfo.IndexOf(ScenePublisher.CurrentSceneInfo);
                if (index < (MainForm.CurrentJourneyFile.SceneFileInfo.Count - 1))
                    nextSceneInfo = MainForm.CurrentJourneyFile.SceneFileInfo[index + 1];

                if (nextSceneInfo != null)
                {

                    // The world path joins the journey file's name and the scene name with a
                    // forward slash, such as "MyJourney/C".
                    string startSceneDir = conversationDir + "/" + nextSceneInfo.SceneName;
                    scriptItems.Add( new ScriptCommand(string.Format("LoadWorld( \"{0}\" )", startSceneDir)) );
                }
                else
                    scriptItems.Add( new ScriptCommand(string.Format("ExitWorld()")) );
            }
            else
                throw new ApplicationException("Unrecognised action name");


            return scriptItems;
        }

        public override LogicNodeSaveData BuildSaveData(System.Collections.Generic.IEnumerable<Wire> logicWires)
        {
            return new LogicNodeSaveData(this.Name, GetNodeTypeName(), this.GetType(), this.Events, this.Actions, this.Properties, versionNumber, new Point(Centre.X, Centre.Y), backBrush.Color, this.BuildIndexedConnections(logicWires));
        }

        /// <summary>
        /// No checks are made, so this node never adds to the report and never fails validation.
        /// </summary>
        public override bool Validate(JourneyExporter.Platform platform, string sceneName, IReport report)
        {
            return true;
        }

        #region meta data

        public static NodeFamily.Type GetNodeFamilyType()
        {
            return NodeFamily.Type.SceneLimits;
        }

        public static string GetNodeDescription()
        {
            return "This node is used to mark the end of the current scene and the move onto the next scene (if appropriate).";
        }

        public static LogicNode.ActionType GetNodeActionType()
        {
            return ActionType.Termination;
        }

        public static string GetNodeTypeName()
        {
            return "Scene end";
        }

        #endregion meta data
    }
}
