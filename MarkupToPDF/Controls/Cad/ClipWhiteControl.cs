/*
 * Draws a four-cornered outline, white by default, from four corner points and keeps that outline
 * in step with the control's properties. The corner, dash, paint, mouse-mode and angle dependency
 * properties report changes to PointValueChanged or AngleValueChanged. Those callbacks rebuild the
 * geometry through SetRectPath, but only once OnApplyTemplate has found the PART_RectPath element;
 * before that they do nothing, and OnApplyTemplate does the first build. While the user drags,
 * OnCreatingMouseMove derives the two remaining corners from StartPoint and the mouse point,
 * stores all four in PointSet, and UpdateControl copies them back into the corner properties.
 * Serialize writes the state as compressed JSON behind a "|DZ|" marker, and FromString builds a
 * new control from a deserialized object.
 */
using Svg2Xaml;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Shapes;
using System.IO;
using System.ComponentModel;
using MarkupToPDF.Controls.Common;
using MarkupToPDF.Common;
using MarkupToPDF.Serialize.Core;

namespace MarkupToPDF.Controls.Cad
{
    /// <summary>
    /// 코멘트 컨트롤 
    /// </summary>
    public class ClipWhiteControl : CommentUserInfo, IDisposable, INotifyPropertyChanged, IMarkupCommonData, IShapeControl, IPath, IDashControl
    {
        /// <summary>
        /// Holds the template's PART_RectPath element. It stays null until OnApplyTemplate finds
        /// it, and while it is null the change callbacks skip rebuilding and SetRectPath does
        /// nothing.
        /// </summary>
        public  System.Windows.Shapes.Path Base_RectPath { get; set; }

        /// <summary>
        /// Name that OnApplyTemplate looks up in the control template. If the template has no Path
        /// with this name, no geometry is ever drawn.
        /// </summary>
        private const string PART_RectPath = "PART_RectPath";

        public static readonly DependencyProperty UserIDProperty = DependencyProperty.Register("UserID", typeof(string), typeof(ClipWhiteControl), new PropertyMetadata(null));

        /// <summary>
        /// A change of mouse mode also goes through PointValueChanged, so it rebuilds the geometry
        /// even though SetRectPath never reads the mode.
        /// </summary>
        public static readonly DependencyProperty mousemodeProperty = DependencyProperty.Register("mousemode", typeof(MouseMode), typeof(ClipWhiteControl), new PropertyMetadata(MouseMode.None, PointValueChanged));
        public MouseMode mousemode
        {
            get { return (MouseMode)GetValue(mousemodeProperty); }
            set
            {
                SetValue(mousemodeProperty, value);
                this.OnPropertyChanged("mousemode");
            }
        }


        public static readonly DependencyProperty IsSelectedProperty = DependencyProperty.Register("IsSelected", typeof(bool), typeof(ClipWhiteControl), new FrameworkPropertyMetadata(false, IsSelectedChanged));

        /// <summary>
        /// The default ClipWhite is what lets SetRectPath clear the fill for PaintSet.None; any
        /// other control type skips that branch.
        /// </summary>
        public static readonly DependencyProperty ControlTypeProperty = DependencyProperty.Register("ControlType", typeof(ControlType), typeof(ClipWhiteControl), new FrameworkPropertyMetadata(ControlType.ClipWhite));

        /// <summary>
        /// Stroke and fill both default to white, and FromString also sets both to white.
        /// </summary>
        public static readonly DependencyProperty StrokeColorProperty = DependencyProperty.Register("StrokeColor", typeof(SolidColorBrush), typeof(ClipWhiteControl), new PropertyMetadata(new SolidColorBrush(Colors.White)));


        /// <summary>
        /// The default width is 3.0. Serialize writes it as text into SizeSet, and FromString reads
        /// back the first entry.
        /// </summary>
        public static readonly DependencyProperty LineSizeProperty = DependencyProperty.Register("LineSize", typeof(double), typeof(ClipWhiteControl), new PropertyMetadata(3.0));


        /// <summary>
        /// A new dash pattern rebuilds the path, which copies these values into the Path's
        /// StrokeDashArray. WPF measures dashes in multiples of the stroke thickness, so the
        /// default {1,1} gives equal dash and gap.
        /// </summary>
        public static readonly DependencyProperty DashSizeProperty = DependencyProperty.Register("DashSize", typeof(DoubleCollection), typeof(ClipWhiteControl), new PropertyMetadata(new DoubleCollection() { 1, 1 }, PointValueChanged));



