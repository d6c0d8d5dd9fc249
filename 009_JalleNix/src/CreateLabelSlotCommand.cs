/*
 * Places a new label slot on the layout canvas at the given bounds and removes it again on undo.
 * DoImpl and UndoImpl mirror each other: both edit the shared control list and the shared
 * over-size dictionary, and attach or detach the canvas redraw handler. Do must therefore run
 * before Undo, and a second Do only works after an Undo has removed the UID entry.
 */
using System;
using System.Collections.Generic;
using Dratavex.Utils;
using System.Drawing;

namespace JalleNix
{
    class CreateLabelSlotCommand : BaseCommand
    {
        private LayoutEditorForm editorForm;
        private List<LayoutControl> controls;
        /// <summary>
        /// Shared with the editor and keyed by control UID; Dictionary.Add throws if the UID is
        /// already present.
        /// </summary>
        private Dictionary<Guid, Size> overSizes;

        private LayoutLabelSlot labelSlotControl;
        private Rectangle creationBounds;
        
        public CreateLabelSlotCommand(LayoutEditorForm editorForm, List<LayoutControl> controls, Dictionary<Guid, Size> overSizes, LayoutLabelSlot labelSlotControl, Rectangle creationBounds)
        {
            this.editorForm = editorForm;
            this.controls = controls;
            this.overSizes = overSizes;
            this.labelSlotControl = labelSlotControl;
            this.creationBounds = creationBounds;
        }


        protected override void DoImpl()
        {
            labelSlotControl.OnDimensionsChanged += editorForm.RedrawCanvas;
            labelSlotControl.Location = creationBounds.Location;
            labelSlotControl.Size = creationBounds.Size;
            controls.Add(labelSlotControl);
            overSizes.Add(labelSlotControl.UID, Size.Empty);
            editorForm.SelectControl(labelSlotControl);
            editorForm.CurrentMouseMode = LayoutEditorForm.MouseMode.ControlSelected;
        }

        protected override void UndoImpl()
        {
            labelSlotControl.OnDimensionsChanged -= editorForm.RedrawCanvas;
            controls.Remove(labelSlotControl);
            overSizes.Remove(labelSlotControl.UID);
            // Selection is cleared only when this slot is still the selected control, so undo
            // leaves any other selection alone.
            if (editorForm.SelectedControl == labelSlotControl)
            {
                editorForm.SelectControl(null);
                editorForm.CurrentMouseMode = LayoutEditorForm.MouseMode.SelectingControl;
            }
        }
    }
}
