using System;
using System.Collections.Generic;
using SyleVia.Controls;
using Xunit;

namespace SyleVia.Tests
{
    public class CommandTests
    {
        private class Cmd : FileCommandItem
        {
            public List<string> Log;
            public string Name;
            public bool MergeAll, Fail;
            public Action OnUndo;

            public Cmd(FileCommandStack stack, List<string> log, string name, long tick = 0) : base(stack)
            {
                Log = log; Name = name;
                UndoHint = "undo " + name; RedoHint = "redo " + name;
                CreatedTimeTick = tick == 0 ? DateTime.Now.Ticks : tick;
            }

            public override void Undo()
            {
                if (Fail) throw new InvalidOperationException();
                Log.Add("undo " + Name);
                if (OnUndo != null) OnUndo();
            }

            public override void Redo() { Log.Add("redo " + Name); }

            public override bool Merge(FileCommandItem newitem)
            {
                if (MergeAll) Log.Add("merge " + ((Cmd)newitem).Name);
                return MergeAll;
            }
        }

        [Fact]
        public void UndoAndRedoMoveTheCommandBetweenStacks()
        {
            var log = new List<string>();
            var stack = new FileCommandStack();
            stack.Enqueue(new Cmd(stack, log, "a"));

            Assert.True(stack.CanUndo);
            Assert.Equal("undo a", stack.UndoHint);
            stack.Undo();
            Assert.False(stack.CanUndo);
            Assert.True(stack.CanRedo);
            Assert.Equal("redo a", stack.RedoHint);
            stack.Redo();
            Assert.Equal(new[] { "undo a", "redo a" }, log);
            Assert.True(stack.CanUndo);
            Assert.False(stack.CanRedo);
        }

        [Fact]
        public void MergedCommandIsNotPushed()
        {
            var log = new List<string>();
            var stack = new FileCommandStack();
            stack.Enqueue(new Cmd(stack, log, "a") { MergeAll = true });
            stack.Enqueue(new Cmd(stack, log, "b"));

            stack.Undo();
            Assert.False(stack.CanUndo);
            Assert.Equal(new[] { "merge b", "undo a" }, log);
        }

        [Fact]
        public void StackPastTwentyKeepsTheTenNewestPlusTheNewOne()
        {
            var log = new List<string>();
            var stack = new FileCommandStack();
            for (int i = 1; i <= 22; i++)
                stack.Enqueue(new Cmd(stack, log, i.ToString()));

            while (stack.CanUndo)
                stack.Undo();
            Assert.Equal(11, log.Count);
            Assert.Equal("undo 22", log[0]);
            Assert.Equal("undo 12", log[10]);
        }

        [Fact]
        public void HalfHourOldTopClearsBothStacks()
        {
            var log = new List<string>();
            var stack = new FileCommandStack();
            stack.Enqueue(new Cmd(stack, log, "old", DateTime.Now.AddMinutes(-31).Ticks));

            Assert.False(stack.CanUndo);
            Assert.True(stack.IsStackEmpty);
        }

        [Fact]
        public void NewCommandClearsRedoAndRestampsQueuedRemovals()
        {
            var log = new List<string>();
            var stack = new FileCommandStack();
            var queued = new RemoveFileInfo { ID = "CmdTest" + Guid.NewGuid().ToString("N"), TimeTick = 1 };
            jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Add(queued);
            try
            {
                stack.Enqueue(new Cmd(stack, log, "a"));
                stack.Undo();
                Assert.True(stack.CanRedo);

                var b = new Cmd(stack, log, "b");
                stack.Enqueue(b);
                Assert.False(stack.CanRedo);
                Assert.Equal(b.CreatedTimeTick, queued.TimeTick);
            }
            finally { jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Remove(queued); }
        }

        [Fact]
        public void CommandsRaisedDuringUndoAreIgnored()
        {
            var log = new List<string>();
            var stack = new FileCommandStack();
            var a = new Cmd(stack, log, "a");
            a.OnUndo = () => stack.Enqueue(new Cmd(stack, log, "inner"));
            stack.Enqueue(a);

            stack.Undo();
            Assert.False(stack.CanUndo);
            Assert.True(stack.CanRedo);
        }

        [Fact]
        public void FailingUndoDropsTheCommand()
        {
            var log = new List<string>();
            var stack = new FileCommandStack();
            stack.Enqueue(new Cmd(stack, log, "a") { Fail = true });

            stack.Undo();
            Assert.True(stack.IsStackEmpty);
            Assert.False(stack.IsWorkingOnUndoRedoNow);
        }

        [Fact]
        public void NothingHappensWhileFilesAreWorking()
        {
            var log = new List<string>();
            var stack = new FileCommandStack();
            stack.Enqueue(new Cmd(stack, log, "a"));
            FileCommandStack.IsWorkingOnFiles = true;
            try
            {
                Assert.False(stack.CanUndo);
                stack.Undo();
                Assert.Empty(log);
            }
            finally { FileCommandStack.IsWorkingOnFiles = false; }
        }
    }
}
