using System.Diagnostics.CodeAnalysis;
using Leadtools.Annotations.Core;

namespace Leadtools.Annotations.Automation
{
   /// <summary>
   /// Specifies a strongly typed collection of AnnAutomationObject objects.
   /// </summary>
   [SuppressMessage("Microsoft.Naming", "CA1710:IdentifiersShouldHaveCorrectSuffix")]
   public class AnnAutomationObjects : AnnObservableCollection<AnnAutomationObject>
   {
      /// <summary>
      /// Constructs a new AnnAutomationObjects object. 
      /// </summary>
      public AnnAutomationObjects()
      {
      }
   }
}
