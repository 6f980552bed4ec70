/*
 * Draws a curved markup annotation as a WPF templated control: a quadratic Bézier curve from
 * StartPoint to EndPoint, bent toward MidPoint, with two extra geometries from DrawSet.DrawArrow
 * when isTransOn is set. Changes to the points, dash pattern, angle and center go through change
 * callbacks into SetArcPath. SetArcPath rebuilds a shared GeometryGroup and publishes it as
 * PathData and OverViewPathData, but only after OnApplyTemplate has found the path part. While the
 * user is drawing, OnCreatingMouseMove resets MidPoint to the origin so SetArcPath derives a
 * control point perpendicular to the chord. Handle drags edit PointSet and call UpdateControl,
 * which copies it back into the three named points. Serialize and FromString convert the control
 * to and from a JSON record.
 */
namespace MarkupToPDF.Controls.Line
{
    using MarkupToPDF.Common;
    using MarkupToPDF.Controls.Common;
    using MarkupToPDF.Serialize.Core;
    using MarkupToPDF.Serialize.S_Control;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows;
    using System.Windows.Media;
    using System.Windows.Shapes;

    //객체생성
    public class ArcControl : CommentUserInfo, IDisposable, INotifyPropertyChanged, IMarkupCommonData, IDashControl, IPath

    {
        /// <summary>
        /// Template part found in OnApplyTemplate; every change callback skips the redraw while
        /// this is null, so edits made before the template is applied are only stored.
        /// </summary>
        public Path Base_ArcPath = null;
        /// <summary>
        /// Reused by every rebuild; SetArcPath swaps in a new Figures collection rather than
        /// creating a new geometry.
        /// </summary>
        private PathGeometry pathGeometry = new PathGeometry();
        /// <summary>
        /// The same group instance is cleared, refilled and reassigned to PathData on each rebuild,
        /// so PathData and OverViewPathData refer to this one object.
        /// </summary>
        private GeometryGroup instanceGroup = new GeometryGroup();

        public ArcControl()
        {
        }

        /// <summary>
        /// Name the template must give its Path element for OnApplyTemplate to find it.
        /// </summary>
        private const string PART_ArcPath = "PART_ArcPath";
        static ArcControl()
        {
            // Makes the control look up its default style, and so its template, by the ArcControl
            // type.
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(ArcControl), new FrameworkPropertyMetadata(typeof(ArcControl)));
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public void Dispose()
        {
            this.Base_ArcPath = null;
        }

        protected void OnPropertyChanged(string propName)
        {
            if (this.PropertyChanged != null)
                this.PropertyChanged(this, new PropertyChangedEventArgs(propName));
        }

        public static readonly DependencyProperty IsSelectedProperty = DependencyProperty.Register(
       "IsSelected", typeof(bool), typeof(ArcControl), new FrameworkPropertyMetadata(false, IsSelectedChanged));

        public override bool IsSelected
        {
            get { return (bool)this.GetValue(IsSelectedProperty); }
            set { this.SetValue(IsSelectedProperty, value); }
        }

        /// <summary>
        /// The callback body is empty, so a selection change is stored but triggers no redraw.
        /// </summary>
        public static void IsSelectedChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
        }

        /// <summary>
        /// Defaults to ControlType.ArcLine, so new instances report that type without being set.
        /// </summary>
        public static readonly DependencyProperty ControlTypeProperty = DependencyProperty.Register("ControlType", typeof(ControlType), typeof(ArcControl), new FrameworkPropertyMetadata(ControlType.ArcLine));
        public override ControlType ControlType
        {
            get { return (ControlType)this.GetValue(ControlTypeProperty); }
            set
            {
                this.SetValue(ControlTypeProperty, value);
                this.OnPropertyChanged("ControlType");
            }
        }


        /// <summary>
        /// Copy of PathData, refreshed at the end of SetArcPath and by ApplyOverViewData.
        /// </summary>
        public static readonly DependencyProperty OverViewPathDataProperty = DependencyProperty.Register("OverViewPathData", typeof(System.Windows.Media.Geometry),
            typeof(ArcControl), new PropertyMetadata((PropertyChangedCallback)null));

        public Geometry OverViewPathData
        {
            get { return (System.Windows.Media.Geometry)this.GetValue(OverViewPathDataProperty); }
            set
            {
                this.SetValue(OverViewPathDataProperty, value);
                this.OnPropertyChanged("OverViewPathData");
            }
        }


