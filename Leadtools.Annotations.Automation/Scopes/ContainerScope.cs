/*
 * Holds an AnnContainer reference that GetContainer returns; Dispose just drops that reference, so
 * GetContainer gives null afterwards.
 */
using System;
using Leadtools.Annotations.Core;

namespace Scopes
{
   internal class ContainerScope : IDisposable
   {
      AnnContainer _container;

      public ContainerScope(AnnContainer container)
      {
         _container = container;
      }

      public void Dispose()
      {
         if (_container != null)
         {
            _container = null;
         }
      }

      public AnnContainer GetContainer()
      {
         return _container;
      }
   }
}
