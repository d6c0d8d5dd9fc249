/*
 * Generates script for a logic node that writes one SCORM data value through JavaScript. The Start
 * action assembles the text doLMSSetValue("path", "value"); in the script variable
 * JavaScriptCommandSetData piece by piece. It then invokes that text, invokes
 * JavaScriptCommandCommit and fires OnComplete. The value comes either from a chosen variable or
 * from the Text property. Validate checks that a path is set and that exactly one of the two value
 * sources is given, testing for the same placeholder strings the constructor assigns.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using TalraTec;
using Dratavex.IO;
using System.Windows.Forms;

using Dratavex.Error;

namespace JalleNix
{   internal class SetScormDataNode : LogicNode
    {
        /// <summary>
        /// Assigned only by the saved-data constructor, and only when a "Value" property exists and
        /// is a CounterProperty; otherwise it stays null.
        /// </summary>
        private CounterProperty valueCounterProperty;
        private TextProperty scormDataPathProperty;
        private TextProperty stringProperty;
        private VariableProperty variableProperty;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public SetScormDataNode(LogicDatabase logicDatabase, Point pos, string name)
            : base(logicDatabase, pos, name, 1)
        {
            // The placeholder texts "[Enter data path here]" and "[Enter text here]" double as
            // not-set markers in Validate, so changing one here means changing the matching
            // comparison there.
            Actions.Add("Start");
            Events.Add("OnComplete");
            scormDataPathProperty = new TextProperty("Data Path", "[Enter data path here]", false, "SCORM data path");
            RegisterProperty(scormDataPathProperty);
            variableProperty = new VariableProperty("Variable", VariableProperty.AllowedTypes.AnyVariable);
            RegisterProperty(variableProperty);
            stringProperty = new TextProperty("Text", "[Enter text here]", false, "SCORM data value");
            RegisterProperty(stringProperty);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public SetScormDataNode(LogicDatabase logicDatabase, LogicNodeSaveData savedData)
            : base(logicDatabase, savedData)
        {
            // Uses 'as', so a "Value" property of another type leaves the field null instead of
            // throwing; the other three properties are cast directly.
            if (PropertyExists("Value"))
                valueCounterProperty = GetProperty("Value") as CounterProperty;
            scormDataPathProperty = (TextProperty)GetProperty("Data Path");
            variableProperty = (VariableProperty)GetProperty("Variable");
            stringProperty = (TextProperty)GetProperty("Text");
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override LogicNodeSaveData BuildSaveData(IEnumerable<Wire> logicWires)
        {
            return new LogicNodeSaveData(
                Name,
                SetScormDataNode.GetNodeTypeName(),
                this.GetType(),
                Events,
                Actions,
                this.Properties,
                versionNumber,
                new Point(Centre.X, Centre.Y),
                backBrush.Color,
                BuildIndexedConnections(logicWires)
                );
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override ScriptItemCollection GetActionScriptItems(JourneyExporter.Platform platform, string actionName, VariableCollection variableCollection, LogicDatabase logicDatabase)
        {
            // Stays null only on the path that throws, so every returned collection is non-null.
            ScriptItemCollection sic = null;

            if (actionName == "Start")
            {

                sic = new ScriptItemCollection();

                // The command text is built in fragments. For example, path a.b with text 80 ends
                // up as doLMSSetValue("a.b", "80"); once the closing fragment is appended.
                sic.Add(new ScriptCommand("JavaScriptCommandSetData := \"doLMSSetValue(\\\"\""));

                // The data path is escaped as the value below is, so a quote in the path stays
                // inside the generated string.
                sic.Add(new ScriptCommand(string.Format("AppendString(JavaScriptCommandSetData, \"{0}\\\", \\\"\" ) ", scormDataPathProperty.Text.Replace("\\", "\\\\\\\\").Replace("\"", "\\\\\\\""))));     
                
                // add string or variable ..
                if (variableProperty.VariableName != "{None}")
                {
                    // The variable's script name is written unquoted, so its runtime value is
                    // appended between the quotes opened by the previous fragment.
                    sic.Add(new ScriptCommand(string.Format("AppendString(JavaScriptCommandSetData, {0} )", variableCollection.GetLogicVariable((string)variableProperty.VariableName).Name)));              
                }
                else
                {
                    // This uses two levels of escaping: a backslash becomes four backslashes, and
                    // a quote becomes three backslashes plus the quote. After the script string is
                    // read, a quote is still escaped for JavaScript; for example, a"b is written
                    // as a\\\"b.
                    sic.Add(new ScriptCommand(string.Format("AppendString(JavaScriptCommandSetData, \"{0}\" )", stringProperty.Text.Replace("\\", "\\\\\\\\").Replace("\"", "\\\\\\\""))));   
                }

                // Closes the value's quote and the call, giving the trailing ");.
                sic.Add(new ScriptCommand("AppendString(JavaScriptCommandSetData, \"\\\");\" )"));  
				
				// The set call is invoked before the commit, and OnComplete comes only after both
				// invocations.
				sic.Add(new ScriptCommand("JavaScriptInvoke( JavaScriptCommandSetData )"));
				sic.Add(new ScriptCommand("JavaScriptInvoke( JavaScriptCommandCommit )"));
                sic.Add(new ScriptEvent(this, "OnComplete"));

            }
            else
            {
                // Start is the only registered action name.
                throw new ApplicationException("Unrecognised action name");
            }

            return sic;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override bool Validate(JourneyExporter.Platform platform, string sceneName, Dratavex.Error.IReport report)
        {
            bool result = true;

            // Every check runs and each failure adds its own error, so one call can report several
            // problems.
            if (scormDataPathProperty.Text == "[Enter data path here]")
            {
                string error = string.Format("Scene \"{0}\" - No data path set", sceneName);
                string description = string.Format("Node \"{1}\" ({0}) has property \"{2}\" set to [Enter data path here].  Set a data path to fix this error.", GetNodeTypeName(), Name, scormDataPathProperty.Name);
                report.AddError(error, description, this);
                result = false;
            }

            // With no variable chosen, the text must be real; placeholder or empty text is an
            // error.
            if (variableProperty.VariableName == "{None}")
            {
                if (stringProperty.Text == "[Enter text here]" || stringProperty.Text == "" )
                {
                    string error = string.Format("Scene \"{0}\" - Invalid SCORM assignment", sceneName);
                    string description = string.Format("Node \"{1}\" ({0}) is not sending any data. Assign either a numeric or text value to fix this error.", GetNodeTypeName(), Name);
                    report.AddError(error, description, this);
                    result = false;
                }
            }
            else
            {
                // With a variable chosen, the text must be the placeholder or empty. For example,
                // variable score plus text 80 is rejected, because only one value is sent.
                if (stringProperty.Text != "[Enter text here]" && stringProperty.Text != "")
                {
                    string error = string.Format("Scene \"{0}\" - Invalid SCORM assignment", sceneName);
                    string description = string.Format("Node \"{1}\" ({0}) is trying to send a numeric value and a text value, only one can be assigned per node.", GetNodeTypeName(), Name);
                    report.AddError(error, description, this);
                    result = false;
                }
            }

            return result;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static NodeFamily.Type GetNodeFamilyType()
        {
            return NodeFamily.Type.InputOutput;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string GetNodeDescription()
        {
            return "This node is used to set SCORM data.";

        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static LogicNode.ActionType GetNodeActionType()
        {
            return LogicNode.ActionType.Control;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string GetNodeTypeName()
        {
            return "Set SCORM data";
        }
    }
}
