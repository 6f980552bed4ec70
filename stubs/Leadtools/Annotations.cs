// Stands in for the LEADTOOLS annotations SDK (Leadtools.Annotations.Core, .Designers, .Automation):
// only the types 004_Leadtools and 005_LeadtoolsDocumentsRaster name, and the members they call.
using System;
using System.Collections.ObjectModel;

namespace Leadtools.Annotations.Core
{
   public class AnnObject { }

   public class AnnObjectCollection : Collection<AnnObject> { }

   public class AnnContainer { }

   public interface IAnnObjectRenderer { }

   public class AnnObservableCollection<T> : ObservableCollection<T> { }

   public class AnnPointerEventArgs : EventArgs { }
}

namespace Leadtools.Annotations.Designers
{
   public class AnnDesigner { }
}

namespace Leadtools.Annotations.Automation
{
   public class AnnAutomation { }
}
