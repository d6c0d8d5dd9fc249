/*
 * Adds a new text box to the layout editor as a command that can be reversed. DoImpl hooks the
 * control's dimension-change event to the canvas redraw, places it at the creation rectangle,
 * registers it in the shared control list and over-size map, and selects it; UndoImpl reverses
 * these steps.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Dratavex.IO;
using Dratavex.Utils;

namespace JalleNix
{
    class CreateTextBoxCommand : BaseCommand
    {
        LayoutEditorForm editorForm;
        List<LayoutControl> controls;
        Dictionary<Guid, Size> overSizes;
        LayoutTextBox textBoxControl;
        Rectangle creationBounds;

        public CreateTextBoxCommand(LayoutEditorForm editorForm, List<LayoutControl> controls, Dictionary<Guid, Size> overSizes, LayoutTextBox textBoxControl, Rectangle creationBounds)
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
            // The over-size entry starts as Size.Empty. Dictionary.Add throws if this UID is
            // already present, so running DoImpl again works only after UndoImpl has removed it.
            overSizes.Add(textBoxControl.UID, Size.Empty);

            editorForm.SelectControl(textBoxControl);
            editorForm.CurrentMouseMode = LayoutEditorForm.MouseMode.ControlSelected;
        }

        protected override void UndoImpl()
        {
            // A new delegate for the same target and method compares equal, so this removes the
            // handler added in DoImpl and repeated do/undo does not stack redraws.
            textBoxControl.OnDimensionsChanged -= new LayoutControl.DimensionsChanged(editorForm.RedrawCanvas);
            controls.Remove(textBoxControl);
            overSizes.Remove(textBoxControl.UID);

            if (editorForm.SelectedControl == textBoxControl)
            {
                editorForm.SelectControl(null);
                editorForm.CurrentMouseMode = LayoutEditorForm.MouseMode.SelectingControl;
            }
        }
    }
}
