/*
 * Adapter that exposes a HUD bitmap image control to a property grid. Getters read the control
 * directly. Setters do not assign the control; they build a SetObjectPropertyCommand and run it
 * through the shared layout editor form.
 */
using System.Drawing.Design;
using System.ComponentModel;
using Dratavex.IO;
using Dratavex.Utils;


namespace JalleNix
{
    class LayoutHudBitmapImagePropertyData : NonMandatoryControlData
    {
        LayoutHudBitmapImage control;

        public LayoutHudBitmapImagePropertyData(LayoutHudBitmapImage control)
            : base(control)
        {
            this.control = control;
        }

        [CategoryAttribute("Appearance")]
        [EditorAttribute(typeof(BitmapFileNameEditor), typeof(UITypeEditor))]
        public string BackgroundImage
        {
            get
            {
                return control.ImagePathName;
            }
            set
            {
                // The command names its target by type and property name string, so
                // "ImagePathName" must stay in step with the control's property.
                SetObjectPropertyCommand command = new SetObjectPropertyCommand(control, typeof(LayoutHudBitmapImage), "ImagePathName", value);
                LayoutEditorForm.TheLayoutEditorForm.DoCommand(command);
            }
        }

        /// <summary>
        /// A plain bool with no custom editor, shown in the grid under the "Behaviour" category.
        /// </summary>
        [CategoryAttribute("Behaviour")]
        public bool HideDuringInteraction
        {
            get
            {
                return control.HideDuringInteraction;
            }
            set
            {
                SetObjectPropertyCommand command = new SetObjectPropertyCommand(control, typeof(LayoutHudBitmapImage), "HideDuringInteraction", value);
                LayoutEditorForm.TheLayoutEditorForm.DoCommand(command);
            }
        }
    }
}
