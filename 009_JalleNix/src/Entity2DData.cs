/*
 * Abstract base for 2D entity descriptions that holds a name, position, size, render flag,
 * transparency, horizontal and vertical alignment, and a list of child entities forming a tree.
 * Subclasses supply WriteData to serialise themselves to a HierarchicalTextWriter and can use
 * GetAlignmentText to turn an alignment into its written keyword. The constructor stores every
 * value it is given and starts an empty child list.
 */
using System.Collections.Generic;
using System.Drawing;
using Dratavex.Engine;
using Dratavex.Maths;
using Dratavex.Resource;
using Dratavex.Utils;

using System.Windows.Forms;

namespace JalleNix
{
    public abstract class Entity2DData
    {
        #region Public Enums

        public enum Alignment
        {
            Centre,
            Left,
            Right,
            Top,
            Bottom
        }
        #endregion

        #region Abstract Methods

        /// <summary>
        /// Write the data contained within this component
        /// </summary>
        /// <param name="writer">The text writer</param>
        public abstract void WriteData(HierarchicalTextWriter writer);

        #endregion

        #region Utility Methods

        /// <summary>
        /// Gets alignment as text.
        /// </summary>
        /// <param name="alignment">Alignment.</param>
        /// <returns>The text.</returns>
        protected static string GetAlignmentText( Alignment alignment )
        {
            // Centre and any value outside the five named members both fall through to "Centre",
            // so (Alignment)7 is written as "Centre" rather than raising an error.
            switch ( alignment )
            {
                case Alignment.Left:   return "Left";
                case Alignment.Right:  return "Right";
                case Alignment.Top:    return "Top";
                case Alignment.Bottom: return "Bottom";
                case Alignment.Centre: 
                default:
                    return "Centre"; 
            }
        }
        #endregion

        #region Constructor

        protected Entity2DData(string name, Point translation, Size size, bool render, float transparency, Alignment xAlignment, Alignment yAlignment)
        {
            this.name = name;
            this.translation = translation;
            this.size = size;
            this.render = render;
            this.transparency = transparency;
            this.xAlignment = xAlignment;
            this.yAlignment = yAlignment;
            // A fresh list per instance means Children is non-null right after construction and is
            // never shared between siblings until the setter replaces it.
            this.children = new List<Entity2DData>();
        }
        #endregion

        #region Properties
        public string Name { get { return name; } set { name = value; } }
        public Point Translation { get { return translation; } set { translation = value; } }
        public Size Size { get { return size; } set { size = value; } }
        public bool Render { get { return render; } set { render = value; } }
        public Alignment XAlignment { get { return xAlignment; } set { xAlignment = value; } }
        public Alignment YAlignment { get { return yAlignment; } set { yAlignment = value; } }
        /// <summary>
        /// The setter stores the caller's list reference as is, so later changes through either
        /// reference affect this entity's children.
        /// </summary>
        public List<Entity2DData> Children { get { return children; } set { children = value; } }
        /// <summary>
        /// No range is enforced here, so any float passed in is stored unchanged.
        /// </summary>
        public float Transparency { get { return transparency; } set { transparency = value; } }

        #endregion

        #region Members

        private string name;

        private Point translation;
        private Size size;
        private bool render;

        private Alignment xAlignment;
        private Alignment yAlignment;

        private List<Entity2DData> children;

        private float transparency;
        #endregion
    }
}
