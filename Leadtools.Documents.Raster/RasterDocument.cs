/*
 * Defines a Document subclass for raster images and SVG documents, overriding the base class's
 * cache, load, page-image, SVG, annotation, thumbnail and save hooks. In these members each
 * override either does nothing or returns a fixed value: null, true, or the type's default. A
 * nested serializable class gives data-contract names for cached optimized load data. A private
 * context class groups image info with optimized load data, and a static array lists comment
 * metadata types.
 */
using System;
using System.Collections.Generic;
using Leadtools.Codecs;
using Leadtools.Documents.Internal;
using System.Runtime.Serialization;
using Leadtools.Caching;

namespace Leadtools.Documents.Raster
{
   /// <summary>
   /// A document that contains raster images. Raster images are non-vector images, supported using the <see cref="RasterCodecs"/> object. Also includes SVG vector documents
   /// </summary>
   /// <include file="Documentation.xml" path="documentation/classes[@name='RasterDocument']/*"/>
   [Serializable]
   [DataContract]
   public class RasterDocument : Document
   {
      /// <summary>
      /// Holds codec optimized load data for this document; no member shown here reads or assigns
      /// it.
      /// </summary>
      Codecs.CodecsOptimizedLoadData _optimizedLoadData; 
      
      #region Serialized class
      /// <summary>
      /// Represents objects that are serialized/desirialized when caching is used. This class
      /// must match the serialized object as defined in the Format storage
      /// </summary>
      [Serializable]
      [DataContract]
      internal class CacheOptimizedLoadData
      {
         /// <summary>
         /// The data-contract name, not the field name, is what serializers match, so renaming the
         /// field keeps cached data readable but changing Name does not.
         /// </summary>
         [DataMember(Name = "codecIndex")]
         private int _codecIndex;
         /// <summary>
         /// The getter returns 0 and the setter discards its value, so the property never reaches
         /// _codecIndex; serialization reads and writes the private field directly.
         /// </summary>
         public int CodecIndex { get { return 0; } set { } }

         [DataMember(Name = "data")]
         private byte[] _data;
         /// <summary>
         /// Like CodecIndex, this property returns null and ignores assignments, leaving _data
         /// reachable only through serialization.
         /// </summary>
         public byte[] Data
         {
            get
            {
               return default(byte[]);
            }
            set
            {
            }
         }
      }

      #endregion

      #region Internal Methods

      /// <summary>
      /// Being internal, the constructor lets only this assembly, or assemblies it exposes
      /// internals to, create instances directly, even though the class is public.
      /// </summary>
      internal RasterDocument()
      {
      }

      public override object InternalObject
      {
         get { return null; }
      }

      #region Cache

      #region IDocumentCache
      private const string OptimizedLoadData_CacheId = "optimized_load_data";



      /// <inheritdoc/>
      internal override void InternalSaveToCache(ObjectCache cache, CacheItemPolicy policy)
      {
      }

      /// <summary>
      /// Returns null rather than an empty set, so any caller enumerating the result must check for
      /// null first.
      /// </summary>
      internal override ISet<string> GetPossibleCacheKeys()
      {
         return null;
      }


      /// <inheritdoc/>
      internal override void InternalLoadFromCache(ObjectCache cache)
      {
      }
      #endregion // # Cache

      internal override RasterCodecs CreateRasterCodecs(int resolution)
      {
         return null;
      }

      private static void SetPasswords(RasterCodecs rasterCodecs, bool isProtected, RasterImageFormat format, String password)
      {
      }

      private static void SetRasterCodecsName(RasterCodecs rasterCodecs, string mimeType)
      {
      }

      internal override void ParseStructure()
      {
         // Don't do anything
      }


      /// <summary>
      /// Returns true for every document, whatever its format.
      /// </summary>
      internal override bool DoesFormatHaveStructureSupported()
      {
         return true;
      }

      /// <summary>
      /// The argument is never read, so the result is true even when imageInfo is null.
      /// </summary>
      private static bool IsSvgSupportedDocumentFormat(CodecsImageInfo imageInfo)
      {
         return true;
      }



