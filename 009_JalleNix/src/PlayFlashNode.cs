/*
 * Defines a logic node that plays a flash movie. It has one action, "Play", one event,
 * "OnFlashPlay", a flash resource property, and four properties for X, Y, width and height, each
 * holding either an integer or a variable. Script generation looks up the chosen resource's
 * package entry and builds a path of the form Flash/<guid>/<name>.swf. It turns each of the four
 * properties into a literal or a variable name and emits script that stops any running flash movie
 * before calling PlayFlashMovie, followed by the OnFlashPlay event. The restoring constructor
 * finds each property by the name the new-node constructor registered it under.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using Dratavex.IO;
using System.IO;
using TalraTec;
using static JalleNix.JourneyExporter;
using Dratavex.Utils;
using Dratavex.Maths;
using Dratavex.Asset;
using Dratavex.Resource;
using Dratavex.Error;

namespace JalleNix
{
    public class PlayFlashNode : LogicNode
    {

        #region Member

        FlashResourceProperty flashResourceProperty;
        /// <summary>
        /// Each of these four can hold either an integer or the name of a variable; its ValueMode
        /// says which, and the script generator reads them in that way.
        /// </summary>
        IntOrVariableProperty xPositionProperty;
        IntOrVariableProperty yPositionProperty;
        IntOrVariableProperty widthProperty;
        IntOrVariableProperty heightProperty;

        public PlayFlashNode(LogicDatabase logicDatabase, Point pos, string name)
            : base(logicDatabase, pos, name, 1)
        {
            Actions.Add("Play");
            Events.Add("OnFlashPlay");
            flashResourceProperty = new FlashResourceProperty("Flash Resource");
            RegisterProperty(flashResourceProperty);
            xPositionProperty = new IntOrVariableProperty("X Position");
            RegisterProperty(xPositionProperty);
            yPositionProperty = new IntOrVariableProperty("Y Position");
            RegisterProperty(yPositionProperty);
            widthProperty = new IntOrVariableProperty("Width");
            RegisterProperty(widthProperty);
            heightProperty = new IntOrVariableProperty("Height");
            RegisterProperty(heightProperty);
        }

        public PlayFlashNode(LogicDatabase logicDatabase, LogicNodeSaveData savedData)
            : base(logicDatabase, savedData)
        {
            // These names must match the ones registered in the new-node constructor exactly, or
            // GetProperty will not find the saved property.
            flashResourceProperty = (FlashResourceProperty)GetProperty("Flash Resource");
            xPositionProperty = (IntOrVariableProperty)GetProperty("X Position");
            yPositionProperty = (IntOrVariableProperty)GetProperty("Y Position");
            widthProperty = (IntOrVariableProperty)GetProperty("Width");
            heightProperty = (IntOrVariableProperty)GetProperty("Height");
        }

        #endregion

        #region Overloaded Methods

        public override ScriptItemCollection GetActionScriptItems(Platform platform, string actionName,
            VariableCollection variableCollection, LogicDatabase flattenedDatabase)
        {
            ScriptItemCollection scriptItems = new ScriptItemCollection();

            //build flash string
            ResourcePackageEntry resourceEntry = ((ResourcePackageEntry)MainForm.FlashPackagePair.
                    GetResourceEntry(flashResourceProperty.SelectedFlashGuid));  

            // The path is built before the action name is checked, so the resource entry is looked
            // up even for an action that is about to be rejected.
            string flashString = flashResourceProperty.SelectedFlashGuid.ToString() +
                "/" +  resourceEntry.Name; 

            flashString = "Flash/" + flashString;
            // ChangeExtension replaces the name's extension with swf, or adds one if there is
            // none; for guid G and name intro.fla the result is Flash/G/intro.swf.
            flashString = Path.ChangeExtension(flashString, "swf"); 

            if (actionName == "Play")
            {
                //build positional and scale strings
                string xString;
                // In Integer mode the number is written as text, for example 100; otherwise the
                // variable's name, for example posX, is written bare, without quotes.
                if (xPositionProperty.ValueMode == IntOrVariableProperty.Mode.Integer)
                {
                  xString = xPositionProperty.Value.ToString();
                }
                else 
                {
                  xString = xPositionProperty.VariableName;
                }
              

                string yString;
                if (yPositionProperty.ValueMode == IntOrVariableProperty.Mode.Integer)
                {
                    yString = yPositionProperty.Value.ToString();
                }
                else
                {
                    yString = yPositionProperty.VariableName;
                }

                string widthString;
                // Same literal-or-variable choice as for X and Y, applied here to width and below
                // to height.
                if (widthProperty.ValueMode == IntOrVariableProperty.Mode.Integer)
                {
                    widthString = widthProperty.Value.ToString();
                }
                else
                {
                    widthString = widthProperty.VariableName;
                }


                string heightString;
                if (heightProperty.ValueMode == IntOrVariableProperty.Mode.Integer)
                {
                    heightString = heightProperty.Value.ToString();
                }
                else
                {
                    heightString = heightProperty.VariableName;
                }

                // The emitted script checks IsFlashRunning and calls StopFlashMovie when it is
                // true, so a running movie is stopped before PlayFlashMovie starts the new one.
                HierarchicalStringBuilder builder = new HierarchicalStringBuilder();
                builder.AddLine(@"if IsFlashRunning()");
                builder.AddLine(@"{");
                builder.IncreaseIndent();
                builder.AddLine(@"StopFlashMovie()");
                builder.DecreaseIndent();
                builder.AddLine(@"}");
                // Only the path is put in quotes; the other four arguments are not, so variable
                // names go in as identifiers, for example PlayFlashMovie( "Flash/G/intro.swf",
                // 100, posY, 640, 480 ).
                builder.AddLine(@"PlayFlashMovie( ""{0}"", {1}, {2}, {3}, {4} )", 
                    flashString, xString, yString, widthString, heightString );
                scriptItems.Add(new ScriptCommand(builder.String));
                // The event is added inside the Play branch, directly after the command that
                // starts the movie.
                scriptItems.Add(new ScriptEvent(this, "OnFlashPlay"));
                    }
            else 
            {
                // Any action name other than "Play" throws, after the flash path has already been
                // built.
                throw new ApplicationException("Unrecognised action name");
            }
            return scriptItems;
        }

        public override LogicNodeSaveData BuildSaveData(IEnumerable<Wire> logicWires)
        {
            return new LogicNodeSaveData(Name, GetNodeTypeName(), this.GetType(), Events, Actions, this.Properties,
                versionNumber, new Point(Centre.X, Centre.Y), backBrush.Color, BuildIndexedConnections(logicWires));
        }

        public override bool Validate( Platform platform , string sceneName, IReport report)
        {
            // Only the flash resource is checked; the position and size properties are not
            // validated.
            bool validated = true;

            //check the resource is valid
            validated = NodeValidator.IsFlashResourceValid(sceneName, flashResourceProperty, this, report) ? validated : false;

            return validated;
        }

        public static NodeFamily.Type GetNodeFamilyType()
        {
            return NodeFamily.Type.InputOutput;
        }

        public static string GetNodeDescription()
        {
            return @"This node is used to play the specified flash movie.  " +
                "If the user wishes to reference the flash movie started here, a flash clip variable must be provided.";
        }

        #endregion

        #region Properties

        public FlashResourceProperty FlashResourceProperty
        {
            get { return flashResourceProperty; }
            // Assigning here changes the resource property that script generation and validation
            // both read from this field.
            set { flashResourceProperty = value; }
        }


        #endregion

        #region Static Methods


        public static ActionType GetNodeActionType()
        {
            return ActionType.Control;
        }

        public static string GetNodeTypeName()
        {
            return "Play flash";
        }

        #endregion

    }
}
