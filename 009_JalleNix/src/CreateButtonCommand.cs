/*
 * An undoable command that adds a new layout button to the editor's control list, records it in a
 * size map keyed by its UID with an empty size, and selects it. The constructor grows the creation
 * rectangle so it is never smaller than the button's current size. DoImpl hooks the editor's
 * canvas redraw to the button's dimension changes, then places and sizes the button, registers it
 * and selects it. UndoImpl reverses these steps and clears the selection only when this button is
 * the selected one.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using Dratavex.Utils;
using JalleNix;


namespace JalleNix
{
    class CreateButtonCommand : BaseCommand
    {
        LayoutEditorForm editorForm;
        List<LayoutControl> controls;
        Dictionary<Guid, Size> overSizes;
        LayoutButton buttonControl;
        Rectangle creationBounds;

        public CreateButtonCommand(LayoutEditorForm editorForm, List<LayoutControl> controls, Dictionary<Guid, Size> overSizes, LayoutButton buttonControl, Rectangle creationBounds)
        {
            this.editorForm = editorForm;
            this.controls = controls;
            this.overSizes = overSizes;
            this.buttonControl = buttonControl;
            this.creationBounds = creationBounds;

            // Each axis grows on its own: with a 40x20 drag and a 75x23 button the bounds become
            // 75x23, and with a 100x10 drag they become 100x23.
            if (buttonControl.Width > creationBounds.Width)
                this.creationBounds.Width = buttonControl.Width;
            if (buttonControl.Height > creationBounds.Height)
                this.creationBounds.Height = buttonControl.Height;
        }

        protected override void DoImpl()
        {
            buttonControl.OnDimensionsChanged += editorForm.RedrawCanvas;
            buttonControl.Location = creationBounds.Location;
            buttonControl.Size = creationBounds.Size;

            controls.Add(buttonControl);
            // Dictionary.Add throws on a duplicate key, so running DoImpl twice without an
            // UndoImpl in between fails here.
            overSizes.Add(buttonControl.UID, Size.Empty);

            editorForm.SelectControl(buttonControl);

            editorForm.CurrentMouseMode = LayoutEditorForm.MouseMode.ControlSelected;
        }

        protected override void UndoImpl()
        {
            // Unhooking first means later size changes of the removed button no longer redraw the
            // canvas.
            buttonControl.OnDimensionsChanged -= editorForm.RedrawCanvas;
            controls.Remove(buttonControl);
            overSizes.Remove(buttonControl.UID);

            // The check leaves another control's selection and mouse mode alone when something
            // else was selected after the button was created.
            if (editorForm.SelectedControl == buttonControl)
            {
                editorForm.SelectControl(null);

                editorForm.CurrentMouseMode = LayoutEditorForm.MouseMode.SelectingControl;
            }
        }
    }
}
