/*
 * Property-grid adapter for a thumbnail-name layout control. Getters read the control directly.
 * Each setter wraps the new value in a SetObjectPropertyCommand and runs it through the layout
 * editor's DoCommand, so grid edits take the editor's command path instead of writing to the
 * control.
 */
using System.ComponentModel;
using System.Drawing.Design;
using System.Drawing;
using Dratavex.IO;
using Dratavex.Utils;
using System.Drawing.Design;

namespace JalleNix
{
    class LayoutThumbnailNamePropertyData : NonMandatoryControlData
    {
        LayoutThumbnailName control;

        public LayoutThumbnailNamePropertyData(LayoutThumbnailName control) : base(control)
        {
            this.control = control;
        }

        /// <summary>
        /// The Editor attribute makes the property grid use FontRefEditor when this value is
        /// edited.
        /// </summary>
        [Editor(typeof(FontRefEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Category("Appearance")]
        public DratavexFont Font
        {
			get { return this.control.Font; }
			set { LayoutEditorForm.TheLayoutEditorForm.DoCommand(new SetObjectPropertyCommand(this.control, typeof(LayoutThumbnailName), "Font", value)); }
		}

        [Category("Appearance")]
        public Color Color
        {
            get { return this.control.Color; }
            set { LayoutEditorForm.TheLayoutEditorForm.DoCommand(new SetObjectPropertyCommand(this.control, typeof(LayoutThumbnailName), "Color", value)); }
        }

        [Category("Appearance")]
        public bool Shadow
        {
            get { return this.control.Shadow; }
            set { LayoutEditorForm.TheLayoutEditorForm.DoCommand(new SetObjectPropertyCommand(this.control, typeof(LayoutThumbnailName), "Shadow", value)); }
        }

    }
}
