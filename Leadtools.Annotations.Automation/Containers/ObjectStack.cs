/*
 * A last-in, first-out stack of objects kept in a List whose end is the top: Push appends, Peek
 * reads the last element and Pop removes it, and both Peek and Pop return null when the stack is
 * empty. The list is made on first use with the stored capacity as its initial size. Clear drops
 * the list, so the next access starts an empty one. Enumeration goes through ObjectEnumerator, top
 * first.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Containers
{
   internal class ObjectStack : ICollection
   {
      int _capacity;
      List<object> _list;

      internal List<object> GetList()
      {
         if (_list == null)
            _list = new List<object>(this.GetCapacity());
         return _list;
      }

      public ObjectStack(int capacity)
      {
         _capacity = capacity;
      }

      public void Clear()
      {
         _list = null;
      }

      public void CopyTo(Array array, int index)
      {
         // The target array must be an object[]; any other array type fails the cast.
         this.GetList().CopyTo((object[])array, index);
      }

      public int Count
      {
         get { return this.GetList().Count; }
      }

      internal object GetItemAt(int index)
      {
         return this.GetList()[index];
      }

      public int GetCapacity()
      {
         return _capacity;
      }

      public void SetCapacity(int capacity)
      {
         _capacity = capacity;
      }

      public IEnumerator GetEnumerator()
      {
         return new Iteration.ObjectEnumerator(this);
      }

      public bool IsSynchronized
      {
         get { return false; }
      }

      public object SyncRoot
      {
         get { return this; }
      }

      public object Peek()
      {
         int lastIndex = this.Count - 1;

         if (lastIndex >= 0)
            return this.GetItemAt(lastIndex);
         return null;
      }

      public void Push(object item)
      {
         this.GetList().Add(item);
      }

      public object Pop()
      {
         // Takes the top item out of the stack; an empty stack gives null, as Peek does.
         object item = this.Peek();

         if (this.Count > 0)
            this.GetList().RemoveAt(this.Count - 1);
         return item;
      }
   }
}
