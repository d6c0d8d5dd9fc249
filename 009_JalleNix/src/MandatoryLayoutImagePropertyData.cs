/*
 * A property grid wrapper for a LayoutImage based on MandatoryControlData, exposing only its
 * background image. Reads come straight from the control, and edits go through the layout editor's
 * DoCommand.
 */
using Dratavex.Theme;
using Dratavex.Utils;
using System.Runtime.CompilerServices;
using System.Drawing.Design;
using System.ComponentModel;

namespace JalleNix
{
    class MandatoryLayoutImagePropertyData : MandatoryControlData
    {
        LayoutImage control;

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public MandatoryLayoutImagePropertyData(LayoutImage control)
            : base(control)
        {
            this.control = control;
        }

        [EditorAttribute(typeof(DDSFileNameEditor), typeof(UITypeEditor))]
        [CategoryAttribute("Appearance")]
        public string BackgroundImage
        {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get
            {
                return control.ImagePathName;
            }
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            set
            {
                // The command targets the control's ImagePathName by name under the LayoutImage
                // type, so that string must match the property.
                LayoutEditorForm.TheLayoutEditorForm.DoCommand(new SetObjectPropertyCommand(this.control, typeof(LayoutImage), "ImagePathName", value));
            }
        }
    }
}
