/*
 * Extends the add-control command for localised text boxes. DoImpl stores the box's text as a
 * string for the current locale and keeps the returned GUID on the box. UndoImpl deletes that
 * string. Both do their own step before the base step.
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
    class AddLocalisedTextBoxCommand : AddControlCommand
    {
        private LocalisedStringTable localisedStringTable;
        private Guid currentLocaleGuid;

        public AddLocalisedTextBoxCommand(LayoutEditorForm editorForm, List<LayoutControl> controls, Dictionary<Guid, Size> overSizes, LocalisedStringTable localisedStringTable, Guid currentLocaleGuid, LayoutLocalisedTextBox control) :
            base(editorForm, controls, overSizes, control)
        {
            this.localisedStringTable = localisedStringTable;
            this.currentLocaleGuid = currentLocaleGuid;
        }

        protected override void DoImpl()
        {
            // This cast holds because the constructor accepts only a LayoutLocalisedTextBox.
            LayoutLocalisedTextBox textBox = (LayoutLocalisedTextBox)control;
            Guid localeGuid = localisedStringTable.AddLocaleString(currentLocaleGuid, textBox.Text);
            textBox.TextGuid = localeGuid;
            // TextGuid is set before the base adds and selects the control.
            base.DoImpl();
        }

        protected override void UndoImpl()
        {
            LayoutLocalisedTextBox textBox = (LayoutLocalisedTextBox)control;
            localisedStringTable.RemoveLocalisedString(textBox.TextGuid);
            base.UndoImpl();
        }
    }
}
