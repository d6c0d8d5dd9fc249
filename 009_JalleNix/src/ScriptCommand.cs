/*
 * Holds a piece of script text set once at construction and read back through ScriptText;
 * ScriptItem's protected constructor means only subclasses such as ScriptCommand are created.
 */
using Dratavex.IO;

namespace JalleNix
{
    public abstract class ScriptItem
    {
        protected ScriptItem()
        {
        }
    }

    public class ScriptCommand : ScriptItem
    {
        private string scriptText;

        public ScriptCommand(string scriptText)
        {
            // Stored as given, with no check, so a null passed in is returned by ScriptText.
            this.scriptText = scriptText;
        }

        /// <summary>
        /// gets the script text
        /// </summary>
        public string ScriptText
        {
            get { return scriptText; }
        }
    }
}
