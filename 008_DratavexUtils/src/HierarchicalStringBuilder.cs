/*
 * Accumulates indented text line by line: the indent calls adjust a level that each AddLine turns
 * into leading tabs, and String exposes the text built so far. Text and indentation reset
 * independently, so Reset keeps the current level and ResetIndentation keeps the text.
 */
using System.Runtime.CompilerServices;

namespace Dratavex.Utils
{
    public class HierarchicalStringBuilder
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public HierarchicalStringBuilder()
        {

        }

        /// <summary>
        /// Starts null, so String returns null until a line is added or Reset runs; concatenation
        /// treats null as empty, so the first AddLine needs no Reset.
        /// </summary>
        string str;
        public string String
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return str; }
        }

        int indentLevel;
        public int IndentLevel
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return indentLevel; }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Reset()
        {
            str = "";
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ResetIndentation()
        {
            indentLevel = 0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void IncreaseIndent()
        {
            indentLevel++;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void DecreaseIndent()
        {
            // Clamps at zero so that extra decreases cannot make the level negative.
            if(indentLevel > 0)
            {
                indentLevel--;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddLine(string text)
        {
            // Every line ends with a carriage return and a line feed, whatever the platform.
            const string newLine = "\r\n";
            WriteNestedWhitespace();
            str += text;
            str += newLine;
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddLine(string format, object arg0)
        {
            const string newLine = "\r\n";
            WriteNestedWhitespace();
            str += string.Format(format, arg0);
            str += newLine;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddLine(string format, params object[] arg)
        {
            const string newLine = "\r\n";
            WriteNestedWhitespace();
            str += string.Format(format, arg);
            str += newLine;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void WriteNestedWhitespace()
        {
            int numIndentInThisLevel = 0;
            // Adds one tab per level, so level 2 prefixes a line with two tabs.
            while (numIndentInThisLevel < indentLevel)
            {
                str += '\t';
                numIndentInThisLevel++;
            }
        }
    }
}
