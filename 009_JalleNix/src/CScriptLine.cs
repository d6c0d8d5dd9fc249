/*
 * A leaf script element that holds one line of text. Adding a child always throws
 * ApplicationException, and WriteData emits the stored text as one line at the writer's current
 * nesting.
 */
using Dratavex.Utils;

namespace JalleNix
{
    public class CScriptLine : ICScriptElement
    {
        private string text;

        public CScriptLine(string text)
        {
            this.text = text;
        }

        public void AddChildElement(ICScriptElement childElement)
        {
            throw new System.ApplicationException("Attempt to add invalid child element type for CScriptLine");
        }

        public void WriteData(HierarchicalTextWriter writer)
        {
            writer.WriteLine(text);
        }
    }
}
