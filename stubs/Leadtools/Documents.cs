// Stands in for the LEADTOOLS documents SDK (Leadtools.Documents): the base class Document with the
// members RasterDocument overrides, and the types those members name.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using Leadtools.Annotations.Core;
using Leadtools.Caching;
using Leadtools.Codecs;

[assembly: InternalsVisibleTo("Leadtools.Documents.Raster")]

namespace Leadtools.Documents
{
   [Serializable]
   [DataContract]
   public abstract class Document
   {
      public abstract object InternalObject { get; }
      internal abstract void InternalSaveToCache(ObjectCache cache, CacheItemPolicy policy);
      internal abstract ISet<string> GetPossibleCacheKeys();
      internal abstract void InternalLoadFromCache(ObjectCache cache);
      internal abstract RasterCodecs CreateRasterCodecs(int resolution);
      internal abstract void ParseStructure();
      internal abstract bool DoesFormatHaveStructureSupported();
      internal abstract bool BeginLoad(DocumentFactory.LoadDocumentData loadData);
      internal abstract void EndLoad(DocumentFactory.LoadDocumentData loadData);
      internal abstract RasterImage GetPageOriginalImage(DocumentPage page, int resolution, int maximumImagePixelSize);
      internal abstract bool ForConversionSvgSupported { get; }
      internal abstract Svg.SvgDocument GetPageOriginalSvg(DocumentPage page, bool forConversion);
      internal abstract DocumentPage CreatePage(LeadSizeD size, double resolution, int originalPageNumber);
      internal abstract RasterImage GetPageOriginalThumbnailImage(DocumentPage page, LeadSize thumbnailPixelSize);
      internal abstract AnnContainer GetPageOriginalAnnotations(DocumentPage page);
      internal abstract void InternalSaveToFile(string documentFileName, string annotationsFileName, SaveDocumentOptions options);
      internal abstract DocumentValues InternalCreateValues();
   }

   public class DocumentPage { }

   public class DocumentValues { }

   public class SaveDocumentOptions { }

   public static class DocumentFactory
   {
      public class LoadDocumentData { }
   }
}

namespace Leadtools.Documents.Internal
{
   public class StreamWrapper { }
}
