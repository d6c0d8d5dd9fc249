/*
 * Adds a new HUD progress bar to the layout as one undoable command. The constructor settles the
 * bounds once, falling back to the image's own size when the dragged rectangle is small in both
 * directions. DoImpl places the control, hooks canvas redraws, enters it in the control list and
 * the oversize map, and selects it. UndoImpl reverses those steps. The list and dictionary are
 * held by reference, so each step changes the caller's collections directly.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace JalleNix
{
    internal class CreateHudProgressBarCommand : Dratavex.Utils.BaseCommand
    {
        /// <summary>
        /// A rectangle under 32 pixels in both width and height is treated as too small to use as
        /// drawn.
        /// </summary>
        private static readonly int minCreationWidth = 32;
        private static readonly int minCreationHeight = 32;

        private LayoutEditorForm editorForm;
        private List<LayoutControl> controls;
        private Dictionary<Guid, Size> overSizes;
        private LayoutHudProgressBar control;
        private Rectangle creationBounds;

        public CreateHudProgressBarCommand(LayoutEditorForm editorForm, List<LayoutControl> controls, Dictionary<Guid, Size> overSizes, LayoutHudProgressBar control, Rectangle creationBounds)
        {
            this.editorForm = editorForm;
            this.controls = controls;
            this.overSizes = overSizes;
            this.control = control;
            this.creationBounds = creationBounds;

            // Both sides must be small: a 10x100 drag keeps its size, while a 10x10 drag takes the
            // image's width and height. The location is kept either way.
            if ((creationBounds.Width < minCreationWidth) && (creationBounds.Height < minCreationHeight))
            {
                this.creationBounds.Width = control.Image.Width;
                this.creationBounds.Height = control.Image.Height;
            }
        }

        #region BaseCommand Overrides
        //---------------------------------------------------------------------
        // BaseCommand Overrides
        //---------------------------------------------------------------------

        protected override void DoImpl()
        {
            this.control.OnDimensionsChanged += new LayoutControl.DimensionsChanged(this.editorForm.RedrawCanvas);
            this.control.Location = this.creationBounds.Location;
            this.control.Size = this.creationBounds.Size;
            this.controls.Add(this.control);
            // A new control starts with Size.Empty in the oversize map. Dictionary.Add throws if
            // the UID is already present, so running DoImpl twice without an undo between them
            // fails here.
            this.overSizes.Add(this.control.UID, Size.Empty);
            this.editorForm.SelectControl(this.control);
            this.editorForm.CurrentMouseMode = LayoutEditorForm.MouseMode.ControlSelected;
        }

        protected override void UndoImpl()
        {
            // A freshly built delegate still detaches the handler added in DoImpl, because
            // delegates with the same target and method compare equal.
            this.control.OnDimensionsChanged -= new LayoutControl.DimensionsChanged(this.editorForm.RedrawCanvas);
            this.controls.Remove(this.control);
            this.overSizes.Remove(this.control.UID);
            // Selection is cleared only while the removed control is still the selected one; a
            // different selection made later is left alone.
            if (this.editorForm.SelectedControl == this.control)
            {
                this.editorForm.SelectControl(null);
                this.editorForm.CurrentMouseMode = LayoutEditorForm.MouseMode.SelectingControl;
            }
        }
        #endregion
    }
}
