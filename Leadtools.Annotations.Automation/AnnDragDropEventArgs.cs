using System;
using Leadtools.Annotations.Core;

namespace Leadtools.Annotations.Automation
{
   /// <summary>
   /// Contains the arguments passed to the eventhandlers of events raised by the drag and drop events.
   /// </summary>
   /// <seealso cref="AnnAutomation.AnnObjectDraggingEnter"/>
   /// <seealso cref="AnnAutomation.AnnObjectDraggingOver"/>
   /// <seealso cref="AnnAutomation.AnnOjectDraggingLeave"/>
   /// <seealso cref="AnnAutomation.AnnObjectDragDrop"/>
   public class AnnDragDropEventArgs : EventArgs
   {
      /// <summary>
      /// Handlers can only read these values; the only exception is Allowed. The internal setters
      /// below let the automation layer update the same instance as a drag moves between stages.
      /// </summary>
      private AnnContainer _sourceContainer;
      private AnnContainer _targetContainer;
      private AnnObject _annObject;
      private AnnDragDropOperation _operation;
      private AnnContainer _operationContainer;
      /// <summary>
      /// Allowed starts false, so a drag into a new container is refused unless a handler sets it,
      /// as described for the DraggingEnter event.
      /// </summary>
      private bool _allowed;
      private bool _canDrop;

      /// <summary>
      /// The constructor is private, so instances are built only through Create.
      /// </summary>
      private AnnDragDropEventArgs()
      {
      }

      /// <summary>
      /// Constructs a new AnnDragDropEventArgs object.
      /// </summary>
      public static AnnDragDropEventArgs Create(AnnObject annObject, AnnContainer sourceContainer, AnnContainer targetContainer, AnnDragDropOperation operation, AnnContainer operationContainer)
      {
         // Allowed and CanDrop are not parameters, so both start false on every new instance.
         AnnDragDropEventArgs args = new AnnDragDropEventArgs();

         args._sourceContainer = sourceContainer;
         args._targetContainer = targetContainer;
         args._annObject = annObject;
         args._operation = operation;
         args._operationContainer = operationContainer;

         return args;
      }

      /// <summary>
      /// Determines the source container of the dragged annotations object.
      /// </summary>  
      public AnnContainer SourceContainer
      {
         get { return _sourceContainer; }
      }

      /// <summary>
      /// These internal setters let the same argument object be reused between drag stages instead
      /// of being built again.
      /// </summary>
      internal void SetSourceContainer(AnnContainer sourceContainer)
      {
         _sourceContainer = sourceContainer;
      }

      /// <summary>
      /// Determines the target container where the object enters.
      /// </summary>  
      public AnnContainer TargetContainer
      {
         get { return _targetContainer; }
      }

      /// <summary>
      /// This changes only the target; the source and operation containers keep their current
      /// values until they are set on their own.
      /// </summary>
      internal void SwitchToTargetContainer(AnnContainer targetContainer)
      {
         _targetContainer = targetContainer;
      }

      /// <summary>
      /// Determines the annotations object that has been dragged to the target container and caused a drop event
      /// </summary> 
      public AnnObject AnnObject
      {
         get { return _annObject; }
      }

      /// <summary>
      /// Determines the drag operation type performed on the object.
      /// </summary>  
      public AnnDragDropOperation Operation
      {
         get { return _operation; }
      }

      /// <summary>
      /// Determines the container on which the drag and drop operation occurred. The container will either be the target container or the source container, depending on the operation.
      /// </summary>  
      public AnnContainer OperationContainer
      {
         get { return _operationContainer; }
      }

      internal void SetOperationContainer(AnnContainer operationContainer)
      {
         _operationContainer = operationContainer;
      }

      internal void SetOperation(AnnDragDropOperation operation)
      {
         _operation = operation;
      }

      /// <summary>
      /// This property can be set to TRUE in the AnnAutomation.AnnObjectDraggingEnter event if the annotations object can be dragged to a new container.
      /// </summary>
      public bool Allowed
      {
         get { return _allowed; }
         set { _allowed = value; }
      }

      /// <summary>
      /// CanDrop can be set only from inside this assembly; handlers influence it through Allowed.
      /// </summary>
      internal void SetCanDrop(bool value)
      {
         _canDrop = value;
      }

      /// <summary>
      /// Returns TRUE if the annotations object can be dropped onto a new container.
      /// </summary>  
      public bool CanDrop
      {
         get { return _canDrop; }
      }
   }
}
