using System.Windows.Media;

namespace MarkupToPDF.Controls.Common.ValueConverter
{
    public static class StringToColorConverter
    {
        /// <summary>
        /// Reads a colour written as "#AARRGGBB", "#RRGGBB" or a named colour.
        /// </summary>
        public static Color Parse(string color)
        {
            return (Color)ColorConverter.ConvertFromString(color);
        }
    }

    public static class MarkupColors
    {
        public static readonly string DefaultColor = "#FFFF0000";
    }
}
