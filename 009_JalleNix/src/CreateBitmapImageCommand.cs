/*
 * Adds a bitmap image control to the layout as a reversible command and takes it out again on
 * undo. The constructor only stores its arguments. DoImpl wires the image's change events to the
 * canvas redraw, places and sizes the image, registers it, and selects it. UndoImpl reverses each
 * of those steps.
 */
using System;
using System.Collections.Generic;

using System.Drawing;

using Dratavex.Utils;
using Dratavex.IO;

namespace JalleNix
{
    class CreateBitmapImageCommand : BaseCommand
    {
        private LayoutEditorForm editorForm;
        private List<LayoutControl> controls;
        private Dictionary<Guid, Size> overSizes;
        private LayoutBitmapImage imageControl;
        private Rectangle creationBounds;

        public CreateBitmapImageCommand(LayoutEditorForm editorForm, List<LayoutControl> controls, Dictionary<Guid, Size> overSizes, LayoutBitmapImage imageControl, Rectangle creationBounds)
        {
            this.editorForm = editorForm;
            this.controls = controls;
            this.overSizes = overSizes;
            this.imageControl = imageControl;
            this.creationBounds = creationBounds;
        }

        protected override void DoImpl()
        {
            // Both dimension changes and image changes repaint the canvas, so a resize or a new
            // bitmap shows at once.
            imageControl.OnDimensionsChanged += new LayoutControl.DimensionsChanged(editorForm.RedrawCanvas);
            imageControl.OnImageChanged += new LayoutBitmapImage.ImageChanged(editorForm.RedrawCanvas);
            imageControl.Location = creationBounds.Location;
            imageControl.Size = creationBounds.Size;
            controls.Add(imageControl);

            // Each control gets an over-size entry keyed by its UID, starting empty;
            // Dictionary.Add throws if that UID is already present, so doing this command a second
            // time needs UndoImpl to run in between.
            overSizes.Add(imageControl.UID, Size.Empty);
            editorForm.SelectControl(imageControl);
            editorForm.CurrentMouseMode = LayoutEditorForm.MouseMode.ControlSelected;
        }

        protected override void UndoImpl()
        {
            // Unsubscribing with a fresh delegate works because delegates for the same target
            // method compare equal.
            imageControl.OnDimensionsChanged -= new LayoutControl.DimensionsChanged(editorForm.RedrawCanvas);

            imageControl.OnImageChanged -= new LayoutBitmapImage.ImageChanged(editorForm.RedrawCanvas);
            controls.Remove(imageControl);
            overSizes.Remove(imageControl.UID);

            // Selection and mouse mode are reset only when the removed image is the selected
            // control; any other selection is left alone.
            if (editorForm.SelectedControl == imageControl)
            {
                editorForm.SelectControl(null);
                editorForm.CurrentMouseMode = LayoutEditorForm.MouseMode.SelectingControl;
            }
        }
    }
}
