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
            // The items are walked from the top down, leaving the stack as it is; past the bottom,
            // the current item is null, and that ends the enumeration.
            _current = (_index < _stack.Count ? _stack.GetItemAt(_stack.Count - 1 - _index) : null);

            if (_current == null)
            {
               return _current != null;
            }

            _index++;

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
