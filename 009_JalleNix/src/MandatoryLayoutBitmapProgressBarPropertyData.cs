/*
 * Property-grid wrapper for a mandatory bitmap progress bar that exposes its filled and empty
 * image paths. Each setter sends the chosen path to the layout editor as a
 * SetObjectPropertyCommand instead of assigning it directly.
 */
using System.ComponentModel;
using System.Drawing.Design;
using Dratavex.IO;

namespace JalleNix
{
    class MandatoryLayoutBitmapProgressBarPropertyData : MandatoryControlData
    {
        LayoutBitmapProgressBar control;

        public MandatoryLayoutBitmapProgressBarPropertyData(LayoutBitmapProgressBar control)
            : base(control)
        {
            this.control = control;
        }

        [Category("Appearance")]
        [Editor(typeof(BitmapFileNameEditor), typeof(UITypeEditor))]
        public string FilledImage
        {
            get { return control.FilledImagePathName; }
            set { LayoutEditorForm.TheLayoutEditorForm.DoCommand(new Dratavex.Utils.SetObjectPropertyCommand(control, typeof(LayoutBitmapProgressBar), "FilledImagePathName", value)); }
        }

        [Category("Appearance")]
        [Editor(typeof(BitmapFileNameEditor), typeof(UITypeEditor))]
        public string EmptyImage
        {
            get { return control.EmptyImagePathName; }
            set { LayoutEditorForm.TheLayoutEditorForm.DoCommand(new Dratavex.Utils.SetObjectPropertyCommand(control, typeof(LayoutBitmapProgressBar), "EmptyImagePathName", value)); }
        }
    }
}
