/*
 * Property-grid wrapper for a mandatory layout button that shows its background and highlighted
 * image paths under Appearance, each edited with a DDS file-name editor. The getters read the
 * button directly, and the setters pass a SetObjectPropertyCommand through the layout editor's
 * DoCommand instead of assigning the value themselves.
 */
using System.Drawing.Design;
using System.ComponentModel;
using Dratavex.Utils;

namespace JalleNix
{
    //DDS Image URIs for these objects
    internal class MandatoryLayoutButtonPropertyData : MandatoryControlData
    {
        LayoutButton control;
        public MandatoryLayoutButtonPropertyData(LayoutButton control)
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

                // The string "ImagePathName" names the LayoutButton member that the getter reads,
                // so the two have to stay in step.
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

                // The same pattern as above, with "HighlightedImagePathName" matching the member
                // this getter reads.
                LayoutEditorForm.TheLayoutEditorForm.DoCommand(new SetObjectPropertyCommand(control, typeof(LayoutButton), "HighlightedImagePathName", value));
            }
        }
    }
}
