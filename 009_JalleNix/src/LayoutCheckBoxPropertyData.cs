/*
 * Exposes a checkbox's background and checked image paths to the editor's property grid under
 * Appearance, each picked with the DDS file-name editor. Getters read the control directly, while
 * setters hand a SetObjectPropertyCommand naming the LayoutCheckBox property to the editor form's
 * DoCommand instead of assigning.
 */
namespace JalleNix
{
    using System.ComponentModel;
    using System.Windows.Forms;
    using System.Drawing.Design;
    using Dratavex.Utils;

    class LayoutCheckBoxPropertyData : NonMandatoryControlData
    {
        private LayoutCheckBox control;

        public LayoutCheckBoxPropertyData(LayoutCheckBox control)
            : base(control)
        {
            // Kept so the getters and the commands act on the same checkbox the base was built
            // with.
            this.control = control;
        }

        // background of check box
        [EditorAttribute(typeof(DDSFileNameEditor), typeof(UITypeEditor))]
        [Category("Appearance")]
        public string BackgroundImage
        {
            get
            {
                return control.ImagePathName;
            }

            set
            {
                LayoutEditorForm.TheLayoutEditorForm.DoCommand(
                    new SetObjectPropertyCommand(control, typeof(LayoutCheckBox), "ImagePathName", value));
            }
        }


        [EditorAttribute(typeof(DDSFileNameEditor), typeof(UITypeEditor))]
        [Category("Appearance")]
        public string CheckedImage
        {
            get
            {
                return control.CheckedImagePathName;
            }

            set
            {
                // Targets CheckedImagePathName, which only stores the path and loads no image.
                LayoutEditorForm.TheLayoutEditorForm.DoCommand(
                    new SetObjectPropertyCommand(control, typeof(LayoutCheckBox), "CheckedImagePathName", value));
            }
        }
    }
}