        public static readonly DependencyProperty UserIDProperty = DependencyProperty.Register("UserID", typeof(string), typeof(ArcControl), new PropertyMetadata((PropertyChangedCallback)null));

        public string UserID
        {
            get { return (string)this.GetValue(UserIDProperty); }
            set
            {
                // The setter writes and notifies only when the value differs, so PropertyChanged
                // fires once per real change.
                if (this.UserID != value)
                {
                    this.SetValue(UserIDProperty, value);
                    this.OnPropertyChanged("UserID");
                }
            }
        }

        public static readonly DependencyProperty LineSizeProperty = DependencyProperty.Register("LineSize", typeof(double), typeof(ArcControl),
            new PropertyMetadata(3.0));
        public double LineSize
        {
            get { return (double)this.GetValue(LineSizeProperty); }
            set
            {
                // No change callback and no PropertyChanged here, so a new size reaches the arrow
                // geometries only on the next SetArcPath run.
                if (this.LineSize != value)
                {
                    this.SetValue(LineSizeProperty, value);
                }
            }
        }


        public static readonly DependencyProperty ClockProperty = DependencyProperty.Register("Clock", typeof(bool), typeof(ArcControl),
            new PropertyMetadata(false));
        public bool Clock
        {
            get { return (bool)this.GetValue(ClockProperty); }
            set
            {
                // Clock has no redraw callback; it only picks which side of the chord the default
                // control point goes to when MidPoint is the origin.
                if (this.Clock != value)
                {
                    this.SetValue(ClockProperty, value);
                    this.OnPropertyChanged("Clock");
                }
            }
        }


        /// <summary>
        /// DashSize changes go through PointValueChanged, so they redraw; SetArcPath copies the
        /// entries one by one into the path's StrokeDashArray.
        /// </summary>
        public static readonly DependencyProperty DashSizeProperty = DependencyProperty.Register("DashSize", typeof(DoubleCollection),
         typeof(ArcControl), new PropertyMetadata(new DoubleCollection
         {
             99999999,
         }, PointValueChanged));

        public DoubleCollection DashSize
        {
            get { return (DoubleCollection)this.GetValue(DashSizeProperty); }
            set
            {
                // DoubleCollection is a reference type, so this compares instances: a new
                // collection with equal values is still written.
                if (DashSize != value)
                {
                    this.SetValue(DashSizeProperty, value);
                }
            }
        }


        public static readonly DependencyProperty StrokeColorProperty = DependencyProperty.Register("StrokeColor", typeof(SolidColorBrush),
            typeof(ArcControl), new PropertyMetadata(new System.Windows.Media.SolidColorBrush(Colors.Red)));
        public override SolidColorBrush StrokeColor
        {
            get { return (SolidColorBrush)this.GetValue(StrokeColorProperty); }
            set
            {
                // Reference comparison as above; with no callback, the color shows in the geometry
                // only as the Fill that SetArcPath applies when isTransOn is set.
                if (StrokeColor != value)
                {
                    this.SetValue(ArcControl.StrokeColorProperty, value);
                }
            }
        }

        /// <summary>
        /// Registered without metadata, so it has no default value and no callback; SetArcPath is
        /// what fills it.
        /// </summary>
        public static readonly DependencyProperty PathDataProperty = DependencyProperty.Register("PathData", typeof(System.Windows.Media.Geometry),
            typeof(ArcControl), null);

        public Geometry PathData
        {
            get { return (System.Windows.Media.Geometry)this.GetValue(ArcControl.PathDataProperty); }
            set
            {
                this.SetValue(ArcControl.PathDataProperty, value);
                this.OnPropertyChanged("PathData");
            }
        }

        /// <summary>
        /// StartPoint, MidPoint and EndPoint share PointValueChanged, so every assignment rebuilds
        /// the curve once the template part exists.
        /// </summary>
        public static readonly DependencyProperty StartPointProperty = DependencyProperty.Register("StartPoint", typeof(System.Windows.Point),
            typeof(ArcControl), new PropertyMetadata(new System.Windows.Point(0, 0), PointValueChanged));

        public static readonly DependencyProperty MidPointProperty =
            DependencyProperty.Register("MidPoint", typeof(System.Windows.Point),
                typeof(ArcControl), new PropertyMetadata(new System.Windows.Point(0, 0), PointValueChanged));

