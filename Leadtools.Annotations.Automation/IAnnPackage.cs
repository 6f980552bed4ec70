using System.ComponentModel;

namespace Leadtools.Annotations.Automation
{
   /// <summary>
   /// Interface representing a plug-in for Leadtools.Annotations.
   /// </summary>
   public interface IAnnPackage
   {
      /// <summary>
      /// A friendly name of the package.
      /// </summary>
      string FriendlyName { get; }

      /// <summary>
      /// Description of the package.
      /// </summary>
      string Description { get; }

      /// <summary>
      /// Author of the package.
      /// </summary>
      string Author { get; }

      /// <summary>
      /// Returns the list of automation-objects that this package is implementing.
      /// </summary>
      /// <returns>List of objects.</returns>
      AnnAutomationObject[] GetAutomationObjects();
   }
}
