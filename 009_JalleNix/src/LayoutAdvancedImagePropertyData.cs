/*
 * Exposes a LayoutAdvancedImage's image settings to a property grid under the Appearance category,
 * edited with AdvancedImageRefEditor. Reads come straight from the control, while writes go
 * through the editor form's DoCommand rather than assigning directly.
 */
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Drawing;
using System.Windows.Forms;


namespace JalleNix
{
    class LayoutAdvancedImagePropertyData : NonMandatoryControlData
    {
        LayoutAdvancedImage control;

        public LayoutAdvancedImagePropertyData(LayoutAdvancedImage control)
            : base(control)
        {
            this.control = control;
        }

        [System.ComponentModel.Category("Appearance"),
        System.ComponentModel.Editor(typeof(AdvancedImageRefEditor), typeof(UITypeEditor))]
        public AdvancedImageProperties Image
        {
            get
            {
                return control.ImageProperties;
            }
            set
            {
                // The property is set by name, so this string must match
                // LayoutAdvancedImage.ImageProperties.
                LayoutEditorForm.TheLayoutEditorForm.DoCommand(new Dratavex.Utils.SetObjectPropertyCommand(control, typeof(LayoutAdvancedImage), "ImageProperties", value));
            }
        }
    }
}