        /// <summary>
        /// Holds the geometry that SetRectPath builds; OverViewPathData receives the same object
        /// through ApplyOverViewData.
        /// </summary>
        public static readonly DependencyProperty PathDataProperty = DependencyProperty.Register("PathData", typeof(Geometry), typeof(ClipWhiteControl), new PropertyMetadata(null));

        public static readonly DependencyProperty OverViewPathDataProperty = DependencyProperty.Register("OverViewPathData", typeof(Geometry), typeof(ClipWhiteControl), new PropertyMetadata(null));

        /// <summary>
        /// With the default None, a new control is drawn unfilled once SetRectPath runs.
        /// </summary>
        public static readonly DependencyProperty PaintProperty = DependencyProperty.Register("Paint", typeof(PaintSet), typeof(ClipWhiteControl), new PropertyMetadata(PaintSet.None, PointValueChanged));


        public static readonly DependencyProperty FillColorProperty = DependencyProperty.Register("FillColor", typeof(SolidColorBrush), typeof(ClipWhiteControl), new PropertyMetadata(new SolidColorBrush(Colors.White)));
        /// <summary>
        /// CanvasX and CanvasY share OnSetCansvasChanged, which places the control at SetPoint
        /// rather than at these values.
        /// </summary>
        public static readonly DependencyProperty CanvasXProperty = DependencyProperty.Register("CanvasX", typeof(double), typeof(ClipWhiteControl), new PropertyMetadata(0.0, OnSetCansvasChanged));

        public static readonly DependencyProperty CanvasYProperty = DependencyProperty.Register("CanvasY", typeof(double), typeof(ClipWhiteControl), new PropertyMetadata(0.0, OnSetCansvasChanged));


        /// <summary>
        /// Each of the five point properties rebuilds the path on change. SetRectPath reads only
        /// Start, LeftBottom, End and TopRight; SetPoint positions the control on the canvas, and
        /// OriginPoint is not read in this class.
        /// </summary>
        public static readonly DependencyProperty TopRightPointProperty = DependencyProperty.Register("TopRightPoint", typeof(Point), typeof(ClipWhiteControl), new PropertyMetadata(new Point(0.0, 0.0), PointValueChanged));
        public static readonly DependencyProperty LeftBottomPointProperty = DependencyProperty.Register("LeftBottomPoint", typeof(Point), typeof(ClipWhiteControl), new PropertyMetadata(new Point(0.0, 0.0), PointValueChanged));
        public static readonly DependencyProperty StartPointProperty = DependencyProperty.Register("StartPoint", typeof(Point), typeof(ClipWhiteControl), new PropertyMetadata(new Point(0.0, 0.0), PointValueChanged));
        public static readonly DependencyProperty SetPointProperty = DependencyProperty.Register("SetPoint", typeof(Point), typeof(ClipWhiteControl), new PropertyMetadata(new Point(0.0, 0.0), PointValueChanged));
        public static readonly DependencyProperty OriginPointProperty = DependencyProperty.Register("OriginPoint", typeof(Point), typeof(ClipWhiteControl), new PropertyMetadata(new Point(0.0, 0.0), PointValueChanged));

        /// <summary>
        /// Backs CommentAngle under the registered name "Angle". A change rebuilds the path, but
        /// SetRectPath never reads the angle, so the geometry does not rotate.
        /// </summary>
        public static readonly DependencyProperty AngleProperty = DependencyProperty.Register("Angle", typeof(double), typeof(ClipWhiteControl), new PropertyMetadata(0.0, AngleValueChanged));
        public static readonly DependencyProperty PointSetProperty = DependencyProperty.Register("PointSet", typeof(List<Point>), typeof(ClipWhiteControl), new PropertyMetadata(new List<Point>()));

        public static readonly DependencyProperty EndPointProperty = DependencyProperty.Register("EndPoint", typeof(Point), typeof(ClipWhiteControl), new PropertyMetadata(new Point(0.0, 0.0), PointValueChanged));

        static ClipWhiteControl()
        {
            // Points WPF to the default style keyed by this type, which supplies the template
            // containing PART_RectPath.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ClipWhiteControl), new FrameworkPropertyMetadata(typeof(ClipWhiteControl)));
        }

        public ClipWhiteControl()
        {
        }
     
