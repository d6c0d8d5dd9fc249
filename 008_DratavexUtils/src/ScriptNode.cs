using System;
using System.Collections.Generic;

namespace Dratavex.Utils
{
    /// <summary>
    /// In Dratavex scripts, this class represents a line of code.
    /// </summary>
    [Serializable]
    public class ScriptNode
    {
        #region SERIALIZATION

        const int currentVersionNumber = 1; // The current version number for this class

        /// <summary>
        /// Serialize this object for saving steps file
        /// </summary>
        /// <param name="info">SerialzationInfo</param>
        /// <param name="context">StreamingContext</param>
        public void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            // Store version number for deserialization
            info.AddValue("versionNumber", currentVersionNumber);

            // Store the variables' values in the SerialzationInfo object
            info.AddValue("parent", parent);
            info.AddValue("next", next);
            info.AddValue("child", child);
            info.AddValue("line", line);
            info.AddValue("tokens", tokens);
            info.AddValue("hasOpeningBrace", hasOpeningBrace);
            info.AddValue("hasClosingBrace", hasClosingBrace);
            info.AddValue("isComment", isComment);
        }

        #endregion SERIALIZATION


        private ScriptNode parent;
        private ScriptNode next;
        private ScriptNode child;
        private string line = "";
        private List<Token> tokens;
        private bool hasOpeningBrace;
        private bool hasClosingBrace;
        private bool isComment;

        /// <summary>
        /// Constructor. Simply calls the base constructor.
        /// </summary>
        public ScriptNode() : base() { }

        /// <summary>
        /// Constructor, to pass in parent.
        /// </summary>
        /// <param name="parent">The parent of this node.</param>
        public ScriptNode(ScriptNode parent)
            : this()
        {
            // Only the parent link is set here. The caller still has to add this node to the
            // parent's Child or to a sibling's Next chain.
            this.parent = parent;
        }

        /// <summary>
        /// Parses the line into tokens.
        /// </summary>
        private void ParseLine()
        {
            string[] separators = { " ", "\t" };

            tokens = new List<Token>();
            bool inString = false;
            bool isSeparator;

            string testToken = "";
            string s = line;

            // Scans the line one character at a time. Only space and tab separate tokens outside
            // quotes, so "a,b" stays a single keyword token.
            for (int i = 0; i < s.Length; i++)
            {
                char c = s[i];
                isSeparator = false;

                foreach (string sep in separators)
                {
                    if (c.ToString() == sep)
                    {
                        isSeparator = true;
                        break;
                    }
                }

                // A quote is never stored itself. It toggles string mode, so an unclosed quote at
                // the end of the line leaves the rest in testToken, which line 138 then classifies
                // like any unquoted word.
                if (c == '"')
                {
                    if (inString)
                    {
                        inString = false;
                        // An empty pair of quotes still adds a STRING token with an empty value,
                        // unlike separators, which never add empty tokens.
                        tokens.Add(new Token(Token.TokenType.STRING, testToken));
                        testToken = "";
                    }
                    else
                    {
                        inString = true;
                        // Text touching an opening quote, as in abc"x", is flushed as its own
                        // token first. The string then becomes a separate token.
                        if (testToken.Length > 0)
                        {
                            AddToken(testToken);
                            testToken = "";
                        }
                    }

                    continue;
                }

                // Inside quotes, spaces and tabs are kept as part of the string. Only the next
                // quote ends it, and there is no escape for a quote inside a string.
                if (inString)
                {
                    testToken += c;
                    continue;
                }

                if (isSeparator)
                {
                    if (testToken.Length > 0)
                    {
                        AddToken(testToken);
                        testToken = "";
                    }
                    continue;
                }

                testToken += c;
            }

            // Flushes the last token when the line ends without a trailing separator.
            if (testToken.Length > 0)
            {
                AddToken(testToken);
                testToken = "";
            }
        }

        /// <summary>
        /// Adds the token to the list.
        /// </summary>
        /// <param name="token">The token to be added.</param>
        private void AddToken(string token)
        {
            // The int test runs first, because any text int.TryParse accepts also parses as a
            // float. As a result, "42" becomes INT and "1.5" becomes FLOAT. Parsing uses the
            // current culture, so "1,5" may or may not count as a number.
            if (int.TryParse(token, out int iNumber))
            {
                tokens.Add(new Token(Token.TokenType.INT, token));
                return;
            }

            if (float.TryParse(token, out float fNumber))
            {
                tokens.Add(new Token(Token.TokenType.FLOAT, token));
                return;
            }

            tokens.Add(new Token(Token.TokenType.KEYWORD, token));
        }

        /// <summary>
        /// Indexer to access the tokens of the line.
        /// </summary>
        /// <param name="n">The index of the token.</param>
        /// <returns>The n'th token.</returns>
        public Token this[int n]
        {
            // Throws ArgumentOutOfRangeException when n is not below Count. Before Line has been
            // set, tokens is null and this throws NullReferenceException instead.
            get { return tokens[n]; }
            set { tokens[n] = value; }
        }

        /// <summary>
        /// Number of tokens in this line.
        /// </summary>
        public int Count
        {
            // Throws NullReferenceException until Line has been assigned, because tokens is only
            // created in ParseLine.
            get { return tokens.Count; }
        }

        /// <summary>
        /// Check whether there's a next node pointed by this node.
        /// </summary>
        public ScriptNode Next
        {
            get { return this.next; }
            set { this.next = value; }
        }

        /// <summary>
        /// Check whether there's a child node pointed by this node.
        /// </summary>
        public ScriptNode Child
        {
            get { return this.child; }
            set { this.child = value; }
        }

        /// <summary>
        /// Getter and Setter for the parent of this node.
        /// </summary>
        public ScriptNode Parent
        {
            get { return this.parent; }
            set { this.parent = value; }
        }

        /// <summary>
        /// Setter to set the child node of this node.
        /// </summary>
        public void SetChild(ScriptNode node)
        {
            this.child = node;
        }

        /// <summary>
        /// Setter to set the next node of this node.
        /// </summary>
        public void SetNext(ScriptNode node)
        {
            this.next = node;
        }

        /// <summary>
        /// Check whether this node had an opening brace.
        /// </summary>
        public bool HasOpeningBrace
        {
            get { return this.hasOpeningBrace; }
            set { this.hasOpeningBrace = value; }
        }

        /// <summary>
        /// Check whether this node had a closing brace.
        /// </summary>
        public bool HasClosingBrace
        {
            get { return this.hasClosingBrace; }
            set { this.hasClosingBrace = value; }
        }

        /// <summary>
        /// Check whether this node is a comment.
        /// </summary>
        public bool IsComment
        {
            get { return this.isComment; }
            set { this.isComment = value; }
        }

        /// <summary>
        /// Getter and Setter for the line of this node.
        /// </summary>
        public string Line
        {
            get { return this.line; }
            set
            {
                this.line = value;
                // Every assignment rebuilds the token list from scratch, so edits made through the
                // indexer are lost when Line is set again.
                ParseLine();
            }
        }

        /// <summary>
        /// Getter for the tokens in this node.
        /// </summary>
        public List<Token> Tokens
        {
            get { return tokens; }
        }
    }
}
