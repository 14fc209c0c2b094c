/*
 * Keeps a bounded undo and redo history of file operations. Each entry is a FileCommandItem
 * subclass that can reverse itself, reapply itself and absorb a following command. New entries
 * arrive through Enqueue, which first drops both histories if the top entry is thirty minutes or
 * more from now, then restamps every stored entry with the new time, tries a merge and clears
 * redo. Undo and Redo move one entry between the two stacks. A static flag shared by every
 * instance blocks both while file work runs.
 */
#region

using System;
using System.Collections.Generic;

#endregion

namespace SyleVia.Controls
{
    public class FileCommandStack
    {
        /// <summary>
        /// Static, so setting it on any instance stops Undo and Redo and makes CanUndo and CanRedo
        /// false on every FileCommandStack.
        /// </summary>
        public static bool IsWorkingOnFiles;
        /// <summary>
        /// True only while a command's Undo or Redo runs; Enqueue checks it so commands raised
        /// during that replay are not recorded as new history.
        /// </summary>
        public bool IsWorkingOnUndoRedoNow;
        private Stack<FileCommandItem> FileUndoStack;
        private Stack<FileCommandItem> FileRedoStack;
        /// <summary>
        /// Trim threshold for the undo stack; see the trimming step in Enqueue.
        /// </summary>
        private int StackMaxSize = 20;
        private object UndoLock = new object();
        private object RedoLock = new object();

        public FileCommandStack()
        {
            FileUndoStack = new Stack<FileCommandItem>();
            FileRedoStack = new Stack<FileCommandItem>();
            IsWorkingOnUndoRedoNow = false;
        }

        public bool IsStackEmpty
        {
            get { return FileUndoStack.Count == 0 && FileRedoStack.Count == 0; }
        }

        public TabControlType TabControlUndoHint
        {
            // Each hint property reads the top entry without removing it, giving None or null when
            // that stack is empty.
            get { return (FileUndoStack.Count > 0) ? FileUndoStack.Peek().TabType : TabControlType.None; }
        }

        public TabControlType TabControlRedoHint
        {
            get { return (FileRedoStack.Count > 0) ? FileRedoStack.Peek().TabType : TabControlType.None; }
        }

        public string UndoHint
        {
            get { return (FileUndoStack.Count > 0) ? FileUndoStack.Peek().UndoHint : null; }
        }

        public string RedoHint
        {
            get { return (FileRedoStack.Count > 0) ? FileRedoStack.Peek().RedoHint : null; }
        }

        public string UndoTabControlID
        {
            get { return (FileUndoStack.Count > 0) ? FileUndoStack.Peek().TabControlID : null; }
        }

        public string RedoTabControlID
        {
            get { return (FileRedoStack.Count > 0) ? FileRedoStack.Peek().TabControlID : null; }
        }

        public bool CanUndo
        {
            get
            {
                // Reading this property has a side effect: when the newest undo entry's time is 30
                // minutes or more from now in either direction, both stacks are emptied and the
                // result is false.
                if (FileUndoStack.Count > 0 && FileUndoStack.Peek() != null)
                {
                    var TS = TimeSpan.FromTicks(Math.Abs(FileUndoStack.Peek().CreatedTimeTick - DateTime.Now.Ticks));
                    if ((TS.TotalHours) >= 0.5d)
                    {
                        FileUndoStack.Clear();
                        FileRedoStack.Clear();
                    }
                }

                return (!IsWorkingOnFiles && FileUndoStack.Count > 0);
            }
        }

        public bool CanRedo
        {
            get
            {
                // Same expiry rule as CanUndo, applied to the newest redo entry; it also empties
                // both stacks.
                if (FileRedoStack.Count > 0 && FileRedoStack.Peek() != null)
                {
                    var TS = TimeSpan.FromTicks(Math.Abs(FileRedoStack.Peek().CreatedTimeTick - DateTime.Now.Ticks));
                    if ((TS.TotalHours) >= 0.5d)
                    {
                        FileUndoStack.Clear();
                        FileRedoStack.Clear();
                    }
                }

                return (!IsWorkingOnFiles && FileRedoStack.Count > 0);
            }
        }

