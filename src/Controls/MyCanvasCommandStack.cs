/*
 * Keeps an undo stack and a redo stack of CanvasCommandItem objects for canvas edits. Enqueue
 * records a new item (or lets the top item merge it), trims an overlong history and empties redo.
 * Undo and Redo move the top item between the two stacks after running its Undo or Redo.
 * IsWorkingOnUndoRedoNow is set while an item runs, and Enqueue ignores items offered during that
 * time, so changes made by undo or redo are not recorded again. The StrokeCollection is only
 * stored and exposed here.
 */
using System.Collections;
using System.Collections.Generic;
using System.Windows.Ink;

namespace SyleVia.Controls
{
    public class MyCanvasCommandStack
    {
        private StrokeCollection strokeCollection;
        private Stack<CanvasCommandItem> CanvasUndoStack;
        private Stack<CanvasCommandItem> CanvasRedoStack;

        /// <summary>
        /// Limit on undo history; once the stack holds more than this, Enqueue cuts it back to the
        /// newest ten items.
        /// </summary>
        private int StackMaxSize = 300;
        /// <summary>
        /// Undo and Redo each lock their own object, so the two methods do not exclude each other.
        /// </summary>
        private object UndoLock = new object();
        private object RedoLock = new object();
        public bool IsWorkingOnUndoRedoNow;
        public MyCanvasCommandStack(StrokeCollection strokes)
        {
            this.strokeCollection = strokes;
            CanvasUndoStack = new Stack<CanvasCommandItem>();
            CanvasRedoStack = new Stack<CanvasCommandItem>();
            IsWorkingOnUndoRedoNow = false;
        }

        public StrokeCollection StrokeCollection
        {
            get
            {
                return strokeCollection;
            }
            set
            {
                strokeCollection = value;
            }
        }

        /// <summary>
        /// True only when there is neither undo nor redo history.
        /// </summary>
        public bool IsStackEmpty
        {
            get
            {
                if (CanvasUndoStack.Count == 0 &&
                    CanvasRedoStack.Count == 0)
                    return true;
                else
                    return false;
            }
        }

        public string UndoHint
        {
            get
            {
                if (CanvasUndoStack.Count > 0)
                    return CanvasUndoStack.Peek().UndoHint;
                else
                    return null;
            }
        }

        public string RedoHint
        {
            get
            {
                if (CanvasRedoStack.Count > 0)
                    return CanvasRedoStack.Peek().RedoHint;
                else
                    return null;
            }
        }

        public bool CanUndo
        {
            get
            {
                return CanvasUndoStack.Count > 0;
            }
        }

        public bool CanRedo
        {
            get
            {
                return CanvasRedoStack.Count > 0;
            }
        }

        public void Undo()
        {
            // Pop throws on an empty stack, so callers check CanUndo first.
            CanvasCommandItem item = CanvasUndoStack.Pop();
            lock (UndoLock)
            {
                try
                {
                    IsWorkingOnUndoRedoNow = true;
                    // If item.Undo throws, the exception is swallowed, the flag is cleared and the
                    // item is not moved to the redo stack.
                    item.Undo();
                    CanvasRedoStack.Push(item);
                    IsWorkingOnUndoRedoNow = false;
                }
                catch
                {
                    IsWorkingOnUndoRedoNow = false;
                }
            }
        }

        public void Redo()
        {
            // Mirrors Undo: callers check CanRedo, and if item.Redo throws, the item is not moved
            // back to the undo stack.
            CanvasCommandItem item = CanvasRedoStack.Pop();
            lock (RedoLock)
            {
                try
                {
                    IsWorkingOnUndoRedoNow = true;
                    item.Redo();
                    CanvasUndoStack.Push(item);
                    IsWorkingOnUndoRedoNow = false;
                }
                catch
                {
                    IsWorkingOnUndoRedoNow = false;
                }
            }
        }

        public void Enqueue(CanvasCommandItem item)
        {
            if (IsWorkingOnUndoRedoNow)
            {
                return;
            }
            // The top item first gets the chance to absorb the new one through Merge, and when it
            // does, nothing is pushed.
            bool merged = false;
            if (CanvasUndoStack.Count > 0)
                merged = CanvasUndoStack.Peek().Merge(item);

            if (!merged)
            {
                // Trim example: with 301 items, the newest ten are popped into riv in reverse, the
                // other 291 are cleared, and popping riv back restores the ten in their original
                // order, so the new item lands on a stack of 10.
                if (CanvasUndoStack.Count > StackMaxSize)
                {
                    Stack<CanvasCommandItem> riv = new Stack<CanvasCommandItem>();
                    for (int i = 0; i < 10; i++)
                    {
                        riv.Push(CanvasUndoStack.Pop());
                    }
                    CanvasUndoStack.Clear();
                    for (int i = 0; i < 10; i++)
                    {
                        CanvasUndoStack.Push(riv.Pop());
                    }
                    riv.Clear();
                }
                CanvasUndoStack.Push(item);
            }

            // Any new edit, whether merged or not, discards the redo history.
            if (CanvasRedoStack.Count > 0)
            {
                CanvasRedoStack.Clear();
            }
        }
    }
}
