using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace MarkupToPDF.Controls.Common
{
    /// <summary>
    /// Plane geometry for the markup shapes, in page coordinates (y grows downward). Angles are
    /// in degrees.
    /// </summary>
    public static class MathSet
    {
        /// <summary>
        /// Signed area of the polygon (shoelace formula); the sign gives the winding order.
        /// </summary>
        public static double AreaOf(List<Point> points)
        {
            double area = 0;
            for (int i = 0; i < points.Count; i++)
            {
                Point p = points[i];
                Point q = points[(i + 1) % points.Count];
                area += p.X * q.Y - q.X * p.Y;
            }
            return area / 2;
        }

        public static double DistanceTo(this Point p1, Point p2)
        {
            return Math.Sqrt((p2.X - p1.X) * (p2.X - p1.X) + (p2.Y - p1.Y) * (p2.Y - p1.Y));
        }

        public static double DotProduct(double x1, double y1, double x2, double y2)
        {
            return x1 * x2 + y1 * y2;
        }

        public static Point FindCentroid(List<Point> points)
        {
            return new Point(points.Average(p => p.X), points.Average(p => p.Y));
        }

        /// <summary>
        /// Unit vector pointing from one point to the other.
        /// </summary>
        public static Point GetNormVectorBetween(this Point from, Point to)
        {
            double length = from.DistanceTo(to);
            return new Point((to.X - from.X) / length, (to.Y - from.Y) / length);
        }

        /// <summary>
        /// Rotates p about origin by angle degrees, the same way as a RotateTransform.
        /// </summary>
        public static Point RotateAbout(Point origin, Point p, double angle)
        {
            double rad = angle * Math.PI / 180;
            double dx = p.X - origin.X;
            double dy = p.Y - origin.Y;
            return new Point(origin.X + dx * Math.Cos(rad) - dy * Math.Sin(rad),
                             origin.Y + dx * Math.Sin(rad) + dy * Math.Cos(rad));
        }

        public static Point getMiddlePoint(Point p1, Point p2)
        {
            return new Point((p1.X + p2.X) / 2, (p1.Y + p2.Y) / 2);
        }

        public static Point getNearPoint(List<Point> points, Point pt)
        {
            return points.OrderBy(p => p.DistanceTo(pt)).First();
        }

        /// <summary>
        /// Angle of the line from start to end. With snap, the angle is rounded to a multiple of
        /// 45 degrees and end is moved onto that direction at the same distance from start.
        /// </summary>
        public static double returnAngle(Point start, ref Point end, bool snap)
        {
            double angle = Math.Atan2(end.Y - start.Y, end.X - start.X) * 180 / Math.PI;
            if (snap)
            {
                angle = Math.Round(angle / 45) * 45;
                double length = start.DistanceTo(end);
                double rad = angle * Math.PI / 180;
                end = new Point(start.X + length * Math.Cos(rad), start.Y + length * Math.Sin(rad));
            }
            return angle;
        }

        public static string returnAngleString(Point start, ref Point end, bool snap)
        {
            return returnAngle(start, ref end, snap).ToString();
        }
    }
}
