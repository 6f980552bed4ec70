/*
 * Checks two undo building blocks: ObjectStack's last-in-first-out order, and how UndoManager's
 * undo and redo availability shifts as changes to an annotation collection are recorded, removed
 * and undone.
 */
using System.Linq;
using Containers;
using Leadtools.Annotations.Core;
using UndoHistory;
using Xunit;

namespace Tests
{
    public class UndoHistoryTests
    {
        [Fact]
        public void ObjectStackKeepsPushedItemsTopFirstAndPopTakesTheTop()
        {
            var stack = new ObjectStack(4);
            stack.Push("a");
            stack.Push("b");
            stack.Push("c");

            Assert.Equal(3, stack.Count);
            Assert.Equal("c", stack.Peek());
            // Enumerating lists the newest item first and leaves the stack intact, as the
            // unchanged count below confirms.
            Assert.Equal(new object[] { "c", "b", "a" }, stack.Cast<object>().ToArray());
            Assert.Equal(3, stack.Count);
            Assert.False(stack.IsSynchronized);

            Assert.Equal("c", stack.Pop());
            Assert.Equal("b", stack.Peek());
        }

        [Fact]
        public void ChangesAreUndoneOneAtATimeAndANewChangeEndsTheRedoHistory()
        {
            var objects = new AnnObjectCollection { new AnnObject() };
            AnnObject first = new AnnObject(), second = new AnnObject();
            var history = new UndoManager(10);

            // The first change is recorded before its object is in the collection.
            history.AddObject(objects, first);
            history.AddObject(objects, second);
            objects.Add(second);
            Assert.True(history.CanUndo());

            // RemoveObject hands back the object it removed and leaves both undo and redo
            // available.
            Assert.Same(second, history.RemoveObject(objects, second));
            Assert.True(history.CanUndo());
            Assert.True(history.CanRedo());

            // Recording any new change after that must clear the redo history.
            history.AddObject(objects, new AnnObject());
            Assert.False(history.CanRedo());

            history.Undo();
            Assert.True(history.CanUndo());
            Assert.True(history.CanRedo());
            // Two undos are expected to use up everything left to undo.
            history.Undo();
            Assert.False(history.CanUndo());
        }
    }
}
