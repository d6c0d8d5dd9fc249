/*
 * Tests for the utility library: undo and redo of property commands, the script parser's node tree
 * and token types, ScriptBuilder output read back through the parser, scripts with accented text,
 * editor highlighting, word-wrapped text measurement, entity-name rules, the log file, and
 * hand-built binary model (P3D) and PBO archive files. Parse feeds a string to the parser through
 * an ASCII memory stream, and Pbo writes an archive field by field, so each test controls every
 * byte it reads back. Text, scripts and archives are written into directories from
 * TestPaths.NewTempDirectory.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Dratavex.Utils;
using Dratavex.Utils.Selrovel;
using Xunit;

namespace Dratavex.Tests
{
    public class DratavexUtilsTests
    {
        /// <summary>
        /// A plain target whose Size property a command sets by name.
        /// </summary>
        public class Box { public int Size { get; set; } }

        /// <summary>
        /// A script manager whose protected lists are filled directly: one function name, and one
        /// highlight that colours the whole word "function" blue.
        /// </summary>
        class KeywordManager : ScriptManager
        {
            public KeywordManager()
            {
                functionNames = new List<string> { "Print" };
                scriptHighlights = new List<ScriptHighlight> { new ScriptHighlight(Color.Blue, new Regex(@"\bfunction\b")) };
            }
        }

        static ScriptNode Parse(string text, bool ignoreComments = true)
        {
            // With ignoreComments true, comment lines are left out of the tree; the "// note" line
            // in the parser test gives no node.
            return ScriptParser.ParseScript(new MemoryStream(Encoding.ASCII.GetBytes(text)), ignoreComments);
        }

        [Fact]
        public void CommandManagerDoesUndoesAndRedoesPropertyChanges()
        {
            var box = new Box { Size = 1 };
            var manager = new CommandManager();
            int added = 0;
            manager.OnCommandAdded += () => added++;

            // DoCommand applies the change at once and records it for undo.
            manager.DoCommand(new SetObjectPropertyCommand(box, typeof(Box), "Size", 5));
            Assert.Equal(5, box.Size);
            manager.Undo();
            Assert.Equal(1, box.Size);
            Assert.True(manager.CanRedo);
            manager.Redo();
            Assert.Equal(5, box.Size);

            manager.Undo();
            // Doing a new command after an undo discards the redo history.
            manager.DoCommand(new SetObjectPropertyCommand(box, typeof(Box), "Size", 7));
            Assert.False(manager.CanRedo);
            // OnCommandAdded fires once per DoCommand; the Undo and Redo calls did not raise it.
            Assert.Equal(2, added);
            manager.Undo();
            // Undoing the 7 restores 1, the value before that command, because the 5 had already
            // been undone; nothing is left to undo.
            Assert.Equal(1, box.Size);
            Assert.False(manager.CanUndo);
        }

        [Fact]
        public void ParserBuildsTreeAndTokens()
        {
            // A header line with a braced body (a Print line, a comment and a blank line) followed
            // by a sibling line "x".
            ScriptNode root = Parse("function Main()\r\n{\r\n\tPrint \"hello world\" 42\r\n// note\r\n}\r\n\r\nx");

            // "Main()" stays one token; the parentheses do not split it.
            Assert.Equal(new[] { "function", "Main()" }, root.Tokens.Select(t => t.Value));
            ScriptNode child = root.Child;
            Assert.Same(root, child.Parent);
            Assert.Null(child.Next);
            // Print is a KEYWORD, quoted text a STRING with its quotes stripped, and 42 an INT.
            Assert.Equal(new[] { Token.TokenType.KEYWORD, Token.TokenType.STRING, Token.TokenType.INT }, child.Tokens.Select(t => t.Type).ToArray());
            Assert.Equal("hello world", child[1].Value);
            // The blank line gives no node, so "x" is the root's next sibling, and Line holds the
            // raw text.
            Assert.Equal("x", root.Next.Line);

            // With ignoreComments false the comment line becomes a node marked IsComment.
            Assert.True(Parse("a\r\n// note", false).Next.IsComment);
            // An opening brace with no close, a brace with no line before it, and a close with no
            // opening brace all throw ScriptParsingException.
            Assert.Throws<ScriptParsingException>(() => Parse("a\r\n{\r\nb"));
            Assert.Throws<ScriptParsingException>(() => Parse("{\r\na\r\n}"));
            Assert.Throws<ScriptParsingException>(() => Parse("a\r\n}"));
        }

        [Fact]
        public void ScriptBuilderOutputReadsBack()
        {
            // As 005 writes a material script.
            var materials = new ScriptBuilder();
            // IncreaseIndent makes the following Adds children of the last line added;
            // DecreaseIndent returns one level.
            materials.Add("Material \"m\"");
            materials.IncreaseIndent();
            materials.Add("TextureMap \"t\"");
            materials.IncreaseIndent();
            materials.Add("MinFilter None");
            materials.DecreaseIndent();
            materials.Add("ZWrites 1");
            materials.DecreaseIndent();
            materials.Add("Material \"n\"");
            // GetScript turns the builder's tree into text, which is parsed again to check the
            // nesting.
            ScriptNode m = Parse(ScriptParser.GetScript(materials.Root));
            Assert.Equal("TextureMap \"t\"", m.Child.Line);
            Assert.Equal("MinFilter None", m.Child.Child.Line);
            Assert.Equal("ZWrites 1", m.Child.Next.Line);
            Assert.Equal("Material \"n\"", m.Next.Line);

            // As 009 wraps an old hand-coded script in a new function, then appends an empty one.
            var wrapper = new ScriptBuilder();
            wrapper.Add("// Variables");
            wrapper.BeginBlock("function HandCodedUpdate()", true);
            // Indent inserts an already-parsed tree, "a 1" and "b", as the body of the open block.
            wrapper.Indent(Parse("a 1\r\nb"));
            // Parsing with comments kept lets the "// Variables" line survive into the new
            // builder.
            var appended = new ScriptBuilder(Parse(ScriptParser.GetScript(wrapper.ToScriptNode()), false));
            // The true argument gives the new line its own braces; it has no body, as checked at
            // the end.
            appended.Add("function f()", true);
            ScriptNode back = Parse(ScriptParser.GetScript(appended.Root), false);

            // The comment comes back as the first node because it was parsed with ignoreComments
            // false.
            Assert.True(back.IsComment);
            ScriptNode function = back.Next;
            Assert.Equal("function HandCodedUpdate()", function.Line);
            Assert.Equal(new[] { "a 1", "b" }, new[] { function.Child.Line, function.Child.Next.Line });
            Assert.Equal("function f()", function.Next.Line);
            Assert.True(function.Next.HasOpeningBrace && function.Next.HasClosingBrace);
            Assert.Null(function.Next.Child);
        }

        [Fact]
        public void WrittenScriptWithAccentedTextReadsBack()
        {
            string path = Path.Combine(TestPaths.NewTempDirectory(), "m.mtrl");
            var script = new ScriptBuilder();
            script.Add("Material \"Café\"");
            ScriptParser.WriteScript(path, script.Root);
            // Index 1 is the quoted name token; the é must survive the file's encoding on write
            // and read.
            Assert.Equal("Café", ScriptParser.ParseScript(path)[1].Value);
        }

        [Fact]
        public void ScriptEditorColoursHighlightMatches()
        {
            using (var editor = new ScriptEditor())
            {
                // The manager is set before the text so highlighting knows what to match.
                editor.ScriptManager = new KeywordManager();
                editor.Text = "x function";
                editor.FindAllHighlightMatches();
                // Characters 2 to 9 are "function", which must be blue; the "x" at index 0 stays
                // black.
                editor.SelectionStart = 2;
                editor.SelectionLength = 8;
                Assert.Equal(Color.Blue.ToArgb(), editor.SelectionColor.ToArgb());
                editor.SelectionStart = 0;
                editor.SelectionLength = 1;
                Assert.Equal(Color.Black.ToArgb(), editor.SelectionColor.ToArgb());
            }
        }

        [Fact]
        public void MeasureDrawStringWrapsWordsToBounds()
        {
            using (var bitmap = new Bitmap(200, 50))
            using (var graphics = Graphics.FromImage(bitmap))
            using (var font = new System.Drawing.Font(FontFamily.GenericSansSerif, 10f))
            {
                GraphicsHelper.StringLines lines;
                // A rectangle 1 pixel wide is narrower than any word, so each word goes on its own
                // line without being split.
                GraphicsHelper.MeasureDrawString(graphics, "aaa bbb ccc", true, font, new Rectangle(0, 0, 1, 50), Brushes.Black, out lines, GraphicsHelper.Justification.Left);
                Assert.Equal(new[] { "aaa", "bbb", "ccc" }, lines.textLines);
                // At 200 pixels the whole text fits on one line; centring does not change where
                // lines break.
                GraphicsHelper.MeasureDrawString(graphics, "aaa bbb ccc", true, font, new Rectangle(0, 0, 200, 50), Brushes.Black, out lines, GraphicsHelper.Justification.Centre);
                Assert.Equal(new[] { "aaa bbb ccc" }, lines.textLines);
            }
        }

        [Fact]
        public void EntityNamesNeedLeadingLetterAndOnlyLettersOrDigits()
        {
            string error = null;
            // A valid name leaves the error untouched, here null.
            Assert.True(StringValidator.IsValidEntityName("Door2", ref error));
            Assert.Null(error);
            // Empty is checked first, then the leading letter, then the remaining characters, each
            // with its own message.
            Assert.False(StringValidator.IsValidEntityName("", ref error));
            Assert.Equal("Name cannot be an empty string", error);
            Assert.False(StringValidator.IsValidEntityName("2Door", ref error));
            Assert.Equal("Name must start with a letter", error);
            Assert.False(StringValidator.IsValidEntityName("Door 2", ref error));
            Assert.Equal("Name must contain only letters and digits", error);
        }

        [Fact]
        public void LogFileIsWrittenAndClosed()
        {
            string path = Path.Combine(TestPaths.NewTempDirectory(), "log.txt");
            // The old content must not survive: CreateLog starts the file over.
            File.WriteAllText(path, "old");
            LogFile.CreateLog(path);
            LogFile.Add("count {0}", 5);
            // "{1}" with only one argument fails to format; the log records a line starting
            // "Format exception logging:" and ends with the argument text "only".
            LogFile.Add("bad {1}", "only");
            LogFile.CloseLog();

            string[] lines = File.ReadAllLines(path);
            // The first line is a creation header, so the first message is on the second line.
            Assert.StartsWith("Log created: ", lines[0]);
            Assert.Equal("count 5", lines[1]);
            Assert.StartsWith("Format exception logging:", lines[2]);
            Assert.Equal("only", lines.Last());
            Assert.DoesNotContain("old", lines);
        }

        [Fact]
        public void P3DFileReadsSkeletonLodTexturesAndSelections()
        {
            string path = Path.Combine(TestPaths.NewTempDirectory(), "model.p3d");
            using (var w = new BinaryWriter(File.Create(path), Encoding.ASCII))
            {
                Action<string> s = text => w.Write(Encoding.ASCII.GetBytes(text + "\0"));
                // Version 28, a count of one, and the 1.0 that comes back as the LOD type.
                w.Write(Encoding.ASCII.GetBytes("ODOL"));
                w.Write(28u); w.Write(1u); w.Write(1.0f);
                // 2.5 is read back as the bounding radius; the zero bytes fill fields the test
                // does not check.
                w.Write(0u); w.Write(2.5f); w.Write(3.5f); w.Write(new byte[137]);
                // The skeleton name, then two bones as name and parent pairs: pelvis with an empty
                // parent, spine under pelvis.
                s("skel"); w.Write(false); w.Write(2u); s("pelvis"); s(""); s("spine"); s("pelvis");
                w.Write(new byte[38]); s(""); s(""); w.Write(new byte[6]);
                // The offset written next points just past itself and the two fields after it: 4 +
                // 4 + 1 = 9 bytes.
                uint start = (uint)w.BaseStream.Position + 9;
                w.Write(start); w.Write(0u); w.Write(true);
                // One texture name.
                w.Write(new byte[65]); w.Write(1u); s("data\\tex.paa");
                // One named selection, "door", holding two 16-bit indices, 5 and 6.
                w.Write(new byte[26]); w.Write(1u); s("door"); w.Write(2u); w.Write((ushort)5); w.Write((ushort)6); w.Write(new byte[17]);
            }

            var p3d = new P3DFile(path);
            Assert.Equal(28u, p3d.Version);
            Assert.Equal(2.5f, p3d.BoundingRadius);
            Assert.Equal("skel", p3d.SkeletonName);
            Assert.Equal("pelvis", p3d.SkeletonBones.Last().ParentBoneName);
            P3DLOD lod = p3d.LODs.Single();
            Assert.Equal(1.0f, lod.Type);
            Assert.Equal("door", lod.NamedSelections.Single().Name);
            // GetTextureReferences reads the same file by path and lists its texture names.
            Assert.Equal(new[] { "data\\tex.paa" }, P3DHelper.GetTextureReferences(path));

            // A file starting "MLOD" instead of "ODOL" is rejected with FormatException.
            File.WriteAllBytes(path, Encoding.ASCII.GetBytes("MLOD"));
            Assert.Throws<FormatException>(() => new P3DFile(path));
        }

        [Fact]
        public void WholeNumbersAreIntTokensAndDecimalsFloatTokens()
        {
            ScriptNode node = Parse("Repeat 3 0.5");

            // "3" has no decimal point and is an INT; "0.5" is a FLOAT.
            Assert.Equal(new[] { Token.TokenType.KEYWORD, Token.TokenType.INT, Token.TokenType.FLOAT }, node.Tokens.Select(t => t.Type).ToArray());
        }

        [Fact]
        public void ReplacingInvalidCharactersKeepsTheDriveOfAFullPath()
        {
            // The drive's colon is kept, while the colon and question mark in the file name become
            // underscores.
            Assert.Equal(@"C:\Games\Tree_v2_.txt", FileName.ReplaceInvalidFileNameCharacters(@"C:\Games\Tree:v2?.txt"));
        }

        /// <summary>A PBO with a "prefix" header and the given entries (name, packing method, unpacked size, stored bytes).</summary>
        static string Pbo(string dir, params (string name, uint packing, uint size, byte[] data)[] entries)
        {
            // Layout: an empty name, a header tag, 16 zero bytes, the "prefix" pair ended by an
            // empty string, one header per entry, an empty name with 20 bytes ending the list,
            // then each entry's bytes in order.
            string path = Path.Combine(dir, "addon.pbo");
            using (var w = new BinaryWriter(File.Create(path), Encoding.ASCII))
            {
                Action<string> s = text => w.Write(Encoding.ASCII.GetBytes(text + "\0"));
                s(""); w.Write(0x56657273u); w.Write(new byte[16]); s("prefix"); s("my\\addon"); s("");
                // Each entry header holds its name, packing value, unpacked size, 8 zero bytes and
                // stored length.
                foreach (var e in entries) { s(e.name); w.Write(e.packing); w.Write(e.size); w.Write(new byte[8]); w.Write((uint)e.data.Length); }
                s(""); w.Write(new byte[20]);
                foreach (var e in entries) w.Write(e.data);
            }
            return path;
        }

        [Fact]
        public void PboEntryExtractsToTheFolder()
        {
            string dir = TestPaths.NewTempDirectory();
            var pbo = new PBOParse();
            // Parse returns true once the headers are read, and the prefix pair is exposed as
            // Prefix.
            Assert.True(pbo.Parse(Pbo(dir, ("data\\a.txt", 0u, 0u, Encoding.ASCII.GetBytes("hello")))));
            Assert.Equal("my\\addon", pbo.Prefix);
            Assert.True(pbo.ExtractFile("data\\a.txt", dir));
            // Close releases the archive before the extracted file is read.
            pbo.Close();
            // The file is found directly in the target folder under its own name, without the
            // "data" folder.
            Assert.Equal("hello", File.ReadAllText(Path.Combine(dir, "a.txt")));
        }

        [Fact]
        public void PackedPboEntryExtractsOnlyItsOwnStoredBytes()
        {
            string dir = TestPaths.NewTempDirectory();
            byte[] packed = { 0xFF, 0x61, 0x62, 0x63 };
            var pbo = new PBOParse();
            // The first entry has a nonzero packing value and claims 10 bytes unpacked but stores
            // only 4, and another entry follows right after it.
            pbo.Parse(Pbo(dir, ("b.bin", 0x43707273u, 10u, packed), ("c.txt", 0u, 0u, Encoding.ASCII.GetBytes("next!"))));
            Assert.True(pbo.ExtractFile("b.bin", dir));
            pbo.Close();
            // The extracted file must be exactly the 4 stored bytes, taking none from the next
            // entry.
            Assert.Equal(packed, File.ReadAllBytes(Path.Combine(dir, "b.bin")));
        }
    }
}
