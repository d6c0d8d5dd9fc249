/*
 * Defines a cut-scene logic node that clears a camera's look-at target. It has one action,
 * "Select", one event, "OnComplete", and one property, a camera entity. When script is generated,
 * Select emits a ClearEntityToLookAt command naming the camera's override ID variable and then
 * raises OnComplete. Validation checks only the camera entity name against the scene.
 */
using System.Collections.Generic;
using TalraTec;
using System.Drawing;
using static JalleNix.JourneyExporter;
using Dratavex.Maths;
using Dratavex.Error;
using Dratavex.IO;

namespace JalleNix
{
    class ClearCameraLookAtNode : LogicNode
    {
        EntityProperty cameraProperty;

        /// <summary>
        /// Registers the "Camera" property and limits it to camera entities; the restoring
        /// constructor finds it again by this same name.
        /// </summary>
        public ClearCameraLookAtNode(LogicDatabase logicDatabase, Point pos, string name)
            : base(logicDatabase, pos, name, 1)
        {
            Actions.Add("Select");
            Events.Add("OnComplete");
            cameraProperty = new EntityProperty("Camera", new List<EntityProperty.AllowedType> { EntityProperty.AllowedType.Camera });
            RegisterProperty(cameraProperty);
        }

        public ClearCameraLookAtNode(LogicDatabase logicDatabase, LogicNodeSaveData savedData)
            : base(logicDatabase, savedData)
        {
            // The property saved as "Camera" is cast back to EntityProperty; if it was saved as
            // another type, the cast throws.
            cameraProperty = (EntityProperty)GetProperty("Camera");
        }

        public override ScriptItemCollection GetActionScriptItems(Platform platform, string actionName,
            VariableCollection variableCollection, LogicDatabase flattenedDatabase)
        {
            ScriptItemCollection scriptItems = new ScriptItemCollection();

            if (actionName == "Select")
            {
                // ClearCameraLookAtNode takes its parameters from the global variables
                object cameraOverrideNameOb = variableCollection.GetCameraOverrideIDVariable(cameraProperty.PublishableEntityName).Name;

                // The argument is the name of the camera's override ID variable, taken from the
                // variable collection, so the command refers to the camera through that variable.
                scriptItems.Add(new ScriptCommand(string.Format("ClearEntityToLookAt( {0} )\r\n", cameraOverrideNameOb)));
            }
            else
            {
                // Any action other than "Select" throws here, so no OnComplete item is ever added
                // for it.
                throw new System.ApplicationException("Unrecognised action name");
            }

            scriptItems.Add(new ScriptEvent(this, "OnComplete"));

            return scriptItems;
        }


        public override LogicNodeSaveData BuildSaveData(IEnumerable<Wire> logicWires)
        {
            return new LogicNodeSaveData(Name, GetNodeTypeName(), this.GetType(), Events, Actions, this.Properties,
                versionNumber, new Point(Centre.X, Centre.Y), backBrush.Color, BuildIndexedConnections(logicWires));
        }

        public override bool Validate(Platform platform, string sceneName, IReport report)
        {
            bool validated = true;
            // The ternary can only lower validated to false, so one failed check is kept even if
            // more checks are added after it in the same way.
            validated = !NodeValidator.IsEntityNameValid(sceneName, cameraProperty, this, report) ? false : validated;

            return validated;
        }

        public EntityProperty CameraEntity
        {
            get { return cameraProperty; }
        }

        public static NodeFamily.Type GetNodeFamilyType()
        {
            return NodeFamily.Type.CutScene;
        }

        public static string GetNodeDescription()
        {
            return @"This node is used to pan the specified camera's focus back to the " +
                        "camera's original focus.";
        }

        public static ActionType GetNodeActionType()
        {
            return ActionType.Control;
        }


        public static string GetNodeTypeName()
        {
            return "Clear camera look at";
        }
    }
}
