using System;
using System.Diagnostics.CodeAnalysis;

namespace Leadtools.Annotations.Automation
{
   /// <summary>
   /// Determines the set of arguments used with the various AnnAutomation events.
   /// </summary>
   /// <seealso cref="AnnAutomation.AutomationObjectCreated"/>
   public class AnnAutomationEventArgs : EventArgs
   {
      private AnnAutomationObject _object;
      /// <summary>
      /// Cancel starts false, so an event goes ahead unless a handler sets it.
      /// </summary>
      private bool _cancel;

      /// <summary>
      /// The constructor is private so that instances come only from Create, which always sets the
      /// affected object.
      /// </summary>
      private AnnAutomationEventArgs()
      {
      }

      /// <summary>
      /// Constructs a new AnnAutomationEventArgs object.
      /// </summary>
      public static AnnAutomationEventArgs Create(AnnAutomationObject obj)
      {
         // The object passed in may be null; it is stored as given without a check.
         AnnAutomationEventArgs args = new AnnAutomationEventArgs();
         args._object = obj;

         return args;
      }

      /// <summary>
      /// Determines the affected AnnAutomationObject.
      /// </summary>
      public AnnAutomationObject Object
      {
         get { return _object; }
      }

      /// <summary>
      /// If set, the control will cancel the event.
      /// </summary>
      public bool Cancel
      {
         get { return _cancel; }
         set { _cancel = value; }
      }
   }
}
