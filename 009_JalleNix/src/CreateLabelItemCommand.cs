using System;
using System.Collections.Generic;
using System.Drawing;
using Dratavex.IO;
using Dratavex.Utils;

namespace JalleNix
{
    /// <summary>
    /// A command to create a label item control within the editor form
    /// </summary>
    class CreateLabelItemCommand : BaseCommand
    {
        #region Fields
        /// <summary>
        /// The lists are shared with the editor form, so Do and Undo change the live scene layout
        /// in place.
        /// </summary>
        LayoutEditorForm editorForm;
        List<LayoutControl> controls;
        Dictionary<Guid, Size> overSizes;
        LayoutLabelItem labelItemControl;
        Rectangle creationBounds;
        #endregion

        #region Public Methods
        /// <summary>
        /// Class constructor.
        /// </summary>
        /// <param name="editorForm">The parent layout editor form</param>
        /// <param name="controls">The list of all controls in the current scenes layout</param>
        /// <param name="overSizes">THe dictionary of all overSizes in the current scenes layout</param>
        /// <param name="labelItemControl">The label item control that is to be created</param>
        /// <param name="creationBounds">The bounds information for the control that was created</param>
        public CreateLabelItemCommand(LayoutEditorForm editorForm, List<LayoutControl> controls, Dictionary<Guid, Size> overSizes, LayoutLabelItem labelItemControl, Rectangle creationBounds)
        {
            this.editorForm = editorForm;
            this.controls = controls;
            this.overSizes = overSizes;
            this.labelItemControl = labelItemControl;
            this.creationBounds = creationBounds;
        }
        #endregion

        #region Protected Methods
        /// <summary>
        /// Perform the command.
        /// </summary>
        protected override void DoImpl()
        {
            // Hook into the label item control's events
            labelItemControl.OnDimensionsChanged += new LayoutControl.DimensionsChanged(editorForm.RedrawCanvas);
            // Both handlers must be removed on undo, or the removed control would still redraw the
            // canvas.
            labelItemControl.OnImageChanged += new LayoutLabelItem.ImageChanged(editorForm.RedrawCanvas);

            // Perform the edit immeadiately
            labelItemControl.Location = creationBounds.Location;

            // Resize the label control to the creation bounds
            labelItemControl.Size = creationBounds.Size;

            // Add the control to the editor form
            controls.Add(labelItemControl);
            // Dictionary.Add throws if the UID is already present, so running Do twice without an
            // Undo in between fails here.
            overSizes.Add(labelItemControl.UID, Size.Empty);

            // Select the control
            editorForm.SelectControl(labelItemControl);

            // Set the mouse mode
            editorForm.CurrentMouseMode = LayoutEditorForm.MouseMode.ControlSelected;
        }

        /// <summary>
        /// Undo the command.
        /// </summary>
        protected override void UndoImpl()
        {
            // Remove the label item control from the editor form
            labelItemControl.OnDimensionsChanged -= new LayoutControl.DimensionsChanged(editorForm.RedrawCanvas);
            // The control object itself is kept, so a redo can add the same instance back again.
            controls.Remove(labelItemControl);
            overSizes.Remove(labelItemControl.UID);
            labelItemControl.OnImageChanged -= new LayoutLabelItem.ImageChanged(editorForm.RedrawCanvas);

            // Deselect the control
            if (editorForm.SelectedControl == labelItemControl)
            {
                // The selection is cleared only when this control is selected, so a different
                // selection is left as it is.
                editorForm.SelectControl(null);

                // Set the mouse mode
                editorForm.CurrentMouseMode = LayoutEditorForm.MouseMode.SelectingControl;
            }
        }
        #endregion
    }
}
