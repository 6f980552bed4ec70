/*
 * Draws a closed four-corner markup frame on a WPF canvas and converts it to and from a compressed
 * JSON string. During creation, OnCreatingMouseMove takes StartPoint and EndPoint from the mouse,
 * derives the other two corners, and fills PointSet, which UpdateControl copies back onto the four
 * corner properties. Changes to the corner, dash, paint or mode properties run PointValueChanged,
 * which rebuilds PathData through SetRectPath only once Base_RectPath has been found in the
 * template; OnApplyTemplate does the first build. Serialize packs the corners, style and user data
 * into an S_CoordinateControl, and FromString rebuilds a control from that JSON.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using MarkupToPDF.Controls.Common;
using MarkupToPDF.Serialize.Core;
using System.ComponentModel;
using System.Linq;
using MarkupToPDF.Common;
using MarkupToPDF.Serialize.S_Control;

namespace MarkupToPDF.Controls.Cad
{
    public class CoordinateControl : CommentUserInfo , IDisposable, INotifyPropertyChanged, IMarkupCommonData, IShapeControl, IPath, IDashControl
    {
        #region READ_ONLY TEMPLATE NAMES
        /// <summary>
        /// OnApplyTemplate looks up the Path by this name, so the control's template must contain
        /// an element with it for anything to be drawn.
        /// </summary>
        private const string PART_RectPath = "PART_RectPath";
        #endregion
        /// <summary>
        /// Stays null until OnApplyTemplate finds the template part and again after Dispose; every
        /// property callback and SetRectPath check it before drawing.
        /// </summary>
        public Path Base_RectPath { get; set; }

        #region Dependency Property

        public static readonly DependencyProperty UserIDProperty = DependencyProperty.Register("UserID", typeof(string), typeof(CoordinateControl),
    new PropertyMetadata(null));


        /// <summary>
        /// Changing the mode goes through PointValueChanged, so it triggers a redraw in the same
        /// way a corner change does.
        /// </summary>
        public static readonly DependencyProperty mousemodeProperty = DependencyProperty.Register("mousemode", typeof(MouseMode), typeof(CoordinateControl),
    new PropertyMetadata(MouseMode.None, PointValueChanged));

        public MouseMode mousemode
        {
            get { return (MouseMode)GetValue(mousemodeProperty); }
            set
            {
                SetValue(mousemodeProperty, value);
                OnPropertyChanged("mousemode");
            }
        }


        public static readonly DependencyProperty IsSelectedProperty = DependencyProperty.Register("IsSelected", typeof(bool), typeof(CoordinateControl),
               new FrameworkPropertyMetadata(false, IsSelectedChanged));


        public static readonly DependencyProperty ControlTypeProperty = DependencyProperty.Register("ControlType", typeof(ControlType), typeof(CoordinateControl),
               new FrameworkPropertyMetadata(ControlType.Coordinate));


        public static readonly DependencyProperty StrokeColorProperty = DependencyProperty.Register("StrokeColor", typeof(SolidColorBrush), typeof(CoordinateControl),
                    new PropertyMetadata(new SolidColorBrush(Colors.Black)));


        /// <summary>
        /// Has no change callback, so setting it does not redraw; Serialize writes it as SizeSet
        /// and FromString reads it back.
        /// </summary>
        public static readonly DependencyProperty LineSizeProperty = DependencyProperty.Register("LineSize", typeof(Double), typeof(CoordinateControl),
                    new PropertyMetadata(10.0));

        /// <summary>
        /// The default {1, 1} makes the stroke dashed unless DashSize is replaced; SetRectPath
        /// copies these values into the path's StrokeDashArray.
        /// </summary>
        public static readonly DependencyProperty DashSizeProperty = DependencyProperty.Register("DashSize", typeof(DoubleCollection), typeof(CoordinateControl),
                     new PropertyMetadata(new DoubleCollection() { 1, 1 }, PointValueChanged));

        public override SolidColorBrush StrokeColor
        {
            get { return (SolidColorBrush)GetValue(StrokeColorProperty); }
            set
            {
                SetValue(StrokeColorProperty, value);
                OnPropertyChanged("StrokeColor");
            }
        }

        public double LineSize
        {
            get { return (Double)GetValue(LineSizeProperty); }
            set
            {
                SetValue(LineSizeProperty, value);
                OnPropertyChanged("LineSize");
            }
        }


        /// <summary>
        /// Holds the geometry that SetRectPath builds; ApplyOverViewData then copies the same
        /// instance into OverViewPathData.
        /// </summary>
        public static readonly DependencyProperty PathDataProperty = DependencyProperty.Register("PathData", typeof(Geometry), typeof(CoordinateControl),
    null);

        public Geometry PathData
        {
            get { return (Geometry)GetValue(PathDataProperty); }
            set
            {
                SetValue(PathDataProperty, value);
                OnPropertyChanged("PathData");
            }
        }

        public static readonly DependencyProperty OverViewPathDataProperty = DependencyProperty.Register("OverViewPathData", typeof(Geometry), typeof(CoordinateControl),
    null);

        public Geometry OverViewPathData
        {
            get { return (Geometry)GetValue(OverViewPathDataProperty); }
            set
            {
                SetValue(OverViewPathDataProperty, value);
                OnPropertyChanged("OverViewPathData");
            }
        }

        /// <summary>
        /// PaintSet.None is the default, and with it SetRectPath clears FillColor and leaves the
        /// figure unfilled.
        /// </summary>
        public static readonly DependencyProperty PaintProperty = DependencyProperty.Register("Paint", typeof(PaintSet), typeof(CoordinateControl),
            new PropertyMetadata(PaintSet.None, PointValueChanged));

        public SolidColorBrush FillColor
        {
            get { return (SolidColorBrush)GetValue(FillColorProperty); }
            set
            {
                SetValue(FillColorProperty, value);
                OnPropertyChanged("FillColor");
            }
        }

        /// <summary>
        /// Defaults to white but is set to null whenever SetRectPath runs with PaintSet.None, which
        /// keeps Serialize from writing a fill colour.
        /// </summary>
        public static readonly DependencyProperty FillColorProperty = DependencyProperty.Register("FillColor", typeof(SolidColorBrush), typeof(CoordinateControl),
                    new PropertyMetadata(new SolidColorBrush(Colors.White)));

        public DoubleCollection DashSize
        {
            get { return (DoubleCollection)GetValue(DashSizeProperty); }
            set
            {
                if (DashSize != value)
                {
                    SetValue(DashSizeProperty, value);
                }
            }
        }

        /// <summary>
        /// Both canvas coordinates share OnSetCansvasChanged, which places the control from
        /// SetPoint rather than from these values.
        /// </summary>
        public static readonly DependencyProperty CanvasXProperty = DependencyProperty.Register("CanvasX", typeof(double), typeof(CoordinateControl),
  new PropertyMetadata(0.0, new PropertyChangedCallback(OnSetCansvasChanged)));

        public static readonly DependencyProperty CanvasYProperty = DependencyProperty.Register("CanvasY", typeof(double), typeof(CoordinateControl),
  new PropertyMetadata(0.0, new PropertyChangedCallback(OnSetCansvasChanged)));

        public double CanvasX
        {
            get { return (double)GetValue(CanvasXProperty); }
            set
            {
                if (CanvasX != value)
                {
                    SetValue(CanvasXProperty, value);
                    OnPropertyChanged("CanvasX");
                }
            }
        }

        public double CanvasY
        {
            get { return (double)GetValue(CanvasYProperty); }
            set
            {
                if (CanvasY != value)
                {
                    SetValue(CanvasYProperty, value);
                    OnPropertyChanged("CanvasY");
                }
            }
        }

        public PaintSet Paint
        {
            get { return (PaintSet)GetValue(PaintProperty); }
            set
            {
                if (Paint != value)
                {
                    SetValue(PaintProperty, value);
                }
            }
        }

        public static readonly DependencyProperty TopRightPointProperty = DependencyProperty.Register("TopRightPoint", typeof(Point), typeof(CoordinateControl),
    new PropertyMetadata(new Point(0, 0), PointValueChanged));

        public Point TopRightPoint
        {
            get { return (Point)GetValue(TopRightPointProperty); }
            set
            {
                SetValue(TopRightPointProperty, value);
                OnPropertyChanged("TopRightPoint");
            }
        }

        public static readonly DependencyProperty LeftBottomPointProperty = DependencyProperty.Register("LeftBottomPoint", typeof(Point), typeof(CoordinateControl),
            new PropertyMetadata(new Point(0, 0), PointValueChanged));

        public Point LeftBottomPoint
        {
            get { return (Point)GetValue(LeftBottomPointProperty); }
            set
            {
                SetValue(LeftBottomPointProperty, value);
                OnPropertyChanged("LeftBottomPoint");
            }
        }

        public static readonly DependencyProperty StartPointProperty = DependencyProperty.Register("StartPoint", typeof(Point), typeof(CoordinateControl),
              new PropertyMetadata(new Point(0, 0), PointValueChanged));

        /// <summary>
        /// Used by OnSetCansvasChanged as the control's Canvas.Left and Canvas.Top; FromString does
        /// not restore it.
        /// </summary>
        public static readonly DependencyProperty SetPointProperty = DependencyProperty.Register("SetPoint", typeof(Point), typeof(CoordinateControl),
    new PropertyMetadata(new Point(0, 0), PointValueChanged));

        public static readonly DependencyProperty OriginPointProperty = DependencyProperty.Register("OriginPoint", typeof(Point), typeof(CoordinateControl),
        new PropertyMetadata(new Point(0, 0), PointValueChanged));

        /// <summary>
        /// Backs CommentAngle. SetRectPath does not read it, so a change only rebuilds the same
        /// four-corner frame.
        /// </summary>
        public static readonly DependencyProperty AngleProperty = DependencyProperty.Register("Angle", typeof(Double), typeof(CoordinateControl),
    new PropertyMetadata(0.0, AngleValueChanged));

        /// <summary>
        /// Expected to hold the corners in the order start, left-bottom, end, top-right, which is
        /// the order UpdateControl reads and OnCreatingMouseMove writes.
        /// </summary>
        public static readonly DependencyProperty PointSetProperty = DependencyProperty.Register("PointSet", typeof(List<Point>), typeof(CoordinateControl),
            new PropertyMetadata(new List<Point>()));

        public static readonly DependencyProperty EndPointProperty = DependencyProperty.Register("EndPoint", typeof(Point), typeof(CoordinateControl),
             new PropertyMetadata(new Point(0, 0), PointValueChanged));

        public Point StartPoint
        {
            get { return (Point)GetValue(StartPointProperty); }
            set
            {
                SetValue(StartPointProperty, value);
                OnPropertyChanged("StartPoint");
            }
        }

        public Point SetPoint
        {
            get { return (Point)GetValue(SetPointProperty); }
            set
            {
                SetValue(SetPointProperty, value);
                OnPropertyChanged("SetPoint");
            }
        }

        public Point OriginPoint
        {
            get { return (Point)GetValue(OriginPointProperty); }
            set
            {
                SetValue(OriginPointProperty, value);
                OnPropertyChanged("OriginPoint");
            }
        }

        public Point EndPoint
        {
            get { return (Point)GetValue(EndPointProperty); }
            set
            {
                SetValue(EndPointProperty, value);
                OnPropertyChanged("EndPoint");
            }
        }

        public override bool IsSelected
        {
            get { return (bool)GetValue(IsSelectedProperty); }
            set
            {
                SetValue(IsSelectedProperty, value);
                OnPropertyChanged("IsSelected");
            }
        }

        public override ControlType ControlType
        {
            get { return (ControlType)GetValue(ControlTypeProperty); }
            set
            {
                SetValue(ControlTypeProperty, value);
                OnPropertyChanged("ControlType");
            }
        }

        /// <summary>
        /// Setting this only stores the list; call UpdateControl to push the points onto the corner
        /// properties and redraw.
        /// </summary>
        public List<Point> PointSet { get { return (List<Point>)GetValue(PointSetProperty); } set { SetValue(PointSetProperty, value); } }

        public override double CommentAngle
        {
            get { return (Double)GetValue(AngleProperty); }
            set
            {
                if (CommentAngle != value)
                {
                    SetValue(AngleProperty, value);
                }
            }
        }

        public string UserID
        {
            get { return (string)GetValue(UserIDProperty); }
            set
            {
                if (UserID != value)
                {
                    SetValue(UserIDProperty, value);
                    OnPropertyChanged("UserID");
                }
            }
        }
        #endregion
        #region Dependency PropertyChanged Action
        /// <summary>
        /// Handles CanvasX and CanvasY changes by moving the control to SetPoint's X and Y on its
        /// parent Canvas.
        /// </summary>
        public static void OnSetCansvasChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            var shape = (CoordinateControl)sender;
            if (e.OldValue != e.NewValue && shape != null)
            {
                shape.SetValue(e.Property, e.NewValue);

                Canvas.SetLeft(shape, shape.SetPoint.X);
                Canvas.SetTop(shape, shape.SetPoint.Y);
            }
        }
       
        /// <summary>
        /// Re-applies the value and rebuilds the path; unlike the other callbacks it checks the
        /// control for null rather than Base_RectPath.
        /// </summary>
        public static void OnUpdateChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            var shape = (CoordinateControl)sender;
            if (e.OldValue != e.NewValue && shape != null)
            {
                shape.SetValue(e.Property, e.NewValue);
                shape.SetRectPath();
            }
        }

        /// <summary>
        /// Skips the redraw until the template part exists, so an angle set in an object
        /// initializer takes effect only at the first SetRectPath.
        /// </summary>
        public static void AngleValueChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            var shape = (CoordinateControl)sender;
            if (e.OldValue != e.NewValue && shape.Base_RectPath != null)
            {
                shape.SetValue(e.Property, e.NewValue);
                shape.SetRectPath();
            }
        }

        public static void IsSelectedChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
        }

        /// <summary>
        /// Shared by the corners, Paint, DashSize and mousemode. Before OnApplyTemplate has set
        /// Base_RectPath nothing is drawn, and OnApplyTemplate's own SetRectPath call catches up on
        /// any earlier changes.
        /// </summary>
        public static void PointValueChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            var shape = (CoordinateControl)sender;
            if (e.OldValue != e.NewValue && shape.Base_RectPath != null)
            {
                shape.SetValue(e.Property, e.NewValue);
                shape.SetRectPath();
            }
        }

        /// <summary>
        /// Rebuilds the whole frame from the four corner properties and publishes it through
        /// PathData and OverViewPathData.
        /// </summary>
        public void SetRectPath()
        {
            // Forces the template to be built first, so a call made before the control is
            // displayed can still find Base_RectPath.
            this.ApplyTemplate();
            if (Base_RectPath != null)
            {
                // Clears the old dash values first so that repeated redraws do not keep appending
                // DashSize to the array.
                Base_RectPath.StrokeDashArray.Clear();

                if (DashSize != null)
                {
                    foreach (var item in DashSize)
                    {
                        Base_RectPath.StrokeDashArray.Add(item);
                    }
                    Base_RectPath.StrokeDashCap = PenLineCap.Square;
                }

                // IsClosed joins the last segment back to the start, so the outline forms a closed
                // frame even though a fifth segment also returns to StartPoint.
                PathFigure figure = new PathFigure() { IsClosed = true };
                // Only the Coordinate control type looks at Paint here; for any other paint value
                // the figure keeps WPF's default of being filled.
                if (ControlType == ControlType.Coordinate)
                {
                    switch (Paint)
                    {
                        case PaintSet.None:
                            FillColor = null;
                            figure.IsFilled = false;
                            break;
                        default:
                            break;
                    }
                }

                // Traces StartPoint, LeftBottomPoint, EndPoint, TopRightPoint and back. With
                // StartPoint (10,20) and EndPoint (50,80), the corners from OnCreatingMouseMove
                // are (10,80) and (50,20), giving a 40 by 60 rectangle.
                figure.StartPoint = StartPoint;
                LineSegment lineSegment1 = new LineSegment();
                lineSegment1.Point = LeftBottomPoint;
                figure.Segments.Add(lineSegment1);
                LineSegment lineSegment2 = new LineSegment();
                lineSegment2.Point = EndPoint;
                figure.Segments.Add(lineSegment2);
                LineSegment lineSegment3 = new LineSegment();
                lineSegment3.Point = TopRightPoint;
                figure.Segments.Add(lineSegment3);

                LineSegment lineSegment4 = new LineSegment();
                lineSegment4.Point = StartPoint;
                figure.Segments.Add(lineSegment4);

                PathGeometry geometry = new PathGeometry();
                geometry.Figures = new PathFigureCollection();
                geometry.Figures.Add(figure);
                // Only PaintSet.None leaves the frame without a fill colour; Serialize then skips
                // FillColor.
                if (Paint == PaintSet.None) FillColor = null;

                PathData = geometry;

                ApplyOverViewData();
            }
        }

        /// <summary>
        /// Shares the PathData geometry rather than building a second one, so both views always
        /// show the same outline.
        /// </summary>
        public override void ApplyOverViewData()
        {
            OverViewPathData = this.PathData;
        }
        #endregion
        /// <summary>
        /// Points WPF's default style lookup at this type, so the implicit style supplies the
        /// template that contains PART_RectPath.
        /// </summary>
        static CoordinateControl()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(CoordinateControl), new FrameworkPropertyMetadata(typeof(CoordinateControl)));
        }

        #region overrides
        /// <summary>
        /// Finds the path part, draws the current corners once, and gives the path keyboard focus;
        /// without the part it returns and nothing is drawn.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            Base_RectPath = GetTemplateChild(PART_RectPath) as Path;
            if (Base_RectPath == null)
                return;
            SetRectPath();
            Base_RectPath.Focus();
        }

        /// <summary>
        /// Needs at least four entries in PointSet, or the List indexer throws
        /// ArgumentOutOfRangeException. Each assignment can redraw through PointValueChanged once
        /// the template is applied.
        /// </summary>
        public override void UpdateControl()
        {
            StartPoint = new Point(PointSet[0].X, PointSet[0].Y);
            LeftBottomPoint = new Point(PointSet[1].X, PointSet[1].Y);
            EndPoint = new Point(PointSet[2].X, PointSet[2].Y);
            TopRightPoint = new Point(PointSet[3].X, PointSet[3].Y);
        }
        #endregion
        #region INotifyPropertyChanged 成员
        public event PropertyChangedEventHandler PropertyChanged;
        private void OnPropertyChanged(string name)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(name));
            }
        }
        #endregion

        #region IDisposable 成员

        /// <summary>
        /// Only drops the reference to the template part; after this the property callbacks no
        /// longer redraw.
        /// </summary>
        public void Dispose()
        {
            Base_RectPath = null;
        }

        #endregion
        #region IMarkupControl Methods
        /// <summary>
        /// Calls SetRectPath directly as well, so the new paint state is drawn even when Paint did
        /// not change and its callback was therefore skipped.
        /// </summary>
        public void ChangePaint(PaintSet state)
        {
            Paint = state;
            SetRectPath();
        }
        #endregion
        #region IColudControl Methods
        /// <summary>
        /// With Shift pressed the end point comes from GetSquareEndPoint instead of the raw mouse
        /// point. The other two corners combine one coordinate from each end: start (10,20) and
        /// mouse (50,80) give left-bottom (10,80) and top-right (50,20).
        /// </summary>
        public override void OnCreatingMouseMove(Point pt, bool bAxisLocked, bool bShiftKeyPressed)
        {
            EndPoint = bShiftKeyPressed ? GetSquareEndPoint(StartPoint, pt) : pt;
            LeftBottomPoint = new Point(StartPoint.X, EndPoint.Y);
            TopRightPoint = new Point(EndPoint.X, StartPoint.Y);

            // Each of the four point setters fires PointValueChanged, so UpdateControl may redraw
            // the path up to four times per mouse move.
            PointSet = new List<Point>() { StartPoint, LeftBottomPoint, EndPoint, TopRightPoint };
            UpdateControl();
        }

        /// <summary>
        /// Uses only StartPoint and EndPoint and orders them with Min and Max, so dragging up-left
        /// from (50,80) to (10,20) gives the same Rect (10,20)-(50,80) as dragging the other way.
        /// </summary>
        public override Rect ItemRect
        {
            get
            {
                var x0 = Math.Min(StartPoint.X, EndPoint.X);
                var y0 = Math.Min(StartPoint.Y, EndPoint.Y);
                var x1 = Math.Max(StartPoint.X, EndPoint.X);
                var y1 = Math.Max(StartPoint.Y, EndPoint.Y);
                return new Rect(new Point(x0, y0), new Point(x1, y1));
            }
        }

        /// <summary>
        /// The result is the "|DZ|" marker followed by the compressed JSON of an
        /// S_CoordinateControl; the using block disposes that object after the string has been
        /// built.
        /// </summary>
        public override string Serialize()
        {
            using (var sControl = new S_CoordinateControl())
            {
                // The transform is always written as zero, and SizeSet holds LineSize alone,
                // formatted in the current culture.
                sControl.TransformPoint = "0|0";
                sControl.SizeSet = string.Format("{0}", LineSize);
                sControl.PaintState = this.Paint;
                sControl.PointSet = this.PointSet;
                // Throws if StrokeColor is null; FillColor, by contrast, is written only when
                // present, because PaintSet.None clears it.
                sControl.StrokeColor = this.StrokeColor.Color.ToString();
                if (FillColor != null)
                {
                    sControl.FillColor = this.FillColor.Color.ToString();
                }
                sControl.StartPoint = this.StartPoint;
                sControl.UserID = this.UserID;
                sControl.EndPoint = this.EndPoint;
                sControl.LB = this.LeftBottomPoint;
                sControl.TR = this.TopRightPoint;
                sControl.Angle = this.CommentAngle;
                sControl.DashSize = this.DashSize;
                sControl.Opac = this.Opacity;
                // Records the runtime type name, so a subclass would be written under its own
                // name.
                sControl.Name = this.GetType().Name;
                sControl.Memo = this.Memo;
                return "|DZ|" + JsonSerializerHelper.CompressString(JsonSerializerHelper.JsonSerialize(sControl));
            }
        }

        /// <summary>
        /// Expects plain JSON, so the "|DZ|" marker and compression from Serialize must be removed
        /// before calling.
        /// </summary>
        public static CoordinateControl FromString(string str, SolidColorBrush brush, string sProjectNo)
        {
            using (var sControl = JsonSerializerHelper.JsonDeserialize<S_CoordinateControl>(str))
            {
                string[] sizes = sControl.SizeSet.Split(delimiterChars2, StringSplitOptions.RemoveEmptyEntries);
                // Setters run before any template exists, so PointValueChanged does not draw yet
                // and the first drawing happens in OnApplyTemplate. FillColor, SetPoint and
                // OriginPoint are not restored, and the stroke is always set to yellow rather than
                // to the saved colour.
                return new CoordinateControl()
                {
                    LineSize = Convert.ToDouble(sizes.First()),
                    Paint = sControl.PaintState,
                    StartPoint = sControl.StartPoint,
                    EndPoint = sControl.EndPoint,
                    CommentAngle = sControl.Angle,
                    StrokeColor = Brushes.Yellow,
                    DashSize = sControl.DashSize,
                    Opacity = sControl.Opac,
                    LeftBottomPoint = sControl.LB,
                    TopRightPoint = sControl.TR,
                    PointSet = sControl.PointSet,
                    UserID = sControl.UserID,
                    Memo = sControl.Memo

                };
            }
        }
        #endregion
    }
}
