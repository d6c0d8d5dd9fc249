using System.Collections.Generic;
using System.Drawing;

namespace JalleNix
{
    /// <summary>
    /// Groups per-control resizes into one undo step.
    /// </summary>
    class MultiControlResizeCommand : Dratavex.Utils.BaseCommand
    {
        private List<ControlResizeCommand> commands = new List<ControlResizeCommand>();

        /// <summary>
        /// Both lists must be in the same order - each control in the first list
        /// corresponds to the equivalent bounds in the second list.
        /// </summary>
        /// <param name="controls"></param>
        /// <param name="newBounds"></param>
        public MultiControlResizeCommand(List<LayoutControl> controls, List<Rectangle> newBounds)
        {
            // Loops over controls only, so newBounds must hold at least as many entries or
            // indexing throws; extra bounds are ignored.
            for (int i = 0; i < controls.Count; i++)
            {
                LayoutControl control = controls[i];
                Rectangle newBound = newBounds[i];
                ControlResizeCommand command = new ControlResizeCommand(control, newBound);

                commands.Add(command);
            }
        }

        protected override void DoImpl()
        {
            foreach (ControlResizeCommand command in commands)
            {
                command.Do();
            }
        }

        protected override void UndoImpl()
        {
            // Undo runs in the same order as Do, which only works because each resize touches a
            // different control.
            foreach (ControlResizeCommand command in commands)
            {
                command.Undo();
            }
        }
    }
}