        public static readonly DependencyProperty EndPointProperty =
            DependencyProperty.Register("EndPoint", typeof(System.Windows.Point),
                typeof(ArcControl), new PropertyMetadata(new System.Windows.Point(0, 0), PointValueChanged));

        /// <summary>
        /// Holds start, control and end points in that order; UpdateControl reads indexes 0 to 2.
        /// The callback fires only when the list itself is replaced, not when entries change in
        /// place.
        /// </summary>
        public static readonly DependencyProperty PointSetProperty = DependencyProperty.Register("PointSet", typeof(System.Collections.Generic.List<Point>),
            typeof(ArcControl), new PropertyMetadata(new List<Point>(), PointValueChanged));

        public List<Point> PointSet
        {
            get { return (System.Collections.Generic.List<System.Windows.Point>)GetValue(PointSetProperty); }
            set { SetValue(PointSetProperty, value); }
        }

        public static readonly DependencyProperty isTransOnProperty = DependencyProperty.Register("isTransOn", typeof(bool),
     typeof(ArcControl), new PropertyMetadata(false));
        public bool isTransOn
        {
            get { return (bool)GetValue(isTransOnProperty); }
            set { SetValue(isTransOnProperty, value); this.OnPropertyChanged("isTransOn"); }
        }

        /// <summary>
        /// Registered under the name "AngleValue", matching the wrapper property below.
        /// </summary>
        public static readonly DependencyProperty AngleProperty =
        DependencyProperty.Register("AngleValue", typeof(double), typeof(ArcControl),
            new PropertyMetadata(0.0, AngleValueChanged));
        public static readonly DependencyProperty CenterXProperty =
       DependencyProperty.Register(
      "CenterX", typeof(double), typeof(ArcControl),
      new PropertyMetadata(0.0, OnCenterXYChanged));
        public static readonly DependencyProperty CenterYProperty =
       DependencyProperty.Register(
      "CenterY", typeof(double), typeof(ArcControl),
      new PropertyMetadata(0.0, OnCenterXYChanged));
        public double AngleValue
        {
            get { return (double)GetValue(AngleProperty); }
            set { SetValue(AngleProperty, value); }
        }

