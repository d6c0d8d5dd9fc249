/*
 * Defines a cut-scene logic node whose single "Select" action switches the active camera and then
 * raises "OnComplete". One constructor builds a fresh node and registers its actions, event and
 * camera property; the other rebuilds the node from save data and looks the property up again by
 * name. At export, GetActionScriptItems turns the chosen camera into a SetCamera script command,
 * Validate checks the camera entity name against the scene, and BuildSaveData packs the node's
 * state for storage. The static methods describe the node type without needing an instance.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using TalraTec;
using Dratavex.Error;
using Dratavex.IO;


namespace JalleNix
{
    class CameraSelectNode : LogicNode
    {
        /// <summary>
        /// Shared by both constructors and read by export and validation; it holds the camera
        /// entity the node switches to.
        /// </summary>
        EntityProperty cameraProperty;

        public CameraSelectNode(LogicDatabase logicDatabase, Point pos, string name)
            : base(logicDatabase, pos, name, 1)
        {
            // "Select" must match the name tested in GetActionScriptItems, or that action throws.
            Actions.Add("Select");
            Events.Add("OnComplete");
            // The property accepts both ordinary cameras and player cameras, which is why export
            // handles the two built-in player camera names separately.
            cameraProperty = new EntityProperty("Camera", new List<EntityProperty.AllowedType> { EntityProperty.AllowedType.Camera, EntityProperty.AllowedType.PlayerCamera });
            RegisterProperty(cameraProperty);
        }

        /// <summary>
        /// Save data carries the registered properties, so the camera property is fetched back by
        /// the same "Camera" name used when it was registered.
        /// </summary>
        public CameraSelectNode(LogicDatabase logicDatabase, LogicNodeSaveData savedData) : base(logicDatabase, savedData)
        {
            // Get the properties
            cameraProperty = (EntityProperty)GetProperty("Camera");
         }

        public override ScriptItemCollection GetActionScriptItems(JourneyExporter.Platform platform, string actionName, VariableCollection variableCollection, LogicDatabase flattenedDatabase)
        {
            ScriptItemCollection retVal = null;

            // Identify the action and create an appropriate script entry
            if (actionName == "Select")
            {
                // An override ID variable is checked first, so it takes precedence over every
                // other branch, including the built-in player camera names.
                if (variableCollection.DoesCameraOverrideIDVariableExist(cameraProperty.PublishableEntityName))
                {
                    Variable idVariable = variableCollection.GetCameraOverrideIDVariable(cameraProperty.PublishableEntityName);

                    // Select the specified camera
                    retVal = new ScriptItemCollection();
                    // The command passes the variable's name, not its value, so the camera is
                    // resolved when the script runs.
                    retVal.Add(new ScriptCommand(string.Format("SetCamera( {0} )\r\n", idVariable.Name)));
                    
                    // Add a completion event
                    retVal.Add(new ScriptEvent(this, "OnComplete"));
                }
                else
                {
                    // Select the specified camera
                    retVal = new ScriptItemCollection();

                    // Is this one of the built in cameras?
                    if (cameraProperty.EntityName == "1st Person Player Camera")
                    {
                        // Built-in player cameras have no entity ID variable and are addressed
                        // through fixed global names; for example "3rd Person Player Camera"
                        // yields "SetCamera( g_followCameraEntity )" followed by a CR/LF.
                        retVal.Add(new ScriptCommand(string.Format("SetCamera( g_firstPersonCameraEntity )\r\n", cameraProperty.EntityName)));
                    }
                    else if (cameraProperty.EntityName == "3rd Person Player Camera")
                    {
                        retVal.Add(new ScriptCommand(string.Format("SetCamera( g_followCameraEntity )\r\n", cameraProperty.EntityName)));
                    }
                    else
                    {
                        // Get the id variable referring to the continuity item id
                        string entityIDString = variableCollection.GetEntityIDVariable(cameraProperty.PublishableEntityName).Name;
                        // Any other camera is addressed through the entity ID variable looked up
                        // by its publishable name.
                        retVal.Add(new ScriptCommand(string.Format("SetCamera( {0} )\r\n", entityIDString)));
                    }

                    // Add a completion event
                    retVal.Add(new ScriptEvent(this, "OnComplete"));
                }
            }
            else
            {
                // Only "Select" is handled, so any other action name stops the export with an
                // exception.
                throw new ApplicationException("Unrecognised action name");
            }

            // Return the result
            return retVal;
        }


        /// <summary>
        /// The node's centre is copied into a new Point, and its wires are turned into indexed
        /// connections so the links can be stored with the node.
        /// </summary>
        public override LogicNodeSaveData BuildSaveData(IEnumerable<TalraTec.Wire> logicWires)
        {
            // Build the save data
            return new LogicNodeSaveData(Name, GetNodeTypeName(), this.GetType(), Events, Actions, Properties, versionNumber, new Point(Centre.X, Centre.Y), backBrush.Color, this.BuildIndexedConnections(logicWires));
        }

        /// <summary>
        /// The node is valid only if its camera entity name passes the shared validator for this
        /// scene; any problems are written to the report.
        /// </summary>
        public override bool Validate(JourneyExporter.Platform platform, string sceneName, IReport report)
        {
            bool retVal = true;

            // Validate entity properties
            if (NodeValidator.IsEntityNameValid(sceneName, cameraProperty, this, report) == false)
            {
                retVal = false;
            }
            
            // Return the result
            return retVal;
        }

        public static NodeFamily.Type GetNodeFamilyType()
        {
            return NodeFamily.Type.CutScene;
        }

        public static string GetNodeDescription()
        {
            return "This node is used to change the current camera.";
        }

        public static LogicNode.ActionType GetNodeActionType()
        {
            return ActionType.Control;
        }

        public static string GetNodeTypeName()
        {
            return "Camera select";
        }
    }
}
