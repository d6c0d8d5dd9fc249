/*
 * Places a progress bar control on the layout as a reversible command. DoImpl subscribes the
 * canvas redraw, applies the bounds, adds the control and its empty over-size entry, and selects
 * it. UndoImpl reverses those steps. One extra rule applies: bounds too small in both directions
 * fall back to the bar image's own size.
 */
using System;
using System.Collections.Generic;

using System.Drawing;

using Dratavex.Utils;
using Dratavex.IO;

namespace JalleNix
{
    class CreateProgressBarCommand : BaseCommand
    {
        /// <summary>
        /// These limits set the smallest creation rectangle that is kept as given.
        /// </summary>
        private static readonly int minCreationWidth = 32;
        private static readonly int minCreationHeight = 32;
        private LayoutEditorForm    editorForm;
        private List<LayoutControl> controls;
        private Dictionary<Guid, Size> overSizes;
        private LayoutProgressBar   control;
        private Rectangle           creationBounds;

        public CreateProgressBarCommand(LayoutEditorForm editorForm, List<LayoutControl> controls, Dictionary<Guid, Size> overSizes, LayoutProgressBar control, Rectangle creationBounds)
        {
            this.editorForm = editorForm;
            this.controls = controls;
            this.overSizes = overSizes;
            this.control = control;
            this.creationBounds = creationBounds;

            // The fallback needs both sides to be small. With 10x10, the width and height become
            // the image's, while 10x50 is kept as drawn; the location is kept either way.
            if (creationBounds.Width < minCreationWidth && creationBounds.Height < minCreationHeight)
            {
                this.creationBounds.Width = control.Image.Width;
                this.creationBounds.Height = control.Image.Height;
            }
        }

        protected override void DoImpl()
        {
            control.OnDimensionsChanged += new LayoutControl.DimensionsChanged(editorForm.RedrawCanvas);
            control.Location = creationBounds.Location;

            control.Size = creationBounds.Size;
            controls.Add(control);
            // Dictionary.Add throws on a duplicate UID, so UndoImpl must have removed the entry
            // before this runs again.
            overSizes.Add(control.UID, Size.Empty);

            editorForm.SelectControl(control);
            editorForm.CurrentMouseMode = LayoutEditorForm.MouseMode.ControlSelected;
        }

        protected override void UndoImpl()
        {
            control.OnDimensionsChanged -= new LayoutControl.DimensionsChanged(editorForm.RedrawCanvas);

            controls.Remove(control);
            overSizes.Remove(control.UID);

            // Selection and mouse mode are cleared only when this bar is the selected control.
            if (editorForm.SelectedControl == control)
            {
                editorForm.SelectControl(null);
                editorForm.CurrentMouseMode = LayoutEditorForm.MouseMode.SelectingControl;
            }
        }
    }
}
