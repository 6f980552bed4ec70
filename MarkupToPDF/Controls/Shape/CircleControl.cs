/*
 * Draws an ellipse markup inside a templated WPF control from four rectangle corners held in
 * dependency properties, and converts it to and from a compressed JSON string. Corner, dash,
 * paint, angle, mouse-mode and center changes go through change callbacks that call SetCircle, but
 * only once OnApplyTemplate has found the template's path part. SetCircle rebuilds the shared
 * ellipse geometry, fill brush, dash pattern and control size, then publishes the geometry as
 * PathData and OverViewPathData. While drawing, OnCreatingMouseMove keeps the four corners
 * axis-aligned. While editing, OnMoveCtrlPoint moves one corner and re-projects its neighbours,
 * then UpdateControl pushes PointSet back into the corner properties.
 */
#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Windows.Shapes;
using MarkupToPDF.Common;
using MarkupToPDF.Controls.Common;
using MarkupToPDF.Serialize.Core;
using MarkupToPDF.Serialize.S_Control;
using Point = System.Windows.Point;
using Path = System.Windows.Shapes.Path;

#endregion

namespace MarkupToPDF.Controls.Shape
{
    /// <summary>
    /// The control template must supply a Path with this name; without it, OnApplyTemplate stops
    /// early and the ellipse is never drawn.
    /// </summary>
    [TemplatePart(Name = PART_CirclePath, Type = typeof(Path))]
    public class CircleControl : CommentUserInfo, IDisposable, IPath, IMarkupCommonData, INotifyPropertyChanged, IShapeControl, ICircleControl, IDashControl
    {
        #region DataMember

        private const string PART_CirclePath = "PART_CirclePath";
        /// <summary>
        /// Set in OnApplyTemplate and cleared in Dispose; every change callback checks it for null,
        /// so property changes before the template is applied, or after disposal, only store values
        /// and do not redraw.
        /// </summary>
        public Path Base_CirclePath = null;
        /// <summary>
        /// One geometry instance reused on every redraw: SetCircle overwrites its radii and center
        /// instead of creating a new ellipse.
        /// </summary>
        EllipseGeometry ellipse = new EllipseGeometry();
        /// <summary>
        /// Reused container that SetCircle empties and refills with the ellipse; the same instance
        /// is assigned to PathData each time.
        /// </summary>
        GeometryGroup CircleGroup = new GeometryGroup();

        #region IsSelected
        /// <summary>
        /// The change callback below is empty, so selecting the control does not redraw it.
        /// </summary>
        public static readonly DependencyProperty IsSelectedProperty = DependencyProperty.Register("IsSelected",
            typeof(bool), typeof(CircleControl),
          new FrameworkPropertyMetadata(false, new PropertyChangedCallback(IsSelectedChanged)));

        public static void IsSelectedChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
        }
        #endregion

        #region ControlType
        public static readonly DependencyProperty ControlTypeProperty =
            DependencyProperty.Register("ControlType", typeof(ControlType), typeof(CircleControl),
                new FrameworkPropertyMetadata(ControlType.Circle));

        #endregion

        #region OverViewPathData

        public static readonly DependencyProperty OverViewPathDataProperty = DependencyProperty.Register(
            "OverViewPathData", typeof(Geometry), typeof(CircleControl), new PropertyMetadata(null));

        #endregion

        #region LineSize
        public static readonly DependencyProperty LineSizeProperty = DependencyProperty.Register("LineSize",
            typeof(double), typeof(CircleControl), new PropertyMetadata(3.0));
        #endregion

        #region UserID
        public static readonly DependencyProperty UserIDProperty = DependencyProperty.Register("UserID",
            typeof(string), typeof(CircleControl), new PropertyMetadata(null));

        public string UserID
        {
            get { return (string)GetValue(UserIDProperty); }
            set {
                if (UserID != value)
                {
                    SetValue(UserIDProperty, value);
                    OnPropertyChanged("UserID");
                }
            }
        }
        #endregion