        /// <summary>
        /// 그려지는 위치 지정 
        /// </summary>
        public Point SetPoint
        {
            get { return (Point)GetValue(SetPointProperty); }
            set
            {
                SetValue(SetPointProperty, value);
                this.OnPropertyChanged("SetPoint");
            }
        }
        /// <summary>
        /// 원점 위치 
        /// </summary>
        public Point OriginPoint
        {
            get { return (Point)GetValue(OriginPointProperty); }
            set
            {
                SetValue(OriginPointProperty, value);
                this.OnPropertyChanged("OriginPoint");
            }
        }
        /// <summary>
        /// path geometry start point 
        /// </summary>
        public Point StartPoint
        {
            get { return (Point)GetValue(StartPointProperty); }
            set
            {
                SetValue(StartPointProperty, value);
                this.OnPropertyChanged("StartPoint");
            }
        }
        /// <summary>
        /// path geometry  point 
        /// </summary>
        public Point TopRightPoint
        {
            get { return (Point)GetValue(TopRightPointProperty); }
            set
            {
                SetValue(TopRightPointProperty, value);
                this.OnPropertyChanged("TopRightPoint");
            }
        }
        /// <summary>
        ///  path geometry point 
        /// </summary>
        public Point LeftBottomPoint
        {
            get { return (Point)GetValue(LeftBottomPointProperty); }
            set
            {
                SetValue(LeftBottomPointProperty, value);
                this.OnPropertyChanged("LeftBottomPoint");
            }
        }
        /// <summary>
        /// path geometry point 
        /// </summary>
        public Point EndPoint
        {
            get { return (Point)GetValue(EndPointProperty); }
            set
            {
                SetValue(EndPointProperty, value);
                this.OnPropertyChanged("EndPoint");
            }
        }


        /// <summary>
        /// 선택 여부 
        /// </summary>
        public override bool IsSelected
        {
            get { return (bool)GetValue(IsSelectedProperty); }
            set
            {
                SetValue(IsSelectedProperty, value);
                this.OnPropertyChanged("IsSelected");
            }
        }

        /// <summary>
        /// 컨트롤의 타입 
        /// </summary>
        public override ControlType ControlType
        {
            get { return (ControlType)GetValue(ControlTypeProperty); }
            set
            {
                SetValue(ControlTypeProperty, value);
                this.OnPropertyChanged("ControlType");
            }
        }

        public List<Point> PointSet
        {
            get { return (List<Point>)GetValue(PointSetProperty); }
            set { SetValue(PointSetProperty, value); }

        }

        /// <summary>
        /// 스트로크 컬러 
        /// </summary>
        public override SolidColorBrush StrokeColor
        {
            get { return (SolidColorBrush)GetValue(StrokeColorProperty); }
            set
            {
                SetValue(StrokeColorProperty, value);
                this.OnPropertyChanged("StrokeColor");
            }
        }
        /// <summary>
        /// 라인의  굵기 
        /// </summary>
        public double LineSize
        {
            get { return (double)GetValue(LineSizeProperty); }
            set
            {
                SetValue(LineSizeProperty, value);
                this.OnPropertyChanged("LineSize");
            }
        }

        /// <summary>
        /// 그려지는 X 
        /// </summary> 
        public double CanvasX
        {
            get => (double)GetValue(CanvasXProperty);
            set
            {
                // The value is written and PropertyChanged raised only when it differs, so
                // assigning an equal value sends no notification.
                if (CanvasX != value)
                {
                    SetValue(CanvasXProperty, value);
                    this.OnPropertyChanged("CanvasX");
                }
            }
        }
        public double CanvasY
        {
            get => (double)GetValue(CanvasYProperty);
            set
            {
                if (CanvasY != value)
                {
                    SetValue(CanvasYProperty, value);
                    this.OnPropertyChanged("CanvasY");
                }
            }
        }
        /// <summary>
        /// 스몰 패스 데이터 
        /// </summary>
        public Geometry PathData
        {
            get { return (Geometry)GetValue(PathDataProperty); }
            set
            {
                SetValue(PathDataProperty, value);
                this.OnPropertyChanged("PathData");
            }
        }
        /// <summary>
        /// 오버 뷰에서 그려지는 공유 패스 데이터 
        /// </summary>
        public Geometry OverViewPathData
        {
            get { return (Geometry)GetValue(OverViewPathDataProperty); }
            set
            {
                SetValue(OverViewPathDataProperty, value);
                this.OnPropertyChanged("OverViewPathData");
            }
        }

