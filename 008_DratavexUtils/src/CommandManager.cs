/*
 * Keeps an undo/redo history of ICommand objects on two stacks. DoCommand runs a new command,
 * records it for undo and empties the redo history. Undo and Redo move one command between the
 * stacks, calling Undo or Do on it.
 */
using System.Collections.Generic;

namespace Dratavex.Utils
{
    public class CommandManager
    {
        private Stack<ICommand> undoStack;
        private Stack<ICommand> redoStack;
        public bool CanUndo { get { return undoStack.Count > 0; } }
        public bool CanRedo { get { return redoStack.Count > 0; } }


        public delegate void CommandAdded();
        public event CommandAdded OnCommandAdded;

        public CommandManager()
        {
            undoStack = new Stack<ICommand>();
            redoStack = new Stack<ICommand>();
        }
        
        /// <summary>
        /// Clearing the redo stack means a command undone before a new one is done can no longer be
        /// redone. Only this method raises OnCommandAdded.
        /// </summary>
        public void DoCommand(ICommand command)
        {
            command.Do();
            undoStack.Push(command);
            redoStack.Clear();
            if (OnCommandAdded != null)
                OnCommandAdded();
        }

        public void Reset()
        {
            this.undoStack.Clear();
            this.redoStack.Clear();
        }
        /// <summary>
        /// Stack.Pop throws InvalidOperationException on an empty stack, so callers check CanUndo
        /// first; Redo likewise needs CanRedo.
        /// </summary>
        public void Undo()
        {
            var c = this.undoStack.Pop();
            c.Undo();
            this.redoStack.Push(c);
        }

        public void Redo()
        {
            var c = this.redoStack.Pop();
            c.Do();
            this.undoStack.Push(c);
        }
    }
}
