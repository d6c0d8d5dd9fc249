/*
 * Adapter that exposes a HUD bitmap progress bar control to a property grid. It covers the filled
 * image, the empty image and the hide-during-interaction flag. Each getter reads the control
 * directly. Each setter wraps the new value in a SetObjectPropertyCommand, naming the control's
 * property by string, and passes it to the shared layout editor form's DoCommand.
 */
using System.Drawing.Design;
using System.ComponentModel;
using Dratavex.IO;
using Dratavex.Utils;


namespace JalleNix
{
    class MandatoryLayoutHudBitmapProgressBarPropertyData : MandatoryControlData
    {
        LayoutHudBitmapProgressBar control;

        public MandatoryLayoutHudBitmapProgressBarPropertyData(LayoutHudBitmapProgressBar control)
            : base(control)
        {
            this.control = control;
        }

        /// <summary>
        /// The filled and empty images both use the bitmap file name editor and appear together
        /// under "Appearance".
        /// </summary>
        [CategoryAttribute("Appearance")]
        [EditorAttribute(typeof(BitmapFileNameEditor), typeof(UITypeEditor))]
        public string FilledImage
        {
            get
            {
                return control.FilledImagePathName;
            }
            set
            {
                // "FilledImagePathName" must match the property on LayoutHudBitmapProgressBar,
                // because the command finds it by this string.
                SetObjectPropertyCommand command = new SetObjectPropertyCommand(control, typeof(LayoutHudBitmapProgressBar), "FilledImagePathName", value);
                LayoutEditorForm.TheLayoutEditorForm.DoCommand(command);
            }
        }

        [CategoryAttribute("Appearance")]
        [EditorAttribute(typeof(BitmapFileNameEditor), typeof(UITypeEditor))]
        public string EmptyImage
        {
            get
            {
                return control.EmptyImagePathName; ;
            }
            set
            {
                // Same pattern as FilledImage, aimed at the empty image path instead.
                SetObjectPropertyCommand command = new SetObjectPropertyCommand(control, typeof(LayoutHudBitmapProgressBar), "EmptyImagePathName", value);
                LayoutEditorForm.TheLayoutEditorForm.DoCommand(command);
            }
        }

        [CategoryAttribute("Behaviour")]
        public bool HideDuringInteraction
        {
            get
            {
                return control.HideDuringInteraction; ;
            }
            set
            {
                // The value is passed to the command as an object, so the bool reaches the control
                // only when the command runs.
                SetObjectPropertyCommand command = new SetObjectPropertyCommand(control, typeof(LayoutHudBitmapProgressBar), "HideDuringInteraction", value);
                LayoutEditorForm.TheLayoutEditorForm.DoCommand(command);
            }
        }

    }
}
