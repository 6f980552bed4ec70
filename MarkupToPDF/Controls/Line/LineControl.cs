/*
 * Draws a straight-line markup annotation as a templated WPF control and converts it to and from a
 * compressed JSON string. SetLinePath rebuilds the geometry. It runs from OnApplyTemplate, and
 * from the change callbacks of the point, size, interval, dash, angle and center properties once
 * the template's PART_LinePath has been found; before that, property changes only store values.
 * LineStyleSet decides whether arrowheads, dimension ticks or a parallel offset stroke are added
 * to the basic StartPoint–EndPoint segment, and the result is published through PathData and
 * mirrored into OverViewPathData. During creation OnCreatingMouseMove moves EndPoint and rewrites
 * PointSet; control-point drags edit PointSet and UpdateControl copies its first two entries back
 * into StartPoint and EndPoint.
 */
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using MarkupToPDF.Serialize.S_Control;
using MarkupToPDF.Common;
using static MarkupToPDF.Controls.Common.MathSet;

namespace MarkupToPDF.Controls.Line
{
    /// <summary>
    /// The control template must supply a Path named PART_LinePath; OnApplyTemplate looks it up and
    /// the dash settings are written to it on every rebuild.
    /// </summary>
    [TemplatePart(Name = "PART_LinePath", Type = typeof(System.Windows.Shapes.Path))]
    public class LineControl : CommentUserInfo, System.IDisposable, INotifyPropertyChanged, Common.IMarkupCommonData, Common.IDashControl, Common.IPath
    {
        /// <summary>
        /// Template part name passed to GetTemplateChild in OnApplyTemplate.
        /// </summary>
        private const string PART_LinePath = "PART_LinePath";

        #region IMarkupCommonData

        public static readonly DependencyProperty IsSelectedProperty = DependencyProperty.Register("IsSelected",
            typeof(bool), typeof(LineControl), new FrameworkPropertyMetadata(false, IsSelectedChanged));

        #endregion

        #region ControlType

        /// <summary>
        /// Defaults to SingleLine; OnCreatingMouseMove maps this value onto LineStyleSet while the
        /// line is being drawn.
        /// </summary>
        public static readonly DependencyProperty ControlTypeProperty = DependencyProperty.Register("ControlType",
            typeof(Common.ControlType), typeof(LineControl),
            new FrameworkPropertyMetadata(Common.ControlType.SingleLine));

        #endregion

        #region OverViewData

        /// <summary>
        /// Holds the same geometry object as PathData; SetLinePath and ApplyOverViewData copy the
        /// reference over.
        /// </summary>
        public static readonly DependencyProperty OverViewPathDataProperty = DependencyProperty.Register("OverViewPathData",
            typeof(System.Windows.Media.Geometry), typeof(LineControl), new PropertyMetadata(null));

        #endregion

        #region UserID - 개체 작성자

        public static readonly DependencyProperty UserIDProperty = DependencyProperty.Register("UserID",
            typeof(string), typeof(LineControl), new PropertyMetadata(null));

        #endregion

        #region LineSize - 선 두께

        /// <summary>
        /// Stroke thickness that also scales arrowheads and dimension ticks; a change rebuilds the
        /// geometry through PointValueChanged.
        /// </summary>
        public static readonly DependencyProperty LineSizeProperty = DependencyProperty.Register("LineSize",
            typeof(double), typeof(LineControl), new PropertyMetadata(3.0, PointValueChanged));

        #endregion

        #region IDashControl

        /// <summary>
        /// Distance between the two strokes of a CancelLine; the second stroke is shifted by this
        /// amount along Y or X.
        /// </summary>
        public static readonly DependencyProperty IntervalProperty = DependencyProperty.Register("Interval",
            typeof(double), typeof(LineControl), new PropertyMetadata(10.0, PointValueChanged));

