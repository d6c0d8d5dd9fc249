using System;
using System.Drawing;
using System.Windows.Forms;

namespace Dratavex.IO
{
    /// <summary>
    ///     Base class for node properties
    /// </summary>
    [Serializable]
    public abstract class NodeProperty
    {
        /// <summary>
        /// Unlike PropertyName, Name is writable from outside; PropertyName is only set through the
        /// protected field.
        /// </summary>
        protected string name;
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        protected string propertyName;
        public string PropertyName
        {
            get { return propertyName; }
        }

        protected bool customDraw;
        public bool CustomDraw
        {
            get { return customDraw; }
            set { customDraw = value; }
        }

        public abstract DialogResult Edit();

        public abstract void RemoveDeadReferences();

        /// <summary>
        /// Defaults to SizeF.Empty; overriders return the smallest area Paint needs, and
        /// SetCustomDrawSize then receives the size actually granted.
        /// </summary>
        public virtual SizeF MinimumCustomDrawSize()
        {
            return SizeF.Empty;
        }

        public virtual void SetCustomDrawSize(SizeF size)
        {
        }

        public virtual void Paint(Graphics graphics)
        {
        }
    }
}
