/*
 * Exposes a bitmap progress bar's filled and empty image paths as Appearance properties edited
 * with a bitmap file picker. Reads come straight from the wrapped control, while writes go through
 * the layout editor's command system instead of touching the control directly.
 */
using System.ComponentModel;

using Dratavex.Utils;

namespace JalleNix
{
    class LayoutBitmapProgressBarPropertyData : NonMandatoryControlData
    {
        LayoutBitmapProgressBar control;

        public LayoutBitmapProgressBarPropertyData(LayoutBitmapProgressBar control)
            : base(control)
        {
            this.control = control;
        }

        [Category("Appearance"),
        Editor(typeof(BitmapFileNameEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public string FilledImage
        {
            get { return control.FilledImagePathName; }
            // Routes the change through DoCommand as a SetObjectPropertyCommand that names
            // FilledImagePathName, so the edit is applied to the wrapped control by property name.
            set { LayoutEditorForm.TheLayoutEditorForm.DoCommand(new SetObjectPropertyCommand(control, typeof(LayoutBitmapProgressBar), "FilledImagePathName", value)); }
        }

        [Category("Appearance"),
        Editor(typeof(BitmapFileNameEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public string EmptyImage
        {
            get { return control.EmptyImagePathName; }
            // Sets the control's empty-image property by name, separate from the one FilledImage
            // writes.
            set { LayoutEditorForm.TheLayoutEditorForm.DoCommand(new SetObjectPropertyCommand(control, typeof(LayoutBitmapProgressBar), "EmptyImagePathName", value)); }
        }

    }
}
