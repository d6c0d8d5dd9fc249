/*
 * Builds a localised text box in one step. It registers a locale string, hooks canvas redraws to
 * dimension changes, places the box at the drawn bounds, adds it to the editor's collections and
 * selects it. UndoImpl reverses each of these except the position and size.
 */
using System;
using System.Collections.Generic;
using Dratavex.Utils;
using System.Drawing;
using System.Windows.Forms;
using System.Web.Services.Protocols;
using System.Web;
using JalleNix.Helpers;
using Dratavex.IO;

namespace JalleNix
{
    class CreateLocalisedTextBoxCommand : BaseCommand
    {
        private LocalisedStringTable localisedStringTable;
        private Guid currentLocaleGuid;
        private LayoutEditorForm editorForm;
        private List<LayoutControl> controls;
        private Dictionary<Guid, Size> overSizes;
        private LayoutLocalisedTextBox textBoxControl;
        private Rectangle creationBounds;

        public CreateLocalisedTextBoxCommand(LocalisedStringTable localisedStringTable, Guid currentLocaleGuid, LayoutEditorForm editorForm, List<LayoutControl> controls, Dictionary<Guid, Size> overSizes, LayoutLocalisedTextBox textBoxControl, Rectangle creationBounds)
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
            // The string is seeded from the control's Name, not its Text.
            textBoxControl.TextGuid = localisedStringTable.AddLocaleString(currentLocaleGuid, textBoxControl.Name);
            // The handler is attached before Location and Size are assigned, so those assignments
            // can already trigger RedrawCanvas if they raise the event.
            textBoxControl.OnDimensionsChanged += new LayoutControl.DimensionsChanged(editorForm.RedrawCanvas);
            textBoxControl.Location = creationBounds.Location;
            textBoxControl.Size = creationBounds.Size;
            controls.Add(textBoxControl);
            // Add throws if this UID is already a key, so DoImpl must not repeat without an undo
            // in between.
            overSizes.Add(textBoxControl.UID, Size.Empty);
            editorForm.SelectControl(textBoxControl);
            editorForm.CurrentMouseMode = LayoutEditorForm.MouseMode.ControlSelected;
        }

        protected override void UndoImpl()
        {
            localisedStringTable.RemoveLocalisedString(textBoxControl.TextGuid);
            // A new delegate over the same target and method compares equal, so this removes the
            // handler attached in DoImpl.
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