        #region mousemode
        public static readonly DependencyProperty mousemodeProperty = DependencyProperty.Register("mousemode",
            typeof(MouseMode), typeof(CircleControl), new PropertyMetadata(MouseMode.None, new PropertyChangedCallback(PointValueChanged)));

        /// <summary>
        /// Besides raising PropertyChanged, a change of mode goes through PointValueChanged and
        /// redraws the ellipse once the template is applied.
        /// </summary>
        public MouseMode mousemode
        {
            get { return (MouseMode)GetValue(mousemodeProperty); }
            set
            {

                SetValue(mousemodeProperty, value);
                OnPropertyChanged("mousemode");
            }
        }
        #endregion

        #region LineSize
        public double LineSize
        {
            get { return (double)GetValue(LineSizeProperty); }
            set
            {
                if (LineSize != value)
                {
                    SetValue(LineSizeProperty, value);
                }
            }
        }
        #endregion

        #region DashSize
        /// <summary>
        /// SetCircle copies these values one by one into the path's StrokeDashArray; the default
        /// {1, 1} gives equal dash and gap lengths.
        /// </summary>
        public static readonly DependencyProperty DashSizeProperty = DependencyProperty.Register("DashSize",
            typeof(DoubleCollection), typeof(CircleControl),
            new PropertyMetadata(new System.Windows.Media.DoubleCollection() { 1, 1 }, new PropertyChangedCallback(PointValueChanged)));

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
        #endregion

        #region FillColor
        public static readonly DependencyProperty FillColorProperty = DependencyProperty.Register("FillColor",
            typeof(SolidColorBrush), typeof(CircleControl),
            new PropertyMetadata(new SolidColorBrush(Colors.Red)));

        public SolidColorBrush FillColor
        {
            get { return (SolidColorBrush)GetValue(FillColorProperty); }
            set
            {
                if (FillColor != value)
                {
                    SetValue(FillColorProperty, value);
                }
            }
        }
        #endregion

        #region TopRightPoint
        public static readonly DependencyProperty TopRightPointProperty = DependencyProperty.Register(
            "TopRightPoint", typeof(Point), typeof(CircleControl),
            new PropertyMetadata(new Point(0, 0), new PropertyChangedCallback(PointValueChanged)));

        /// <summary>
        /// With LeftBottomPoint, this corner sets the ellipse radii: SetCircle uses the
        /// EndPoint–TopRightPoint edge for RadiusY and the LeftBottomPoint–EndPoint edge for
        /// RadiusX.
        /// </summary>
        public Point TopRightPoint
        {
            get { return (Point)GetValue(TopRightPointProperty); }
            set { SetValue(TopRightPointProperty, value);
            OnPropertyChanged("TopRightPoint");
            }
        }
        #endregion

        #region LeftBottomPoint
        public static readonly DependencyProperty LeftBottomPointProperty = DependencyProperty.Register(
            "LeftBottomPoint", typeof(Point), typeof(CircleControl),
            new PropertyMetadata(new Point(0, 0), new PropertyChangedCallback(PointValueChanged)));

        public Point LeftBottomPoint
        {
            get { return (Point)GetValue(LeftBottomPointProperty); }
            set {
                SetValue(LeftBottomPointProperty, value);
                OnPropertyChanged("LeftBottomPoint");
            }
        }
        #endregion

        #region LineColor
        public static readonly DependencyProperty StrokeColorProperty = DependencyProperty.Register("StrokeColor",
            typeof(SolidColorBrush), typeof(CircleControl),
            new PropertyMetadata(new SolidColorBrush(Colors.Red)));

        /// <summary>
        /// Also the source of the fill when Paint is Fill or Hatch; Serialize reads its Color, so
        /// it is expected to be non-null there.
        /// </summary>
        public override SolidColorBrush StrokeColor
        {
            get { return (SolidColorBrush)GetValue(StrokeColorProperty); }
            set {
                if (StrokeColor != value)
                {
                    SetValue(StrokeColorProperty, value); 
                }
            }
        }
        #endregion