        public void Undo()
        {
            if (IsWorkingOnFiles)
                return;

            // Stack.Pop throws InvalidOperationException on an empty stack, and this call sits
            // outside the try, so the undo stack must hold an entry.
            var command = FileUndoStack.Pop();
            lock (UndoLock)
            {
                // If command.Undo throws, the entry is not pushed onto the redo stack, so it
                // leaves both histories; the flag is still reset.
                try
                {
                    IsWorkingOnUndoRedoNow = true;
                    command.Undo();
                    FileRedoStack.Push(command);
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
            if (IsWorkingOnFiles)
                return;

            // Mirror of Undo: the entry returns to the undo stack only when its Redo completes
            // without throwing.
            var command = FileRedoStack.Pop();
            lock (RedoLock)
            {
                try
                {
                    IsWorkingOnUndoRedoNow = true;
                    command.Redo();
                    FileUndoStack.Push(command);
                    IsWorkingOnUndoRedoNow = false;
                }
                catch
                {
                    IsWorkingOnUndoRedoNow = false;
                }
            }
        }

        public void Enqueue(FileCommandItem item)
        {
            if (IsWorkingOnUndoRedoNow)
                return;

            bool merged = false;

            // Same expiry check as CanUndo, run before the new item is compared or stacked.
            if (FileUndoStack.Count > 0 && FileUndoStack.Peek() != null)
            {
                var TS = TimeSpan.FromTicks(Math.Abs(FileUndoStack.Peek().CreatedTimeTick - DateTime.Now.Ticks));
                if ((TS.TotalHours) >= 0.5d)
                {
                    FileUndoStack.Clear();
                    FileRedoStack.Clear();
                }
            }
            if (FileRedoStack.Count > 0 && FileRedoStack.Peek() != null)
            {
                var TS = TimeSpan.FromTicks(Math.Abs(FileRedoStack.Peek().CreatedTimeTick - DateTime.Now.Ticks));
                if ((TS.TotalHours) >= 0.5d)
                {
                    FileUndoStack.Clear();
                    FileRedoStack.Clear();
                }
            }

            // Every stored entry takes the new item's time, so the 30-minute window is measured
            // from the latest Enqueue rather than from each entry's creation.
            foreach (var i in FileUndoStack)
                i.CreatedTimeTick = item.CreatedTimeTick;
            foreach (var i in FileRedoStack)
                i.CreatedTimeTick = item.CreatedTimeTick;

            // Each element of jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s gets
            // the same time in its TimeTick.
            for (int i = 0; i < jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Count; i++)
            {
                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s[i].TimeTick = item.CreatedTimeTick;
            }

            // Attempt to merge commands.
            if (FileUndoStack.Count > 0)
            {
                // Merge on the current top entry decides whether the new item is absorbed; when it
                // returns true the item is not pushed.
                merged = FileUndoStack.Peek().Merge(item);
            }

            // If command can't merge, push new command.
            if (!merged)
            {
                // If stack is maxxed, remove.
                if (FileUndoStack.Count > StackMaxSize)
                {
                    // Runs once the stack holds more than StackMaxSize entries. With 21 entries,
                    // the top 10 are popped into NewCollection and the other 11 are discarded. The
                    // 10 are then pushed back so the newest is again on top, leaving 11 after the
                    // push below.
                    var NewCollection = new Stack<FileCommandItem>();
                    for (int i = 0; i < 10; i++)
                    {
                        NewCollection.Push(FileUndoStack.Pop());
                    }
                    FileUndoStack.Clear();
                    for (int i = 0; i < 10; i++)
                    {
                        FileUndoStack.Push(NewCollection.Pop());
                    }
                    NewCollection.Clear();
                }

                FileUndoStack.Push(item);
            }

            // Clear redo stack because we're adding a new command.
            if (FileRedoStack.Count > 0)
                FileRedoStack.Clear();
        }
    }

    public abstract class FileCommandItem
    {
        /// <summary>
        /// UndoHint and RedoHint are returned as-is by the matching FileCommandStack properties;
        /// TabControlID is returned by UndoTabControlID and RedoTabControlID.
        /// </summary>
        public string UndoHint, RedoHint, TabControlID, TabItemID;
        /// <summary>
        /// DateTime ticks (100 ns units) compared with DateTime.Now.Ticks for the 30-minute expiry;
        /// FileCommandStack.Enqueue overwrites it on stored entries.
        /// </summary>
        public long CreatedTimeTick;
        protected FileCommandStack _commandStack;

        protected FileCommandItem(FileCommandStack commandStack)
        {
            _commandStack = commandStack;
        }

        public TabControlType TabType = TabControlType.None;

        public abstract void Undo();
        public abstract void Redo();
        /// <summary>
        /// Returns true when newitem has been folded into this entry, in which case Enqueue does
        /// not push newitem.
        /// </summary>
        public abstract bool Merge(FileCommandItem newitem);
    }
}
