// Stands in for the LEADTOOLS raster SDK (Leadtools, Leadtools.Codecs, Leadtools.Caching, Leadtools.Svg):
// only the types 005_LeadtoolsDocumentsRaster names.
namespace Leadtools
{
   public class RasterImage { }

   public struct LeadSize { }

   public struct LeadSizeD { }

   public enum RasterImageFormat { }

   public enum RasterCommentMetadataType
   {
      Artist, Copyright, DateTime, Description, HostComputer, Make, Model,
      NameOfDocument, NameOfPage, Software, DateTimeOriginal, DateTimeDigitized
   }
}

namespace Leadtools.Codecs
{
   public class RasterCodecs { }

   public class CodecsImageInfo { }

   public class CodecsOptimizedLoadData { }
}

namespace Leadtools.Caching
{
   public class ObjectCache { }

   public class CacheItemPolicy { }
}

namespace Leadtools.Svg
{
   public class SvgDocument { }
}
