using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using MarkupToPDF.Controls.Line;
using MarkupToPDF.Serialize.Core;

namespace Examples
{
    /// <summary>
    /// Creates a line markup, saves it with Serialize ("|DZ|" + compressed JSON) and loads it back with
    /// FromString. WPF controls need Windows: the program runs this only there.
    /// </summary>
    static class MarkupExample
    {
        public static void Run()
        {
            var line = new LineControl
            {
                StartPoint = new Point(10, 10),
                EndPoint = new Point(110, 60),
                PointSet = new List<Point> { new Point(10, 10), new Point(110, 60) },
                LineSize = 2,
                StrokeColor = Brushes.Red,
                UserID = "user1",
            };
            string saved = line.Serialize();
            Console.WriteLine("Markup saved: " + saved);

            string json = JsonSerializerHelper.UnCompressStamp(saved.Substring("|DZ|".Length));
            LineControl loaded = LineControl.FromString(json, Brushes.Red, "000000");
            Console.WriteLine("Markup loaded: " + loaded.StartPoint + " -> " + loaded.EndPoint + ", size " + loaded.LineSize + ", by " + loaded.UserID);
        }
    }
}