        /// <summary>
        /// Copied into the path's StrokeDashArray on each rebuild; WPF measures these entries in
        /// multiples of the stroke thickness, so {1, 1} gives dashes and gaps each one thickness
        /// long.
        /// </summary>
        public static readonly DependencyProperty DashSizeProperty = DependencyProperty.Register("DashSize",
            typeof(System.Windows.Media.DoubleCollection), typeof(LineControl),
            new PropertyMetadata(new System.Windows.Media.DoubleCollection {1, 1}, PointValueChanged));

        #endregion

        #region LineStyle Path

        public static readonly DependencyProperty StrokeColorProperty = DependencyProperty.Register("StrokeColor",
            typeof(System.Windows.Media.SolidColorBrush), typeof(LineControl), new PropertyMetadata(new
                System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Red)));

        /// <summary>
        /// Registered without metadata, so it starts null and has no change callback; SetLinePath
        /// assigns it.
        /// </summary>
        public static readonly DependencyProperty PathDataProperty = DependencyProperty.Register("PathData",
            typeof(System.Windows.Media.Geometry), typeof(LineControl), null);

        /// <summary>
        /// Registered under the name LineStyleSet and without a change callback, so changing the
        /// style alone does not redraw; the new style shows at the next SetLinePath.
        /// </summary>
        public static readonly DependencyProperty LineStyleProperty = DependencyProperty.Register("LineStyleSet",
            typeof(Common.LineStyleSet), typeof(LineControl), new PropertyMetadata(Common.LineStyleSet.SingleLine));

        public static readonly DependencyProperty StartPointProperty = DependencyProperty.Register("StartPoint",
            typeof(System.Windows.Point), typeof(LineControl),
            new PropertyMetadata(new System.Windows.Point(0, 0), PointValueChanged));

        public static readonly DependencyProperty EndPointProperty = DependencyProperty.Register("EndPoint",
            typeof(System.Windows.Point), typeof(LineControl),
            new PropertyMetadata(new System.Windows.Point(100, 100), PointValueChanged));

        /// <summary>
        /// UpdateControl reads index 0 as the start and index 1 as the end. The callback runs only
        /// when a new list is assigned, not when the existing list is edited in place.
        /// </summary>
        public static readonly DependencyProperty PointSetProperty = DependencyProperty.Register("PointSet",
            typeof(System.Collections.Generic.List<System.Windows.Point>), typeof(LineControl),
            new PropertyMetadata(new System.Collections.Generic.List<System.Windows.Point>(), PointValueChanged));

        public static readonly DependencyProperty MiddlePointProperty = DependencyProperty.Register("MiddlePoint",
            typeof(System.Windows.Point), typeof(LineControl), new PropertyMetadata(new System.Windows.Point(0, 0)));

        /// <summary>
        /// Extra length added to one end of each dimension tick in DimAllow; with no change
        /// callback it takes effect at the next rebuild.
        /// </summary>
        public static readonly DependencyProperty DimSizeProperty =
            DependencyProperty.Register("DimSize", typeof(double), typeof(LineControl), new PropertyMetadata(5.0));

        /// <summary>
        /// Registered as AngleValue; a change triggers a rebuild once the template part exists.
        /// </summary>
        public static readonly DependencyProperty AngleProperty = DependencyProperty.Register("AngleValue",
              typeof(double), typeof(LineControl), new PropertyMetadata((double)0, AngleValueChanged));

        public static readonly DependencyProperty CenterXProperty = DependencyProperty.Register("CenterX",
            typeof(double), typeof(LineControl), new PropertyMetadata(0.0, OnCenterXYChanged));

        public static readonly DependencyProperty CenterYProperty = DependencyProperty.Register("CenterY",
            typeof(double), typeof(LineControl), new PropertyMetadata(0.0, OnCenterXYChanged));

        /// <summary>
        /// Raises PropertyChanged only when the value actually differs.
        /// </summary>
        public double DimSize
        {
            set
            {
                if (DimSize != value)
                {
                    SetValue(DimSizeProperty, value);
                    OnPropertyChanged("DimSize");
                }
            }

            get { return (double) GetValue(DimSizeProperty); }
        }
        #endregion

