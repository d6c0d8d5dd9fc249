/*
 * Moves a layout control by a fixed offset as a command. DoImpl and UndoImpl are exact inverses,
 * so undoing after doing returns the control to its starting X and Y.
 */
using Dratavex.Utils;
using System.Drawing;

namespace JalleNix
{
    class ControlMoveCommand : BaseCommand
    {
        LayoutControl control;
        /// <summary>
        /// Width is the horizontal shift and Height the vertical one; negative values move left or
        /// up.
        /// </summary>
        Size movement;

        public ControlMoveCommand(LayoutControl control, Size movement)
        {
            this.control = control;
            this.movement = movement;
        }

        protected override void DoImpl()
        {
            control.X += movement.Width;
            control.Y += movement.Height;
        }

        protected override void UndoImpl()
        {
            control.X -= movement.Width;
            control.Y -= movement.Height;
        }
    }
}
