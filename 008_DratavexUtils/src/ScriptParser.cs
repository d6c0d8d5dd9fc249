/*
 * Parses a brace-structured text script into a tree of ScriptNode objects and writes such a tree
 * back out, both in code page 1252. Each non-blank line becomes a node. A following line starting
 * with { opens a block, the lines inside become the node's Child and its Next chain, and a line
 * starting with } closes the nearest open block. ParseScriptLine carries the parse state as the
 * most recently touched node, and the reader keeps the first node as root. GetScript walks Child
 * before Next to regenerate braces and indentation.
 */
namespace Dratavex.Utils
{
    using System;
    using System.IO;
    using System.Runtime.CompilerServices;

    public class ScriptParser
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ScriptNode ParseScript(string fname)
        {
            return ParseScript(fname, true);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ScriptNode ParseScript(string fname, bool ignoreComments)
        {
            if (fname == null)
                throw new ArgumentNullException("fname can not be null");
            if (fname == "")
                throw new ArgumentException("fname can not be a and empty string");

            if (!File.Exists(fname))
                throw new FileNotFoundException("File Not Found:" + fname);

            try
            {
                using (FileStream fs = new FileStream(fname, FileMode.Open, FileAccess.Read))
                    return ParseScript(fs, ignoreComments);
            }
            catch (System.Security.SecurityException se)
            {
                throw new ApplicationException("Failed to parse script", se);
            }
            catch (IOException ioe)
            {
                throw new ApplicationException("Failed to parse script", ioe);
            }
            catch (UnauthorizedAccessException ae)
            {
                throw new ApplicationException("Failed to parse script", ae);
            }

        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ScriptNode ParseScript(Stream stream, bool ignoreComments)
        {
            // Reads with the same Win Latin encoding used when writing.
            StreamReader reader = new StreamReader(stream, WinLatinFile.WinLatinEncoding);
            string line = reader.ReadLine();
            ScriptNode root = null;
            ScriptNode current = null;
            while (line != null)
            {
                // ParseScriptLine returns the node that later lines attach to, and the first node
                // it returns becomes root. The result is null for input with only blank lines or,
                // with ignoreComments, only // lines.
                current = ParseScriptLine(line, ref current, ignoreComments);
                if (root == null)
                    root = current;
                line = reader.ReadLine();
            }
            reader.Close();

            // Only the root's braces are checked here, so a root block left open raises an error
            // at end of input.
            if (root != null && root.HasOpeningBrace && !root.HasClosingBrace)
                throw new ScriptParsingException("{ found but no } Found");
            return root;
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        private static ScriptNode ParseScriptLine(string line, ref ScriptNode node, bool ignoreComments)
        {
            line = line.Trim();

            if (line.Length == 0)
                return node;

            bool currentIsComment = false;
            // A comment is a line that starts with // after trimming. When kept, it becomes an
            // ordinary node flagged IsComment and takes part in the tree like any other line.
            if (line.Length > 1 && line[0] == '/' && line[1] == '/')
            {
                if (ignoreComments)
                    return node;
                currentIsComment = true;
            }

            if (node == null)
            {
                if (line[0] == '{' || line[0] == '}')
                    throw new ScriptParsingException("{ or } found without head");

                node = new ScriptNode();
                node.Line = line;
                node.IsComment = currentIsComment;
                return node;
            }
            else
            {

                if (line[0] == '{')
                {
                    // A second { with no head line between them is rejected.
                    if (node.HasOpeningBrace)
                        throw new ScriptParsingException("{ found without head");
                    node.HasOpeningBrace = true;
                    return node;
                }

                if (line[0] == '}')
                {

                    // Example for a, {, b, {, }, }: the first } sees b open but not closed and
                    // closes b. The second } sees b already closed, so it closes b's parent a and
                    // returns a, which makes the next line a's sibling.
                    if (node.HasOpeningBrace)
                    {
                        if (!node.HasClosingBrace)
                        {
                            node.HasClosingBrace = true;
                            return node;
                        }
                        else if (node.Parent != null)
                        {
                            ScriptNode parent = node.Parent;
                            parent.HasClosingBrace = true;
                            return parent;
                        }
                        else
                        {
                            throw new ScriptParsingException("} found without matching }");
                        }

                    }
                    else
                    {
                        // A brace-less node is the last line inside a block, as with a, {, b, }.
                        // Here the } closes b's parent a and returns a. If that parent is not an
                        // open block, the current node is kept.
                        if (node.Parent != null)
                        {
                            ScriptNode temp = node.Parent;
                            if (temp.HasOpeningBrace && !temp.HasClosingBrace)
                            {
                                temp.HasClosingBrace = true;
                                return temp;
                            }
                            return node;
                        }
                        else
                        {
                            throw new ScriptParsingException("} found without accompanying {");
                        }
                    }
                }

                ScriptNode n = new ScriptNode();
                n.Line = line;
                n.IsComment = currentIsComment;

                // Inside an open block the new node is a child, but only the first child is stored
                // in Child. Each later line in the block chains from the previous sibling through
                // the else branch and inherits the same Parent.
                if (node.HasOpeningBrace && !node.HasClosingBrace)
                {
                    n.Parent = node;
                    if (node.Child == null)
                    {
                        node.Child = n;
                    }

                }
                else
                {
                    n.Parent = node.Parent;
                    node.Next = n;
                }

                return n;

            }
        }

        /// <summary>
        /// Follows Next links from node to the last sibling in its chain, so node must not be null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static ScriptNode GetLastNextNdoe(ref ScriptNode node)
        {
            ScriptNode next = node;
            while (next.Next != null)
                next = next.Next;
            return next;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetScriptTreeString(ScriptNode scriptRoot)
        {
            string indent = "";
            return GetScriptTreeString(scriptRoot, indent);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string GetScriptTreeString(ScriptNode scriptRoot, string indent)
        {
            string result = "";

            ScriptNode node = scriptRoot;

            string s = "";
            foreach (Token t in node.Tokens)
                s += t + " ";

            result += indent + s + "\n\r";

            if (node.Child != null)
                result += GetScriptTreeString(node.Child, indent + "\t");

            if (node.Next != null)
                result += GetScriptTreeString(node.Next, indent);

            return result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void WriteScript(string fname, ScriptNode node)
        {
            // A bare file name gives an empty directory, in which case nothing is created.
            string directory = Path.GetDirectoryName(fname);
            if ((directory != "") && (!Directory.Exists(directory)))
                Directory.CreateDirectory(directory);

            FileName.MakeFileWritable(fname);
            File.WriteAllText(fname, GetScript(node), WinLatinFile.WinLatinEncoding);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetScript(ScriptNode node)
        {
            HierarchicalStringBuilder script = new HierarchicalStringBuilder();
            GetScript(node, ref script);
            return script.String;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void GetScript(ScriptNode node, ref HierarchicalStringBuilder stringBuilder)
        {
            if (node == null)
                return;
            stringBuilder.AddLine(node.Line);
            // A node with children is written as its line, then braces on their own lines around
            // the children indented one level. A braced node with no children gets an empty { }
            // pair, and a node without both brace flags gets no braces.
            if (node.Child != null)
            {
                stringBuilder.AddLine("{");
                stringBuilder.IncreaseIndent();
                GetScript(node.Child, ref stringBuilder);
                stringBuilder.DecreaseIndent();
                stringBuilder.AddLine("}");
            }
            else if (node.HasOpeningBrace && node.HasClosingBrace)
            {
                stringBuilder.AddLine("{");
                stringBuilder.AddLine("}");
            }


            if (node.Next != null)
            {
                // A blank line separates a closed top-level block from the following top-level
                // line.
                if (node.Parent == null && node.HasOpeningBrace && node.HasClosingBrace)
                {
                    stringBuilder.AddLine("");
                }
                GetScript(node.Next, ref stringBuilder);
            }
        }
    }
}
