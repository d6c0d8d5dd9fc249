/*
 * Sets a logic variable either to a literal or to another variable's value. The Variable property
 * is chosen first, and each time it changes OnVariableChanged makes sure the Value property is an
 * int, float or text editor matching that variable's type. At export, GetActionScriptItems turns
 * the SetVariable action into a "name := value" script command followed by the OnSet event.
 * Validate checks only the variable name. Both constructors attach the same change handler, one
 * for a new node and one for a node rebuilt from saved data.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Dratavex.IO;
using TalraTec;
using System.Windows.Forms;
using Dratavex.Utils;
using Dratavex.Error;

namespace JalleNix
{
    public class VariableSetNode : LogicNode
    {
        /// <summary>
        /// Holds the target variable selector, which both constructors set.
        /// </summary>
        private VariableProperty variableProperty;
        /// <summary>
        /// Holds the Value property last registered by this node; on a new node it stays null until
        /// a variable of a handled type is picked.
        /// </summary>
        private NodeProperty valueProperty;

        public VariableSetNode(LogicDatabase logicDatabase, Point pos, string name)
            : base(logicDatabase, pos, name, 1)
        {
            Actions.Add("SetVariable");
            Events.Add("OnSet");
            // Only Variable is created here, because Value appears once a variable is picked and
            // its type is known.
            variableProperty = new VariableProperty("Variable", VariableProperty.AllowedTypes.AnyVariable);
            variableProperty.OnVariableChanged += OnVariableChanged;
            RegisterProperty(variableProperty);
        }

        public VariableSetNode(LogicDatabase logicDatabase, LogicNodeSaveData savedData)
            : base(logicDatabase, savedData)
        {
            // The saved data already restores the properties, so Variable and Value are fetched by
            // name instead of recreated. The handler must be reattached, or later variable changes
            // would leave the old Value editor in place.
            variableProperty = (VariableProperty)GetProperty("Variable");
            variableProperty.OnVariableChanged += OnVariableChanged;
            if (PropertyExists("Value"))
                valueProperty = GetProperty("Value");
        }

        /// <summary>
        /// Value is replaced only when its current class does not fit the variable's type, so
        /// choosing another variable of the same type keeps the value already entered. For example,
        /// switching from a whole-number to a text variable unregisters the IntOrVariableProperty
        /// and registers a TextOrVariableProperty, while switching between two whole-number
        /// variables changes nothing. A variable type outside the three handled ones leaves Value
        /// untouched.
        /// </summary>
        private void OnVariableChanged(string newVariableName)
        {
            if (newVariableName != "{None}")
            {
                // The variable's type is looked up by name through the main form's variable data.
                LogicVariableData variableData = MainForm.TheMainForm.GetVariableData(newVariableName);
                if (variableData.Type == LogicVariableData.VariableType.WholeNumber)
                {
                    if (PropertyExists("Value"))
                    {
                        NodeProperty oldValueProperty = GetProperty("Value");
                        if (!((oldValueProperty) is IntOrVariableProperty))
                        {
                            this.UnregisterProperty(oldValueProperty);
                            valueProperty = new IntOrVariableProperty("Value");
                            RegisterProperty(valueProperty);
                        }
                    }
                    else
                    {
                        valueProperty = new IntOrVariableProperty("Value");
                        RegisterProperty(valueProperty);
                    }
                }
                else if (variableData.Type == LogicVariableData.VariableType.DecimalNumber)
                {
                    if (PropertyExists("Value"))
                    {
                        NodeProperty oldValueProperty = GetProperty("Value");
                        if (!((oldValueProperty) is FloatOrVariableProperty))
                        {
                            this.UnregisterProperty(oldValueProperty);
                            valueProperty = new FloatOrVariableProperty("Value");
                            RegisterProperty(valueProperty);
                        }
                    }
                    else
                    {
                        valueProperty = new FloatOrVariableProperty("Value");
                        RegisterProperty(valueProperty);
                    }
                }
                else if (variableData.Type == LogicVariableData.VariableType.Text)
                {
                    if (PropertyExists("Value"))
                    {
                        NodeProperty oldValueProperty = GetProperty("Value");
                        if (!((oldValueProperty) is TextOrVariableProperty))
                        {
                            this.UnregisterProperty(oldValueProperty);
                            valueProperty = new TextOrVariableProperty("Value");
                            RegisterProperty(valueProperty);
                        }
                    }
                    else
                    {
                        valueProperty = new TextOrVariableProperty("Value");
                        RegisterProperty(valueProperty);
                    }
                }
            }
            else
            {
                // When {None} is selected, the registered Value property is removed from the node.
                if (valueProperty != null)
                {
                    this.UnregisterProperty(valueProperty);
                }
            }
        }

        public override ScriptItemCollection GetActionScriptItems(JourneyExporter.Platform platform,
            string actionName,
            VariableCollection variableCollection, LogicDatabase flattenedDatabase)
        {
            ScriptItemCollection scriptItems;

            scriptItems = new ScriptItemCollection();

            if (actionName == "SetVariable")
            {
                // The name written to the script is whatever the collection returns for the
                // selected variable, which need not equal the name stored in the property.
                string variableName = variableCollection.GetLogicVariable(variableProperty.VariableName).Name;

                string output = "";
                // The output is built from whichever editor class Value currently has. If Value is
                // null or in neither mode, output stays empty and an empty command is still added.
                if (valueProperty is IntOrVariableProperty)
                {
                    IntOrVariableProperty intvp = (IntOrVariableProperty)valueProperty;
                    if (intvp.ValueMode == IntOrVariableProperty.Mode.Value)
                    {
                        // For example, a variable that the collection names Score, with literal 5,
                        // gives Score := 5.
                        output = string.Format("{0} := {1}", variableName, intvp.Value);
                    }
                    else if (intvp.ValueMode == IntOrVariableProperty.Mode.Variable)
                    {
                        string variableName2 = variableCollection.GetLogicVariable(intvp.VariableName).Name;
                        output = string.Format("{0} := {1}", variableName, variableName2);
                    }
                }
                else if (valueProperty is FloatOrVariableProperty)
                {
                    FloatOrVariableProperty intvp = (FloatOrVariableProperty)valueProperty;
                    if (intvp.ValueMode == FloatOrVariableProperty.Mode.Value)
                    {
                        output = string.Format("{0} := {1}", variableName, intvp.Value);
                    }
                    else if (intvp.ValueMode == FloatOrVariableProperty.Mode.Variable)
                    {
                        string variableName2 = variableCollection.GetLogicVariable(intvp.VariableName).Name;
                        output = string.Format("{0} := {1}", variableName, variableName2);
                    }
                }
                else if (valueProperty is TextOrVariableProperty)
                {
                    TextOrVariableProperty tovp = (TextOrVariableProperty)valueProperty;
                    if (tovp.ValueMode == TextOrVariableProperty.Mode.Value)
                    {
                        // Only text literals are quoted, as in Name := "Hello"; variable sources
                        // are always written unquoted.
                        output = string.Format("{0} := \"{1}\"", variableName, tovp.Value);
                    }
                    else if (tovp.ValueMode == TextOrVariableProperty.Mode.Variable)
                    {
                        string variableName2 = variableCollection.GetLogicVariable(tovp.VariableName).Name;
                        output = string.Format("{0} := {1}", variableName, variableName2);
                    }
                }
                scriptItems.Add(new ScriptCommand(output));
                // OnSet is added after the command, so the nodes wired to it come after the
                // assignment.
                scriptItems.Add(new ScriptEvent(this, "OnSet"));

                return scriptItems;
            }
            // Any action other than SetVariable is rejected.
            throw new ApplicationException("Unrecognised action name");
        }

        public override LogicNodeSaveData BuildSaveData(IEnumerable<Wire> logicWires)
        {
            // The current Value property is stored with the rest of Properties, which is how the
            // saved-data constructor finds it again by name.
            return new LogicNodeSaveData(Name, GetNodeTypeName(), this.GetType(),
                this.Events, this.Actions, this.Properties, versionNumber,
                new Point((int)this.Centre.X, (int)this.Centre.Y), backBrush.Color, BuildIndexedConnections(logicWires));
        }

        public override bool Validate(JourneyExporter.Platform platform, string sceneName, IReport report)
        {
            bool valid = true;
            // Once valid is false it stays false; with this single check, the result equals the
            // check's own outcome.
            valid = NodeValidator.IsVariableNameValid(sceneName, variableProperty, this, report) ? valid : false;
            return valid;
        }

        public static NodeFamily.Type GetNodeFamilyType()
        {
            return NodeFamily.Type.PureLogic;
        }

        public static string GetNodeDescription()
        {
            return "This node is used to set the value of a logic variable.";
        }

        public static LogicNode.ActionType GetNodeActionType()
        {
            return LogicNode.ActionType.Control;
        }

        public static string GetNodeTypeName()
        {
            return "Variable set";
        }
    }
}
