/*
 * Deletes a control from the shared layout list and its entry from the size map, and puts the
 * control back on undo.
 */
using System;
using System.Collections.Generic;
using Dratavex.Utils;

namespace JalleNix
{
    class ControlDeleteCommand : BaseCommand
    {
        private List<LayoutControl> controls;
        private Dictionary<Guid, System.Drawing.Size> overSizes;
        private int originalIndex;
        private LayoutControl control;

        public ControlDeleteCommand(List<LayoutControl> controls, Dictionary<Guid, System.Drawing.Size> overSizes,
            LayoutControl control)
        {
            this.controls = controls;
            this.overSizes = overSizes;
            this.control = control;
        }

        protected override void DoImpl()
        {
            // The index is taken before Remove so that undo reinserts the control at its old
            // position among the others.
            originalIndex = controls.IndexOf(control);
            controls.Remove(control);
            overSizes.Remove(control.UID);
            control.OnDelete();
        }

        protected override void UndoImpl()
        {
            control.OnUndelete();
            controls.Insert(originalIndex, control);
            // Undo stores an empty size under the UID, not the size that Do removed.
            overSizes.Add(control.UID, System.Drawing.Size.Empty);
        }
    }
}
