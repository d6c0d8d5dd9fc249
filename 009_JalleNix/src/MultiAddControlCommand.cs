/*
 * Adds several controls in one undoable step by wrapping one child command per control. The
 * constructor picks AddLocalisedTextBoxCommand for localised text boxes, passing the current
 * scene's string table and the journey's current locale, and AddControlCommand for every other
 * control. DoImpl runs the children and then replaces the selection with all the added controls.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Dratavex.Utils;
using Dratavex.IO;

namespace JalleNix
{
    class MultiAddControlCommand : BaseCommand
    {
        private LayoutEditorForm editorForm;
        private List<BaseCommand> commands = new List<BaseCommand>();

        public MultiAddControlCommand(LayoutEditorForm editorForm, List<LayoutControl> controls, Dictionary<Guid, Size> overSizes, List<LayoutControl> controlsToAdd)
        {
            this.editorForm = editorForm;
            foreach (LayoutControl control in controlsToAdd)
            {
                if (control is LayoutLocalisedTextBox)
                {
                    // Read from MainForm at construction time, so the table and locale are fixed
                    // for the command's lifetime.
                    LocalisedStringTable localisedStringTable = MainForm.CurrentSceneFile.LocalisedStringTable;
                    Guid currentLocaleGuid = MainForm.CurrentJourneyFile.CurrentLocaleGuid;
                    commands.Add(new AddLocalisedTextBoxCommand(editorForm, controls, overSizes, localisedStringTable, currentLocaleGuid, (LayoutLocalisedTextBox)control));
                }
                else
                {
                    commands.Add(new AddControlCommand(editorForm, controls, overSizes, control));
                }
            }
        }

        protected override void DoImpl()
        {
            // Children run from last to first, while UndoImpl walks them from first to last.
            for (int i = this.commands.Count - 1; i >= 0; --i)
            {
                BaseCommand control = this.commands[i];
                control.Do();
            }
            // Clearing first makes the selection end up as exactly the added controls.
            editorForm.SelectControl(null);
            foreach (AddControlCommand control in commands)
            {
                editorForm.AddSelectedControl(control.Control);
            }
            editorForm.CurrentMouseMode = LayoutEditorForm.MouseMode.ControlSelected;
        }

        protected override void UndoImpl()
        {
            foreach (AddControlCommand control in commands)
            {
                control.Undo();
            }
        }
    }
}
