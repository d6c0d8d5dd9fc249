/*
 * Exposes a LayoutButton's appearance in the property grid: getters read the button directly,
 * while setters never touch it and instead pass a SetObjectPropertyCommand to the layout editor's
 * DoCommand. The base class receives the same control for the shared properties.
 */
using System.Drawing.Design;
using System.ComponentModel;
using Dratavex.Utils;

namespace JalleNix
{
    /// <summary>
    /// Property-grid wrapper for a button the author added: besides name, location and size it
    /// exposes both image paths and the stretch flag, each edit going through an undoable command.
    /// </summary>
    internal class LayoutButtonPropertyData : NonMandatoryControlData
    {
        LayoutButton control;
        /// <summary>
        /// Kept as a LayoutButton so the getters can reach members the base type lacks.
        /// </summary>
        public LayoutButtonPropertyData(LayoutButton control)
            : base(control)
        {
            this.control = control;
        }

        [Editor(typeof(DDSFileNameEditor), typeof(UITypeEditor))]
        [Category("Appearance")]
        public string BackgroundImage
        {
            get
            {
                return control.ImagePathName;
            }

            set
            {
                // The target property is named by string, so renaming LayoutButton.ImagePathName
                // means changing this literal too; the getter shows the new value only once the
                // command has run.
                LayoutEditorForm.TheLayoutEditorForm.DoCommand(new SetObjectPropertyCommand(control, typeof(LayoutButton), "ImagePathName", value));
            }
        }

        [Editor(typeof(DDSFileNameEditor), typeof(UITypeEditor))]
        [Category("Appearance")]
        public string HighlightedImage
        {
            get
            {
                return control.HighlightedImagePathName;
            }

            set
            {
                LayoutEditorForm.TheLayoutEditorForm.DoCommand(new SetObjectPropertyCommand(control, typeof(LayoutButton), "HighlightedImagePathName", value));
            }
        }

        [Category("Appearance")]
        public bool StretchToFit
        {
            get
            {
                return control.StretchToFit;
            }

            set
            {
                // The bool is passed boxed as an object, like the string paths.
                LayoutEditorForm.TheLayoutEditorForm.DoCommand(new SetObjectPropertyCommand(control, typeof(LayoutButton), "StretchToFit", value));
            }
        }
    }
}