        /// <summary>
        /// 선 대쉬 사이즈 
        /// </summary>
        public DoubleCollection DashSize
        {
            get => (DoubleCollection)GetValue(DashSizeProperty);
            set
            {
                // This compares by reference: a different collection holding the same numbers
                // still counts as a change. Unlike most setters here, no PropertyChanged is
                // raised; the rebuild comes from the registered callback.
                if (DashSize != value)
                {
                    SetValue(DashSizeProperty, value);
                }
            }
        }

        /// <summary>
        /// 그리기 타입 설정 
        /// </summary>
        public PaintSet Paint
        {
            get => (PaintSet)GetValue(PaintProperty);
            set
            {
                // No PropertyChanged is raised here; the path rebuild comes from
                // PointValueChanged, which is registered on PaintProperty.
                if (Paint != value)
                {
                    SetValue(PaintProperty, value);
                }
            }
        }
        public SolidColorBrush FillColor
        {
            get { return (SolidColorBrush)GetValue(FillColorProperty); }
            set
            {
                SetValue(FillColorProperty, value);
                this.OnPropertyChanged("FillColor");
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


        /// <summary>
        /// 유저 아이디 
        /// </summary>
        public string UserID
        {
            get { return (string)GetValue(UserIDProperty); }
            set
            {
                if (UserID != value)
                {
                    SetValue(UserIDProperty, value);
                    this.OnPropertyChanged("UserID");
                }
            }
        }


        #region 콜백 함수

        /// <summary>
        /// 캔버스 좌표가 바뀌었을 때 처리 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public static void OnSetCansvasChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {

            ClipWhiteControl ctrl = (ClipWhiteControl)sender;

            // Placement is read from SetPoint, so SetPoint must already hold the wanted position
            // when CanvasX or CanvasY changes.
            if (e.OldValue != e.NewValue && ctrl != null)
            {
                ctrl.SetValue(e.Property, e.NewValue);

                Canvas.SetLeft(ctrl, ctrl.SetPoint.X);
                Canvas.SetTop(ctrl, ctrl.SetPoint.Y);

            }

        }

        /// <summary>
        /// 패스 데이터 업데이트 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public static void OnUpdateChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            var ctrl = (ClipWhiteControl)sender;

            // Stores the new value and rebuilds the geometry, the same steps PointValueChanged
            // takes, but without its check on Base_RectPath.
            if (e.OldValue != e.NewValue && ctrl != null)
            {
                ctrl.SetValue(e.Property, e.NewValue);
                ctrl.SetRectPath();


            }
        }
        public static void AngleValueChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            var ctrl = (ClipWhiteControl)sender;

            // Skipped until the template part is found; OnApplyTemplate later builds the path with
            // whatever angle is current by then.
            if (e.OldValue != e.NewValue && ctrl.Base_RectPath != null)
            {
                ctrl.SetValue(e.Property, e.NewValue);

                ctrl.SetRectPath();
            }
        }

