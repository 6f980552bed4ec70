namespace Leadtools.Annotations.Automation
{
   /// <summary>
   /// Specifies a drag-drop operation.
   /// </summary>
   public enum AnnDragDropOperation
   {
      /// <summary>
      /// The operation is entering the object.
      /// </summary>
      Enter,

      /// <summary>
      /// The operation is leaving the object.
      /// </summary>
      Leave,

      /// <summary>
      /// The operation is while the data is hovering over the object.
      /// </summary>
      Over,

      /// <summary>
      /// The data is being dropped.
      /// </summary>
      Drop
   }
}
