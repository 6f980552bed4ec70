/*
 * Converts markup data between objects and text. The JSON pair runs DataContractJsonSerializer
 * over an in-memory buffer with UTF-8. The compression pair undo each other by running the same
 * steps in reverse order.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Runtime.Serialization.Json;
using System.Text;

namespace MarkupToPDF.Serialize.Core
{
    /// <summary>
    /// JSON text of the S_* objects and the compressed form that is stored after "|DZ|":
    /// UTF-8 text, gzip, then Base64.
    /// </summary>
    public static class JsonSerializerHelper
    {
        public static string JsonSerialize<T>(T obj)
        {
            using (var stream = new MemoryStream())
            {
                new DataContractJsonSerializer(typeof(T)).WriteObject(stream, obj);
                return Encoding.UTF8.GetString(stream.ToArray());
            }
        }

        public static T JsonDeserialize<T>(string json)
        {
            using (var stream = new MemoryStream(Encoding.UTF8.GetBytes(json)))
            {
                return (T)new DataContractJsonSerializer(typeof(T)).ReadObject(stream);
            }
        }

        public static string CompressString(string str)
        {
            using (var output = new MemoryStream())
            {
                using (var gzip = new GZipStream(output, CompressionMode.Compress))
                {
                    byte[] bytes = Encoding.UTF8.GetBytes(str);
                    gzip.Write(bytes, 0, bytes.Length);
                }
                // The gzip stream is disposed at the closing brace above, which writes its final
                // block and footer; reading output before that point would give a truncated
                // stream.
                return Convert.ToBase64String(output.ToArray());
            }
        }

        public static string UnCompressStamp(string compressed)
        {
            // Malformed Base64 makes FromBase64String throw FormatException before any
            // decompression starts, and disposing the gzip stream also disposes the memory stream
            // it wraps.
            using (var gzip = new GZipStream(new MemoryStream(Convert.FromBase64String(compressed)), CompressionMode.Decompress))
            using (var reader = new StreamReader(gzip, Encoding.UTF8))
            {
                return reader.ReadToEnd();
            }
        }
    }
}