        /// <summary>
        /// OldValue and NewValue are typed object, so != compares references. For boxed values it
        /// is true whenever WPF calls back, which leaves Base_ArcPath as the real gate.
        /// </summary>
        public static void PointValueChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            var target = (ArcControl)sender;
            if (e.OldValue != e.NewValue && target.Base_ArcPath != null)
            {
                // Writes back the value already stored; WPF raises callbacks only on change, so
                // this does not recurse.
                target.SetValue(e.Property, e.NewValue);
                // SetArcPath may assign MidPoint, which calls this callback again and runs a
                // nested rebuild before the outer one finishes.
                target.SetArcPath();
            }
        }

        public static void AngleValueChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            var target = (ArcControl)sender;
            if (e.OldValue != e.NewValue && target.Base_ArcPath != null)
            {
                target.SetValue(e.Property, e.NewValue);
                target.SetArcPath();
            }
        }

        public static void OnCenterXYChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            var target = (ArcControl)sender;
            if (e.OldValue != e.NewValue && target.Base_ArcPath != null)
            {
                target.SetValue(e.Property, e.NewValue);
                target.SetArcPath();
            }
        }
        public double CenterX
        {
            get { return (double)GetValue(CenterXProperty); }
            set { SetValue(CenterXProperty, value); }
        }

        public double CenterY
        {
            get { return (double)GetValue(CenterYProperty); }
            set { SetValue(CenterYProperty, value); }
        }

        public System.Windows.Point EndPoint
        {
            get { return (System.Windows.Point)this.GetValue(EndPointProperty); }
            set
            {
                this.SetValue(EndPointProperty, value);
                this.OnPropertyChanged("EndPoint");
            }
        }

        public System.Windows.Point StartPoint
        {
            get { return (System.Windows.Point)this.GetValue(StartPointProperty); }
            set
            {
                this.SetValue(StartPointProperty, value);
                this.OnPropertyChanged("StartPoint");
            }
        }

        public System.Windows.Point MidPoint
        {
            get { return (System.Windows.Point)this.GetValue(MidPointProperty); }
            set
            {
                this.SetValue(MidPointProperty, value);
                this.OnPropertyChanged("MidPoint");
            }
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // Until this lookup succeeds, point changes are stored without drawing; the SetArcPath
            // call below does the first draw.
            Base_ArcPath = GetTemplateChild(PART_ArcPath) as Path;
            this.SetArcPath();
        }

        /// <summary>
        /// Each of the three assignments goes through PointValueChanged, so one update can rebuild
        /// the geometry up to three times. A PointSet shorter than three entries throws here.
        /// </summary>
        public override void UpdateControl()
        {
            this.StartPoint = new Point(PointSet[0].X, PointSet[0].Y);

            this.MidPoint = new Point(PointSet[1].X, PointSet[1].Y);
            this.EndPoint = new Point(PointSet[2].X, PointSet[2].Y);
        }

        public void setClock()
        {
            // Flips the curve side for the next default control point; an already computed
            // MidPoint is left as it is.
            if (this.Clock)
            {
                this.Clock = false;
            }
            else
            {
                this.Clock = true;
            }
        }
        private void SetArcPath()
        {

            //요부분 DoubleCollection으로 수정하여 Serialize에 의하여 받은 Double 컬렉션을 적용함
            this.ApplyTemplate();
            // The dash pattern is recopied on every rebuild, so a new DashSize collection takes
            // effect on the next redraw.
            Base_ArcPath.StrokeDashArray.Clear();
            foreach (var item in this.DashSize)
            {
                Base_ArcPath.StrokeDashArray.Add(item);
            }
            // Cleared first so the previous curve and arrows are not drawn again next to the new
            // ones.
            instanceGroup.Children.Clear();

            PathFigure pathFigure = new PathFigure();
            pathFigure.StartPoint = this.StartPoint;

            QuadraticBezierSegment quadraticBezierSegment = new QuadraticBezierSegment();

            // A control point exactly at the origin means "not chosen yet", so a real control
            // point placed at (0,0) would also be replaced by the computed one.
            if (MidPoint == new Point(0, 0))
            {
                double ny = 0;
                double nx = 0;

                var middlept = MathSet.getMiddlePoint(this.StartPoint, this.EndPoint);
                var normvec = MathSet.GetNormVectorBetween(this.StartPoint, this.EndPoint);
                var distance = MathSet.DistanceTo(this.StartPoint, this.EndPoint);

                // The two branches give opposite perpendicular offsets. If GetNormVectorBetween
                // returned (1,0) for start (0,0) and end (10,0), the middle is (5,0) and the
                // distance 10: Clock false gives MidPoint (5,10), Clock true gives (5,-10).
                if (Clock == false)
                {
                    ny = -normvec.Y;
                    nx = normvec.X;
                }
                else
                {
                    ny = normvec.Y;
                    nx = -normvec.X;
                }
               
                // The vector's components are swapped and one is negated, which turns the chord
                // direction by 90 degrees; scaling by the full chord length sets how far the curve
                // bulges.
                Point point = new Point(ny * distance, nx * distance);

                // Assigning MidPoint re-enters PointValueChanged, and the outer call then
                // continues with this new value.
                this.MidPoint = new Point(point.X + middlept.X, point.Y + middlept.Y);
            }
            //라인 코드 아님 처음에 StartPoint나 EndPoint만 정해짐 이후 mousmove할때 MidPoint 란 새로운 점이 또만들어짐 EndPoint는 Mousemove중인데 ㅋ

            quadraticBezierSegment.Point1 = this.MidPoint;
            // Point1 is the Bézier control point: the curve passes through the start and end but,
            // in general, not through MidPoint.
            quadraticBezierSegment.Point2 = this.EndPoint;

            pathFigure.Segments.Add(quadraticBezierSegment);


            // A fresh figure collection drops the previous figure before the new one is added.
            this.pathGeometry.Figures = new PathFigureCollection();
            this.pathGeometry.Figures.Add(pathFigure);

            // Open and unfilled, so only the stroke draws the curve, even when Fill is set for the
            // arrows.
            pathFigure.IsFilled = false;
            pathFigure.IsClosed = false;

            this.instanceGroup.Children.Add(pathGeometry);

            if (this.isTransOn == true)
            {
                // Both arrow geometries are built from MidPoint toward one end, with their size
                // taken from LineSize.
                this.instanceGroup.Children.Add(DrawSet.DrawArrow(this.MidPoint, this.StartPoint, LineSize));
                this.instanceGroup.Children.Add(DrawSet.DrawArrow(this.MidPoint, this.EndPoint, LineSize));

                // Fill is set so the closed arrow geometries are painted in the stroke color.
                this.Base_ArcPath.Fill = this.StrokeColor;
            }



            // With Nonzero, overlapping filled shapes in the group are painted as one solid area.
            this.instanceGroup.FillRule = System.Windows.Media.FillRule.Nonzero;
            // The PathData setter raises PropertyChanged, which refreshes bindings even though the
            // group instance stays the same.
            this.PathData = instanceGroup;
            this.OverViewPathData = PathData;
        }

        /// <summary>
        /// Builds a triangle with its tip at p2, then turns it about p2 so it points along p1→p2.
        /// With lineSize 3, the base corners are p2+(6,12) and p2+(-6,12). If p1→p2 runs along +X,
        /// deltaAngle is 0 and the 90° turn moves the base behind the tip on the -X side.
        /// </summary>
        public static PathGeometry ConverseAllow(Point p2, Point p1, double lineSize)
        {
            double deltaAngle = System.Math.Atan2(p2.Y - p1.Y, p2.X - p1.X) * 180 / System.Math.PI;

            var arrowGeometry = new PathGeometry();

            PathFigure pathFigure = new PathFigure();
            pathFigure.StartPoint = p2;

            Point p3 = new Point(p2.X + lineSize * 2, p2.Y + lineSize * 4);
            Point p4 = new Point(p2.X - lineSize * 2, p2.Y + lineSize * 4);

            System.Windows.Media.LineSegment lineSegment = new System.Windows.Media.LineSegment();
            lineSegment.Point = p3;
            pathFigure.Segments.Add(lineSegment);
            System.Windows.Media.LineSegment lineSegment2 = new System.Windows.Media.LineSegment();
            lineSegment2.Point = p4;
            pathFigure.Segments.Add(lineSegment2);
            System.Windows.Media.LineSegment lineSegment3 = new System.Windows.Media.LineSegment();
            lineSegment3.Point = p2;
            pathFigure.Segments.Add(lineSegment3);
            System.Windows.Media.LineSegment lineSegment4 = new System.Windows.Media.LineSegment();
            // Goes on to p3 again, so the first edge of the triangle is traced twice.
            lineSegment4.Point = new Point(p3.X, p3.Y);
            pathFigure.Segments.Add(lineSegment4);

            System.Windows.Media.RotateTransform rotateTransform = new System.Windows.Media.RotateTransform();
            rotateTransform.Angle = deltaAngle + 90;
            rotateTransform.CenterX = p2.X;
            rotateTransform.CenterY = p2.Y;

            arrowGeometry.Figures.Add(pathFigure);

            arrowGeometry.Transform = rotateTransform;
            return arrowGeometry;
        }
        public override void ApplyOverViewData()
        {
            this.OverViewPathData = this.PathData;
        }

        public override void OnCreatingMouseMove(Point pt, bool bAxisLocked, bool bShiftKeyPressed)  // pt = 끝점
        {
            // Arrows are turned off while drawing, and the end point follows the cursor on every
            // move.
            this.isTransOn = false;
            this.EndPoint = pt; // 마우스 움직일때마다 바뀜
            // Resetting MidPoint to the origin makes SetArcPath recompute the control point for
            // the new end; once the template exists, the callback has already replaced it by the
            // next line.
            this.MidPoint = new Point(0, 0); // 변하지 않은 MidPoint값
            var newEnd = this.EndPoint;
            // returnAngle receives the end point by ref and may change it; the changed point is
            // used only when the axis is locked or Shift is held.
            this.CommentAngle = MathSet.returnAngle(this.StartPoint, ref newEnd, bShiftKeyPressed);

            if (bAxisLocked | bShiftKeyPressed)
            {
                // This rebuild sees a non-origin MidPoint, so the control point worked out for the
                // unadjusted end is kept.
                this.EndPoint = newEnd;
            }
            // PointSet is rebuilt from the three named points so handle editing and serialization
            // see the current curve.
            this.PointSet = new List<System.Windows.Point> // 3개의 점 설정
               {
                    this.StartPoint,
                    this.MidPoint,
                   this.EndPoint
               };
        }

        public override void OnMoveCtrlPoint(Point pt, double dx, double dy)
        {
            Point nearPoint;
            // Point is a struct, so nearPoint is a copy; moving it does not change the list until
            // it is written back below.
            nearPoint = MathSet.getNearPoint(this.PointSet, pt);
            nearPoint.X += dx;
            nearPoint.Y += dy;

            // Only entries exactly equal to pt are replaced, all of them if there are duplicates;
            // if none matches, nothing moves.
            for (int i = 0; i < this.PointSet.Count; i++)
            {
                if (pt.Equals(this.PointSet[i]))
                {
                    this.PointSet[i] = nearPoint;
                }
            }
            // Pushes the edited PointSet into the named points, which triggers the redraw.
            this.UpdateControl();
        }
        /// <summary>
        /// A quadratic Bézier lies inside the triangle of its three points, so this box contains
        /// the curve. Start (0,0), mid (5,10) and end (10,0) give (0,0)-(10,10), although the curve
        /// only reaches y=5.
        /// </summary>
        public override Rect ItemRect
        {
            get
            {
                double left = System.Math.Min(this.StartPoint.X, this.EndPoint.X);
                left = System.Math.Min(this.MidPoint.X, left);
                double top = System.Math.Min(this.StartPoint.Y, this.EndPoint.Y);
                top = System.Math.Min(this.MidPoint.Y, top);
                double right = System.Math.Max(this.StartPoint.X, this.EndPoint.X);
                right = System.Math.Max(this.MidPoint.X, right);
                double bottom = System.Math.Max(this.StartPoint.Y, this.EndPoint.Y);
                bottom = System.Math.Max(this.MidPoint.Y, bottom);
                return new Rect(new Point(left, top), new Point(right, bottom));
            }
        }
        public override string Serialize()
        {

            using (S_ArcControl sControl = new S_ArcControl())
            {
                // Written as a fixed value, not taken from any transform.
                sControl.TransformPoint = "0|0";
                sControl.PointSet = this.PointSet;
                // The size is stored as text; FromString splits it and reads back only the first
                // entry.
                sControl.SizeSet = string.Format("{0}", this.LineSize);
                sControl.StrokeColor = this.StrokeColor.Color.ToString();
                sControl.StartPoint = this.StartPoint;
                sControl.UserID = this.UserID;
                sControl.Opac = this.Opacity;
                sControl.MidPoint = this.MidPoint;
                sControl.EndPoint = this.EndPoint;
                sControl.IsTransOn = this.isTransOn;
                sControl.DashSize = this.DashSize;
                sControl.Clock = this.Clock;
                sControl.Name = this.GetType().Name;
                sControl.Memo = this.Memo;
                // The JSON is compressed and prefixed with "|DZ|" to form the stored string.
                return "|DZ|" + JsonSerializerHelper.CompressString(JsonSerializerHelper.JsonSerialize(sControl));
            }
        }
        /// <summary>
        /// Parses str directly as JSON, so the prefix and compression added by Serialize must be
        /// undone before this call. The color comes from the brush argument, not from the stored
        /// color text.
        /// </summary>
        public static ArcControl FromString(string str, SolidColorBrush brush, string sProjectNo)
        {
            ArcControl control = null;

            using (S_ArcControl arcControl = JsonSerializerHelper.JsonDeserialize<S_ArcControl>(str))
            {
                // An empty SizeSet leaves no entries, and First then throws.
                var sizes = arcControl.SizeSet.Split(ArcControl.delimiterChars2, System.StringSplitOptions.RemoveEmptyEntries);
                // No template is applied yet, so these assignments draw nothing. The stored
                // MidPoint is kept unless it is exactly the origin.
                control = new ArcControl
                {
                    StartPoint = arcControl.StartPoint,
                    EndPoint = arcControl.EndPoint,
                    DashSize = arcControl.DashSize,
                    PointSet = arcControl.PointSet,
                    isTransOn = arcControl.IsTransOn,
                    MidPoint = arcControl.MidPoint,
                    StrokeColor = brush,
                    Opacity = arcControl.Opac,
                    Clock = arcControl.Clock,
                    LineSize = System.Convert.ToDouble(sizes.First()),
                    UserID = arcControl.UserID,
                    Memo = arcControl.Memo,
                };
            }

            return control;
        }
    }
}
