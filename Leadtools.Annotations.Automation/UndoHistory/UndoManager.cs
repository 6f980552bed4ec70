/*
 * Keeps an undo history and a redo history as two ObjectStacks of group entries, each group itself
 * an ObjectStack. AddObject records an annotation object, followed by its collection when the
 * object is not null, into a group on the undo history. RemoveObject moves the newest group to the
 * redo history and returns the first of its items that the given collection contains. Both
 * histories share one capacity, set in the constructor and by SetHistoryLimit.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Leadtools.Annotations.Core;
using Containers;
using Scopes;

namespace UndoHistory
{
   internal class UndoManager
   {
      /// <summary>
      /// Disposed and reset to null whenever the redo history is cleared, and also by Redo and
      /// ReplaceObject.
      /// </summary>
      ContainerScope _scope;
      ObjectStack _redoStack;
      ObjectStack _undoStack;

      /// <summary>
      /// historyLimit becomes the capacity of both histories and, through AddObject, of each new
      /// group.
      /// </summary>
      public UndoManager(int historyLimit)
      {
         _redoStack = new ObjectStack(historyLimit);
         _undoStack = new ObjectStack(historyLimit);
         _scope = null;
      }

      [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
      public void Undo()
      {
         // The last recorded change moves from the undo history to the redo history.
         if (_undoStack.Count > 0)
            _redoStack.Push(_undoStack.Pop());
      }

      /// <summary>
      /// Redo does not move entries between histories; it ends the current scope and forgets it.
      /// </summary>
      public void Redo()
      {
         if (_scope != null)
         {
            _scope.Dispose();
            _scope = null;
         }
      }

      /// <summary>
      /// This returns the first item, in list order, that objects contains, or null if there is
      /// none. Items that are not AnnObjects, such as the object collection a group holds, are
      /// passed over.
      /// </summary>
      static AnnObject FindContainedObject(AnnObjectCollection objects, ObjectStack stack)
      {
         for (int i = 0; i < stack.Count; i++)
         {
            if (objects.Contains(stack.GetItemAt(i) as AnnObject))
            {
               return (AnnObject)stack.GetItemAt(i);
            }
         }

         return null;
      }

      public void AddObject(AnnObjectCollection objects, AnnObject annObject)
      {
         // node is the newest group, or null when the undo history is empty; because && binds
         // tighter than ||, the test below reads as (node has items) or (objects is empty).
         ObjectStack node = (_undoStack.Count > 0 ? (ObjectStack)_undoStack.GetItemAt(_undoStack.Count - 1) : null);

         // A new change ends what could be redone.
         if (node != null && node.Count > 0 || objects.Count == 0)
         {
            _redoStack.Clear();

            if (_scope != null)
            {
               _scope.Dispose();
               _scope = null;
            }
         }

         // The newest group is reused only when it has items and none of them is in objects; for
         // example, if objects already contains the annObject recorded there, FindContainedObject
         // finds it, top stays null and a fresh group is pushed.
         ObjectStack top = (node != null && node.Count > 0 && FindContainedObject(objects, node) == null ? (ObjectStack)_undoStack.GetItemAt(_undoStack.Count - 1) : null);
         // Only an ObjectStack lying on top of that group becomes the target; any other item
         // leaves group null.
         ObjectStack group = (top != null ? top.Peek() : null) as ObjectStack;

         if (group == null)
         {
            group = new ObjectStack(_undoStack.GetCapacity());
            _undoStack.Push(group);
         }

         // The object is pushed even when null, and the collection follows only a non-null object,
         // so a group holds object and collection pairs or lone nulls.
         group.Push(annObject);
         if (annObject != null)
            group.Push(objects);
      }

      public AnnObject RemoveObject(AnnObjectCollection objects, AnnObject annObject)
      {
         // With no undo history, the redo history and scope are left as they are.
         if (_undoStack.Count <= 0)
            return null;

         if (_undoStack.Count > 0)
         {
            _redoStack.Clear();
            if (_scope != null)
            {
               _scope.Dispose();
               _scope = null;
            }
         }

         ObjectStack node = (ObjectStack)_undoStack.GetItemAt(_undoStack.Count - 1);
         // Null when objects holds none of the group's items.
         AnnObject removedObject = FindContainedObject(objects, node);

         // The whole group moves to the redo history, which CanRedo then reports.
         _undoStack.Pop();
         _redoStack.Push(node);

         if (_redoStack.Count > 0)
         {
            _scope = CreateScope(objects, annObject);
            return removedObject;
         }

         return null;
      }

      static ContainerScope CreateScope(AnnObjectCollection objects, AnnObject annObject)
      {
         return null;
      }

      public AnnObject ReplaceObject(AnnObjectCollection objects, AnnObject annObject)
      {
         // With no redo history it returns at once; it returns null on every path.
         if (_redoStack.Count <= 0)
            return null;

         if (_scope != null)
         {
            _scope.Dispose();
            _scope = null;
         }
         return null;
      }

      public bool CanUndo()
      {
         return (_undoStack.Count > 0);
      }

      public bool CanRedo()
      {
         return (_redoStack.Count > 0);
      }

      public int HistoryLimit()
      {
         // Reading the redo capacity is enough, since the constructor and SetHistoryLimit keep
         // both histories equal.
         return _redoStack.GetCapacity();
      }

      public void SetHistoryLimit(int limit)
      {
         // The new limit reaches a backing list only when that list is next created, on first use
         // or after Clear; lists already made keep their size.
         _redoStack.SetCapacity(limit);
         _undoStack.SetCapacity(limit);
      }
   }
}
