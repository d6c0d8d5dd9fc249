/*
 * Writes lines to a wrapped stream writer, each indented by one tab per nesting level, with braces
 * that open and close levels in matched pairs.
 */
using System.IO;

namespace Dratavex.Utils
{
	public class HierarchicalTextWriter
	{
		private StreamWriter streamWriter;
		private int nestedLevel = 0;

		public HierarchicalTextWriter(StreamWriter streamWriter)
		{
			this.streamWriter = streamWriter;
		}

		public int NestedLevel
		{
			get
			{
				return nestedLevel;
			}
			set
			{
				nestedLevel = value;
			}
		}

		public void AddCodeBrace()
		{
			WriteNestedWhitespace();
			streamWriter.WriteLine("{");

			// The level rises only after the brace is written, so just the lines inside it get the
			// extra tab.
			NestedLevel += 1;
		}

		public void RemoveCodeBrace()
		{
			// Lowering the level before writing lines up the closing brace with its opening brace.
			NestedLevel -= 1;

			WriteNestedWhitespace();
			streamWriter.WriteLine("}");
		}

		public void WriteLine(string text)
		{
			WriteNestedWhitespace();
			streamWriter.WriteLine(text);
		}

		public void WriteLine(string format, object arg0)
		{
			WriteNestedWhitespace();
			streamWriter.WriteLine(format, arg0);
		}

		public void WriteLine(string format, params object[] arg)
		{
			WriteNestedWhitespace();
			streamWriter.WriteLine(format, arg);
		}

		public void Close()
		{
			streamWriter.Close();
		}

		private void WriteNestedWhitespace()
		{
			// A zero or negative level writes no indentation.
			for (int i = 0; i < nestedLevel; i++)
			{
				streamWriter.Write('\t');
			}
		}
	}
}
