/*
 * Exposes a bitmap progress bar's filled and empty image paths and its hide-during-interaction
 * flag as categorized property-grid entries. Getters read the control directly. Setters never
 * assign; each builds a SetObjectPropertyCommand naming the target property and hands it to the
 * editor form's DoCommand, so every edit takes the same command path.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Dratavex.Utils;
using System.Web.Services.Description;

namespace JalleNix
{
    class LayoutHudBitmapProgressBarPropertyData : NonMandatoryControlData
    {
        LayoutHudBitmapProgressBar control;

        public LayoutHudBitmapProgressBarPropertyData(LayoutHudBitmapProgressBar control)
            : base(control)
        {
            this.control = control;
        }

        /// <summary>
        /// The file-name editor is used for picking this value in the property grid instead of
        /// plain text entry.
        /// </summary>
        [Editor(typeof(BitmapFileNameEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Category("Appearance")]
        public String FilledImage
        {
            get
            {
                return control.FilledImagePathName;
            }
            set
            {
                // The property name is passed as a string, so the compiler will not catch it if it
                // stops matching FilledImagePathName on LayoutHudBitmapProgressBar.
                LayoutEditorForm.TheLayoutEditorForm.DoCommand(new SetObjectPropertyCommand(
                    control,
                    typeof(LayoutHudBitmapProgressBar),
                    "FilledImagePathName",
                    value));
            }

        }

        [Editor(typeof(BitmapFileNameEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Category("Appearance")]
        public String EmptyImage
        {
            get
            {
                return control.EmptyImagePathName;
            }
            set
            {
                LayoutEditorForm.TheLayoutEditorForm.DoCommand(new SetObjectPropertyCommand(
                    control,
                    typeof(LayoutHudBitmapProgressBar),
                    "EmptyImagePathName",
                    value));
            }

        }
        /// <summary>
        /// The bool reaches the command as an object, like the image paths.
        /// </summary>
        [Category("Behaviour")]
        public bool HideDuringInteraction
        {
            get
            {
                return control.HideDuringInteraction;
            }
            set
            {
                LayoutEditorForm.TheLayoutEditorForm.DoCommand(new SetObjectPropertyCommand(
                    control,
                    typeof(LayoutHudBitmapProgressBar),
                    "HideDuringInteraction",
                    value));
            }
        }

    }

}
