/*
 * Holds a node property, labelled "Text", that is either a literal string or the name of a
 * variable, as chosen by its mode. A modal form edits it, and ToString yields whichever of the two
 * the mode selects.
 */
using System;
using static JalleNix.JourneyExporter;
using Dratavex.IO;
using Dratavex.Error;
using System.Windows.Forms;

namespace JalleNix
{
    [Serializable]
    public class TextOrVariableProperty : NodeProperty
    {
        /// <summary>
        /// Constant, Scalar, Text and String are aliases of Value, so the enum has only two
        /// distinct values.
        /// </summary>
        public enum Mode { Value, Variable, Constant = Value, Scalar = Value, Text = Value, String = Value };
        Mode mode;
        string val;
        string variableName;

        /// <summary>
        /// Starts in Value mode with empty text and the variable name "{None}".
        /// </summary>
        public TextOrVariableProperty(string name) : base(name, "Text")
        {
            val = "";
            variableName = "{None}";
            mode = Mode.Value;
        }

        /// <summary>
        /// The form is disposed once the dialog closes, and the dialog's result is returned to the
        /// caller.
        /// </summary>
        public override DialogResult Edit()
        {
            using (TextOrVariablePropertyForm form = new TextOrVariablePropertyForm(this))
            {
                return form.ShowDialog();
            }
        }
        public override void RemoveDeadReferences()
        {
            //Do nothing
        }

        public Mode ValueMode
        {
            get { return mode; }
            set { mode = value; }
        }
        public string Value
        {
            get { return val; }
            set { val = value; }
        }
        public string VariableName
        {
            get { return variableName; }
            set { variableName = value; }
        }

        public override string ToString()
        {
            // Only a Mode cast from a number other than those two values reaches the exception.
            if (mode == Mode.Variable)
            {
                return variableName;
            }
            else if (mode == Mode.Value)
            {
                return val.ToString();
            }
            else
            {
                throw new ApplicationException("Unrecognised TextOrVariableProperty mode");
            }
        }
    }
}
