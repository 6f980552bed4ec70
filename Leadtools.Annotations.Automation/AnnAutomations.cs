using System.Diagnostics.CodeAnalysis;
using Leadtools.Annotations.Core;

namespace Leadtools.Annotations.Automation
{
   /// <summary>
   /// Specifies a strongly typed collection of AnnAutomation objects.
   /// </summary>
   [SuppressMessage("Microsoft.Naming", "CA1710:IdentifiersShouldHaveCorrectSuffix")]
   public class AnnAutomations : AnnObservableCollection<AnnAutomation>
   {
      /// <summary>
      /// Constructs a new AnnAutomations object. 
      /// </summary>
      public AnnAutomations()
      {
      }
   }
}
