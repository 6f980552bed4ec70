/*
 * Turns a compressed page tile into a PNG file, compares two images pixel by pixel into a
 * black-and-white mask file, and finds the boxes around changed areas in such a mask. Each output
 * is a new file with a random name in the temp folder, and none of these methods deletes one.
 * ReadPixels gives every method the same packed ARGB layout, so the mask colours written by
 * ImageCompare_File match what GetBoundBoxInImage looks for.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Runtime.InteropServices;
using System.Windows;

namespace MARKUS
{
    /// <summary>
    /// Compares two page tiles: a .cmp tile is a GZip-compressed PNG.
    /// </summary>
    public class CompareLib
    {
        /// <summary>
        /// Stored as ARGB integers so they compare directly with ReadPixels output; PNG is
        /// lossless, so a saved mask reads back with exactly these values.
        /// </summary>
        private static readonly int Changed = System.Drawing.Color.Black.ToArgb();
        private static readonly int Unchanged = System.Drawing.Color.White.ToArgb();

        /// <summary>
        /// Downloads the tile the .cmp URL names and writes it as a PNG file; returns the file's path.
        /// </summary>
        public string ChangeCmpUrlToPng_File(string url)
        {
            // Format "N" gives 32 hex digits without hyphens, so concurrent calls get distinct
            // file names.
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".png");
            using (var client = new WebClient())
            using (var gzip = new GZipStream(new MemoryStream(client.DownloadData(url)), CompressionMode.Decompress))
            using (var output = File.Create(file))
            {
                // The whole download sits in memory before it is decompressed, and the bytes are
                // written unchecked.
                gzip.CopyTo(output);
            }
            return file;
        }

        /// <summary>
        /// Writes a PNG as large as the larger image, black where the two images differ and white elsewhere; returns its path.
        /// </summary>
        public string ImageCompare_File(string sourceFile, string targetFile)
        {
            using (var source = new Bitmap(sourceFile))
            using (var target = new Bitmap(targetFile))
            {
                // A 100x80 image against a 120x60 one gives a 120x80 mask.
                int width = Math.Max(source.Width, target.Width), height = Math.Max(source.Height, target.Height);
                int[] a = ReadPixels(source), b = ReadPixels(target), diff = new int[width * height];

                for (int y = 0; y < height; y++)
                    for (int x = 0; x < width; x++)
                    {
                        // Each image is indexed with its own width because ReadPixels packs rows
                        // without padding; at (110,10) in the example only the target has a pixel,
                        // so it counts as changed.
                        bool inA = x < source.Width && y < source.Height, inB = x < target.Width && y < target.Height;
                        bool same = inA && inB && a[y * source.Width + x] == b[y * target.Width + x];
                        diff[y * width + x] = same ? Unchanged : Changed;
                    }

                string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + "_diff.png");
                using (var image = new Bitmap(width, height, PixelFormat.Format32bppArgb))
                {
                    var data = image.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.WriteOnly, PixelFormat.Format32bppArgb);
                    for (int y = 0; y < height; y++)
                        Marshal.Copy(diff, y * width, data.Scan0 + y * data.Stride, width);
                    image.UnlockBits(data);
                    image.Save(file, ImageFormat.Png);
                }
                return file;
            }
        }

        /// <summary>
        /// Returns the bounding rectangle of each separate area (8-connected) of changed pixels in a compare image.
        /// </summary>
        public List<Rect> GetBoundBoxInImage(string diffFile)
        {
            var result = new List<Rect>();
            using (var image = new Bitmap(diffFile))
            {
                int width = image.Width, height = image.Height;
                int[] pixels = ReadPixels(image);
                var seen = new bool[pixels.Length];
                var stack = new Stack<int>();

                // Row-major scan; a pixel is marked seen when pushed, so each area is filled once
                // and no pixel is pushed twice.
                for (int start = 0; start < pixels.Length; start++)
                {
                    if (seen[start] || pixels[start] != Changed)
                        continue;

                    // Start values lie outside the image so the first popped pixel sets all four
                    // edges.
                    int left = width, top = height, right = -1, bottom = -1;
                    seen[start] = true;
                    stack.Push(start);
                    while (stack.Count > 0)
                    {
                        int index = stack.Pop(), x = index % width, y = index / width;
                        left = Math.Min(left, x); right = Math.Max(right, x);
                        top = Math.Min(top, y); bottom = Math.Max(bottom, y);

                        // The clamped 3x3 block includes diagonals, which makes areas 8-connected;
                        // the centre pixel is already seen and is skipped.
                        for (int ny = Math.Max(0, y - 1); ny <= Math.Min(height - 1, y + 1); ny++)
                            for (int nx = Math.Max(0, x - 1); nx <= Math.Min(width - 1, x + 1); nx++)
                            {
                                int next = ny * width + nx;
                                if (!seen[next] && pixels[next] == Changed)
                                {
                                    seen[next] = true;
                                    stack.Push(next);
                                }
                            }
                    }
                    // Edges are inclusive: one changed pixel at (5,5) gives Rect(5,5,1,1).
                    result.Add(new Rect(left, top, right - left + 1, bottom - top + 1));
                }
            }
            return result;
        }

        private static int[] ReadPixels(Bitmap image)
        {
            var pixels = new int[image.Width * image.Height];
            // Asking for 32bpp ARGB converts any stored format, so images of different formats
            // compare in one representation.
            var data = image.LockBits(new Rectangle(0, 0, image.Width, image.Height), ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
            for (int y = 0; y < image.Height; y++)
                Marshal.Copy(data.Scan0 + y * data.Stride, pixels, y * image.Width, image.Width);
            image.UnlockBits(data);
            return pixels;
        }
    }
}
