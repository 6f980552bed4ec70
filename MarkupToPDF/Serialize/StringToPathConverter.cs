using System;
using System.Windows.Media;

namespace MarkupToPDF.Serialize
{
    /// <summary>
    /// Turns path markup text (the form Geometry.ToString() writes) back into a Geometry.
    /// </summary>
    public class StringToPathConverter : IDisposable
    {
        public Geometry Convert(string path)
        {
            return Geometry.Parse(path);
        }

        public void Dispose()
        {
        }
    }
}