        #region PathData
        public static readonly DependencyProperty PathDataProperty =
            DependencyProperty.Register("PathData", typeof(Geometry), typeof(CircleControl), null);

        public Geometry PathData
        {
            get { return (Geometry)GetValue(PathDataProperty); }
            set { 
                
                SetValue(PathDataProperty, value); }
        }
        #endregion

        #region OverViewPathData
        public Geometry OverViewPathData
        {
            get { return (Geometry)GetValue(OverViewPathDataProperty); }
            set
            {
                SetValue(OverViewPathDataProperty, value);
                OnPropertyChanged("OverViewPathData");
            }
        }
        #endregion

        #region Paint
        public static readonly DependencyProperty PaintProperty = DependencyProperty.Register("Paint",
            typeof(PaintSet), typeof(CircleControl),
            new PropertyMetadata(PaintSet.None,new PropertyChangedCallback(PointValueChanged)));

        /// <summary>
        /// Chooses how SetCircle fills the path (none, stroke colour, or hatch); ChangePaint sets
        /// it and then redraws directly.
        /// </summary>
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
        #endregion

        #region EndPoint
        public static readonly DependencyProperty EndPointProperty = DependencyProperty.Register("EndPoint",
            typeof(Point), typeof(CircleControl), new PropertyMetadata(new Point(0, 0), new PropertyChangedCallback(PointValueChanged)));

        /// <summary>
        /// StartPoint and EndPoint are opposite corners: their middle becomes the ellipse center,
        /// and ItemRect is the box they span.
        /// </summary>
        public Point EndPoint
        {
            get { return (Point)GetValue(EndPointProperty); }
            set { 
                SetValue(EndPointProperty, value);
            }
        }
        
        #endregion

        #region StartPoint
        public static readonly DependencyProperty StartPointProperty = DependencyProperty.Register("StartPoint",
            typeof(Point), typeof(CircleControl), new PropertyMetadata(new Point(0, 0), new PropertyChangedCallback(PointValueChanged)));

        public Point StartPoint
        {
            get { return (Point)GetValue(StartPointProperty); }
            set
            {
                SetValue(StartPointProperty, value);
            }
        }

        
        #endregion

        #region Angle


        /// <summary>
        /// AngleValue and CommentAngle both read and write this one property, so setting either one
        /// triggers AngleValueChanged.
        /// </summary>
        public static readonly DependencyProperty AngleProperty =
            DependencyProperty.Register("Angle", typeof(double), typeof(CircleControl),
                new PropertyMetadata(0.0,new PropertyChangedCallback(AngleValueChanged)));
        public double AngleValue
        {
            get { return (double)GetValue(AngleProperty); }
            set
            {
                SetValue(AngleProperty, value);
            }
        }

