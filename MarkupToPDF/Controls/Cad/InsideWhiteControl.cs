/*
 * Draws and saves a closed four-corner outline as a WPF templated control, white by default. The
 * corners live in the point properties StartPoint, LeftBottomPoint, EndPoint and TopRightPoint,
 * and in PointSet for reloads by index. Changes to these points, to Paint, DashSize, mousemode or
 * the angle run a callback that rebuilds the geometry through SetRectPath, but only once the
 * template part PART_RectPath has been found. While the shape is being drawn, OnCreatingMouseMove
 * works out the two other corners from the start point and the pointer. Serialize packs the state
 * into an S_InsideWhiteControl as compressed JSON, and FromString builds a new control from
 * deserialized JSON.
 */
using MarkupToPDF.Common;
using MarkupToPDF.Controls.Common;
using MarkupToPDF.Serialize.Core;
using MarkupToPDF.Serialize.S_Control;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace MarkupToPDF.Controls.Cad
{
    /// <summary>
    /// Markup control whose visual is a single template Path. The Path's geometry is rebuilt from
    /// the four corner properties whenever one of the watched dependency properties changes.
    /// </summary>
    public class InsideWhiteControl : CommentUserInfo, IDisposable, INotifyPropertyChanged, IMarkupCommonData,
                    IShapeControl, IPath, IDashControl
    {
        /// <summary>
        /// Holds the Path found in the template under PART_RectPath. While this is null, the change
        /// callbacks skip the geometry rebuild and SetRectPath does nothing after applying the
        /// template.
        /// </summary>
        private System.Windows.Shapes.Path _rectPath = null;
        public System.Windows.Shapes.Path Base_RectPath
        {
            get { return this._rectPath; }
            set { this._rectPath = value; }
        }

        #region DependencyProperty
        /// <summary>
        /// Name that OnApplyTemplate looks up with GetTemplateChild. If the control's style has no
        /// element with this name, the control never draws a geometry.
        /// </summary>
        private const string PART_RectPath = "PART_RectPath";

        public static readonly DependencyProperty UserIDProperty =
            DependencyProperty.Register(
                "UserID",
                typeof(string),
                typeof(InsideWhiteControl),
                new PropertyMetadata(null));

        /// <summary>
        /// Changing the mouse mode runs PointValueChanged, so it also rebuilds the path once the
        /// template part exists.
        /// </summary>
        public static readonly DependencyProperty mousemodeProperty =
        DependencyProperty.Register(
            "mousemode",
            typeof(MouseMode), typeof(InsideWhiteControl),
            new PropertyMetadata(MouseMode.None, new PropertyChangedCallback(PointValueChanged)));



        public MouseMode mousemode
        {
            get
            {
                return (MouseMode)GetValue(mousemodeProperty);
            }
            set
            {
                SetValue(mousemodeProperty, value);
                this.OnPropertyChanged("mousemode");
            }
        }

        /// <summary>
        /// IsSelectedChanged has an empty body, so selecting the control changes only the stored
        /// value and raises PropertyChanged through the wrapper.
        /// </summary>
        public static readonly DependencyProperty IsSelectedProperty =
                DependencyProperty.Register(
                "IsSelected",
                typeof(bool),
                typeof(InsideWhiteControl),
                new FrameworkPropertyMetadata(
                false,
                new PropertyChangedCallback(IsSelectedChanged)));

        public static readonly DependencyProperty ControlTypeProperty =
                DependencyProperty.Register(
                "ControlType",
                typeof(ControlType),
                typeof(InsideWhiteControl),
                new FrameworkPropertyMetadata(ControlType.InsideWhite));

        /// <summary>
        /// The stroke defaults to a white brush. Serialize reads StrokeColor.Color, so this must
        /// stay non-null when saving.
        /// </summary>
        public static readonly DependencyProperty StrokeColorProperty =
                DependencyProperty.Register(
                "StrokeColor",
                typeof(SolidColorBrush),
                typeof(InsideWhiteControl), new PropertyMetadata(new SolidColorBrush(System.Windows.Media.Colors.White)));

        /// <summary>
        /// The default thickness is 3.0. Serialize writes it as the first entry of SizeSet, and
        /// FromString reads it back from there.
        /// </summary>
        public static readonly DependencyProperty LineSizeProperty =
                DependencyProperty.Register(
                "LineSize",
                typeof(double),
                typeof(InsideWhiteControl), new PropertyMetadata(3.0));

        /// <summary>
        /// The default dash pattern is {1, 1}. SetRectPath copies these values into the Path's
        /// StrokeDashArray, so a change here is redrawn through PointValueChanged.
        /// </summary>
        public static readonly DependencyProperty DashSizeProperty =
            DependencyProperty.Register("DashSize",
                typeof(DoubleCollection),
                typeof(InsideWhiteControl),
                new PropertyMetadata(new DoubleCollection { 1, 1 }, new PropertyChangedCallback(PointValueChanged)));

        /// <summary>
        /// The PathData and OverViewPathData properties have no change callback. SetRectPath writes
        /// PathData directly, and ApplyOverViewData then copies the same geometry into
        /// OverViewPathData.
        /// </summary>
        public static readonly DependencyProperty PathDataProperty =
                DependencyProperty.Register(
                "PathData",
                typeof(Geometry),
                typeof(InsideWhiteControl));

        public static readonly DependencyProperty OverViewPathDataProperty =
                DependencyProperty.Register(
                "OverViewPathData",
                typeof(Geometry),
                typeof(InsideWhiteControl));

        /// <summary>
        /// PaintSet.None is the default. In that state SetRectPath clears FillColor and leaves the
        /// figure unfilled.
        /// </summary>
        public static readonly DependencyProperty PaintProperty = DependencyProperty.Register(
            "Paint",
            typeof(PaintSet),
            typeof(InsideWhiteControl),
            new PropertyMetadata(PaintSet.None, new PropertyChangedCallback(PointValueChanged)));

        /// <summary>
        /// The fill defaults to white. SetRectPath sets it to null while Paint is None, so
        /// Serialize writes a fill colour only in the other paint states.
        /// </summary>
        public static readonly DependencyProperty FillColorProperty = DependencyProperty.Register(
            "FillColor",
            typeof(SolidColorBrush),
            typeof(InsideWhiteControl),
            new PropertyMetadata(new SolidColorBrush(Colors.White)));

        /// <summary>
        /// Both canvas coordinates share OnSetCansvasChanged. That callback places the control on
        /// the Canvas at SetPoint, not at the CanvasX/CanvasY values.
        /// </summary>
        public static readonly DependencyProperty CanvasXProperty = DependencyProperty.Register(
            "CanvasX",
            typeof(double),
            typeof(InsideWhiteControl),
            new PropertyMetadata(0.0, new PropertyChangedCallback(OnSetCansvasChanged)));

        public static readonly DependencyProperty CanvasYProperty = DependencyProperty.Register(
            "CanvasY",
            typeof(double),
            typeof(InsideWhiteControl),
            new PropertyMetadata(0.0, new PropertyChangedCallback(OnSetCansvasChanged)));

        /// <summary>
        /// Each corner property runs PointValueChanged, so moving any corner rebuilds the closed
        /// figure once the template is applied.
        /// </summary>
        public static readonly DependencyProperty TopRightPointProperty = DependencyProperty.Register(
            "TopRightPoint",
            typeof(Point),
            typeof(InsideWhiteControl),
            new PropertyMetadata(new Point(0, 0), new PropertyChangedCallback(PointValueChanged)));

        public static readonly DependencyProperty LeftBottomPointProperty = DependencyProperty.Register(
            "LeftBottomPoint",
            typeof(Point),
            typeof(InsideWhiteControl),
            new PropertyMetadata(new Point(0, 0), new PropertyChangedCallback(PointValueChanged)));

        public static readonly DependencyProperty StartPointProperty = DependencyProperty.Register(
            "StartPoint",
            typeof(Point),
            typeof(InsideWhiteControl),
            new PropertyMetadata(new Point(0, 0), new PropertyChangedCallback(PointValueChanged)));

        /// <summary>
        /// SetPoint is the position that OnSetCansvasChanged uses for Canvas.Left and Canvas.Top.
        /// </summary>
        public static readonly DependencyProperty SetPointProperty = DependencyProperty.Register(
            "SetPoint",
            typeof(Point),
            typeof(InsideWhiteControl),
            new PropertyMetadata(new Point(0, 0), new PropertyChangedCallback(PointValueChanged)));

        /// <summary>
        /// OriginPoint runs the rebuild callback like the other points, but SetRectPath does not
        /// use it in the figure.
        /// </summary>
        public static readonly DependencyProperty OriginPointProperty = DependencyProperty.Register(
           "OriginPoint",
           typeof(Point),
           typeof(InsideWhiteControl),
           new PropertyMetadata(new Point(0, 0), new PropertyChangedCallback(PointValueChanged)));

        /// <summary>
        /// Backs CommentAngle. Its callback rebuilds the path, although SetRectPath builds the
        /// figure only from the four corners.
        /// </summary>
        public static readonly DependencyProperty AngleProperty = DependencyProperty.Register(
            "Angle",
            typeof(double),
            typeof(InsideWhiteControl),
            new PropertyMetadata(0.0, new PropertyChangedCallback(AngleValueChanged)));

        /// <summary>
        /// Corner list read by index in UpdateControl. OnCreatingMouseMove keeps it at four
        /// entries.
        /// </summary>
        public static readonly DependencyProperty PointSetProperty = DependencyProperty.Register(
            "PointSet",
            typeof(List<Point>),
             typeof(InsideWhiteControl),
            new PropertyMetadata(new List<Point>()));

        public static readonly DependencyProperty EndPointProperty = DependencyProperty.Register(
            "EndPoint",
            typeof(Point),
            typeof(InsideWhiteControl),
            new PropertyMetadata(new Point(0, 0), new PropertyChangedCallback(PointValueChanged)));


        public DoubleCollection DashSize
        {
            get
            {
                return (DoubleCollection)GetValue(DashSizeProperty);
            }

            set
            {
                // DoubleCollection has no value equality here, so this check skips SetValue only
                // when the same collection instance is assigned again.
                if (DashSize != value)
                {
                    SetValue(DashSizeProperty, value);
                }
            }
        }
        /// <summary>
        /// Point값
        /// </summary>
        public Point StartPoint
        {
            get
            {
                return (Point)GetValue(StartPointProperty);
            }
            set
            {
                SetValue(StartPointProperty, value);
                this.OnPropertyChanged("StartPoint");
            }
        }

        public Point SetPoint
        {
            get
            {
                return (Point)GetValue(SetPointProperty);
            }
            set
            {
                SetValue(SetPointProperty, value);
                this.OnPropertyChanged("SetPoint");
            }
        }

        public Point OriginPoint
        {
            get
            {
                return (Point)GetValue(OriginPointProperty);
            }
            set
            {
                SetValue(OriginPointProperty, value);
                this.OnPropertyChanged("OriginPoint");
            }
        }

        public Point TopRightPoint
        {
            get
            {
                return (Point)GetValue(TopRightPointProperty);
            }
            set
            {
                 SetValue(TopRightPointProperty, value);
                this.OnPropertyChanged("TopRightPoint");
            }
        }

        public Point LeftBottomPoint
        {
            get
            {
                return (Point)GetValue(LeftBottomPointProperty);
            }
            set
            {
                 SetValue(LeftBottomPointProperty, value);
                this.OnPropertyChanged("LeftBottomPoint");
            }
        }

        public Point EndPoint
        {
            get
            {
                return (Point)GetValue(EndPointProperty);
            }
            set
            {
                 SetValue(EndPointProperty, value);
                this.OnPropertyChanged("EndPoint");
            }
        }

        /// <summary>
        /// 컨트롤 선택
        /// </summary>
        public override bool IsSelected
        {
            get
            {
                return (bool)GetValue(IsSelectedProperty);
            }
            set
            {
                 SetValue(IsSelectedProperty, value);
                this.OnPropertyChanged("IsSelected");
            }
        }

        /// <summary>
        /// 테두리 선 색상
        /// </summary>
        public override SolidColorBrush StrokeColor
        {
            get
            {
                return (SolidColorBrush)GetValue(StrokeColorProperty);
            }
            set
            {
                SetValue(StrokeColorProperty, value);
                this.OnPropertyChanged("StrokeColor");
            }
        }

        /// <summary>
        /// 테두리 선 굵기
        /// </summary>
        public double LineSize
        {
            get
            {
                return (double)GetValue(LineSizeProperty);
            }
            set
            {
                 SetValue(LineSizeProperty, value);
                this.OnPropertyChanged("LineSize");
            }
        }

        /// <summary>
        /// 테두리 선 경로
        /// </summary>
        public Geometry PathData
        {
            get
            {
                return (Geometry)GetValue(PathDataProperty);
            }
            set
            {
                 SetValue(PathDataProperty, value);
                this.OnPropertyChanged("PathData");
            }
        }

        /// <summary>
        /// 테두리 선 경로
        /// </summary>
        public Geometry OverViewPathData
        {
            get
            {
                return (Geometry)GetValue(OverViewPathDataProperty);
            }
            set
            {
                SetValue(OverViewPathDataProperty, value);
                this.OnPropertyChanged("OverViewPathData");
            }
        }

        public SolidColorBrush FillColor
        {
            get
            {
                return (SolidColorBrush)GetValue(FillColorProperty);
            }
            set
            {
                SetValue(FillColorProperty, value);
                this.OnPropertyChanged("FillColor");
            }
        }

        /// <summary>
        /// 제어타입
        /// </summary>
        public override ControlType ControlType
        {
            get
            {
                return (ControlType)GetValue(ControlTypeProperty);
            }
            set
            {
                SetValue(ControlTypeProperty, value);
                this.OnPropertyChanged("ControlType");
            }
        }
        /// <summary>
        /// Unlike most wrappers, this setter raises no PropertyChanged. It also has no change
        /// callback, so replacing the list does not redraw the shape until UpdateControl copies it
        /// into the corner properties.
        /// </summary>
        public List<Point> PointSet
        {
            get
            {
                return (List<Point>)GetValue(PointSetProperty);
            }
            set
            {
                 SetValue(PointSetProperty, value);
            }
        }

        public double CanvasX
        {
            get
            {
                return (double)GetValue(CanvasXProperty);
            }
            set
            {
                // The setter skips equal values, so assigning the current coordinate again neither
                // runs the callback nor raises PropertyChanged.
                if (this.CanvasX != value)
                {
                    SetValue(CanvasXProperty, value);
                    this.OnPropertyChanged("CanvasX");
                }
            }
        }

        public double CanvasY
        {
            get
            {
                return (double)GetValue(CanvasYProperty);
            }
            set
            {
                if (this.CanvasY != value)
                {
                    SetValue(CanvasYProperty, value);
                    this.OnPropertyChanged("CanvasY");
                }
            }
        }

        /// <summary>
        /// Changing the paint state here rebuilds the path through PointValueChanged only when the
        /// template part exists. ChangePaint forces the rebuild itself.
        /// </summary>
        public PaintSet Paint
        {
            get
            {
                return (PaintSet)GetValue(PaintProperty);
            }
            set
            {
                if (this.Paint != value)
                {
                    SetValue(PaintProperty, value);
                }
            }
        }

        /// <summary>
        /// Stored in AngleProperty and saved as Angle by Serialize. Equal values are skipped before
        /// SetValue.
        /// </summary>
        public override double CommentAngle
        {
            get
            {
                return (double)GetValue(AngleProperty);
            }
            set
            {
                if (this.CommentAngle != value)
                {
                    SetValue(AngleProperty, value);
                }
            }
        }


        /// <summary>
        /// IMarkupCommon 데이터
        /// </summary>
        public string UserID
        {
            get
            {
                return (string)GetValue(UserIDProperty);
            }
            set
            {
                if (this.UserID != value)
                {
                    SetValue(UserIDProperty, value);
                    this.OnPropertyChanged("UserID");
                }
            }
        }

        #endregion DependencyProperty

        #region Event handler

        /// <summary>
        /// Moves the control on its Canvas to SetPoint whenever CanvasX or CanvasY changes. For
        /// example, with SetPoint (40, 25), Canvas.Left becomes 40 and Canvas.Top becomes 25,
        /// whatever the new coordinate was.
        /// </summary>
        public static void OnSetCansvasChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            InsideWhiteControl ctl = (InsideWhiteControl)sender;
            if (e.OldValue != e.NewValue && ctl != null)
            {
                ctl.SetValue(e.Property, e.NewValue);
                Canvas.SetLeft(ctl, ctl.SetPoint.X);
                Canvas.SetTop(ctl, ctl.SetPoint.Y);
            }
        }

        /// <summary>
        /// Stores the new value and rebuilds the path. Unlike the other callbacks, it checks that
        /// the sender is not null rather than checking for the template part.
        /// </summary>
        public static void OnUpdateChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            InsideWhiteControl ctl = (InsideWhiteControl)sender;
            if (e.OldValue != e.NewValue && ctl != null)
            {
                ctl.SetValue(e.Property, e.NewValue);
                ctl.SetRectPath();
            }
        }

        /// <summary>
        /// Runs only once the template Path exists. Before that, the angle is simply stored and
        /// drawn later when OnApplyTemplate calls SetRectPath.
        /// </summary>
        public static void AngleValueChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            InsideWhiteControl ctl = (InsideWhiteControl)sender;
            if (e.OldValue != e.NewValue && ctl.Base_RectPath != null)
            {
                ctl.SetValue(e.Property, e.NewValue);
                ctl.SetRectPath();
            }
        }

        public static void IsSelectedChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
        }

        /// <summary>
        /// Shared callback for the corner points, Paint, DashSize and mousemode. Its template-part
        /// check means property values set before the template loads, as in FromString, cost no
        /// geometry work.
        /// </summary>
        public static void PointValueChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            InsideWhiteControl ctl = (InsideWhiteControl)sender;
            if (e.OldValue != e.NewValue && ctl.Base_RectPath != null)
            {
                ctl.SetValue(e.Property, e.NewValue);
                ctl.SetRectPath();
            }
        }

        /// <summary>
        /// Builds the outline as one closed PathFigure that visits StartPoint, LeftBottomPoint,
        /// EndPoint, TopRightPoint and back to StartPoint, then publishes it as PathData and
        /// OverViewPathData. For example, Start (10,20), LeftBottom (10,60), End (50,60) and
        /// TopRight (50,20) give the rectangle (10,20)-(10,60)-(50,60)-(50,20)-(10,20).
        /// </summary>
        public void SetRectPath()
        {
            // Makes sure the template part is resolved before it is used. WPF runs OnApplyTemplate
            // only when ApplyTemplate actually builds the visual tree, so calling back in from
            // OnApplyTemplate does not loop.
            this.ApplyTemplate();
            if (Base_RectPath != null)
            {
                // The dash array is cleared before the copy, so repeated rebuilds do not add the
                // DashSize values more than once.
                Base_RectPath.StrokeDashArray.Clear();
                if (DashSize != null)
                {
                    foreach (var item in DashSize)
                    {
                        Base_RectPath.StrokeDashArray.Add(item);
                    }

                    // Square caps extend each dash by half the line width at both ends. With the
                    // default {1, 1} pattern and a 3.0 line, the dashes draw longer than the gaps.
                    Base_RectPath.StrokeDashCap = PenLineCap.Square;
                }

                // The figure is closed, so the last edge back to StartPoint is always drawn, even
                // though a fourth segment to StartPoint is also added.
                PathFigure figure = new PathFigure { IsClosed = true };

                switch (this.ControlType)
                {
                    case ControlType.InsideWhite:
                        // Only the InsideWhite control type with Paint None changes the fill
                        // setup. Every other paint state keeps the figure filled and leaves
                        // FillColor as it is.
                        switch (this.Paint)
                        {
                            case PaintSet.None:
                                this.FillColor = null;
                                figure.IsFilled = false;
                                break;
                            default:
                                break;
                        }
                        break;
                }

                // The segment order must match the corner layout written by OnCreatingMouseMove.
                // Otherwise the edges would cross the shape diagonally instead of running around
                // the rectangle.
                figure.StartPoint = StartPoint;
                var lineSegment1 = new LineSegment();
                lineSegment1.Point = LeftBottomPoint;
                figure.Segments.Add(lineSegment1);

                var lineSegment2 = new LineSegment();
                lineSegment2.Point = EndPoint;
                figure.Segments.Add(lineSegment2);

                var lineSegment3 = new LineSegment();
                lineSegment3.Point = TopRightPoint;
                figure.Segments.Add(lineSegment3);

                var lineSegment4 = new LineSegment();
                lineSegment4.Point = StartPoint;
                figure.Segments.Add(lineSegment4);


                PathGeometry geometry = new PathGeometry();
                geometry.Figures = new PathFigureCollection();
                geometry.Figures.Add(figure);

                // Only PaintSet.None leaves the box without a fill colour.
                if (this.Paint == PaintSet.None) FillColor = null;
                // Setting PathData runs no callback, so the rebuild ends here without calling back
                // into SetRectPath.
                PathData = geometry;
                ApplyOverViewData();
            }
        }

        /// <summary>
        /// The overview copy shares the same Geometry instance as PathData rather than building a
        /// second one.
        /// </summary>
        public override void ApplyOverViewData()
        {
            OverViewPathData = this.PathData;
        }
        #endregion Event handler

        #region initailize
        /// <summary>
        /// Points the default style key at this type, so WPF looks up the control's template,
        /// including PART_RectPath, in the style for InsideWhiteControl.
        /// </summary>
        static InsideWhiteControl()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(InsideWhiteControl),
                 new FrameworkPropertyMetadata(typeof(InsideWhiteControl)));

        }
        #endregion initailize

        #region visualTemplate
        /// <summary>
        /// Resolves the template Path and draws the current corner values once. This is the first
        /// point at which property values set earlier become visible.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // If the part is missing or is not a Path, the cast gives null and the method returns
            // before drawing.
            this.Base_RectPath = this.GetTemplateChild(PART_RectPath) as System.Windows.Shapes.Path;

            if (this.Base_RectPath == null)
                return;


            this.SetRectPath();

            // Keyboard focus goes to the drawn Path itself rather than to the control.
            this.Base_RectPath.Focus();
        }

        /// <summary>
        /// Copies PointSet into the four corner properties by index. It needs at least four
        /// entries, in the order Start, LeftBottom, End, TopRight; fewer throws an
        /// ArgumentOutOfRangeException.
        /// </summary>
        public override void UpdateControl()
        {
            // Each assignment runs PointValueChanged, so with the template applied the path is
            // rebuilt up to four times, once per corner.
            this.StartPoint = new Point(this.PointSet[0].X, this.PointSet[0].Y);
            this.LeftBottomPoint = new Point(this.PointSet[1].X, this.PointSet[1].Y);
            this.EndPoint = new Point(this.PointSet[2].X, this.PointSet[2].Y);
            this.TopRightPoint = new Point(this.PointSet[3].X, this.PointSet[3].Y);
        }
        #endregion visualTemplate

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises PropertyChanged for the given name. It is a no-op when nobody is subscribed.
        /// </summary>
        private void OnPropertyChanged(string name)
        {
            if (this.PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(name));
            }
        }

        /// <summary>
        /// Sets the paint state and then rebuilds the path. Because the Paint setter ignores an
        /// unchanged value, the explicit rebuild still refreshes the fill when the state is the
        /// same.
        /// </summary>
        public void ChangePaint(PaintSet state)
        {
            this.Paint = state;
            this.SetRectPath();
        }

        /// <summary>
        /// Updates the shape while it is being dragged out. StartPoint stays fixed and the pointer
        /// position becomes the opposite corner.
        /// </summary>
        public override void OnCreatingMouseMove(Point pt, bool bAxisLocked, bool bShiftKeyPressed)
        {
            // With Shift held, the end point comes from GetSquareEndPoint, computed from
            // StartPoint and the pointer. Otherwise the raw pointer position is used.
            EndPoint = bShiftKeyPressed ? GetSquareEndPoint(StartPoint, pt) : pt;
            // The two other corners mix the coordinates of the fixed corners. For example, Start
            // (10,20) and End (50,60) give LeftBottom (10,60) and TopRight (50,20).
            LeftBottomPoint = new Point(StartPoint.X, EndPoint.Y);
            TopRightPoint = new Point(EndPoint.X, StartPoint.Y);
            // PointSet must keep the order Start, LeftBottom, End, TopRight, because UpdateControl
            // reads it back by index.
            PointSet = new List<Point>() { StartPoint, LeftBottomPoint, EndPoint, TopRightPoint };
            // Writes the same four points back from PointSet, so the corner properties and the
            // list stay in step.
            UpdateControl();

        }

        /// <summary>
        /// Bounding box taken from StartPoint and EndPoint only, normalised so it also works when
        /// the drag went up or to the left. For example, Start (50,60) and End (10,20) give a Rect
        /// at (10,20) with width 40 and height 40.
        /// </summary>
        public override Rect ItemRect
        {
            get
            {
                double left = Math.Min(StartPoint.X, EndPoint.X);
                double top = Math.Min(StartPoint.Y, EndPoint.Y);
                double right = Math.Max(StartPoint.X, EndPoint.X);
                double bottom = Math.Max(StartPoint.Y, EndPoint.Y);

                return new Rect(new Point(left, top), new Point(right, bottom));
            }
        }

        #region Serialize / Deserialize

        /// <summary>
        /// 저장
        /// </summary>
        /// <returns></returns>
        public override string Serialize()
        {
            // Fills the serialization object and returns its compressed JSON. The object is
            // disposed when the using block ends, after the string has been built.
            using (var sControl = new S_InsideWhiteControl())
            {
                // The transform point is always written as "0|0", whatever the control's position
                // is.
                sControl.TransformPoint = string.Format("{0}|{1}",
    0,
    0);
                // SizeSet holds only the line size, for example "3" for the default. FromString
                // reads its first entry back as LineSize.
                sControl.SizeSet = string.Format("{0}",
                    this.LineSize);
                sControl.PaintState = this.Paint;
                sControl.PointSet = this.PointSet;
                // WPF colour strings take the form "#AARRGGBB", for example "#FFFFFFFF" for the
                // default white.
                sControl.StrokeColor = this.StrokeColor.Color.ToString();
                // FillColor is null after SetRectPath has run with Paint None, so in that case no
                // fill colour is written.
                if (this.FillColor != null)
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
                sControl.Opac = Opacity;
                // The type name written here is "InsideWhiteControl".
                sControl.Name = this.GetType().Name;
                sControl.Memo = this.Memo;
    // The compressed JSON is returned behind a "|DZ|" marker.
    return "|DZ|" + JsonSerializerHelper.CompressString(
                    JsonSerializerHelper.JsonSerialize(sControl));
            }
        }

        /// <summary>
        /// Builds a new, not yet templated control from the JSON that JsonDeserialize reads. This
        /// method does not remove a "|DZ|" marker or decompress the input. Both brushes are set to
        /// white, and any colour strings stored by Serialize are not read.
        /// </summary>
        public static InsideWhiteControl FromString(string str, SolidColorBrush brush, string sProjectNo)
        {
            // The deserialized object is disposed after the new control has been built from its
            // values.
            using (S_InsideWhiteControl sControl = JsonSerializerHelper.JsonDeserialize<S_InsideWhiteControl>(str))
            {
                // SizeSet is split on delimiterChars2, with empty entries removed. If nothing is
                // left, First throws an InvalidOperationException.
                string[] sizes = sControl.SizeSet.Split(CommentUserInfo.delimiterChars2, StringSplitOptions.RemoveEmptyEntries);
                // Setting the properties in this initializer runs their change callbacks, but
                // Base_RectPath is still null, so drawing waits for OnApplyTemplate.
                return new InsideWhiteControl()
                {
                    LineSize = Convert.ToDouble(sizes.First()),
                    Paint = sControl.PaintState,
                    StartPoint = sControl.StartPoint,
                    EndPoint = sControl.EndPoint,
                    CommentAngle = sControl.Angle,
                    StrokeColor = Brushes.White,
                    DashSize = sControl.DashSize,
                    Opacity = sControl.Opac,
                    LeftBottomPoint = sControl.LB,
                    TopRightPoint = sControl.TR,
                    PointSet = sControl.PointSet,
                    UserID = sControl.UserID,
                    FillColor = Brushes.White,
                    Memo = sControl.Memo
                };
            }

     }

        #endregion Serialize / Deserialize

        #region IDisposable Support

        /// <summary>
        /// Only drops the reference to the template Path. After that, the change callbacks skip
        /// rebuilding, but SetRectPath re-resolves the part through ApplyTemplate and
        /// OnApplyTemplate only if the template is built again.
        /// </summary>
        public void Dispose()
        {
            Base_RectPath = null;
        }
        #endregion IDisposable Support

    }
}
