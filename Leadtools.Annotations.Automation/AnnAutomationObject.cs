using System;
using Leadtools.Annotations.Core;

namespace Leadtools.Annotations.Automation
{
   /// <summary>
   /// This class represents the persisted automation object data type.
   /// </summary>
   /// <remarks>
   /// <para>
   /// The AnnAutomationObject class gets the user data object (see AnnAutomationObject.UserData) for every object that is created/loaded by an annotations automation object.
   /// Use the AnnAutomation.AutomationObjectCreated event to get the user data (see AnnAutomationObject.UserData). 
   /// The user data object can by of any .NET type.
   /// </para>
   /// <para>
   /// In order to know to which automation object belongs and retrieve the automation information from the annotations XML file at any time, the 
   /// user data object must have the instance of the automation object from the annotation objects XML file. 
   /// By default, the  user data object will have the instance of the AnnAutomationObject instance.
   /// Also the user data object get assigned to the UserData property of the AnnObject instance.
   /// </para>
   /// <para>
   /// The user data object can be used to get the automation data for the objects that are created by the interactive routine (565Mouse class for example). 
   /// Also the user data object is very useful to get the current state of the object into an XML for later use.
   /// </para>
   /// </remarks>
   public class AnnAutomationObject
   {
      /// <summary>
      /// These fields back the virtual properties below one for one, and nothing here checks or
      /// links them, so each value stays exactly as a caller or a derived class sets it.
      /// </summary>
      private string _groupName;
      private int _id;
      private string _name;
      /// <summary>
      /// The template is stored by reference; no copy is made when it is assigned.
      /// </summary>
      private AnnObject _objectTemplate;
      private Type _drawDesignerType;
      private Type _editDesignerType;
      private Type _runDesignerType;
      private bool _useRotateThumbs;
      private IAnnObjectRenderer _renderer;
      /// <summary>
      /// The toolbar image, draw cursor and context menu are typed as object so this class carries
      /// no dependency on a UI framework; the caller decides the concrete type.
      /// </summary>
      private object _toolBarImage;
      private string _toolBarToolTipText;
      private object _drawCursor;
      private object _contextMenu;
      /// <summary>
      /// The label template and NextNumber work as a pair: a template of "d" with NextNumber 3
      /// gives the label "d3", and the next object drawn gets "d4".
      /// </summary>
      private string _labelTemplate;
      /// <summary>
      /// Defaults to 0 and has no range check, so a caller may reset it or set it to a negative
      /// value.
      /// </summary>
      private int _nextNumber;
      /// <summary>
      /// The same instance is handed to every annotation object this automation object creates, so
      /// a change made through one of them is seen by all.
      /// </summary>
      private object _userData;

      /// <summary>
      /// Gets or sets the group name.
      /// </summary>
      /// <remarks>The property is intended for UI grouping purposes.</remarks>
      public virtual string GroupName
      {
         get { return _groupName; }
         set { _groupName = value; }
      }

      /// <summary>
      /// Gets or sets the next number used for annotations labels.
      /// </summary>
      /// <remarks>This property is used when an annotation object is drawn and creates an annotation label from the LabelTemplate property.</remarks>
      public virtual int NextNumber
      {
         get { return _nextNumber; }
         set { _nextNumber = value; }
      }

      /// <summary>
      /// Gets or sets the label template.
      /// </summary>
      /// <remarks>This propyerty is used when an annotation object is drawn to create an annotation label.
      /// The labels created will start with the template and will continue with the value of the NextNumber property. This is similar to 
      /// how some products generates dimension labels ("d1", "d2", "d3", etc).</remarks>
      public virtual string LabelTemplate
      {
         get { return _labelTemplate; }
         set { _labelTemplate = value; }
      }

      /// <summary>
      /// Constructs a new AnnAutomationObject.
      /// </summary>
      public AnnAutomationObject()
      {
      }

      /// <summary>
      /// Gets or sets an object that will be assigned to the UserData property of the annotations objects created by this automation object.
      /// </summary>
      public virtual object UserData
      {
         get { return _userData; }
         set { _userData = value; }
      }