        /// <summary>
        /// 선택 여부 변경
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public static void IsSelectedChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
        }

        public static void PointValueChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            var ctrl = (ClipWhiteControl)sender;
            // Point changes made before the template is applied are not lost: OnApplyTemplate
            // calls SetRectPath with the values current at that time.
            if (e.OldValue != e.NewValue && ctrl.Base_RectPath != null)
            {
                ctrl.SetValue(e.Property, e.NewValue);
                ctrl.SetRectPath();
            }
        }

        #endregion 콜백 함수 


        #region 함수 



        /// <summary>
        /// 클립화이트 패스 매 
        /// </summary>
        public void SetRectPath()
        {
            // Ensures the template has been applied, so Base_RectPath can be set before it is
            // tested. Once the template is in place, this call changes nothing.
            ApplyTemplate();
            if (Base_RectPath != null)
            {
                // Clearing before copying keeps repeated rebuilds from appending the pattern
                // again; without it, {1,1} would grow to {1,1,1,1} on the second call.
                Base_RectPath.StrokeDashArray.Clear();

                if (DashSize != null)
                {

                    foreach (double item in DashSize)
                    {
                        Base_RectPath.StrokeDashArray.Add(item);
                    }
                    // Square caps are applied only when a dash pattern is present.
                    Base_RectPath.StrokeDashCap = PenLineCap.Square;

                }


                // IsClosed joins the last point back to the first. IsFilled keeps its default of
                // true unless the PaintSet.None branch below turns it off.
                PathFigure figure = new PathFigure() { IsClosed = true };

                // Only a ClipWhite control with Paint None gets its fill colour cleared and an
                // unfilled figure. Any other Paint value leaves FillColor as it is and the figure
                // filled.
                if (ControlType == ControlType.ClipWhite)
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
                // The corners are traced Start, LeftBottom, End, TopRight and back to Start, the
                // same order PointSet stores them. For example, Start (10,20) and End (50,80) give
                // LeftBottom (10,80) and TopRight (50,20). The path then runs down the left edge,
                // along the bottom, up the right edge and back along the top.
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
                // A new PathGeometry is built on every call, so PathData always receives a new
                // object.
                PathGeometry geometry = new PathGeometry();
                geometry.Figures = new PathFigureCollection();
                geometry.Figures.Add(figure);


                // Only PaintSet.None leaves the box without a fill colour.
                if (Paint == PaintSet.None) FillColor = null;
                // PathData is assigned only after the figure is complete.
                PathData = geometry;
                // Copies the same geometry object into OverViewPathData.
                ApplyOverViewData();

            }
        }

        public override void ApplyOverViewData()
        {
            // Shares the geometry object rather than building a second one.
            OverViewPathData = PathData;
        }


        /// <summary>
        /// 템플릿 만들 때 리스폰스 
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // The `as` cast gives null if the part is missing or is not a Path; in that case
            // nothing is built.
            Base_RectPath = GetTemplateChild(PART_RectPath) as System.Windows.Shapes.Path;
            if (Base_RectPath != null)
            {
                // The first build happens here. It covers properties set before the template
                // existed, such as those set in FromString's object initializer.
                SetRectPath();
                // Requests keyboard focus for the path element.
                Base_RectPath.Focus();


            }
        }



        public override void UpdateControl()
        {
            // Needs at least four entries in PointSet, in the order Start, LeftBottom, End,
            // TopRight; with fewer, indexing throws ArgumentOutOfRangeException. Each assignment
            // that changes a value rebuilds the path through PointValueChanged, so one call can
            // rebuild it up to four times.
            StartPoint = new Point(PointSet[0].X, PointSet[0].Y);
            LeftBottomPoint = new Point(PointSet[1].X, PointSet[1].Y);
            EndPoint = new Point(PointSet[2].X, PointSet[2].Y);
            TopRightPoint = new Point(PointSet[3].X, PointSet[3].Y);
        }
        private void OnPropertyChanged(string name)
        {
            // With no subscribers the event is null and nothing is raised.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(name));
            }
        }



        // 클립 화이트 변경 
        public void ChangePaint(PaintSet state)
        {
            // The Paint setter already triggers a rebuild when the value changes and the template
            // is present. The explicit call also rebuilds when the value is unchanged.
            Paint = state;
            SetRectPath();
        }


        #endregion 함수

        // 변경 이벤트 핸들러
        public event PropertyChangedEventHandler PropertyChanged;

        public void Dispose()
        {
            // Only drops the reference to the template part; while it stays null, the callbacks
            // and SetRectPath skip rebuilding.
            Base_RectPath = null;
        }

        public override void OnCreatingMouseMove(Point pt, bool bAxisLocked, bool bShiftKeyPressed)
        {
            // With Shift held, EndPoint comes from GetSquareEndPoint; otherwise it follows the
            // mouse point exactly.
            EndPoint = bShiftKeyPressed ? GetSquareEndPoint(StartPoint, pt) : pt;


            // The other two corners mix the start and end coordinates. Start (10,20) with mouse
            // (50,80) gives LeftBottom (10,80) and TopRight (50,20). Dragging from (50,80) to
            // (10,20) gives LeftBottom (50,20), so the names match the positions only for a
            // down-right drag.
            LeftBottomPoint = new Point(StartPoint.X, EndPoint.Y);
            TopRightPoint = new Point(EndPoint.X, StartPoint.Y);
            // PointSet is replaced with a new list rather than added to, because the registered
            // default list is one object shared by every instance. The order Start, LeftBottom,
            // End, TopRight is the order UpdateControl and SetRectPath rely on.
            PointSet = new List<Point>()
            {
                StartPoint,LeftBottomPoint,EndPoint,TopRightPoint
            };

            // Copies the list back into the same four corner properties, keeping PointSet and
            // those properties in step.
            UpdateControl();

        }


        public override Rect ItemRect
        {
            get
            {
                // The bounds come from StartPoint and EndPoint only, normalized so width and
                // height are never negative. For example, Start (50,80) and End (10,20) give x 10,
                // y 20, width 40 and height 60.
                double minLeft = Math.Min(this.StartPoint.X, this.EndPoint.X);
                double minTop = Math.Min(this.StartPoint.Y, this.EndPoint.Y);
                double maxRight = Math.Max(this.StartPoint.X, this.EndPoint.X);
                double maxBottom = Math.Max(this.StartPoint.Y, this.EndPoint.Y);

                return new Rect(new Point(minLeft, minTop), new Point(maxRight, maxBottom));
            }
        }


        /// <summary>
        /// 직렬화
        /// </summary>
        /// <returns></returns>
        public override string Serialize()
        {
            using (MarkupToPDF.Serialize.S_Control.S_ClipWhiteControl serObj = new MarkupToPDF.Serialize.S_Control.S_ClipWhiteControl())
            {
                // TransformPoint is always written as "0|0". SizeSet holds LineSize as text; a
                // size of 3 gives "3".
                serObj.TransformPoint = "0|0";
                serObj.SizeSet = $"{this.LineSize}";

                serObj.PaintState = this.Paint;
                serObj.PointSet = this.PointSet;
                // Color.ToString gives the #AARRGGBB hex form, so white becomes "#FFFFFFFF".
                serObj.StrokeColor = StrokeColor.Color.ToString();
                // FillColor is left out when null, which it is after SetRectPath with PaintSet.None.
                if (FillColor != null)
                {
                    serObj.FillColor = FillColor.Color.ToString();
                }

                serObj.StartPoint = this.StartPoint;
                serObj.UserID = UserID;
                serObj.EndPoint = this.EndPoint;
                serObj.LB = this.LeftBottomPoint;
                serObj.TR = this.TopRightPoint;
                serObj.Angle = this.CommentAngle;
                serObj.DashSize = this.DashSize;
                serObj.Opac = this.Opacity;
                // Records the runtime type name, which is "ClipWhiteControl" for this class.
                serObj.Name = this.GetType().Name;
                serObj.Memo = this.Memo;

                // The JSON is compressed and prefixed with "|DZ|". The using block disposes serObj
                // after the string is built.
                return "|DZ|" + JsonSerializerHelper.CompressString(JsonSerializerHelper.JsonSerialize(serObj));
            }
        }
        /// <summary>
        /// 역직렬화
        /// </summary>
        /// <param name="str"></param>
        /// <param name="brush"></param>
        /// <param name="sProjectNo"></param>
        /// <returns></returns>
        public static ClipWhiteControl FromString(string str, SolidColorBrush brush, string sProjectNo)
        {
            // Reads the saved object from str with JsonDeserialize; serObj is disposed once the
            // new control has been built.
            using (MarkupToPDF.Serialize.S_Control.S_ClipWhiteControl serObj = JsonSerializerHelper.JsonDeserialize<MarkupToPDF.Serialize.S_Control.S_ClipWhiteControl>(str))
            {
                // SizeSet is split on delimiterChars2 with empty pieces dropped, and the first
                // piece becomes LineSize, so "3" gives 3.0. An empty SizeSet leaves no pieces, and
                // First then throws InvalidOperationException.
                string[] sizes = serObj.SizeSet.Split(delimiterChars2, StringSplitOptions.RemoveEmptyEntries);


                // These properties are set before any template is applied, so the change callbacks
                // skip rebuilding and the path is first built in OnApplyTemplate. Stroke and fill
                // are set to white rather than read from the saved colours. With PaintState None,
                // FillColor stays white until SetRectPath clears it.
                return new ClipWhiteControl()
                {

                    LineSize = Convert.ToDouble(sizes.First()),
                    Paint = serObj.PaintState,
                    StartPoint = serObj.StartPoint,
                    EndPoint = serObj.EndPoint,
                    CommentAngle = serObj.Angle,

                    StrokeColor = Brushes.White,
                    DashSize = serObj.DashSize,
                    Opacity = serObj.Opac,
                    LeftBottomPoint = serObj.LB,
                    TopRightPoint = serObj.TR,
                    PointSet = serObj.PointSet,
                    UserID = serObj.UserID,
                    FillColor = Brushes.White,
                    Memo = serObj.Memo

                };
            }
        }
    }
}
