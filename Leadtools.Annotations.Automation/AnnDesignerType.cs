namespace Leadtools.Annotations.Automation
{
   /// <summary>
   /// Specifies the type of a designer.
   /// </summary>
   public enum AnnDesignerType
   {
      /// <summary>
      /// The actual type will be determined dynamically based on the correct designer to use. The type of current designer can be queried via <see cref="AnnAutomationObject.DesignerType"/>.
      /// </summary>
      None = 0,

      /// <summary>
      /// Draw-mode designer.
      /// </summary>
      Draw,

      /// <summary>
      /// Run-mode designer.
      /// </summary>
      Run,

      /// <summary>
      /// Edit-mode designer.
      /// </summary>
      Edit
   }
}
