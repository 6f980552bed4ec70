/*
 * Builds a filled triangular arrowhead whose tip sits at one point and which is turned to face
 * away from a second point.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows;

namespace MarkupToPDF.Controls.Common
{
    class DrawSet
    {
        /// <summary>
        /// p2 is the point the arrow comes from and p1 is its tip, in that argument order; lineSize
        /// scales the head.
        /// </summary>
        public static System.Windows.Media.PathGeometry DrawArrow(Point p2, Point p1, double lineSize)
        {
            double radians = Math.Atan2(p2.Y - p1.Y, p2.X - p1.X);
            double angle = (radians * 180 / Math.PI);

            System.Windows.Media.PathGeometry pathGeometry = new System.Windows.Media.PathGeometry();
            System.Windows.Media.PathFigure head = new System.Windows.Media.PathFigure();
            head.StartPoint = p1;
            // The head is drawn pointing up before rotation: with p1 at (0,0) and lineSize 1 the
            // corners are (2,6), (-2,6) and (0,0), since screen Y grows downward.
            var polyLine = new List<Point>()
            {
                new Point(p1.X + lineSize * 2, p1.Y + lineSize * 6),
                new Point(p1.X - lineSize * 2, p1.Y + lineSize * 6),
                p1
            };
            var polyLineSegment = new System.Windows.Media.PolyLineSegment(polyLine, true);
            head.Segments.Add(polyLineSegment);
            head.IsClosed = true;
            head.IsFilled = true;
            pathGeometry.Figures.Add(head);
            pathGeometry.FillRule = System.Windows.Media.FillRule.Nonzero;
            System.Windows.Media.RotateTransform myRotateTransform = new System.Windows.Media.RotateTransform();
            // Subtracting 90 turns the downward base toward p2: with p2 straight below p1, atan2
            // gives 90 degrees and the head is not rotated.
            myRotateTransform.Angle = angle - 90;
            myRotateTransform.CenterX = p1.X;
            myRotateTransform.CenterY = p1.Y;
            pathGeometry.Transform = myRotateTransform;
            return pathGeometry;
        }
    }
}
