namespace Dratavex.Utils
{
    /// <summary>
    /// Builds a tree of ScriptNode line by line, for ScriptParser.WriteScript. Lines added after
    /// IncreaseIndent become children of the last line; DecreaseIndent goes back up one level.
    /// </summary>
    public class ScriptBuilder
    {
        private ScriptNode root;
        private ScriptNode block;   // The node whose block lines are added to; null at the top
        private ScriptNode current; // The last node added at the current level

        public ScriptBuilder()
        {
        }

        /// <summary>
        /// Continues an existing tree: new lines are added after its last top-level node.
        /// </summary>
        public ScriptBuilder(ScriptNode root)
        {
            this.root = root;
            for (ScriptNode node = root; node != null; node = node.Next)
                current = node;
        }

        public ScriptNode Root
        {
            get { return root; }
        }

        public void Add(string line)
        {
            Add(line, false);
        }

        /// <summary>
        /// hasBlock gives the line a pair of braces even when no child is added under it.
        /// </summary>
        public void Add(string line, bool hasBlock)
        {
            ScriptNode node = new ScriptNode();
            node.Line = line;
            node.HasOpeningBrace = hasBlock;
            node.HasClosingBrace = hasBlock;
            Add(node);
        }

        public void Add(ScriptNode node)
        {
            node.Parent = block;
            if (current != null)
                current.Next = node;
            else if (block != null)
                block.Child = node;
            else
                root = node;
            current = node;
        }

        /// <summary>
        /// Adds the line, then makes the lines that follow its children.
        /// </summary>
        public void BeginBlock(string line, bool hasBlock)
        {
            Add(line, hasBlock);
            IncreaseIndent();
        }

        /// <summary>
        /// Moves node and the nodes after it into the current block.
        /// </summary>
        public void Indent(ScriptNode node)
        {
            while (node != null)
            {
                ScriptNode next = node.Next;
                Add(node);
                node = next;
            }
        }

        public void IncreaseIndent()
        {
            block = current;
            current = null;
        }

        public void DecreaseIndent()
        {
            // Like HierarchicalStringBuilder, an extra decrease at the top level is ignored.
            if (block != null)
            {
                current = block;
                block = block.Parent;
            }
        }

        public ScriptNode ToScriptNode()
        {
            return root;
        }
    }
}
