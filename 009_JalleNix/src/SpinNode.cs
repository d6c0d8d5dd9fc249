/*
 * Defines a spin logic node that drives an entity's rotation about its Y axis from an RPM value
 * and a clockwise or anti-clockwise choice. GetVariableData must run before GetActionScriptItems
 * for the Adjust action, because Adjust writes its script through the float variable that
 * GetVariableData creates. Set writes an absolute angular velocity. Adjust instead reads the
 * entity's current Y velocity, adds the configured amount, and marks the entity static when the
 * sum is exactly zero. Both actions raise OnComplete after their command.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

using Dratavex.IO;
using TalraTec;
using Dratavex.Error;
using Dratavex.Maths;
using Dratavex.Utils;

using static JalleNix.JourneyExporter;

namespace JalleNix
{
    public class SpinNode : LogicNode
    {
        /// <summary>
        /// This field is filled only by GetVariableData and stays null until then.
        /// </summary>
        private Variable angularVelocityVar;
        private FloatProperty rpmProperty;
        private EntityProperty entityProperty;
        private SelectionProperty directionProperty;

        public SpinNode(LogicDatabase logicDatabase, Point pos, string name)
            : base(logicDatabase, pos, name, 1)
        {
            Actions.Add("Set");
            Actions.Add("Adjust");
            Events.Add("OnComplete");
            entityProperty = new EntityProperty("Entity", new List<EntityProperty.AllowedType> { EntityProperty.AllowedType.Object, EntityProperty.AllowedType.NPC, EntityProperty.AllowedType.SelrovelCharacter });
            RegisterProperty(entityProperty);
            rpmProperty = new FloatProperty("RPM", 10.0f, 0.0f, 1000.0f);
            RegisterProperty(rpmProperty);
            // The option text "Anti-Clockwise" must stay identical to the string compared in
            // GetActionScriptItems, which uses it to flip the sign.
            directionProperty = new SelectionProperty("Direction", new string[] { "Clockwise", "Anti-Clockwise" }, 0);
            RegisterProperty(directionProperty);
        }

        public SpinNode(LogicDatabase logicDatabase, LogicNodeSaveData savedData)
            : base(logicDatabase, savedData)
        {
            entityProperty = (EntityProperty)GetProperty("Entity");
            rpmProperty = (FloatProperty)GetProperty("RPM");
            directionProperty = (SelectionProperty)GetProperty("Direction");
        }

        public override void GetVariableData(JourneyExporter.Platform platform, VariableCollection variableCollection, LogicDatabase flattenedDatabase)
        {
            // Registers the float variable that the Adjust script uses to hold the entity's
            // current and summed angular velocity.
            angularVelocityVar = variableCollection.AddFloatVariable("entityAngularVelocity", 0.0f);
        }

        public override ScriptItemCollection GetActionScriptItems(JourneyExporter.Platform platform, string actionName, VariableCollection variableCollection, LogicDatabase flattenedDatabase)
        {
            ScriptItemCollection scriptItems = null;
            HierarchicalStringBuilder sb;
            string entityIDVariableName;

            float angularVelocity;

            if (actionName == "Adjust")
            {
                if (platform.ToString() == "Playstation2")
                {
                    scriptItems = new ScriptItemCollection();
                }
                else
                {
                    scriptItems = new ScriptItemCollection();
                }

                sb = new HierarchicalStringBuilder();

                entityIDVariableName = variableCollection.GetEntityIDVariable(entityProperty.PublishableEntityName).Name;

                // RPM is revolutions per minute where an angular velocity of 360 is one full revolution in a second
                angularVelocity = rpmProperty.Value / 60 * 360;

                // Example: 10 RPM gives 10 / 60 * 360 = 60 degrees per second, and Anti-Clockwise
                // turns that into -60.
                if (directionProperty.SelectionName == "Anti-Clockwise")
                {
                    angularVelocity *= -1;
                }

                // The emitted script adds the delta to the entity's current Y angular velocity;
                // for example, a current 60 plus an anti-clockwise 10 RPM delta of -60 gives 0.
                sb.AddLine("{0} := GetEntityYAngularVelocity( {1} )", angularVelocityVar.Name, entityIDVariableName);
                sb.AddLine("{0} := {0} + {1}", angularVelocityVar.Name, angularVelocity);
                // The static flag is cleared before the new velocity is applied. If the sum is
                // exactly 0, the block below marks the entity static again and applies the zero
                // velocity once more.
                sb.AddLine("SetEntityStatic( {0}, 0 )", entityIDVariableName);
                sb.AddLine("SetEntityAngularVelocity( {0}, 0, {1}, 0 )", entityIDVariableName, angularVelocityVar.Name);
                sb.AddLine("if {0} = 0", angularVelocityVar.Name);
                sb.AddLine("{");
                sb.IncreaseIndent();

                sb.AddLine("SetEntityStatic( {0}, 1 )", entityIDVariableName);
                sb.AddLine("SetEntityAngularVelocity( {0}, 0, {1}, 0 )", entityIDVariableName, angularVelocityVar.Name);
                sb.DecreaseIndent();
                sb.AddLine("}");
                scriptItems.Add(new ScriptCommand(sb.String));
                scriptItems.Add(new ScriptEvent(this, "OnComplete"));
            }
            else
            {
                if (actionName == "Set")
                {
                    if (platform.ToString() == "Playstation2")
                    {
                        scriptItems = new ScriptItemCollection();
                    }
                    else
                    {
                        scriptItems = new ScriptItemCollection();
                    }
                    sb = new HierarchicalStringBuilder();

                    entityIDVariableName = variableCollection.GetEntityIDVariable(entityProperty.PublishableEntityName).Name;

                    // RPM is revolutions per minute where an angular velocity of 360 is one full revolution in a second
                    angularVelocity = rpmProperty.Value / 60 * 360;

                    if (directionProperty.SelectionName == "Anti-Clockwise")
                    {
                        angularVelocity *= -1;
                    }

                    // RPM 0 lands here in either direction, since -0 compares equal to 0, and the
                    // entity is then stopped and marked static instead of being given a velocity.
                    if (angularVelocity == 0)
                    {
                        sb.AddLine("SetEntityAngularVelocity( {0}, 0, 0, 0 )", entityIDVariableName);
                        sb.AddLine("SetEntityStatic( {0}, 1 )", entityIDVariableName);
                    }
                    else
                    {
                        sb.AddLine("SetEntityStatic( {0}, 0 )", entityIDVariableName);
                        // The absolute velocity is written with eight decimal places, so 60
                        // becomes 60.00000000.
                        sb.AddLine("SetEntityAngularVelocity( {0}, 0, {1:F8}, 0 )", entityIDVariableName, angularVelocity);
                    }
                    scriptItems.Add(new ScriptCommand(sb.String));
                    scriptItems.Add(new ScriptEvent(this, "OnComplete"));
                }
                else
                {
                    // This is reached for any action other than Set or Adjust, before any event is
                    // queued.
                    throw new ApplicationException("Unrecognised action name");
                }
            }

            return scriptItems;
        }

        public override LogicNodeSaveData BuildSaveData(IEnumerable<Wire> logicWires)
        {
            return new LogicNodeSaveData(Name, GetNodeTypeName(), this.GetType(), Events, Actions, this.Properties, versionNumber, new Point(Centre.X, Centre.Y), backBrush.Color, BuildIndexedConnections(logicWires));
        }

        public override bool Validate(JourneyExporter.Platform platform, string sceneName, IReport report)
        {
            bool retVal = true;

            // Only the entity is validated here; the RPM and direction properties are not checked.
            if (!NodeValidator.IsEntityNameValid(sceneName, entityProperty, this, report))
            {
                retVal = false;
            }

            return retVal;
        }

        public static NodeFamily.Type GetNodeFamilyType()
        {
            return NodeFamily.Type.EntityControl;
        }

        public static string GetNodeDescription()
        {
            return "This node is used to spin an object in about it's vertical axis.";
        }

        public static LogicNode.ActionType GetNodeActionType()
        {
            return LogicNode.ActionType.Control;
        }

        public static string GetNodeTypeName()
        {
            return "Spin entity";
        }
    }
}
