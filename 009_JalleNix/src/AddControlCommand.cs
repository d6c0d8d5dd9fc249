/*
 * Adds a layout control to collections the editor owns, registers an empty over-size entry under
 * its UID and selects it; undo removes both entries. DoImpl must not run twice without UndoImpl in
 * between, because Dictionary.Add throws on a UID that is already present.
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
    class AddControlCommand : BaseCommand
    {
        protected LayoutEditorForm editorForm;
        protected List<LayoutControl> controls;
        protected Dictionary<Guid, Size> overSizes;
        protected LayoutControl control;

        public AddControlCommand(LayoutEditorForm editorForm, List<LayoutControl> controls, Dictionary<Guid, Size> overSizes, LayoutControl control)
        {
            this.editorForm = editorForm;
            this.controls = controls;
            this.overSizes = overSizes;
            this.control = control;
        }

        protected override void DoImpl()
        {
            controls.Add(control);
            overSizes.Add(control.UID, Size.Empty);
            editorForm.SelectControl(control);
            editorForm.CurrentMouseMode = LayoutEditorForm.MouseMode.ControlSelected;
        }

        protected override void UndoImpl()
        {
            controls.Remove(control);
            overSizes.Remove(control.UID);
            // Only clear the selection if undo removes the selected control, so any other
            // selection is left alone.
            if (editorForm.SelectedControl == control)
            {
                editorForm.SelectControl(null);
                editorForm.CurrentMouseMode = LayoutEditorForm.MouseMode.SelectingControl;
            }
        }

        public LayoutControl Control { get { return control; } }
    }
}
