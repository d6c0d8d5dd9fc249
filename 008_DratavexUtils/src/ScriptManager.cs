using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace Dratavex.Utils
{
    /// <summary>
    /// To be used with the Scintilla Text Area, to manage scripts.
    /// </summary>
    public abstract class ScriptManager
    {
        #region Protected Fields

        protected List<string> functionNames;
        protected List<ScriptHighlight> scriptHighlights;

        #endregion Protected Fields

        /// <summary>
        /// Get the SwStepsScript Regular Expressions.
        /// </summary>
        public List<ScriptHighlight> ScriptHighlights
        {
            get { return this.scriptHighlights; }
        }

        /// <summary>
        /// Get the list of all functions.
        /// </summary>
        public List<string> FunctionNames
        {
            get { return this.functionNames; }
        }

        /// <summary>
        /// Holds the script highlights.
        /// </summary>
        public class ScriptHighlight
        {
            private Color colour;
            private Regex regex;

            /// <summary>
            /// ScriptHighlights constructor.
            /// </summary>
            /// <param name="colour">Colour of the matches.</param>
            /// <param name="regex">Regular Expression to be used to detect matches.</param>
            public ScriptHighlight(Color colour, Regex regex)
            {
                this.colour = colour;
                this.regex = regex;
            }

            /// <summary>
            /// Get the highlight's colour.
            /// </summary>
            public Color Colour
            {
                get { return this.colour; }
            }

            /// <summary>
            /// Get the highlight's Regular Expression.
            /// </summary>
            public Regex Regex
            {
                get { return this.regex; }
            }
        }
    }

    /// <summary>
    /// SwSteps V0.9 script manager class.
    /// </summary>
    public class CScriptManager : ScriptManager
    {
        /// <summary>
        /// Method to populate the regular expression containers for scripts.
        /// </summary>
        /// <param name="filePath">Filepath to the appropriate data file.</param>
        private void PopulateKeywords(string filePath)
        {
            Regex keywordRegex;
            Regex functionRegex;

            string keywordString = "";
            string functionString = "";

            // If the file is missing, the method returns before scriptHighlights is created, so
            // ScriptHighlights keeps its earlier value, which may be null.
            if (!File.Exists(filePath))
                return;

            scriptHighlights = new List<ScriptHighlight>();

            // The tree is read as top-level section nodes linked by Next. The entries of each
            // section are that node's children, and each child's first token is the name.
            ScriptNode node = ScriptParser.ParseScript(filePath);
            if (node == null)
                return;

            while (node != null)
            {
                if (node.Count <= 0)
                {
                    node = node.Next;
                    continue;
                }

                // Both a Keywords section and a Functions section can appear more than once.
                // Keyword names from every Keywords section are added up, but functionNames keeps
                // only the last Functions section.
                if (node[0].Value == "Keywords")
                {
                    List<string> keywords = GetKeywords(node);
                    
                    foreach (string kw in keywords)
                    {
                        if (keywordString.Length == 0)
                        {
                            // Every name is wrapped in \b word boundaries, so it only matches as a
                            // whole word. For example, keywords "if" and "for" produce
                            // \bif\b|\bfor\b|. The names are not escaped, so regex characters in a
                            // name act as pattern syntax.
                            keywordString = string.Format(@"\b{0}\b|", kw);
                        }
                        else
                        {
                            keywordString = string.Format(@"{0}\b{1}\b|", keywordString, kw);
                        }
                    }
                }

                if (node[0].Value == "Functions")
                {
                    functionNames = GetKeywords(node);
                    foreach (string kw in functionNames)
                    {
                        if (functionString.Length == 0)
                        {
                            functionString = string.Format(@"\b{0}\b|", kw);
                        }
                        else
                        {
                            functionString = string.Format(@"{0}\b{1}\b|", functionString, kw);
                        }
                    }
                }

                node = node.Next;
            }

            // Each pattern ends with a trailing |, which adds an empty alternative that matches at
            // every position. If a section is missing, the pattern is an empty string, which also
            // matches everywhere.
            keywordRegex = new Regex(keywordString, RegexOptions.Compiled | RegexOptions.Multiline);
            functionRegex = new Regex(functionString, RegexOptions.Compiled | RegexOptions.Multiline);

            #region KEYWORD Regex
            scriptHighlights.Add(new ScriptHighlight(Color.Blue, keywordRegex));
            #endregion KEYWORD Regex

            #region FUNCTION Regex
            scriptHighlights.Add(new ScriptHighlight(Color.FromArgb(0, 180, 180), functionRegex));
            #endregion FUNCTION Regex

            #region COMMENT Regex
            Regex commentRegex = new Regex(@"//.*$", RegexOptions.Multiline);
            #endregion COMMENT Regex

            #region STRING Regex
            // Matches a quoted string on a single line. A backslash escapes the next character, so
            // \" does not end the string.
            Regex stringRegex = new Regex(@"""[^""\\\r\n]*(?:\\.[^""\\\r\n]*)*""", RegexOptions.Compiled | RegexOptions.Multiline);
            scriptHighlights.Add(new ScriptHighlight(Color.Maroon, stringRegex));
            #endregion STRING Regex

            // The comment rule is added last, after keyword, function and string, in that order.
            // Code that applies the rules in list order lets a later match take priority over
            // earlier ones.
            scriptHighlights.Add(new ScriptHighlight(Color.Green, commentRegex));
        }

        /// <summary>
        /// Gets the keywords from the subtree.
        /// </summary>
        /// <param name="node">Root node for keywords</param>
        /// <returns>List of strings which are the keywords/functions under that root node.</returns>
        private List<string> GetKeywords(ScriptNode node)
        {
            List<string> keywords = new List<string>();
            ScriptNode child = node.Child;

            while (child != null)
            {
                // Child lines with no tokens are skipped. Only the first token of each line is
                // used, and the rest is ignored.
                if (child.Count > 0)
                {
                    keywords.Add(child[0].Value);
                }

                child = child.Next;
            }

            return keywords;
        }
    }
}
