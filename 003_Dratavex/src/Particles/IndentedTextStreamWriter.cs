/*
 * Writes text lines to a file through one StreamWriter. Each text line is prefixed with one tab
 * per current indent level, and AddIndent and RemoveIndent move that level up and down. Pairing
 * them returns output to its earlier level, and Dispose closes the file.
 */
using System;
using System.Globalization;
using System.IO;

namespace Dratavex.Particles
{
    /// <summary>
    /// Writes lines to a text file, each starting with one tab per indent level.
    /// </summary>
    public class IndentedTextStreamWriter : IDisposable
    {
        private StreamWriter writer_;
        /// <summary>
        /// Starts at 0. A negative value would make the tab string constructor throw
        /// ArgumentOutOfRangeException on the next text line.
        /// </summary>
        private int indent_;

        public IndentedTextStreamWriter(string filename)
        {
            writer_ = new StreamWriter(filename);
        }

        public void AddIndent()
        {
            ++indent_;
        }

        public void RemoveIndent()
        {
            --indent_;
        }

        /// <summary>
        /// Writes only the line break, with no tabs, so blank lines carry no trailing whitespace.
        /// </summary>
        public void WriteLine()
        {
            writer_.WriteLine();
        }

        public void WriteLine(string text)
        {
            writer_.Write(new string('\t', indent_));
            writer_.WriteLine(text);
        }

        /// <summary>
        /// Formatting uses the invariant culture, so 1.5 is written as "1.5" on any locale.
        /// </summary>
        public void WriteLine(string format, params object[] args)
        {
            WriteLine(string.Format(CultureInfo.InvariantCulture, format, args));
        }

        public void Dispose()
        {
            writer_.Dispose();
        }
    }
}
