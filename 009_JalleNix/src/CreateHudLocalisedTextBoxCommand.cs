/*
 * Creates a new localised text box on the layout as an undoable step. DoImpl registers a string
 * for it in the localised string table under the current locale and hooks the canvas redraw to its
 * dimension changes. It then places the box at the bounds given to the constructor, adds it to the
 * shared control list and size map, and selects it. UndoImpl reverses each of these steps on the
 * same control instance.
 */
using System;
using System.Collections.Generic;
using Dratavex.IO;
using Dratavex.Utils;
using System.Drawing;

namespace JalleNix
{
    class CreateHudLocalisedTextBoxCommand : BaseCommand
    {

        private LocalisedStringTable localisedStringTable;
        private Guid currentLocaleGuid;

        private LayoutEditorForm editorForm;
        private List<LayoutControl> controls;
        private Dictionary<Guid, Size> overSizes;
        private LayoutHudLocalisedTextBox textBoxControl;
        private Rectangle creationBounds;

        public CreateHudLocalisedTextBoxCommand(LocalisedStringTable localisedStringTable, Guid currentLocaleGuid, LayoutEditorForm editorForm, List<LayoutControl> controls, Dictionary<Guid, Size> overSizes, LayoutHudLocalisedTextBox textBoxControl, Rectangle creationBounds)
        {
            this.localisedStringTable = localisedStringTable;
            this.currentLocaleGuid = currentLocaleGuid;
            this.editorForm = editorForm;
            this.controls = controls;
            this.overSizes = overSizes;
            this.textBoxControl = textBoxControl;
            this.creationBounds = creationBounds;
        }

        protected override void DoImpl()
        {
            // The control's Name serves as its starting text, stored under the locale that was
            // current when the command was built.
            textBoxControl.TextGuid = localisedStringTable.AddLocaleString(currentLocaleGuid, textBoxControl.Name);
            textBoxControl.OnDimensionsChanged += new LayoutControl.DimensionsChanged(editorForm.RedrawCanvas);
            textBoxControl.Location = creationBounds.Location;
            textBoxControl.Size = creationBounds.Size;
            controls.Add(textBoxControl);
            overSizes.Add(textBoxControl.UID, System.Drawing.Size.Empty);
            editorForm.SelectControl(textBoxControl);
            editorForm.CurrentMouseMode = LayoutEditorForm.MouseMode.ControlSelected;
        }

        protected override void UndoImpl()
        {
            localisedStringTable.RemoveLocalisedString(textBoxControl.TextGuid);
            // A new delegate for the same form and method still removes the one added in DoImpl,
            // because delegate removal matches by target and method, so repeated redo and undo do
            // not pile up handlers.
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
