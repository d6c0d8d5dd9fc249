/*
 * Abstract base for a named layout node with a position (translation), a size and an ordered list
 * of child nodes. The constructor starts every node with an empty child list. Each subclass writes
 * itself out through WriteData to a HierarchicalTextWriter.
 */
using System.Collections.Generic;

namespace JalleNix
{
    public abstract class LayoutEntityData
    {
        private string name;
        private System.Drawing.Point translation;
        private System.Drawing.Size size;
        private List<LayoutEntityData> children;

        protected LayoutEntityData(string name, System.Drawing.Point translation, System.Drawing.Size size)
        {
            this.name = name;
            this.translation = translation;
            this.size = size;
            this.children = new List<LayoutEntityData>();
        }

        /// <summary>
        /// Each concrete node decides its own output format here.
        /// </summary>
        public abstract void WriteData(Dratavex.Utils.HierarchicalTextWriter writer);

        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
            }
        }

        /// <summary>
        /// The setter replaces the whole list, and the getter returns the same instance, so callers
        /// add children to it directly.
        /// </summary>
        public List<LayoutEntityData> Children
        {
            get
            {
                return children;
            }
            set
            {
                children = value;
            }
        }

        public System.Drawing.Point Translation
        {
            get
            {
                return translation;
            }
            set
            {
                translation = value;
            }
        }

        public System.Drawing.Size Size
        {
            get
            {
                return size;
            }
            set
            {
                size = value;
            }
        }
    }
}
