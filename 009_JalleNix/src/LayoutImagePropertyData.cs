/*
 * Exposes an image control's background path and stretch flag to the editor's property grid under
 * Appearance. Getters read the LayoutImage directly, while each setter hands a
 * SetObjectPropertyCommand for the matching property to the editor form's DoCommand instead of
 * assigning.
 */
namespace JalleNix
{
    using System.ComponentModel;
    using System.Windows.Forms;
    using System.Drawing.Design;
    using Dratavex.Utils;

    class LayoutImagePropertyData : NonMandatoryControlData
    {
        private LayoutImage control;

        public LayoutImagePropertyData(LayoutImage control)
            : base(control)
        {
            this.control = control;
        }

        /// <summary>
        /// The DDS file-name editor supplies the grid's picker for this path.
        /// </summary>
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
                    new SetObjectPropertyCommand(control, typeof(LayoutImage), "ImagePathName", value));
            }
        }

        /// <summary>
        /// No editor attribute here, so the grid uses its default editor for a bool.
        /// </summary>
        [Category("Appearance")]
        public bool StretchToFit
        {
            get
            {
                return control.StretchToFit;
            }

            set
            {
                LayoutEditorForm.TheLayoutEditorForm.DoCommand(
                    new SetObjectPropertyCommand(control, typeof(LayoutImage), "StretchToFit", value));
            }
        }
    }
}
