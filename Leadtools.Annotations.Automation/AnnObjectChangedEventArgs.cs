using System;
using Leadtools.Annotations.Core;
using Leadtools.Annotations.Designers;

namespace Leadtools.Annotations.Automation
{
   /// <summary>
   /// Contains the arguments passed to the eventhandlers of events raised before the annotations automation child objects are cloned, moved, sized, rotated, calibrated, or deleted by an AnnAutomation control.
   /// </summary>
   /// <remarks>
   /// For example, the AnnAutomation.BeforeObjectChanged event is raised before the snnotations objects are moved, AnnAutomation.BeforeObjecSizeChanged before the size, AnnAutomation.BeforeObjectRotateChanged before the rotation, 
   /// AnnAutomation.BeforeObjecAutoCalibrateChanged before the auto calibrated, and AnnAutomation.BeforeObjecCalibrateChanged before the calibrate.
   /// The AnnAutomation.BeforeObjecRemoveChanged and AnnAutomation.BeforeObjecInsertChanged events arguments derive from this class.
   /// </remarks>
   /// <seealso cref="AnnAutomation.BeforeObjectChanged"/>
   /// <seealso cref="AnnAutomation.BeforeObjectSizeChanged"/>
   /// <seealso cref="AnnAutomation.BeforeObjectRotateChanged"/>
   /// <seealso cref="AnnAutomation.BeforeObjectAutoCalibrateChanged"/>
   /// <seealso cref="AnnAutomation.BeforeObjectCalibrateChanged"/>
   /// <seealso cref="AnnAutomation.BeforeObjectRemoveChanged"/>
   /// <seealso cref="AnnAutomation.BeforeObjectInsertChanged"/>
   public class AnnBeforeObjectChangedEventArgs : EventArgs
   {
      /// <summary>
      /// The collection is held by reference, so handlers see the same instance that the change
      /// will be applied to.
      /// </summary>
      private AnnObjectCollection _objects;
      private AnnObjectChangedType _changeType;
      private AnnDesigner _designer;
      /// <summary>
      /// Cancel starts false. A handler that sets it to true asks the control to skip the pending
      /// change.
      /// </summary>
      private bool _cancel;

      /// <summary>
      /// The private constructor forces callers to supply the objects, the change type and the
      /// designer.
      /// </summary>
      private AnnBeforeObjectChangedEventArgs()
      {
      }

      /// <summary>
      /// Constructs a new AnnBeforeObjectChangedEventArgs. 
      /// </summary>
      public AnnBeforeObjectChangedEventArgs(AnnObjectCollection objects, AnnObjectChangedType changeType, AnnDesigner designer)
      {
         // Nothing is validated here; the collection and the designer may be null.
         _changeType = changeType;
         _objects = objects;
         _designer = designer;
      }

      /// <summary>
      /// The annotation objects that the change will affect.
      /// </summary>
      public AnnObjectCollection Objects
      {
         get { return _objects; }
      }

      /// <summary>
      /// The changed operation to the annotations objects (move, resize, rotate, calibrate, etc.).
      /// </summary>
      public AnnObjectChangedType ChangeType
      {
         get { return _changeType; }
      }

      /// <summary>
      /// The designer that performed the change.
      /// </summary>
      public AnnDesigner Designer
      {
         get { return _designer; }
      }

      /// <summary>
      /// If set, the control will cancel the change.
      /// </summary>
      public bool Cancel
      {
         get { return _cancel; }
         set { _cancel = value; }
      }
   }

