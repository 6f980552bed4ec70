using System;
using Leadtools.Annotations.Core;

namespace Leadtools.Annotations.Automation
{
   /// <summary>
   /// Contains the arguments passed to the eventhandlers of events raised by the AnnAutomation.AnnCursorChanged event.
   /// </summary>
   /// <seealso cref="AnnAutomation.AnnCursorChanged"/>
   public class AnnCursorEventArgs : EventArgs
   {
      /// <summary>
      /// Every field is set once by the public constructor and is read-only after that, so a
      /// handler cannot change what the raiser sees.
      /// </summary>
      private int _id;
      private AnnDesignerType _designerType;
      private int _thumbIndex;
      private bool _isRotateCenter;
      private bool _isRotateGripper;

      /// <summary>
      /// The pointer and drag-and-drop arguments are kept by reference. The drag-and-drop one is
      /// null when the cursor request is not part of a drag.
      /// </summary>
      private AnnPointerEventArgs _pointerEvent;
      private AnnDragDropEventArgs _dragDropEvent;

      /// <summary>
      /// This parameterless constructor is private, so callers must supply every value through the
      /// public constructor.
      /// </summary>
      private AnnCursorEventArgs()
      {
      }

      /// <summary>
      /// Constructs a new AnnCursorEventArgs object.
      /// </summary>
      public AnnCursorEventArgs(int id, AnnDesignerType type, int thumbIndex, bool isRotateCenter, bool isRotateGripper, AnnPointerEventArgs pointerEvent, AnnDragDropEventArgs dragDropEvent)
      {
         // The arguments are stored as given. Nothing checks that IsRotateGripper implies
         // IsRotateCenter, or that the thumb index is in range.
         _id = id;
         _designerType = type;
         _thumbIndex = thumbIndex;
         _isRotateCenter = isRotateCenter;
         _isRotateGripper = isRotateGripper;
         _pointerEvent = pointerEvent;
         _dragDropEvent = dragDropEvent;
      }

      /// <summary>
      /// The ID of the object the cursor was requested from.
      /// </summary>
      /// <remarks>
      /// This property is 0 if the cursor was requested from the annotation container.
      /// </remarks>
      public int Id
      {
         get { return _id; }
      }

      /// <summary>
      /// Sets the desgners type for which the cursor is requested: AnnDesignerTypes.Edit or AnnDesignerTypes.Run.
      /// </summary>
      public AnnDesignerType DesignerType
      {
         get { return _designerType; }
      }

      /// <summary>
      /// The thumb index of the annotations object. The thumb index is zero based.
      /// </summary>
      public int ThumbIndex
      {
         get { return _thumbIndex; }
      }

      /// <summary>
      /// If this parameter is TRUE, the cursor is requested for the center rotate thumb.
      /// </summary>
      public bool IsRotateCenter
      {
         get { return _isRotateCenter; }
      }

      /// <summary>
      /// If this parameter is TRUE, the cursor is requested for rotate gripper thumb. The IsRotateCenter property will also be TRUE.
      /// </summary>
      public bool IsRotateGripper
      {
         get { return _isRotateGripper; }
      }

      /// <summary>
      /// The Leadtools.Annotations.Core.AnnPointerEventArgs instance related to the move.
      /// </summary>
      /// <remarks>
      /// Represents the input geometry of the mouse or pen and it can be used to determine the current position and any modifiers.
      /// </remarks>
      public AnnPointerEventArgs PointerEvent
      {
         get { return _pointerEvent; }
      }

      /// <summary>
      /// The Leadtools.Annotations.Automation.AnnDragDropEventArgs instance related to the drag and drop operation.
      /// </summary>
      /// <remarks>
      /// Will be null if the cursor change is not related to a drag and drop operation.
      /// </remarks>
      public AnnDragDropEventArgs DragDropEvent
      {
         get { return _dragDropEvent; }
      }
   }
}