        /// <summary>
        /// Set by OnApplyTemplate; while it is null the change callbacks skip the rebuild, which
        /// lets the object initializer in FromString set properties before any template exists.
        /// </summary>
        public System.Windows.Shapes.Path Base_LinePath = null;
        /// <summary>
        /// Reused across rebuilds: SetLinePath clears its children each time and, for every style
        /// but CancelLine, assigns this same group to PathData.
        /// </summary>
        System.Windows.Media.GeometryGroup instanceGroup = new System.Windows.Media.GeometryGroup();
        /// <summary>
        /// Plain StartPoint–EndPoint segment added last to instanceGroup for non-CancelLine styles;
        /// its points are overwritten on each rebuild.
        /// </summary>
        System.Windows.Media.LineGeometry connectorGeometry = new System.Windows.Media.LineGeometry();

        /// <summary>
        /// Hides the inherited PropertyChanged member; OnPropertyChanged raises only this event.
        /// </summary>
        public new event PropertyChangedEventHandler PropertyChanged;

        static LineControl()
        {
            // Makes the control look up its default style, and with it the template holding
            // PART_LinePath, by its own type.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(LineControl), new FrameworkPropertyMetadata(typeof(LineControl)));
        }

        public LineControl()
        {

        }

        /// <summary>
        /// Only drops the reference to the template path, which also stops the change callbacks
        /// from rebuilding; it hides rather than overrides the inherited Dispose.
        /// </summary>
        public new void Dispose()
        {
            Base_LinePath = null;
        }

        #region OnProperty Changed

        protected void OnPropertyChanged(string propName)
        {
            if (this.PropertyChanged != null) this.PropertyChanged(this, new PropertyChangedEventArgs(propName));
        }

        #endregion

        #region Selected 표시

        public static void IsSelectedChanged(System.Windows.DependencyObject sender,
            System.Windows.DependencyPropertyChangedEventArgs e)
        {
        }

        #endregion

        #region Property Changed
        /// <summary>
        /// Shared callback for StartPoint, EndPoint, PointSet, LineSize, Interval and DashSize.
        /// Once the template part exists it stores the new value again and rebuilds the whole
        /// geometry; before that it does nothing, and OnApplyTemplate later draws from the stored
        /// values.
        /// </summary>
        public static void PointValueChanged(System.Windows.DependencyObject sender,
            System.Windows.DependencyPropertyChangedEventArgs e)
        {
            LineControl line = (LineControl) sender;

            if (e.OldValue != e.NewValue && line.Base_LinePath != null)
            {
                line.SetValue(e.Property, e.NewValue);

                line.SetLinePath();
            }
        }

        /// <summary>
        /// Same rebuild as PointValueChanged, for AngleValue.
        /// </summary>
        public static void AngleValueChanged(System.Windows.DependencyObject sender,
            System.Windows.DependencyPropertyChangedEventArgs e)
        {
            LineControl line = (LineControl)sender;

            if (e.OldValue != e.NewValue && line.Base_LinePath != null)
            {
                line.SetValue(e.Property, e.NewValue);

                line.SetLinePath();
            }
        }
        /// <summary>
        /// Same rebuild as PointValueChanged, for CenterX and CenterY.
        /// </summary>
        public static void OnCenterXYChanged(System.Windows.DependencyObject sender,
            System.Windows.DependencyPropertyChangedEventArgs e)
        {
            LineControl line = (LineControl) sender;

            if (e.OldValue != e.NewValue && line.Base_LinePath != null)
            {
                line.SetValue(e.Property, e.NewValue);

                line.SetLinePath();
            }
        }
        #endregion

        #region IMarkupCommonData

        public string UserID
        {
            set
            {
                if (UserID != value)
                {
                    SetValue(UserIDProperty, value);
                    OnPropertyChanged("UserID");
                }
            }
            get { return (string) GetValue(UserIDProperty); }
        }
        #endregion
        #region IDashControl