   /// <summary>
   /// Contains the arguments passed to the eventhandlers of events raised after the annotations automation child objects are cloned, moved, sized, rotated, calibrated, or deleted by an AnnAutomation control.
   /// </summary>
   /// <remarks>
   /// For example, the AnnAutomation.AfterObjectChanged event is raised after the annotations objects are moved, AnnAutomation.AfterObjecSizeChanged after the size, AnnAutomation.AfterObjectRotateChanged after the rotation, 
   /// AnnAutomation.AfterObjecAutoCalibrateChanged after the auto calibrated, and AnnAutomation.AfterObjecCalibrateChanged after the calibrate.
   /// The AnnAutomation.AfterObjecRemoveChanged and AnnAutomation.AfterObjecInsertChanged events arguments derive from this class.
   /// </remarks>
   /// <seealso cref="AnnAutomation.AfterObjectChanged"/>
   /// <seealso cref="AnnAutomation.AfterObjectSizeChanged"/>
   /// <seealso cref="AnnAutomation.AfterObjectRotateChanged"/>
   /// <seealso cref="AnnAutomation.AfterObjectAutoCalibrateChanged"/>
   /// <seealso cref="AnnAutomation.AfterObjectCalibrateChanged"/>
   /// <seealso cref="AnnAutomation.AfterObjectRemoveChanged"/>
   /// <seealso cref="AnnAutomation.AfterObjectInsertChanged"/>
   public class AnnAfterObjectChangedEventArgs : EventArgs
   {
      /// <summary>
      /// These fields mirror the before-change arguments, so a handler can read both kinds the same
      /// way.
      /// </summary>
      private AnnObjectCollection _objects;
      private AnnObjectChangedType _changeType;
      private AnnDesigner _designer;
      /// <summary>
      /// This argument also has a Cancel flag, which starts false; this class does not define what
      /// setting it does once the change has been made.
      /// </summary>
      private bool _cancel;

      private AnnAfterObjectChangedEventArgs()
      {
      }

      /// <summary>
      /// Constructs a new AnnAfterObjectChangedEventArgs.
      /// </summary>
      public AnnAfterObjectChangedEventArgs(AnnObjectCollection objects, AnnObjectChangedType changeType, AnnDesigner designer)
      {
         // Nothing is validated here; the collection and the designer are stored as passed.
         _changeType = changeType;
         _objects = objects;
         _designer = designer;
      }

      /// <summary>
      /// The annotation objects that the change will affect.
      /// </summary>
      public AnnObjectCollection Objects
      {
         get { return _objects; }
      }

      /// <summary>
      /// The changed operation to the annotations objects (move, resize, rotate, calibrate, etc.).
      /// </summary>
      public AnnObjectChangedType ChangeType
      {
         get { return _changeType; }
      }

      /// <summary>
      /// The designer that performed the change.
      /// </summary>
      public AnnDesigner Designer
      {
         get { return _designer; }
      }

      /// <summary>
      /// If set, the control will cancel the change.
      /// </summary>
      public bool Cancel
      {
         get { return _cancel; }
         set { _cancel = value; }
      }
   }

   /// <summary>
   /// Contains the arguments passed to the eventhandlers of AnnAutomation.AnnObjectModified event.
   /// </summary>
   /// <seealso cref="AnnAutomation.AnnObjectModified"/>
   public class AnnObjectModifiedEventArgs : EventArgs
   {
      /// <summary>
      /// Unlike the before and after arguments, this type carries no designer and no Cancel flag;
      /// it only reports what was modified.
      /// </summary>
      private AnnObjectCollection _objects;
      private AnnObjectChangedType _changeType;

      /// <summary>
      /// The constructor is private, so both values must be supplied through the public
      /// constructor.
      /// </summary>
      private AnnObjectModifiedEventArgs()
      {
      }

      /// <summary>
      /// Constructs a new AnnObjectModifiedEventArgs.
      /// </summary>
      public AnnObjectModifiedEventArgs(AnnObjectCollection objects, AnnObjectChangedType changeType)
      {
         _changeType = changeType;
         _objects = objects;
      }

      /// <summary>
      /// The annotation objects that the change will affect.
      /// </summary>
      public AnnObjectCollection Objects
      {
         get { return _objects; }
      }

      /// <summary>
      /// The changed operation to the annotations objects (move, resize, rotate, calibrate, etc.).
      /// </summary>
      public AnnObjectChangedType ChangeType
      {
         get { return _changeType; }
      }
   }
}
