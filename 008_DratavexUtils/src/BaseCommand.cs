/*
 * Template for undoable commands: Do and Undo each run the subclass's implementation first, then
 * raise the matching event so listeners react only after the change succeeds.
 */
namespace Dratavex.Utils
{
    using System.Runtime.CompilerServices;

    public abstract class BaseCommand : ICommand
    {
        protected BaseCommand()
        {
        }

        public void Do()
        {
            // If DoImpl throws, OnDo is not raised; Undo and UndoImpl follow the same order.
            DoImpl();

            if (OnDo != null)
            {
                OnDo();
            }
        }

        protected abstract void DoImpl();

        public event DoMethod OnDo;

        public event UndoMethod OnUndo;

        public void Undo()
        {
            UndoImpl();

            if (OnUndo != null)
            {
                OnUndo();
            }
        }

        protected abstract void UndoImpl();

        public delegate void DoMethod();

        public delegate void UndoMethod();
    }
}
