/*
 * Moves a set of layout controls by per-control offsets as one undoable step. Offsets pair with
 * controls by list position. DoImpl adds each offset to X and Y, and UndoImpl subtracts the same
 * offset, restoring the start positions.
 */
using System.Collections.Generic;
using System.Drawing;

namespace JalleNix
{
    internal class MultiControlMoveCommand : Dratavex.Utils.BaseCommand
    {
        private List<LayoutControl> controls;
        private List<Size> movements;

        public MultiControlMoveCommand(List<LayoutControl> controls, Size movement)
        {
            this.controls = controls;

            movements = new List<Size>();

            // One movement is repeated for each control: an offset of (5,-3) adds 5 to every X and
            // subtracts 3 from every Y.
            foreach(LayoutControl ctrl in controls)
            {
                movements.Add(movement);
            }
        }

        public MultiControlMoveCommand(List<LayoutControl> controls, List<Size> movements)
        {
            this.controls = controls;
            // The offsets list must hold at least as many entries as there are controls, or DoImpl
            // throws when indexing past its end.
            this.movements = movements;
        }

        protected override void DoImpl()
        {
            int moveCounter = 0;
            foreach(LayoutControl ctrl in controls)
            {
                ctrl.X = ctrl.X + movements[moveCounter].Width;
                ctrl.Y = ctrl.Y + movements[moveCounter].Height;
                moveCounter++;
            }
        }

        protected override void UndoImpl()
        {
            int moveCounter = 0;
            // The controls are walked in the same order as in DoImpl, so each control gets back
            // exactly the offset it was given.
            foreach (LayoutControl ctrl in controls)
            {
                ctrl.X = ctrl.X - movements[moveCounter].Width;
                ctrl.Y = ctrl.Y - movements[moveCounter].Height;
                moveCounter++;
            }
        }
    }
}
