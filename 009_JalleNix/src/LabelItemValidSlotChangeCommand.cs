/*
 * Changes one entry of a label item's valid slot UID list as an undoable step, and restores the
 * previous UID on undo.
 */
using System;
using Dratavex.Utils;
using System.Windows.Forms;

namespace JalleNix
{
    class LabelItemValidSlotChangeCommand : BaseCommand
    {
        private LayoutLabelItem control;
        private int index;
        private Guid originalValue;
        private Guid newValue;

        public LabelItemValidSlotChangeCommand(LayoutLabelItem control, int index, Guid newValue)
        {
            this.control = control;
            this.index = index;
            // The old value is read when the command is built, so it must be built before the
            // entry changes, and index must already refer to an existing entry.
            this.originalValue = control.ValidSlotUIDs[index];
            this.newValue = newValue;
        }

        protected override void DoImpl()
        {
            control.ValidSlotUIDs[index] = newValue;
        }

        protected override void UndoImpl()
        {
            control.ValidSlotUIDs[index] = originalValue;
        }

    }
}
