/*
 * Clones a localised text box and gives the copy its own entry in the localised string table. Each
 * DoImpl adds the copy's current text under the active locale and stores the returned key before
 * the base class adds the control. UndoImpl removes that entry before the base class removes the
 * control.
 */
using System;
using System.Collections.Generic;
using Dratavex.IO;
using Dratavex.Utils;
using System.Drawing;

namespace JalleNix
{
    class CloneLocalisedTextBoxCommand : CloneControlCommand
    {
        LocalisedStringTable localisedStringTable;
        Guid currentLocaleGuid;

        public CloneLocalisedTextBoxCommand(LayoutEditorForm editorForm, LayoutControlHandler controlhandler, List<LayoutControl> controls, Dictionary<Guid, Size> overSizes, LocalisedStringTable localisedStringTable, Guid currentLocaleGuid, LayoutLocalisedTextBox controlToClone)
            : base(editorForm, controlhandler, controls, overSizes, controlToClone)
        {
            this.localisedStringTable = localisedStringTable;
            this.currentLocaleGuid = currentLocaleGuid;
        }

        protected override void DoImpl()
        {
            LayoutLocalisedTextBox textBoxControl = (LayoutLocalisedTextBox)clonedControl;
            // This also runs on every redo, so the key returned here replaces whatever TextGuid
            // held before.
            Guid textGuid = localisedStringTable.AddLocaleString(currentLocaleGuid, textBoxControl.Text);
            textBoxControl.TextGuid = textGuid;

            base.DoImpl();
        }

        protected override void UndoImpl()
        {
            LayoutLocalisedTextBox textBoxControl = (LayoutLocalisedTextBox)clonedControl;
            localisedStringTable.RemoveLocalisedString(textBoxControl.TextGuid);

            base.UndoImpl();
        }
    }
}