        public double Interval
        {
            set
            {
                if (Interval != value)
                {
                    SetValue(IntervalProperty, value);
                    OnPropertyChanged("Interval");
                }
            }
            get { return (double) GetValue(IntervalProperty); }
        }

        #endregion

        #region LineSize

        /// <summary>
        /// Unlike DimSize and UserID this setter raises no PropertyChanged; only the
        /// dependency-property callback reacts.
        /// </summary>
        public double LineSize
        {
            set
            {
                if (LineSize != value)
                {
                    SetValue(LineSizeProperty, value);
                }
            }
            get { return (double) GetValue(LineSizeProperty); }
        }
        #endregion

        #region DashSize
        public System.Windows.Media.DoubleCollection DashSize
        {
            set
            {
                if (DashSize != value)
                {
                    SetValue(DashSizeProperty, value);
                }
            }
            get { return (System.Windows.Media.DoubleCollection)GetValue(DashSizeProperty); }
        }
        #endregion

        #region PointSet
        /// <summary>
        /// Assigning a new list triggers PointValueChanged; changes to entries of the existing list
        /// reach the drawing only through UpdateControl, as OnMoveCtrlPoint does.
        /// </summary>
        public System.Collections.Generic.List<System.Windows.Point> PointSet
        {
            set
            {
                SetValue(PointSetProperty, value);
            }
            get { return (System.Collections.Generic.List<System.Windows.Point>)GetValue(PointSetProperty); }
        }
        #endregion

        #region CenterX
        public double CenterX
        {
            set
            {
                SetValue(CenterXProperty, value);
            }
            get { return (double)GetValue(CenterXProperty); }
        }
        #endregion

        #region CenterY
        public double CenterY
        {
            set
            {
                SetValue(CenterYProperty, value);
            }
            get { return (double)GetValue(CenterYProperty); }
        }
        #endregion
        #region LineStyle Path

        /// <summary>
        /// No change callback, and SetLinePath does not read it.
        /// </summary>
        public override System.Windows.Media.SolidColorBrush StrokeColor
        {
            set
            {
                if (StrokeColor != value)
                {
                    SetValue(StrokeColorProperty, value);
                }
            }
            get { return (System.Windows.Media.SolidColorBrush) GetValue(StrokeColorProperty); }
        }

        /// <summary>
        /// Raises PropertyChanged on every assignment, including when SetLinePath reassigns the
        /// same group instance.
        /// </summary>
        public System.Windows.Media.Geometry PathData
        {
            set
            {
                SetValue(PathDataProperty, value);
                OnPropertyChanged("PathData");
            }
            get { return (System.Windows.Media.Geometry) GetValue(PathDataProperty); }
        }

        public System.Windows.Media.Geometry OverViewPathData
        {
            set
            {
                SetValue(OverViewPathDataProperty, value);
                OnPropertyChanged("OverViewPathData");
            }
            get { return (System.Windows.Media.Geometry) GetValue(OverViewPathDataProperty); }
        }

        public override bool IsSelected
        {
            set { SetValue(IsSelectedProperty, value); }
            get { return (bool) GetValue(IsSelectedProperty); }
        }

        public Common.LineStyleSet LineStyleSet
        {
            set { SetValue(LineStyleProperty, value); }
            get { return (Common.LineStyleSet) GetValue(LineStyleProperty); }
        }

        public override Common.ControlType ControlType
        {
            set { SetValue(ControlTypeProperty, value); }
            get { return (Common.ControlType) GetValue(ControlTypeProperty); }
        }

        public double AngleValue
        {
            set { SetValue(AngleProperty, value); }
            get { return (double) GetValue(AngleProperty); }
        }

        /// <summary>
        /// Raises PropertyChanged and, through PointValueChanged, rebuilds the geometry once the
        /// template is applied; StartPoint below behaves the same way.
        /// </summary>
        public System.Windows.Point EndPoint
        {
            set
            {
                SetValue(EndPointProperty, value);
                OnPropertyChanged("EndPoint");
            }
            get { return (System.Windows.Point) GetValue(EndPointProperty); }
        }

