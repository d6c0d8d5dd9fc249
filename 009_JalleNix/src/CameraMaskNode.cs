/*
 * Defines a logic node whose Set action emits script that stretches a named 2D sprite across a
 * 1024 by 768 entity and then fires the Complete event. The texture choice is held in a registered
 * Texture property, and Validate checks that property against the scene. The sprite name used in
 * the script comes from the separate SpriteName field instead. A node is built either fresh, where
 * its action, event and property are created, or from save data, where the property is looked up
 * by name.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using Dratavex.IO;
using TalraTec;
using Dratavex.Error;
using Dratavex.Utils;

using static JalleNix.JourneyExporter;

namespace JalleNix
{
    public class CameraMaskNode : LogicNode
    {
        private TextureProperty textureProperty;
        /// <summary>
        /// This is a plain field, not a registered property, so it is not among the Properties
        /// passed to save data and the loading constructor does not restore it; it stays null until
        /// SpriteName is set.
        /// </summary>
        private string spriteName;

        public CameraMaskNode(LogicDatabase logicDatabase, Point pos, string name)
            : base(logicDatabase, pos, name, 1)
        {
            Actions.Add("Set");
            Events.Add("Complete");
            textureProperty = new TextureProperty("Texture");
            RegisterProperty(textureProperty);
        }

        public CameraMaskNode(LogicDatabase logicDatabase, LogicNodeSaveData savedData)
            : base(logicDatabase, savedData)
        {
            // This name must match the one registered in the other constructor for the lookup to
            // find the saved property.
            textureProperty = (TextureProperty)GetProperty("Texture");
        }

        #region LogicNode Methods

        public override ScriptItemCollection GetActionScriptItems(JourneyExporter.Platform platform, string actionName, VariableCollection variableCollection, LogicDatabase flattenedDatabase)
        {
            HierarchicalStringBuilder sb;
            ScriptItemCollection scriptItems;
            Variable entityIDVariable;
            Variable spriteIDVariable;

            if (platform.ToString() == "Playstation2")
            {
                scriptItems = new ScriptItemCollection();
            }
            else
            {
                scriptItems = new ScriptItemCollection();
            }

            // Both variables are requested by fixed names rather than by names derived from this
            // node.
            entityIDVariable = variableCollection.GetEntity2DIDVariable("CameraMask_Entity2DID");
            spriteIDVariable = variableCollection.GetSpriteIDVariable("CameraMaskSprite_SpriteID");

            if (actionName == "Set")
            {
                sb = new HierarchicalStringBuilder();

                // The three lines depend on this order: GetSprite2D fills the sprite variable
                // before SetSpriteEntity2DSprite hands that variable to the entity.
                sb.AddLine("SetEntity2DSize( {0}, 1024, 768 )", entityIDVariable.Name);
                sb.AddLine("{0} := GetSprite2D( \"{1}\" )", spriteIDVariable.Name, spriteName);
                sb.AddLine("SetSpriteEntity2DSprite( {0}, {1} )", entityIDVariable.Name, spriteIDVariable.Name);

                scriptItems.Add(new ScriptCommand(sb.String));
            }
            else
            {
                // Any other action throws before the Complete event is queued, so no partial item
                // list is returned.
                throw new ApplicationException("Unrecognised action name");
            }

            scriptItems.Add(new ScriptEvent(this, "Complete"));

            return scriptItems;
        }

        public override LogicNodeSaveData BuildSaveData(IEnumerable<Wire> logicWires)
        {
            return new LogicNodeSaveData(Name, GetNodeTypeName(), this.GetType(), Events, Actions, this.Properties, versionNumber, new Point(Centre.X, Centre.Y), backBrush.Color, BuildIndexedConnections(logicWires));
        }

        public override bool Validate(JourneyExporter.Platform platform, string sceneName, IReport report)
        {
            bool retVal = true;

            // The method's result is exactly the texture check's result.
            retVal = NodeValidator.IsTextureRefValid(sceneName, textureProperty, this, report);

            return retVal;
        }

        public static NodeFamily.Type GetNodeFamilyType()
        {
            return NodeFamily.Type.InputOutput;
        }

        public static string GetNodeDescription()
        {
            return "This node is used to play display a specified texture on screen,"
                + "the specified texture is stretched to fill the screen.";
        }

        public TextureProperty TextureProperty
        {
            get
            {
                return textureProperty;
            }
            set
            {
                textureProperty = value;
            }
        }

        public string TextureID
        {
            get
            {
                return "";
            }
        }

        public static LogicNode.ActionType GetNodeActionType()
        {
            return LogicNode.ActionType.Control;
        }

        public static string GetNodeTypeName()
        {
            return "Set camera mask";
        }

        public string SpriteName
        {
            get
            {
                return spriteName;
            }
            set
            {
                spriteName = value;
            }
        }

        #endregion LogicNode Methods
    }
}
