/*
 * Creates a brush that paints repeating diagonal stripes of one colour with transparent gaps
 * between them, for hatched fills.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace MarkupToPDF.Controls.Common
{
    public static class HatchMake
    {
        /// <summary>
        /// offSet is the fraction of each stripe period that is coloured, so the default 0.3 gives
        /// 30 percent colour and 70 percent gap.
        /// </summary>
        public static Brush CreateHatchBrush(SolidColorBrush color, double offSet = 0.3)
        {
            Color clr = color.Color;
            LinearGradientBrush brush = new LinearGradientBrush();
            // Absolute mapping with Repeat restarts the gradient every 8 units along the
            // (0,0)-(8,8) diagonal, so stripe spacing does not depend on the filled area's size.
            brush.MappingMode = BrushMappingMode.Absolute;
            brush.SpreadMethod = GradientSpreadMethod.Repeat;
            brush.StartPoint = new Point(0, 0);
            brush.EndPoint = new Point(8, 8);

            GradientStop gradientStop = new GradientStop();
            gradientStop.Color = clr;
            brush.GradientStops.Add(gradientStop);

            gradientStop = new GradientStop();
            gradientStop.Color = clr;
            gradientStop.Offset = offSet;
            brush.GradientStops.Add(gradientStop);

            // Sharing offSet with the previous stop gives a hard edge between colour and
            // transparency instead of a fade.
            gradientStop = new GradientStop();
            gradientStop.Color = Colors.Transparent;
            gradientStop.Offset = offSet;
            brush.GradientStops.Add(gradientStop);

            gradientStop = new GradientStop();
            gradientStop.Color = Colors.Transparent;
            gradientStop.Offset = 1;
            brush.GradientStops.Add(gradientStop);

            return brush;
        }
    }
}
