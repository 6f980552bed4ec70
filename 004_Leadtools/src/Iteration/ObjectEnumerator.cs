using System.Collections;
using System.Collections.Generic;
using Containers;

namespace Iteration
{
   internal class ObjectEnumerator : IEnumerator
   {
      private object _current;
      private int _index;

      ObjectStack _stack;

      public ObjectEnumerator(ObjectStack stack)
      {
         _stack = stack;
      }

      public bool MoveNext()
      {
         try
         {
            // Peek returns null when the stack is empty, and that ends the enumeration.
            _current = _stack.Peek();

            if (_current == null)
            {
               return _current != null;
            }

            // ObjectStack.Push removes the given item from its list, so each step takes the
            // current top item out of the stack.
            _stack.Push(_current);

            return _current != null;
         }
         catch
         {
            // After an exception, Current is cleared before the exception is rethrown, so it never
            // exposes an item from a failed step.
            _current = null;
            throw;
         }
      }

      public void Reset()
      {
         _index = 0;
         _current = null;
      }

      public object Current
      {
         get { return _current; }
      }
   }
}
