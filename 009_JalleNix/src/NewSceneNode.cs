/*
 * A logic node that makes an exported script load another scene of the journey. It offers one
 * action, "Enable", and one scene property. Exporting that action produces a single LoadWorld
 * command built from the current journey file's name and the chosen scene name. Validation checks
 * only the scene reference, and the static members give the node's family, action type,
 * description and display name.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using System.Drawing;

using Dratavex.Maths;
using Dratavex.Error;
using Dratavex.Utils;
using Dratavex.IO;

using TalraTec;

namespace JalleNix
{
  public class NewSceneNode : LogicNode
  {
    private SceneProperty    sceneProperty;
    
    public NewSceneNode(LogicDatabase logicDatabase, Point pos, string name)
      : base(logicDatabase, pos, name, 1)
    {
      Actions.Add("Enable");
      // The property is registered under the name "Scene", which the loading constructor later
      // looks up, so the two strings must stay equal.
      sceneProperty = new SceneProperty("Scene");
      RegisterProperty(sceneProperty);
    }

    public NewSceneNode(LogicDatabase logicDatabase, LogicNodeSaveData savedData)
      : base(logicDatabase, savedData)
    {
      // Reuses the property rebuilt from the saved data; the cast throws if the stored "Scene"
      // property is of another type.
      sceneProperty = (SceneProperty)GetProperty("Scene");
    }

    /// <summary>
    /// Return the commands for the Script
    /// </summary>
    public override ScriptItemCollection GetActionScriptItems(
      JourneyExporter.Platform  platform, 
      string                    actionName,
      VariableCollection        variableCollection,
      LogicDatabase             flattenedDatabase)
    {
      // Output a script command
      ScriptItemCollection items = new ScriptItemCollection();
      string   command;
      switch (actionName)
      {
        case "Enable":
          // For a journey file named "Trip" and a scene named "Hall", this yields LoadWorld(
          // "Trip/Hall" ).
          command = String.Format("LoadWorld( \"{0}/{1}\" )", MainForm.CurrentJourneyFile.Name, sceneProperty.SceneName);
          break;

        default:
          // Any action name other than "Enable" raises an exception instead of returning an empty
          // script.
          throw new ApplicationException("Unrecognised action name");
      }

      // Add the command to the script items
      items.Add(new ScriptCommand(command));
      return items;
    }    
    
    public override LogicNodeSaveData BuildSaveData(IEnumerable<Wire> logicWires)
    {
      // The saved data holds the node's centre, background colour and version number, plus its
      // wire connections in indexed form.
      return new LogicNodeSaveData(Name, GetNodeTypeName(), GetType(), 
                                    Events, Actions, Properties, 
                                    versionNumber, new Point(Centre.X, Centre.Y),
                                    backBrush.Color, BuildIndexedConnections(logicWires));
    }

    public override bool Validate(JourneyExporter.Platform platform, string sceneName, IReport report)
    {
      // Check that the nodes are okay
      bool isValid = true;

      // Make sure that the scene reference is valid
      isValid &= NodeValidator.IsSceneRefValid(sceneName, sceneProperty, this, report);

      return isValid;
    }  

    static public NodeFamily.Type GetNodeFamilyType()
    {
      return NodeFamily.Type.SceneLimits;
    }

    static public string GetNodeDescription()
    {
      return "This node is used to load up any other scene in the journey.";
    }

    static public ActionType GetNodeActionType()
    {
      return ActionType.Termination;
    }

    static public string GetNodeTypeName()
    {
      return "Jump to scene";
    }
  }  
}
