/*
 * Adds a new HUD text box to the editor and makes it the selected control; undo reverses this. Do
 * hooks the box's dimension-change event to the canvas redraw, applies the creation bounds, and
 * registers the box in both shared collections. It then selects the box and switches the mouse
 * mode.
 */
using System;
using System.Collections.Generic;
using Dratavex.Utils;

namespace JalleNix
{
    class CreateHudTextBoxCommand : BaseCommand
    {
        LayoutEditorForm editorForm;
        List<LayoutControl> controls;
        Dictionary<Guid, System.Drawing.Size> overSizes;
        LayoutHudTextBox textBoxControl;
        System.Drawing.Rectangle creationBounds;

        public CreateHudTextBoxCommand(LayoutEditorForm editorForm,
            List<LayoutControl> controls,
            Dictionary<Guid, System.Drawing.Size> overSizes,
            LayoutHudTextBox textBoxControl, System.Drawing.Rectangle creationBounds)
        {
            this.editorForm = editorForm;
            this.controls = controls;
            this.overSizes = overSizes;
            this.textBoxControl = textBoxControl;
            this.creationBounds = creationBounds;
        }

        protected override void DoImpl()
        {
            textBoxControl.OnDimensionsChanged += new LayoutControl.DimensionsChanged(editorForm.RedrawCanvas);
            textBoxControl.Location = creationBounds.Location;
            textBoxControl.Size = creationBounds.Size;
            controls.Add(textBoxControl);
            // Add throws if the UID is already a key, so calling Do twice without an Undo in
            // between fails here.
            overSizes.Add(textBoxControl.UID, System.Drawing.Size.Empty);
            editorForm.SelectControl(textBoxControl);

            editorForm.CurrentMouseMode = LayoutEditorForm.MouseMode.ControlSelected;
        }

        protected override void UndoImpl()
        {
            // A freshly built delegate still removes the handler added in Do, because delegates
            // compare equal by target and method.
            textBoxControl.OnDimensionsChanged -= new LayoutControl.DimensionsChanged(editorForm.RedrawCanvas);
            controls.Remove(textBoxControl);
            overSizes.Remove(textBoxControl.UID);

            // Selection is cleared only if this box is still selected, so a selection the user
            // later moved to another control survives the undo.
            if (editorForm.SelectedControl == textBoxControl)
            {
                editorForm.SelectControl(null);

                editorForm.CurrentMouseMode = LayoutEditorForm.MouseMode.SelectingControl;
            }
        }
    }
}