      /// <summary>
      /// The ID of this object.
      /// </summary>
      /// <value>The id of the AnnAutomationObject.</value>
      public virtual int Id
      {
         get { return _id; }
         set { _id = value; }
      }

      /// <summary>
      /// Determines the renderer object used to draw the annotation object.
      /// </summary>
      /// <value>An IAnnObjctRenderer object.</value>
      public virtual IAnnObjectRenderer Renderer
      {
         get { return _renderer; }
         set { _renderer = value; }
      }

      /// <summary>
      /// The name of this object.
      /// </summary>
      /// <value>The name of the AnnAutomationObject.</value>
      public virtual string Name
      {
         get { return _name; }
         set { _name = value; }
      }

      /// <summary>
      /// Determines an annotations object used to draw the annotation object if the Id property is zero.
      /// </summary>
      /// <value>An AnnObject value.</value>
      public virtual AnnObject ObjectTemplate
      {
         get { return _objectTemplate; }
         set { _objectTemplate = value; }
      }

      /// <summary>
      /// Determines which Type to use with the AnnDesignerCollection.DrawDesigner property.
      /// </summary>
      /// <value>A Type value that is the type of the AnnDesigner object.</value>
      public virtual Type DrawDesignerType
      {
         get { return _drawDesignerType; }
         set { _drawDesignerType = value; }
      }

      /// <summary>
      /// Determines which Type to use with the AnnDesignerCollection.EditDesigner property.
      /// </summary>
      /// <value>A Type value that is the type of the AnnDesigner object.</value>
      public virtual Type EditDesignerType
      {
         get { return _editDesignerType; }
         set { _editDesignerType = value; }
      }

      /// <summary>
      /// Determines which Type to use with the AnnDesignerCollection.RunDesigner property.
      /// </summary>
      /// <value>A Type value that is the type of the AnnDesigner object.</value>
      public virtual Type RunDesignerType
      {
         get { return _runDesignerType; }
         set { _runDesignerType = value; }
      }

      /// <summary>
      /// Determines an image what will be used by the application as the toolbar image that represents this object.
      /// </summary>
      /// <value>An object referring to an image to use as the toolbar image.</value>
      /// <remarks>
      /// AnnTool samples contain this property set to an Image object.
      /// </remarks>
      public virtual object ToolBarImage
      {
         get { return _toolBarImage; }
         set { _toolBarImage = value; }
      }

      /// <summary>
      /// Determines the tool tip that appears in the toolbar when the image is clicked.
      /// </summary>
      /// <value>A string determining the tool tip that appears in the toolbar.</value>
      /// <remarks>
      /// AnnTool samples contain this property.
      /// </remarks>
      public virtual string ToolBarToolTipText
      {
         get { return _toolBarToolTipText; }
         set { _toolBarToolTipText = value; }
      }

      /// <summary>
      /// Determines an object that will be used as the draw mode cursor.
      /// </summary>
      /// <value>An object referring to the cursor to use for draw mode.</value>
      /// <remarks>
      /// AnnTool samples contain this property set to a Cursor object.
      /// </remarks>
      public virtual object DrawCursor
      {
         get { return _drawCursor; }
         set { _drawCursor = value; }
      }

      /// <summary>
      /// Determines an object representing a context menu.
      /// </summary>
      /// <value>An object representing a context menu.</value>
      /// <remarks>
      /// AnnTool samples contain this property set to a ContextMenu object.
      /// </remarks>
      public virtual object ContextMenu
      {
         get { return _contextMenu; }
         set { _contextMenu = value; }
      }

      /// <summary>
      /// Determines if this object should use rotate thumbs for rotating the object (TRUE) or use the standard edit mode rotate thumbs.
      /// </summary>
      /// <value>TRUE to use rotate thumbs. FALSE to use the standard edit mode rotate thumbs.</value>
      public virtual bool UseRotateThumbs
      {
         get { return _useRotateThumbs; }
         set { _useRotateThumbs = value; }
      }
   }
}
