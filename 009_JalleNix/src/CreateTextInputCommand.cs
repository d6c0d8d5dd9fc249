/*
 * Creates and selects a text input control, in the same way as the label slot command. DoImpl
 * attaches the canvas redraw handler, applies the creation bounds, registers the control in the
 * shared list with a Size.Empty over-size entry under its UID, and selects it. UndoImpl reverses
 * each of those steps.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Dratavex.Utils;

namespace JalleNix
{
    class CreateTextInputCommand : BaseCommand
    {
        private LayoutEditorForm editorForm;
        private List<LayoutControl> controls;
        private Dictionary<Guid, Size> overSizes;

        private LayoutTextInput control;
        private Rectangle creationBounds;

        public CreateTextInputCommand(LayoutEditorForm editorForm, List<LayoutControl> controls, Dictionary<Guid, Size> overSizes, LayoutTextInput control, Rectangle creationBounds)
        {
            this.editorForm = editorForm;
            this.controls = controls;
            this.overSizes = overSizes;
            this.control = control;
            this.creationBounds = creationBounds;
        }


        protected override void DoImpl()
        {
            control.OnDimensionsChanged += editorForm.RedrawCanvas;
            control.Location = creationBounds.Location;
            control.Size = creationBounds.Size;
            controls.Add(control);
            // UndoImpl removes this entry, which lets a repeated Do add it again without a
            // duplicate-key exception.
            overSizes.Add(control.UID, Size.Empty);
            editorForm.SelectControl(control);
            editorForm.CurrentMouseMode = LayoutEditorForm.MouseMode.ControlSelected;
        }

        protected override void UndoImpl()
        {
            control.OnDimensionsChanged -= editorForm.RedrawCanvas;
            controls.Remove(control);
            overSizes.Remove(control.UID);
            // Only a still-selected control resets the selection and returns the mouse mode to
            // SelectingControl.
            if (editorForm.SelectedControl == control)
            {
                editorForm.SelectControl(null);
                editorForm.CurrentMouseMode = LayoutEditorForm.MouseMode.SelectingControl;
            }
        }
    }
}