      private void UpdateProperties(CodecsImageInfo imageInfo, Boolean isSvg)
      {
      }
      #endregion
      #endregion


      #region Load / Save helpers



      /// <inheritdoc/>
      internal override bool BeginLoad(DocumentFactory.LoadDocumentData loadData)
      {
         // Always reports success, so a caller that gates further loading on this result
         // continues.
         return true;
      }

      /// <inheritdoc/>
      internal override void EndLoad(DocumentFactory.LoadDocumentData loadData)
      {
      }

      private void CheckEmbeddedAnnotations(StreamWrapper streamWrapper, RasterCodecs rasterCodecs, RasterImageFormat format)
      {
      }

      /// <inheritdoc/>
      internal override RasterImage GetPageOriginalImage(DocumentPage page, int resolution, int maximumImagePixelSize)
      {
         return null;
      }

      #endregion

      /// <summary>
      /// We support UseSvgForRasterization in GetPageOriginalSvg.
      /// </summary>
      internal override bool ForConversionSvgSupported
      {
         // Fixed at true for every instance.
         get { return true; }
      }

      internal override Svg.SvgDocument GetPageOriginalSvg(DocumentPage page, bool forConversion)
      {
         return null;
      }

      internal override DocumentPage CreatePage(LeadSizeD size, double resolution, int originalPageNumber)
      {
         return null;
      }

      internal override RasterImage GetPageOriginalThumbnailImage(DocumentPage page, LeadSize thumbnailPixelSize)
      {
         return null;
      }

      /// <inheritdoc/>
      internal override Annotations.Core.AnnContainer GetPageOriginalAnnotations(DocumentPage page)
      {
         return null;
      }



      #region Save


      /// <inheritdoc/>
      internal override void InternalSaveToFile(string documentFileName, string annotationsFileName, SaveDocumentOptions options)
      {
      }

      private static SaveDocumentOptions GetSaveOptions(SaveDocumentOptions options)
      {
         return null;
      }

      private static RasterImageFormat GetSaveFormat(SaveDocumentOptions options, RasterImageFormat originalFormat)
      {
         return default(RasterImageFormat);
      }
      /// <summary>
      /// Returns true for every format value passed in.
      /// </summary>
      private static bool IsTiff(RasterImageFormat format)
      {
         return true;
      }
      #endregion

      private void LoadMetadata(StreamWrapper streamWrapper, RasterCodecs rasterCodecs)
      {
      }



      
      #region Internal Methods







      /// <summary>
      /// Callers receive null, not an empty DocumentValues.
      /// </summary>
      internal override DocumentValues InternalCreateValues()
      {
         return null;
      }

      #endregion


      /// <summary>
      /// Public mutable fields; one instance carries image info and optimized load data together
      /// between load steps.
      /// </summary>
      private class LoadDocumentContext
      {
         public CodecsImageInfo ImageInfo;
         public CodecsOptimizedLoadData OptimizedLoadData;
      }
      
      

      /// <summary>
      /// Sixteen entries: twelve named comment types followed by four given as numeric casts. The
      /// readonly modifier fixes only the array reference; its elements can still be overwritten.
      /// </summary>
      private static readonly RasterCommentMetadataType[] _commentsMetadata = new RasterCommentMetadataType[]
      {
         RasterCommentMetadataType.Artist,
         RasterCommentMetadataType.Copyright,
         RasterCommentMetadataType.DateTime,
         RasterCommentMetadataType.Description,
         RasterCommentMetadataType.HostComputer,
         RasterCommentMetadataType.Make,
         RasterCommentMetadataType.Model,
         RasterCommentMetadataType.NameOfDocument,
         RasterCommentMetadataType.NameOfPage,
         RasterCommentMetadataType.Software,
         RasterCommentMetadataType.DateTimeOriginal,
         RasterCommentMetadataType.DateTimeDigitized,
         (RasterCommentMetadataType)175,
         (RasterCommentMetadataType)176,
         (RasterCommentMetadataType)177,
         (RasterCommentMetadataType)178,
      };
   }
}
