/*
 * Adds one HUD bitmap image control to the layout editor as an undoable step, and removes it again
 * on undo. DoImpl places the control at the creation bounds, connects its change events to the
 * canvas redraw, records it in the shared control list and size dictionary, and selects it.
 * UndoImpl reverses each of these.
 */
using System;
using System.Collections.Generic;
using Dratavex.Utils;
using System.Drawing;

namespace JalleNix
{
    class CreateHudBitmapImageCommand : BaseCommand
    {
        private LayoutEditorForm editorForm;
        private List<LayoutControl> controls;
        private Dictionary<Guid, Size> overSizes;
        private LayoutHudBitmapImage imageControl;
        private Rectangle creationBounds;
        public CreateHudBitmapImageCommand(LayoutEditorForm editorForm, List<LayoutControl> controls, Dictionary<Guid, Size> overSizes, LayoutHudBitmapImage imageControl, Rectangle creationBounds)
        {
            this.editorForm = editorForm;
            this.controls = controls;
            this.overSizes = overSizes;
            this.imageControl = imageControl;
            this.creationBounds = creationBounds;
        }

        protected override void DoImpl()
        {
            imageControl.OnDimensionsChanged += editorForm.RedrawCanvas;
            imageControl.OnImageChanged += editorForm.RedrawCanvas;
            imageControl.Location = creationBounds.Location;
            imageControl.Size = creationBounds.Size;
            controls.Add(imageControl);
            // Dictionary.Add throws ArgumentException if this UID is already a key, so DoImpl can
            // run again only after UndoImpl has removed it.
            overSizes.Add(imageControl.UID, Size.Empty);
            editorForm.SelectControl(imageControl);
            editorForm.CurrentMouseMode = LayoutEditorForm.MouseMode.ControlSelected;
        }

        protected override void UndoImpl()
        {
            // Without these removals, a redo would subscribe the same handlers a second time and
            // each change would redraw the canvas twice.
            imageControl.OnDimensionsChanged -= editorForm.RedrawCanvas;
            imageControl.OnImageChanged -= editorForm.RedrawCanvas;
            controls.Remove(imageControl);
            overSizes.Remove(imageControl.UID);
            // Selection is cleared only while the removed image is still selected, so a different
            // control chosen after creation stays selected.
            if (editorForm.SelectedControl == imageControl)
            {
                editorForm.SelectControl(null);
                editorForm.CurrentMouseMode = LayoutEditorForm.MouseMode.SelectingControl;
            }
        }
    }
}
