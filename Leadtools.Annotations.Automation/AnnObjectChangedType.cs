namespace Leadtools.Annotations.Automation
{
   /// <summary>
   /// Specifies the type of change in the annotations object.
   /// </summary>
   public enum AnnObjectChangedType
   {
      /// <summary>
      /// No changes made.
      /// </summary>
      None,

      /// <summary>
      /// Object was brought to front.
      /// </summary>
      BringToFront,

      /// <summary>
      /// Object was sent to back.
      /// </summary>
      SendToBack,

      /// <summary>
      /// Object was deleted.
      /// </summary>
      Deleted,

      /// <summary>
      /// Object was locked.
      /// </summary>
      Lock,

      /// <summary>
      /// Object was unlocked.
      /// </summary>
      Unlock,

      /// <summary>
      /// Object was pasted.
      /// </summary>
      Paste,
      
      /// <summary>
      /// Object was flipped.
      /// </summary>
      Flip,

      /// <summary>
      /// Object was changed to be realized redaction from redaction.
      /// </summary>
      RealizeRedaction,

      /// <summary>
      /// Object was realized redaction and was changed to be redaction.
      /// </summary>
      RestoreRedaction,

      /// <summary>
      /// An encryptor was applied on the object.
      /// </summary>
      ApplyEncryptor,

      /// <summary>
      /// The decryptor was applied on the object.
      /// </summary>
      ApplyDecryptor,

      /// <summary>
      /// The name of the object changed.
      /// </summary>
      Name,

      /// <summary>
      /// The hyperlink of the object changed.
      /// </summary>
      Hyperlink,

      /// <summary>
      /// The text of the object changed.
      /// </summary>
      Text,

      /// <summary>
      /// The picture of the object changed.
      /// </summary>
      Picture,

      /// <summary>
      /// Multiple pictures of the object changed.
      /// </summary>
      Pictures,

      /// <summary>
      /// The ruler of the object changed.
      /// </summary>
      Ruler,

      /// <summary>
      /// The stroke of the object changed.
      /// </summary>
      Stroke,

      /// <summary>
      /// The fill of the object changed.
      /// </summary>
      Fill,

      /// <summary>
      /// The font of the object changed.
      /// </summary>
      Font,

      /// <summary>
      /// The encryptor of the object changed.
      /// </summary>
      Encrypt,

      /// <summary>
      /// The polygon of the object changed.
      /// </summary>
      Polygon,

      /// <summary>
      /// The curve of the object changed.
      /// </summary>
      Curve,

      /// <summary>
      /// The protractor of the object changed.
      /// </summary>
      Protractor,

      /// <summary>
      /// The rubber-stamp of the object changed.
      /// </summary>
      RubberStamp,

      /// <summary>
      /// The point of the object changed.
      /// </summary>
      Point,

      /// <summary>
      /// The audio of the object changed.
      /// </summary>
      Audio,

      /// <summary>
      /// The thumbing of the object changed.
      /// </summary>
      Thumbs,

      /// <summary>
      /// The hilite of the object changed.
      /// </summary>
      Hilite,

      /// <summary>
      /// The designer has changed the object from in-draw mode.
      /// </summary>
      DesignerDraw,

      /// <summary>
      /// The designer has changed the object from in-edit mode.
      /// </summary>
      DesignerEdit,

      /// <summary>
      /// Reset the rotation point of the object.
      /// </summary>
      ResetRotatePoints,

      /// <summary>
      /// The fixed-property of the object changed.
      /// </summary>
      Fixed,

      /// <summary>
      /// An automation object was added to the container.
      /// </summary>
      Added,

      /// <summary>
      /// An automation object in the container was modified.
      /// </summary>
      Modified,

      /// <summary>
      /// The metadata of the object changed.
      /// </summary>
      Metadata
   }
}
