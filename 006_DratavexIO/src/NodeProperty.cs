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
        protected NodeProperty()
        {
        }

        protected NodeProperty(string name, string propertyName)
            : this(name, propertyName, false)
        {
        }

        /// <summary>
        /// propertyName is the kind of property shown beside the name on the node, e.g. "Counter".
        /// </summary>
        protected NodeProperty(string name, string propertyName, bool customDraw)
        {
            this.name = name;
            this.propertyName = propertyName;
            this.customDraw = customDraw;
        }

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

        /// <summary>
        /// Whether the property's text is meant for the localised string table; the text
        /// properties set it.
        /// </summary>
        public bool IsLocalisable
        {
            get { return isLocalisable; }
            set { isLocalisable = value; }
        }
        private bool isLocalisable;

        /// <summary>
        /// False for the properties that are not to be listed in a property window.
        /// </summary>
        public bool DisplayInPropertyWindow
        {
            get { return displayInPropertyWindow; }
            set { displayInPropertyWindow = value; }
        }
        private bool displayInPropertyWindow = true;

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