        public System.Windows.Point StartPoint
        {
            set
            {
                SetValue(StartPointProperty, value);
                OnPropertyChanged("StartPoint");
            }
            get { return (System.Windows.Point) GetValue(StartPointProperty); }
        }

        /// <summary>
        /// Resolves the template path and draws the first geometry from whatever property values
        /// were set before the template existed.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate(); //You must always call the base class when overriding OnApplyTemplate

            Base_LinePath = GetTemplateChild(PART_LinePath) as System.Windows.Shapes.Path;
            SetLinePath();
        }

        /// <summary>
        /// Each of the two assignments rebuilds the geometry; PointSet needs at least two entries
        /// or the indexer throws.
        /// </summary>
        public override void UpdateControl()
        {
            StartPoint = new System.Windows.Point(PointSet[0].X, PointSet[0].Y);
            EndPoint = new System.Windows.Point(PointSet[1].X, PointSet[1].Y);
        }

        /// <summary>
        /// Returns two tick lines for a dimension line, one at each endpoint. Each runs from
        /// 4×lineSize on one side of its point to 4×lineSize+DimSize on the other and is then
        /// rotated about that point by the line's angle, so it stays perpendicular to the line. For
        /// p1 (0,0), p2 (100,0), lineSize 3 and DimSize 5 the angle is 0 and the ticks are
        /// (103,-12)-(103,17) and (-3,-12)-(-3,17).
        /// </summary>
        public static System.Collections.Generic.List<System.Windows.Media.LineGeometry> DimAllow(
            System.Windows.Point p1, System.Windows.Point p2, double lineSize, double DimSize)
        {
            System.Collections.Generic.List<System.Windows.Media.LineGeometry> ResultList =
                new System.Collections.Generic.List<System.Windows.Media.LineGeometry>();

            // 화살표 기울기 각도 
            double angle = System.Math.Atan2(p2.Y - p1.Y, p2.X - p1.X) * 180 / System.Math.PI;

            // Built axis-aligned first; the RotateTransform then turns it, so a line pointing
            // straight down (angle 90) gets horizontal ticks.
            System.Windows.Media.LineGeometry lineTemp1 = new System.Windows.Media.LineGeometry();
            lineTemp1.StartPoint = new System.Windows.Point(p2.X + lineSize, p2.Y - (lineSize * 4));
            lineTemp1.EndPoint = new System.Windows.Point(p2.X + lineSize, p2.Y + (lineSize * 4) + DimSize);
            System.Windows.Media.RotateTransform rTransform1 = new System.Windows.Media.RotateTransform();
            rTransform1.Angle = angle;
            rTransform1.CenterX = p2.X;
            rTransform1.CenterY = p2.Y;
            lineTemp1.Transform = rTransform1;
            ResultList.Add(lineTemp1);

            // Shifted by lineSize the other way, so after rotation both ticks sit just outside the
            // two ends of the segment.
            System.Windows.Media.LineGeometry lineTemp2 = new System.Windows.Media.LineGeometry();
            lineTemp2.StartPoint = new System.Windows.Point(p1.X - lineSize, p1.Y - (lineSize * 4));
            lineTemp2.EndPoint = new System.Windows.Point(p1.X - lineSize, p1.Y + (lineSize * 4) + DimSize);
            System.Windows.Media.RotateTransform rTransform2 = new System.Windows.Media.RotateTransform();
            rTransform2.Angle = angle;
            rTransform2.CenterX = p1.X;
            rTransform2.CenterY = p1.Y;
            lineTemp2.Transform = rTransform2;
            ResultList.Add(lineTemp2);

            return ResultList;
        }

        /// <summary>
        /// Shares the PathData reference rather than copying the geometry.
        /// </summary>
        public override void ApplyOverViewData()
        {
            OverViewPathData = PathData;
        }

        /// <summary>
        /// Rebuilds all geometry from StartPoint, EndPoint, LineSize, DimSize, Interval, DashSize
        /// and LineStyleSet, and writes the dash pattern straight to Base_LinePath.
        /// </summary>
        private void SetLinePath()
        {
            // Builds the template if it has not been built yet; if it has, this call changes
            // nothing.
            this.ApplyTemplate();

            // 점선 디자인 
            if (DashSize != null)
            {
                // Cleared first so repeated rebuilds do not append the dash pattern again.
                Base_LinePath.StrokeDashArray.Clear();
                // 점선 넓이설정 
                foreach (var dashitem in DashSize)
                {
                    Base_LinePath.StrokeDashArray.Add(dashitem);
                }
                // 점선 넓이 셋팅 
                Base_LinePath.StrokeDashCap = System.Windows.Media.PenLineCap.Square;
            }

            {
                // Main segment as a PathGeometry; only CancelLine publishes it, while the other
                // styles use instanceGroup plus connectorGeometry.
                System.Windows.Media.PathFigure pFigure = new System.Windows.Media.PathFigure();
                pFigure.StartPoint = StartPoint;
                System.Windows.Media.LineSegment pLineSegment = new System.Windows.Media.LineSegment();
                pLineSegment.Point = EndPoint;
                pFigure.Segments.Add(pLineSegment);

                System.Windows.Media.PathGeometry pPathGeometry = new System.Windows.Media.PathGeometry();
                pPathGeometry.Figures = new System.Windows.Media.PathFigureCollection();
                pPathGeometry.Figures.Add(pFigure);

                // Drops arrowheads and ticks left from the previous rebuild or the previous style.
                instanceGroup.Children.Clear();
                {
                    switch (this.LineStyleSet)
                    {
                        // ArrowLine adds DrawArrow with (StartPoint, EndPoint) only; TwinLine and
                        // DimLine also add the reversed argument order.
                        case Common.LineStyleSet.ArrowLine:
                            {
                                instanceGroup.Children.Add(Common.DrawSet.DrawArrow(StartPoint, EndPoint, LineSize));
                            }
                            break;
                        case Common.LineStyleSet.TwinLine:
                            {
                                instanceGroup.Children.Add(Common.DrawSet.DrawArrow(StartPoint, EndPoint, LineSize));
                                instanceGroup.Children.Add(Common.DrawSet.DrawArrow(EndPoint, StartPoint, LineSize));
                            }
                            break;
                        // Two perpendicular ticks from DimAllow plus arrowheads for both argument
                        // orders.
                        case Common.LineStyleSet.DimLine:
                            {
                                System.Collections.Generic.List<System.Windows.Media.LineGeometry> DimLines =
                                    DimAllow(StartPoint, EndPoint, LineSize, DimSize);
                                instanceGroup.Children.Add(DimLines[0]);
                                instanceGroup.Children.Add(DimLines[1]);
                                instanceGroup.Children.Add(Common.DrawSet.DrawArrow(StartPoint, EndPoint, LineSize));
                                instanceGroup.Children.Add(Common.DrawSet.DrawArrow(EndPoint, StartPoint, LineSize));

                            }
                            break;
                        // Two parallel strokes: the main segment and a copy shifted by Interval
                        // across the line's dominant direction.
                        case Common.LineStyleSet.CancelLine:
                            {
                                System.Windows.Media.PathFigure pFigure2 = new System.Windows.Media.PathFigure();
                                System.Windows.Media.LineSegment pLineSegment2 = new System.Windows.Media.LineSegment();

                                // These differences of the absolute coordinates decide whether the
                                // line counts as mostly horizontal or mostly vertical.
                                double StartXtoEndX =
                                    System.Math.Abs(System.Math.Abs(StartPoint.X) - System.Math.Abs(EndPoint.X));
                                double StartYtoEndY =
                                    System.Math.Abs(System.Math.Abs(StartPoint.Y) - System.Math.Abs(EndPoint.Y));

                                // Mostly horizontal: the copy moves by Interval along Y. For
                                // (0,0)-(100,20) with Interval 10 the copy runs (0,10)-(100,30); a
                                // tie takes the else branch and shifts along X.
                                if (StartXtoEndX > StartYtoEndY)
                                {
                                    pFigure2.StartPoint = new System.Windows.Point(StartPoint.X, StartPoint.Y + Interval);
                                    pLineSegment2.Point = new System.Windows.Point(EndPoint.X, EndPoint.Y + Interval);
                                }
                                else
                                {
                                    pFigure2.StartPoint = new System.Windows.Point(StartPoint.X + Interval, StartPoint.Y);
                                    pLineSegment2.Point = new System.Windows.Point(EndPoint.X + Interval, EndPoint.Y);
                                }

                                pFigure2.Segments.Add(pLineSegment2);
                                pPathGeometry.Figures.Add(pFigure2);
                                // Assigning pPathGeometry here is what makes the check after the
                                // switch skip the connector step.
                                PathData = pPathGeometry;
                                OverViewPathData = PathData;
                            }
                            break;
                    }
                }
                // 점선그리기 
                if (PathData != pPathGeometry)
                {
                    // Reached for every style except CancelLine, because pPathGeometry is new on
                    // each call and only CancelLine assigned it; SingleLine has no case, so its
                    // geometry is this connector alone.
                    connectorGeometry.StartPoint = new System.Windows.Point(StartPoint.X, StartPoint.Y);
                    connectorGeometry.EndPoint = new System.Windows.Point(EndPoint.X, EndPoint.Y);
                    instanceGroup.Children.Add(connectorGeometry);
                    PathData = instanceGroup;
                    OverViewPathData = PathData;
                }
            }
        }

        /// <summary>
        /// Called with the current pointer position while the line is being drawn. The style
        /// follows ControlType; any other ControlType leaves LineStyleSet unchanged.
        /// </summary>
        public override void OnCreatingMouseMove(System.Windows.Point pt, bool bAxisLocked, bool bShiftKeyPressed)
        {
            if (this.ControlType == Controls.Common.ControlType.DimLine)
                LineStyleSet = Common.LineStyleSet.DimLine;
            else if (this.ControlType == Controls.Common.ControlType.TwinLine)
                LineStyleSet = Common.LineStyleSet.TwinLine;
            else if (this.ControlType == Controls.Common.ControlType.ArrowLine)
                LineStyleSet = Common.LineStyleSet.ArrowLine;
            else if (this.ControlType == Controls.Common.ControlType.CancelLine)
                LineStyleSet = Common.LineStyleSet.CancelLine;
            else if (this.ControlType == Controls.Common.ControlType.SingleLine)
                LineStyleSet = Common.LineStyleSet.SingleLine;
            EndPoint = pt;

            var newEnd = EndPoint;
            // returnAngle takes newEnd by reference and gives the comment angle; its adjusted end
            // point is kept only when the axis is locked or Shift is held, otherwise the raw
            // pointer position stays.
            CommentAngle = returnAngle(StartPoint, ref newEnd, bShiftKeyPressed);

            if (bAxisLocked || bShiftKeyPressed)
            {
                EndPoint = newEnd;
            }

            // A new list is assigned so PointValueChanged fires; afterwards PointSet holds exactly
            // the two endpoints.
            PointSet = new System.Collections.Generic.List<System.Windows.Point>
            {
                StartPoint,
                EndPoint,
            };
        }

        /// <summary>
        /// Moves the control point that getNearPoint picks by (dx, dy). The moved point replaces
        /// every entry that equals pt exactly, so nothing changes unless pt is one of the stored
        /// points. UpdateControl then pushes the list back into StartPoint and EndPoint, since
        /// editing the list in place raises no property change.
        /// </summary>
        public override void OnMoveCtrlPoint(System.Windows.Point pt, double dx, double dy)
        {
            var nearPoint = getNearPoint(this.PointSet, pt);
            nearPoint.X = nearPoint.X + dx;
            nearPoint.Y = nearPoint.Y + dy;

            for (int i = 0; i < PointSet.Count; i++)
            {
                if (pt.Equals(PointSet[i]))
                {
                    PointSet[i] = nearPoint;
                }
            }
            UpdateControl();
        }
        #endregion

        /// <summary>
        /// Bounding box of the two endpoints only; arrowheads, ticks and the CancelLine offset
        /// stroke can lie outside it. For (100,50)-(20,80) it is x 20, y 50, width 80, height 30.
        /// </summary>
        public override System.Windows.Rect ItemRect
        {
            get
            {
                
                var minX = System.Math.Min(StartPoint.X, EndPoint.X);
                var minY = System.Math.Min(StartPoint.Y, EndPoint.Y);
                var maxX = System.Math.Max(StartPoint.X, EndPoint.X);
                var maxY = System.Math.Max(StartPoint.Y, EndPoint.Y);
                return new System.Windows.Rect(new System.Windows.Point(minX, minY), new System.Windows.Point(maxX, maxY));
              
            }
        }

        // 코멘트 발행(JSON 시리얼)
        public override string Serialize()
        {
            // The transfer object is disposed once the string has been built.
            using (var LineControlObj = new S_LineControl())
            {
                // Always written as a zero offset.
                LineControlObj.TransformPoint = "0|0";
                LineControlObj.PointSet = PointSet;
                // LineSize is written as text; FromString splits it and parses the first entry
                // back.
                LineControlObj.SizeSet = string.Format("{0}", this.LineSize);
                LineControlObj.LineStyleSet = LineStyleSet;
                // Written as the Color's #AARRGGBB text; FromString does not read it back and
                // takes its brush argument instead.
                LineControlObj.StrokeColor = this.StrokeColor.Color.ToString();
                LineControlObj.StartPoint = StartPoint;
                LineControlObj.EndPoint = EndPoint;
                LineControlObj.UserID = UserID;
                LineControlObj.Opac = Opacity;
                LineControlObj.DashSize = DashSize;
                LineControlObj.Interval = Interval;
                LineControlObj.DimSize = DimSize;
                LineControlObj.Name = this.GetType().Name;
                LineControlObj.Memo = Memo;

                // The JSON text is compressed by the helper and prefixed with the literal |DZ|.
                return "|DZ|" + MarkupToPDF.Serialize.Core.JsonSerializerHelper.CompressString(MarkupToPDF.Serialize.Core.JsonSerializerHelper.JsonSerialize(LineControlObj));
            }
        }
        // 코멘트 해석(JSON 디시리얼)
        public static LineControl FromString(string str, System.Windows.Media.SolidColorBrush brush, string sProjectNo)
        {
            // Builds a control from JSON text; the stroke color comes from the brush argument and
            // the line width from the first entry of SizeSet.
            LineControl control = null;

            using (var obj = MarkupToPDF.Serialize.Core.JsonSerializerHelper.JsonDeserialize<MarkupToPDF.Serialize.S_Control.S_LineControl>(str))
            {
                // delimiterChars2 comes from the MathSet static import; empty entries are dropped,
                // and an empty result makes First() throw.
                var sizes = obj.SizeSet.Split(delimiterChars2, System.StringSplitOptions.RemoveEmptyEntries);

                // Properties are set before any template exists, so the change callbacks skip
                // drawing; the geometry appears when the control is templated and OnApplyTemplate
                // runs.
                control = new LineControl()
                {
                    LineStyleSet = obj.LineStyleSet,
                    StartPoint = obj.StartPoint,
                    DimSize = obj.DimSize,
                    EndPoint = obj.EndPoint,
                    DashSize = obj.DashSize,
                    Interval = obj.Interval,
                    PointSet = obj.PointSet,
                    Opacity = obj.Opac,
                    StrokeColor = brush,
                    UserID = obj.UserID,
                    Memo = obj.Memo,
                    LineSize = System.Convert.ToDouble(sizes.First()),
                };
            }

            return control;
        }
    }
}
