/*
 * Converts between ink strokes and point data. It reads a Stroke's stylus points into an array or
 * a list, builds one red stroke from a point list, and turns a stroke into a WPF Path made of
 * straight line segments. The methods keep no state, so calls can be made in any order.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Shapes;

namespace MarkupToPDF.Controls.Common
{
    public  class InkToPath
    {

        public double[,] StrokeGetPoints(Stroke oStroke)
        {
            // Starts at -1 because the index is incremented before each write, which puts the
            // first point in row 0.
            int i = -1;

            StylusPointCollection spc = oStroke.StylusPoints;
            // One row per stylus point: column 0 holds X and column 1 holds Y.
            double[,] Result = new double[spc.Count, 2];

            foreach (StylusPoint sp in spc)
            {
                i++;
                Result[i, 0] = sp.X;
                Result[i, 1] = sp.Y;

            }

            return Result;
        }

        public List<Point> GetPointsFrom(Stroke oStroke)
        {
            StylusPointCollection spc = oStroke.StylusPoints;
            List<Point> Result = new List<Point>();

            foreach (StylusPoint sp in spc)
            {
                Result.Add(new Point(sp.X, sp.Y));
            }

            return Result;
        }

        public StrokeCollection PointGetStroke(List<Point> lstPoint, double lineSize)
        {
            StrokeCollection drawing = new StrokeCollection();
            StylusPointCollection spc = new StylusPointCollection();
            foreach (Point pt in lstPoint)
            {
                // Every point gets the same pressure of 0.5, so the stroke's pressure does not
                // vary along its length.
                spc.Add(new StylusPoint()
                {
                    X = pt.X,
                    Y = pt.Y,
                    PressureFactor = 0.5f
                });
            }
            // A Stroke cannot be built from an empty point collection, so empty input returns an
            // empty StrokeCollection instead.
            if (spc.Count == 0)
                return drawing;
            Stroke stk = new Stroke(spc);
            stk.DrawingAttributes.Color = Colors.Red;
            stk.DrawingAttributes.Width = lineSize;
            stk.DrawingAttributes.Height = lineSize;
            drawing.Add(stk);
            return drawing;
        }

        public Path StrokeToPath(Stroke oStroke)
        {
            PathFigure pF = null;
            LineSegment lS = null;
            PathFigureCollection pFC = new PathFigureCollection();
            PathSegmentCollection pSC = new PathSegmentCollection();

            // A null stroke and a stroke with no points both return null rather than an empty
            // Path.
            if (oStroke == null) 
                return null;

            int count = oStroke.StylusPoints.Count;
            if (count == 0)  
                return null;

            pF = new PathFigure();
            pF.StartPoint = new Point(oStroke.StylusPoints[0].X, oStroke.StylusPoints[0].Y);
            pFC.Add(pF);

            // A lone point gets a one-unit diagonal segment to (x+1, y+1) so the figure has some
            // length; with more points, the loop below adds one segment per point after the first.
            if (count == 1)
            {
                lS = new LineSegment();
                lS.Point = new Point(oStroke.StylusPoints[0].X + 1, oStroke.StylusPoints[0].Y + 1);
                pSC.Add(lS);
            }

            for (int j = 1; j < count; j++)
            {
                lS = new LineSegment();
                lS.Point = new Point(oStroke.StylusPoints[j].X, oStroke.StylusPoints[j].Y);
                pSC.Add(lS);
            }

            pF.Segments = pSC;

            PathGeometry pG = new PathGeometry();
            pG.Figures = pFC;

            Path oPath = new Path();
            oPath.Data = pG;

            return oPath;
        }
    }
}
