using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace JalleNix
{
    //
    // Summary:
    //     Implements Control Bring Forward Command.
    class ControlBringForwardCommand : Dratavex.Utils.BaseCommand
    {
        //
        // Summary:
        //     List of controls.
        List<LayoutControl> controls;
        //
        // Summary:
        //     LayoutControl object.
        LayoutControl control;
        //
        // Summary:
        //     Index position of the selected control before it was moved.
        int originalIndex;
        //
        // Summary:
        //     Initializes a new instance of the JalleNix.ControlBringForwardCommand
        //     class; implements Control bring forward command
        //
        // Parameters:
        //   controls:
        //     List of controls.
        //
        //   control:
        //     LayoutControl object.
        public ControlBringForwardCommand(List<LayoutControl> controls, LayoutControl control)
        {
            // The list is held by reference, so Do and Undo reorder the caller's own list rather
            // than a copy.
            this.controls = controls;
            this.control = control;
        }

        // Summary:
        //     Bring selected control forward.
        protected override void DoImpl()
        {
                // Save the index position of the selected control.
                originalIndex = controls.IndexOf(control);
                if (originalIndex < 0 || originalIndex >= controls.Count - 1)
                {
                    originalIndex = -1;
                    return;
                }

                // At last but not least save existing control's position.
                LayoutControl existingTabIndex = controls[originalIndex + 1];

                // Swap the index position; existing control's will be the
                // selected control's index position and vice versa.
                controls[originalIndex + 1] = control;
                // Writing the selected control into the next slot before this line is safe because
                // the neighbour is already held in existingTabIndex. If control is not in the
                // list or is already last, nothing is moved and originalIndex is left at -1.
                controls[originalIndex] = existingTabIndex;
        }

        // Summary:
        //     Revert the bring control forward process.
        protected override void UndoImpl()
        {
            // Swap the index position; restore the existing index position.
                if (originalIndex < 0)
                    return;
                LayoutControl temp = controls[originalIndex];
                // Relies on the list being unchanged since DoImpl, so the neighbour is now at
                // originalIndex and the selected control at originalIndex + 1. For example, a
                // control that moved from 2 to 3 is written back to 2, and the neighbour returns
                // to 3.
                controls[originalIndex] = control;
                controls[originalIndex + 1] = temp;
        }
    }
}