        /// <summary>
        /// Writing back e.NewValue stores a value already held, so it raises no second callback;
        /// the redraw happens only after the template path exists.
        /// </summary>
        public static void AngleValueChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            CircleControl me = (CircleControl)sender;
            if (e.OldValue != e.NewValue && me.Base_CirclePath != null)
            {
                me.SetValue(e.Property, e.NewValue);
                me.SetCircle();
            }
        }

        public override double CommentAngle
        {
            get { return (double)GetValue(AngleProperty); }
            set
            {
                if (CommentAngle != value)
                {
                    SetValue(AngleProperty, value);
                }
            }
        }
        #endregion

        #region PointSet
        /// <summary>
        /// The order is fixed: [0] StartPoint, [1] LeftBottomPoint, [2] EndPoint, [3]
        /// TopRightPoint. OnCreatingMouseMove builds this order, and UpdateControl and
        /// OnMoveCtrlPoint's neighbour arithmetic rely on it.
        /// </summary>
        public static readonly DependencyProperty PointSetProperty = DependencyProperty.Register("PointSet",
            typeof(List<Point>), typeof(CircleControl), new PropertyMetadata(new List<Point>()));

        public List<Point> PointSet
        {
            get { return (List<Point>)GetValue(PointSetProperty); }
            set
            {
                SetValue(PointSetProperty, value);
            }
        }
        #endregion

        #region IsSelected
        public override bool IsSelected
        {
            get { return (bool)GetValue(IsSelectedProperty); }
            set { SetValue(IsSelectedProperty, value); }
        }
        #endregion

        #region ControlType
        public override ControlType ControlType
        {
            get { return (ControlType)GetValue(ControlTypeProperty); }
            set { SetValue(ControlTypeProperty, value); }
        }
        #endregion

        #region CenterX
        /// <summary>
        /// SetCircle itself writes this value, as half the absolute left of the geometry bounds;
        /// the change callback then runs SetCircle once more, which writes the same value and so
        /// ends without another callback.
        /// </summary>
        public static readonly DependencyProperty CenterXProperty =
            DependencyProperty.Register("CenterX", 
            typeof(double), typeof(CircleControl), 
            new PropertyMetadata(0.0, new PropertyChangedCallback(OnCenterXYChanged)));

        public double CenterX
        {
            get { return (double)GetValue(CenterXProperty); }
            set { SetValue(CenterXProperty, value);}
        }
        #endregion

        #region CenterY

        public static readonly DependencyProperty CenterYProperty =
        DependencyProperty.Register("CenterY",
        typeof(double), typeof(CircleControl),
                new PropertyMetadata(0.0, new PropertyChangedCallback(OnCenterXYChanged)));
        public double CenterY
        {
            get { return (double)GetValue(CenterYProperty); }
            set { SetValue(CenterYProperty, value); }
        }
        #endregion

        #endregion

        #region 构造函数

        public CircleControl()
        {

        }
        /// <summary>
        /// Shared callback for the corners, dash, paint and mouse mode; it redraws after each
        /// single change, so setting four corners in a row redraws four times.
        /// </summary>
        public static void PointValueChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            CircleControl me = (CircleControl)sender;
            if (e.OldValue != e.NewValue && me.Base_CirclePath != null)
            {
                me.SetValue(e.Property, e.NewValue);
                me.SetCircle();
            }
        }
        /// <summary>
        /// Same redraw rule as PointValueChanged, registered for CenterX and CenterY.
        /// </summary>
        public static void OnCenterXYChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            CircleControl me = (CircleControl)sender;
            if (e.OldValue != e.NewValue && me.Base_CirclePath != null)
            {
                me.SetValue(e.Property, e.NewValue);
                me.SetCircle();
            }
        }
        /// <summary>
        /// Points the default style key at this type, so the theme style for CircleControl, with
        /// its PART_CirclePath template, is used.
        /// </summary>
        static CircleControl()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(CircleControl),
                new FrameworkPropertyMetadata(typeof(CircleControl)));
        }

        #endregion

        #region 方法
        /// <summary>
        /// Drawing is deferred to this point, because SetCircle needs the template path and all
        /// earlier property callbacks skipped the redraw.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            Base_CirclePath = GetTemplateChild(PART_CirclePath) as System.Windows.Shapes.Path;
            if (Base_CirclePath == null)
            {

                return;
            }

            SetCircle();
        }

        /// <summary>
        /// Only drops the template path reference; later property changes then skip redrawing, and
        /// nothing else is released.
        /// </summary>
        public void Dispose()
        {
            Base_CirclePath = null;
        }

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raised explicitly only by the setters that call it, such as UserID, mousemode, the two
        /// side corners and OverViewPathData.
        /// </summary>
        protected void OnPropertyChanged(string propName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propName));
        }

        /// <summary> 
        /// 绘制椭圆
        /// </summary> 

        private void SetCircle()
        {
           

            // The dash array is rebuilt element by element from DashSize on every redraw, so stale
            // entries from a previous pattern are removed first.
            Base_CirclePath.StrokeDashArray.Clear();
            foreach (double distance in DashSize)
            {
                Base_CirclePath.StrokeDashArray.Add(distance);
            }

            Base_CirclePath.StrokeDashCap = PenLineCap.Square;

            // Only StartPoint and EndPoint set the center; the side corners affect just the radii.
            Point middlePoint = MathSet.getMiddlePoint(EndPoint, StartPoint);

            // Each radius is half an edge length. For example, with StartPoint (0,0), EndPoint
            // (100,60), LeftBottomPoint (0,60) and TopRightPoint (100,0), and DistanceTo as
            // straight distance, RadiusX = 100/2 = 50, RadiusY = 60/2 = 30 and the center is
            // (50,30).
            this.ellipse.RadiusX = MathSet.DistanceTo(LeftBottomPoint, EndPoint) / 2;
            this.ellipse.RadiusY = MathSet.DistanceTo(EndPoint, TopRightPoint) / 2;
            ellipse.Center = middlePoint;

            // None also clears FillColor, and Fill copies the stroke brush into FillColor, so
            // Serialize later sees the fill that was used. Hatch leaves FillColor as it was and
            // builds a hatch brush from the stroke colour; any other PaintSet value leaves the
            // fill untouched.
            switch (this.Paint)
            {
                case PaintSet.None:
                    this.FillColor = null;
                    Base_CirclePath.Fill = FillColor;
                    break;
                case PaintSet.Fill:
                    this.FillColor = StrokeColor;
                    Base_CirclePath.Fill = FillColor;
                    break;
                case PaintSet.Hatch:
                    Base_CirclePath.Fill = HatchMake.CreateHatchBrush(StrokeColor, 0.3);
                    break;

            }
            // Nonzero fill rule on a group holding only this ellipse; the group is refilled each
            // time because the same ellipse instance is reused.
            CircleGroup.Children.Clear();
            CircleGroup.FillRule = FillRule.Nonzero;
            CircleGroup.Children.Add(this.ellipse);
            // The control is sized from its own origin out to the ellipse's right and bottom edge
            // plus a 20-unit margin: in the example above, bounds right 100 and bottom 60 give
            // Width 120 and Height 80. Any exception from setting the size is swallowed, and the
            // previous size stays.
            try
            {
                this.Width = Math.Abs((CircleGroup.Bounds.Right) + 20);
                this.Height = Math.Abs((CircleGroup.Bounds.Bottom) + 20);
            }
            catch (Exception)
            {
                
            }
            
            // In the example the bounds start at x = 0, so CenterX becomes 0; these assignments
            // can trigger OnCenterXYChanged, which runs SetCircle once more.
            this.CenterX = Math.Abs(CircleGroup.Bounds.X / 2);
            this.CenterY = Math.Abs(CircleGroup.Bounds.Y / 2);
            // OverViewPathData is then pointed at the same geometry object, so both show the
            // ellipse just built.
            PathData = CircleGroup;
            ApplyOverViewData();
        }
        /// <summary>
        /// Copies PointSet into the four corner properties using the fixed index order. PointSet
        /// needs at least four points; each assignment can redraw through PointValueChanged.
        /// </summary>
        public override void UpdateControl()
        {
            StartPoint = new Point(PointSet[0].X, PointSet[0].Y);
            LeftBottomPoint = new Point(PointSet[1].X, PointSet[1].Y);
            TopRightPoint = new Point(PointSet[3].X, PointSet[3].Y);
            EndPoint = new Point(PointSet[2].X, PointSet[2].Y);
        }

        /// <summary>
        /// Sets the center to the middle of StartPoint and EndPoint. Once the template path exists,
        /// the change callback runs SetCircle, which replaces these values with its own
        /// bounds-based ones.
        /// </summary>
        public void SetCenterXY()
        {
            CenterX = MathSet.getMiddlePoint(StartPoint, EndPoint).X;
            CenterY = MathSet.getMiddlePoint(StartPoint, EndPoint).Y;
        }

        public override void ApplyOverViewData()
        {
            OverViewPathData = PathData;
        }
        #endregion

        #region Fuction

        /// <summary>
        /// Redraws explicitly after setting Paint, because the setter skips unchanged values and
        /// the callback skips drawing before the template is applied.
        /// </summary>
        public void ChangePaint(PaintSet state)
        {
            Paint = state;
            SetCircle();
        }

        /// <summary>
        /// Called while the shape is being dragged out: StartPoint stays fixed and the other three
        /// corners follow the pointer, so the rectangle stays axis-aligned.
        /// </summary>
        public override void OnCreatingMouseMove(Point pt, bool bAxisLocked, bool bShiftKeyPressed)
        {
            // With Shift held, GetSquareEndPoint supplies the end corner, so the helper can force
            // equal sides and draw a circle.
            EndPoint = bShiftKeyPressed ? GetSquareEndPoint(StartPoint, pt) : pt;
            LeftBottomPoint = new Point(StartPoint.X, EndPoint.Y);
            TopRightPoint = new Point(EndPoint.X, StartPoint.Y);
            // A new list is assigned, not the old one changed, so the PointSet property gets a new
            // value; the order matches UpdateControl's indices.
            PointSet = new List<Point>()
            {
                StartPoint,
                LeftBottomPoint,
                EndPoint,
                TopRightPoint
            };
        }

        /// <summary>
        /// Moves one corner of a possibly rotated rectangle while keeping its opposite corner fixed
        /// and the shape rectangular. pt is expected to equal one of the PointSet corners exactly,
        /// and the loop finds its index.
        /// </summary>
        public override void OnMoveCtrlPoint(Point pt, double dx, double dy)
        {
            IPath me = this;

            // The dragged corner's new position comes from the PointSet point nearest pt, shifted
            // by dx and dy.
            Point ctrPoint = MathSet.getNearPoint(me.PointSet, pt);
            ctrPoint.X += dx;
            ctrPoint.Y += dy;

            int selectIndex = 0;
            // PointSet is changed in place here, before the copy below is taken, so the copy
            // already holds the moved corner.
            for (selectIndex = 0; selectIndex < me.PointSet.Count; selectIndex++)
            {
                if (pt.Equals(me.PointSet[selectIndex]))
                {
                    me.PointSet[selectIndex] = ctrPoint;
                    break;
                }
            }

            List<Point> newSet = new List<Point>();
            Point pathdatacenter = new Point(me.PathData.Bounds.X + me.PathData.Bounds.Width * 0.5, me.PathData.Bounds.Y + me.PathData.Bounds.Height * 0.5);

            foreach (Point item in me.PointSet)
            {
                newSet.Add(item);
            }

            // With four corners these are the corner two steps away (opposite) and the one on each
            // side. For selectIndex 2 (EndPoint): opposite 0, prev 1, next 3.
            int oppositeIndex = (selectIndex + newSet.Count() / 2) % newSet.Count();
            int prevIndex = (selectIndex + (newSet.Count() - 1)) % newSet.Count();
            int nextIndex = (selectIndex + 1) % newSet.Count();
            // Each neighbour is the moved corner projected onto the edge line that runs from the
            // opposite corner to that neighbour, taking vector1 as the edge's unit direction. For
            // example, with (0,0),(0,60),(100,60),(100,0) and EndPoint dragged to (120,70):
            // vector1 (0,1) gives projection 70, so index 1 becomes (0,70).
            Point vector1 = MathSet.GetNormVectorBetween(newSet[oppositeIndex], newSet[prevIndex]);
            double proj = MathSet.DotProduct(vector1.X, vector1.Y, newSet[selectIndex].X - newSet[oppositeIndex].X, newSet[selectIndex].Y - newSet[oppositeIndex].Y);
            newSet[prevIndex] = new Point(newSet[oppositeIndex].X + vector1.X * proj, newSet[oppositeIndex].Y + vector1.Y * proj);
            Point vector2 = MathSet.GetNormVectorBetween(newSet[oppositeIndex], newSet[nextIndex]);
            proj = MathSet.DotProduct(vector2.X, vector2.Y, newSet[selectIndex].X - newSet[oppositeIndex].X, newSet[selectIndex].Y - newSet[oppositeIndex].Y);

            // By the same rule, along direction (1,0) the projection is 120, so index 3 becomes
            // (120,0), giving the rectangle (0,0)-(120,70).
            newSet[nextIndex] = new Point(newSet[oppositeIndex].X + vector2.X * proj, newSet[oppositeIndex].Y + vector2.Y * proj);
            // The new list replaces PointSet, and UpdateControl then copies it into the corner
            // properties, which redraws the ellipse.
            me.PointSet = newSet;
            UpdateControl();
        }

        #region IMarkupCommonData

        /// <summary>
        /// Axis-aligned box of StartPoint and EndPoint only; the side corners are ignored, so for a
        /// rotated rectangle this box may not match the drawn ellipse.
        /// </summary>
        public override Rect ItemRect
        {
            get
            {
                double xLeft = Math.Min(StartPoint.X, EndPoint.X);
                double yLeft = Math.Min(StartPoint.Y, EndPoint.Y);
                double xRight = Math.Max(StartPoint.X, EndPoint.X);
                double yRight = Math.Max(StartPoint.Y, EndPoint.Y);
                return new Rect(new Point(xLeft, yLeft), new Point(xRight, yRight));
            }

        }

        /// <summary>
        /// Writes the current state into an S_CircleControl, turns it into JSON, compresses it, and
        /// adds the "|DZ|" marker in front.
        /// </summary>
        public override string Serialize()
        {

            using (S_CircleControl S_Param = new S_CircleControl())
            {
                // A fixed transform of "0|0" is written; SizeSet holds only LineSize as text, e.g.
                // "3" for the default.
                S_Param.TransformPoint = "0|0";
                S_Param.SizeSet = string.Format("{0}", LineSize);

                S_Param.PaintState = Paint;

                S_Param.StrokeColor = StrokeColor.Color.ToString();

                // FillColor is null when Paint is None (SetCircle clears it), so the fill colour
                // is written only when one exists.
                if (FillColor != null)
                {
                    S_Param.FillColor = FillColor.Color.ToString();
                }


                S_Param.StartPoint = StartPoint;
                S_Param.UserID = UserID;
                S_Param.EndPoint = EndPoint;
                S_Param.TRP = TopRightPoint;
                S_Param.LBP = LeftBottomPoint;
                S_Param.Opac = Opacity;
                S_Param.Angle = CommentAngle;
                S_Param.PointSet = PointSet;
                S_Param.DashSize = DashSize;
                S_Param.Name = GetType().Name;
                S_Param.Memo = Memo;
                // FromString reads plain JSON, so the caller must remove the marker and decompress
                // before calling it.
                return "|DZ|" + JsonSerializerHelper.CompressString(JsonSerializerHelper.JsonSerialize(S_Param));
            }
        }

        /// <summary>
        /// Rebuilds a control from plain JSON. The stroke colour comes from the brush argument, not
        /// the stored string, and the fill colour is not restored: SetCircle derives it from Paint
        /// once the template is applied.
        /// </summary>
        public static CircleControl FromString(string str, SolidColorBrush brush,string sProjectNo)
        {
            using (S_CircleControl param = JsonSerializerHelper.JsonDeserialize<S_CircleControl>(str))
            {
                // SizeSet may hold several values split by delimiterChars2; only the first is used
                // as LineSize, and an empty SizeSet makes First throw.
                string[] sizes = param.SizeSet.Split(delimiterChars2, StringSplitOptions.RemoveEmptyEntries);

                // These initializers run before any template exists, so the change callbacks store
                // values without drawing; the first drawing happens in OnApplyTemplate.
                return
                new CircleControl()
                {
                    LineSize = Convert.ToDouble(sizes.First()),
                    Paint = param.PaintState,
                    StartPoint = param.StartPoint,
                    EndPoint = param.EndPoint,
                    LeftBottomPoint = param.LBP,
                    TopRightPoint = param.TRP,
                    Opacity = param.Opac,
                    CommentAngle = param.Angle,
                    DashSize = param.DashSize,
                    PointSet = param.PointSet,
                    StrokeColor = brush,
                    UserID=param.UserID,
                    Memo = param.Memo
                };
            }

        }

        #endregion

        #endregion
    }
}
