/*
 * Defines a logic-diagram node that shakes a chosen camera and turns its settings into script text
 * at export time. A new node registers one Start action, one OnStart event and five properties,
 * while a loaded node fetches those same properties by name. On export, the Start action yields a
 * StartCameraShake command followed by the OnStart event. The loop pass adds one UpdateCameraShake
 * call shared by all instances, guarded by a static flag common to every node. Validation only
 * checks that a camera entity is chosen.
 */
namespace JalleNix
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;
    using Dratavex.Error;
    using Dratavex.IO;
    using Dratavex.Utils;
    using TalraTec;
    using static JalleNix.JourneyExporter;

    /// <summary>
    /// This is a single cut scene node on the logic diagram
    /// </summary>
    public class CameraShakeNode : LogicNode
    {
        private EntityProperty cameraProperty;
        private FloatProperty displacementProperty;
        private FloatProperty speedProperty;
        private FloatProperty dampingProperty;
        private FloatProperty maxDurationProperty;

        public CameraShakeNode(LogicDatabase logicDatabase, Point pos, string name)
            : base(logicDatabase, pos, name, 1)
        {
            // The action and event strings must match the ones GetActionScriptItems compares and
            // emits; renaming Start here alone makes export throw.
            Actions.Add("Start");
            Events.Add("OnStart");
            // The camera may be a scene camera or one of the player cameras, which
            // GetActionScriptItems maps to fixed globals.
            cameraProperty = new EntityProperty("Camera", new List<EntityProperty.AllowedType> { EntityProperty.AllowedType.Camera, EntityProperty.AllowedType.PlayerCamera });
            RegisterProperty(cameraProperty);
            // Each name given here is the key the loading constructor looks up, so the two
            // constructors must stay in step.
            displacementProperty = new FloatProperty("Displacement", 1.0f, 0.0f, 100.0f);
            RegisterProperty(displacementProperty);
            speedProperty = new FloatProperty("Speed", 1.0f, 0.0f, 100.0f);
            RegisterProperty(speedProperty);
            dampingProperty = new FloatProperty("Damping", 0.5f, 0.0f, 1.0f);
            RegisterProperty(dampingProperty);
            maxDurationProperty = new FloatProperty("Max Duration", 1.0f, 0.0f, 60.0f);
            RegisterProperty(maxDurationProperty);
        }

        public CameraShakeNode(LogicDatabase logicDatabase, LogicNodeSaveData savedData)
            : base(logicDatabase, savedData)
        {
            // Properties are fetched by the exact names registered in the other constructor and
            // cast to their concrete types, so a property renamed in one constructor must be
            // renamed in the other.
            cameraProperty = (EntityProperty)GetProperty("Camera");
            displacementProperty = (FloatProperty)GetProperty("Displacement");
            speedProperty = (FloatProperty)GetProperty("Speed");
            dampingProperty = (FloatProperty)GetProperty("Damping");
            maxDurationProperty = (FloatProperty)GetProperty("Max Duration");
        }

        /// <summary>
        /// Shared across every CameraShakeNode instance, so only the first node asked for loop items
        /// emits the update call; the publisher resets it before each scene's script is built.
        /// </summary>
        internal static bool cameraShakeUpdateCalled = false;

        #region Static functions
        [MethodImpl(MethodImplOptions.NoInlining)]
        static CameraShakeNode()
        {
        }
        #endregion

        #region Exporting Interface

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override ScriptItemCollection GetActionScriptItems(Platform platform, string actionName, VariableCollection variableCollection, LogicDatabase flattenedDatabase)
        {
            ScriptItemCollection scriptItemCollection = new ScriptItemCollection();
            // The camera entity is looked up before the action name is checked, so an unknown
            // action still needs a resolvable camera variable. The built-in player cameras map to
            // their fixed global entities, as in the camera select node.
            string toCameraId = this.cameraProperty.EntityName == "1st Person Player Camera" ? "g_firstPersonCameraEntity"
                : this.cameraProperty.EntityName == "3rd Person Player Camera" ? "g_followCameraEntity"
                : variableCollection.GetEntityIDVariable(this.cameraProperty.PublishableEntityName).Name;

            if (actionName == "Start")
            {
                HierarchicalStringBuilder startCameraShake = new HierarchicalStringBuilder();
                // Values are written with eight decimal places, and damping is inverted before
                // output: the default Damping of 0.5 gives 1.0 - 0.5 = 0.5, written as 0.50000000,
                // and a Damping of 1.0 is passed as 0.
                startCameraShake.AddLine("StartCameraShake( {0}, {1:F8}, {2:F8}, {3:F8}, {4:F8} )", toCameraId, this.displacementProperty.Value, this.speedProperty.Value, 1.0f - this.dampingProperty.Value, this.maxDurationProperty.Value);

                scriptItemCollection.Add(new ScriptCommand(startCameraShake.String));
                // The event is placed after the command in the collection, so anything wired to
                // OnStart comes after the shake has been started.
                scriptItemCollection.Add(new ScriptEvent(this, "OnStart"));

                return scriptItemCollection;
            }
            else
            {
                // Any other action name, including a differently cased "start", throws, since the
                // comparison is case-sensitive.
                throw new ApplicationException("Unrecognised action name");
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override ScriptItemCollection GetLoopScriptItems(Platform platform, VariableCollection variableCollection, LogicDatabase flattenedDatabase)
        {
            ScriptItemCollection scriptItemCollection = new ScriptItemCollection();
            
            string castAndUpdateText = "";

            // Only a call made while the flag is false emits the update line; later calls from
            // this or any other camera shake node return an empty collection until the flag is
            // cleared again.
            if (false == CameraShakeNode.cameraShakeUpdateCalled)
            {
                // The two tabs and CRLF are written literally, because this text goes straight
                // into a ScriptCommand without the indenting builder used for Start.
                castAndUpdateText += "\t\tUpdateCameraShake()\r\n";

                scriptItemCollection.Add(new ScriptCommand(castAndUpdateText));

                CameraShakeNode.cameraShakeUpdateCalled = true;
            }
            
            return scriptItemCollection;
        }

        #endregion

        #region Save Data

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override LogicNodeSaveData BuildSaveData(IEnumerable<Wire> logicWires)
        {
            // The display type name, not the class name, is stored as the type label, and the
            // centre is cast to int, so a centre of (10.7, 4.2) is saved as (10, 4).
            return new LogicNodeSaveData(
                this.Name,
                CameraShakeNode.GetNodeTypeName(),
                this.GetType(),
                this.Events,
                this.Actions,
                this.Properties,
                versionNumber,
                new Point((int)this.Centre.X, (int)this.Centre.Y),
                this.backBrush.Color,
                this.BuildIndexedConnections(logicWires));
        }

        #endregion

        #region Validation

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool Validate(Platform platform, string sceneName, IReport report)
        {
            bool valid = true;

            // Make sure the camera is not blank
            if (!NodeValidator.IsEntityNameValid(sceneName, this.cameraProperty, this, report))
            {
                valid = false;
            }

            return valid;
        }

        #endregion

        #region Node Information
        /// <summary>
        /// Returns teh family type of this node
        /// </summary>
        /// <returns>the family type of this node</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static NodeFamily.Type GetNodeFamilyType()
        {
            return NodeFamily.Type.CutScene;
        }

        /// <summary>
        /// Returns the description of this node
        /// </summary>
        /// <returns>the description of this node</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetNodeDescription()
        {
            return "This node is used to shake a specified camera, for example to simulate camera shake from an explosion";
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ActionType GetNodeActionType()
        {
            return ActionType.Control;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetNodeTypeName()
        {
            // This display name is also written into the save data by BuildSaveData.
            return "Camera shake";
        }
        #endregion
    }
}
