/*
 * Draws a four-cornered symbol markup as a templated WPF control, keeping its corners in
 * StartPoint, LeftBottomPoint, EndPoint and TopRightPoint, mirrored in PointSet in that order.
 * OnCreatingMouseMove derives an axis-aligned box while dragging, OnMoveCtrlPoint reshapes one
 * corner, and UpdateControl copies PointSet back into the corner properties. SetSymPath turns the
 * corners into a closed path rotated by minus CommentAngle, sizes the Viewbox and positions the
 * control on its Canvas. Change callbacks redraw only once the template parts exist. Serialize and
 * FromString carry the state through S_SymControl as JSON.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Windows.Input;
using MarkupToPDF.Controls.Common;
using MarkupToPDF.Controls.Etc;
using MarkupToPDF.Serialize;
using MarkupToPDF.Serialize.Core;
using MarkupToPDF.Serialize.S_Control;
using MarkupToPDF.Common;
using System.ComponentModel;

namespace MarkupToPDF.Controls.Etc
{
    /// <summary>
    /// The control's style must supply a Path and a Viewbox under these names, because SetSymPath
    /// writes to both parts directly.
    /// </summary>
    [TemplatePart(Name = PART_SymPath, Type = typeof(Path))]
    [TemplatePart(Name = PART_ViewBox, Type = typeof(Viewbox))]
    public class SymControl : CommentUserInfo, IDisposable, INotifyPropertyChanged, IPath, IMarkupCommonData, IViewBox
    {
        public enum SymStyleSet { None = 0, Fill }
        private const string PART_ViewBox = "PART_ViewBox";
        private const string PART_SymPath = "PART_SymPath";

        #region Fields

        public static readonly DependencyProperty UserIDProperty;
        public static readonly DependencyProperty LineSizeProperty;
        public static readonly DependencyProperty StrokeColorProperty;
        public static readonly DependencyProperty PathDataProperty;
        public static readonly DependencyProperty EndPointProperty;
        public static readonly DependencyProperty StartPointProperty;
        public static readonly DependencyProperty TopRightPointProperty;
        public static readonly DependencyProperty LeftBottomPointProperty;
        /// <summary>
        /// PointSet holds the corners as Start, LeftBottom, End, TopRight, and UpdateControl reads
        /// indexes 0 to 3 in that order.
        /// </summary>
        public static readonly DependencyProperty PointSetProperty;
        public static readonly DependencyProperty AngleProperty;
        public static readonly DependencyProperty CenterXProperty;
        public static readonly DependencyProperty CenterYProperty;
        public static readonly DependencyProperty PaintProperty;
        public static readonly DependencyProperty IsSelectedProperty;
        public static readonly DependencyProperty ControlTypeProperty;

        /// <summary>
        /// Filled by OnApplyTemplate and cleared by Dispose; while Base_SymPath is null the change
        /// callbacks skip redrawing.
        /// </summary>
        public Viewbox Base_ViewBox = null;
        public Path Base_SymPath = null;
        #endregion

        #region Constructors

        static SymControl()
        {
            UserIDProperty = DependencyProperty.Register("UserID", typeof(String), typeof(SymControl), new PropertyMetadata(null));
            LineSizeProperty = DependencyProperty.Register("LineSize", typeof(Double), typeof(SymControl), new PropertyMetadata(1.0));
            // The default red brush is one instance held by the metadata, so every control that
            // never assigns StrokeColor shares it.
            StrokeColorProperty = DependencyProperty.Register("StrokeColor", typeof(SolidColorBrush), typeof(SymControl), new PropertyMetadata(new SolidColorBrush(Colors.Red)));
            PathDataProperty = DependencyProperty.Register("PathData", typeof(Geometry), typeof(SymControl), null);
            // Each corner, the angle and the center have a callback that redraws the path; Paint,
            // LineSize and StrokeColor have none, so changing them needs an explicit SetSymPath
            // call, as ChangePaint makes.
            EndPointProperty = DependencyProperty.Register("EndPoint", typeof(Point), typeof(SymControl), new PropertyMetadata(new Point(0, 0), PointValueChanged));
            StartPointProperty = DependencyProperty.Register("StartPoint", typeof(Point), typeof(SymControl), new PropertyMetadata(new Point(0, 0), PointValueChanged));
            TopRightPointProperty = DependencyProperty.Register("TopRightPoint", typeof(Point), typeof(SymControl), new PropertyMetadata(new Point(0, 0), TRPointValueChanged));
            LeftBottomPointProperty = DependencyProperty.Register("LeftBottomPoint", typeof(Point), typeof(SymControl), new PropertyMetadata(new Point(0, 0), LBPointValueChanged));
            // The default list object is created once in the metadata, so controls that never
            // assign PointSet see the same list.
            PointSetProperty = DependencyProperty.Register("PointSet", typeof(List<Point>), typeof(SymControl), new PropertyMetadata(new List<Point>()));
            // Angle backs both CommentAngle and AngleValue, so the two properties read the same
            // value.
            AngleProperty = DependencyProperty.Register("Angle", typeof(double), typeof(SymControl), new PropertyMetadata(0.0, AngleValueChanged));
            CenterXProperty = DependencyProperty.Register("CenterX", typeof(double), typeof(SymControl), new PropertyMetadata(0.0, OnCenterXYChanged));
            CenterYProperty = DependencyProperty.Register("CenterY", typeof(double), typeof(SymControl), new PropertyMetadata(0.0, OnCenterXYChanged));
            PaintProperty = DependencyProperty.Register("Paint", typeof(PaintSet), typeof(SymControl), new PropertyMetadata(PaintSet.None));
            IsSelectedProperty = DependencyProperty.Register("IsSelected", typeof(Boolean), typeof(SymControl), new FrameworkPropertyMetadata(false, IsSelectedChanged));
            ControlTypeProperty = DependencyProperty.Register("ControlType", typeof(ControlType), typeof(SymControl), new FrameworkPropertyMetadata(ControlType.Symbol));
            // Makes WPF look up the style keyed by this type, which has to carry the two named
            // template parts.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(SymControl), new FrameworkPropertyMetadata(typeof(SymControl)));

        }

        /// <summary>
        /// Only drops the template part references; afterwards the change callbacks stop redrawing.
        /// </summary>
        public void Dispose()
        {
            Base_SymPath = null;
            Base_ViewBox = null;
        }

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Only UserID, PathData and the four corner setters raise this; the other properties
        /// notify through the dependency property system alone.
        /// </summary>
        protected void RaisePropertyChanged(string propName)
        {
            // 변경된 속성 이름을 담은 이벤트 발생   
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propName));
        }
        /// <summary>
        /// Shared by StartPoint and EndPoint. The Base_SymPath check skips drawing until
        /// OnApplyTemplate has found the parts, so initializers such as FromString's can set
        /// corners before templating. SetValue writes back the value the property already holds,
        /// then SetSymPath rebuilds the geometry from all four corners.
        /// </summary>
        public static void PointValueChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            var obj = (SymControl)sender;
            if (e.OldValue != e.NewValue && obj.Base_SymPath != null)
            {
                obj.SetValue(e.Property, e.NewValue);

                obj.SetSymPath();
            }
        }
        /// <summary>
        /// Same redraw path as PointValueChanged, for TopRightPoint.
        /// </summary>
        public static void TRPointValueChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            var obj = (SymControl)sender;
            if (e.OldValue != e.NewValue && obj.Base_SymPath != null)
            {
                obj.SetValue(e.Property, e.NewValue);

                obj.SetSymPath();
            }
        }
        public static void IsSelectedChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
        }
        /// <summary>
        /// CenterX and CenterY only trigger a redraw; SetSymPath pivots on the centroid of the four
        /// corners and does not read these values.
        /// </summary>
        public static void OnCenterXYChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            var obj = (SymControl)sender;
            if (e.OldValue != e.NewValue && obj.Base_SymPath != null)
            {
                obj.SetValue(e.Property, e.NewValue);
                obj.SetSymPath();
            }
        }
        /// <summary>
        /// Same redraw path as PointValueChanged, for LeftBottomPoint.
        /// </summary>
        public static void LBPointValueChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            var obj = (SymControl)sender;
            if (e.OldValue != e.NewValue && obj.Base_SymPath != null)
            {
                obj.SetValue(e.Property, e.NewValue);
                obj.SetSymPath();
            }
        }
        /// <summary>
        /// Angle changes arrive here from either CommentAngle or AngleValue.
        /// </summary>
        public static void AngleValueChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            var obj = (SymControl)sender;
            if (e.OldValue != e.NewValue && obj.Base_SymPath != null)
            {
                obj.SetValue(e.Property, e.NewValue);
                obj.SetSymPath();
            }
        }
        #endregion

        #region Properties
        public string UserID
        {
            get { return (string)this.GetValue(UserIDProperty); }
            set
            {
                // Skipping equal values keeps PropertyChanged from firing when nothing changed.
                if (UserID != value)
                {
                    this.SetValue(UserIDProperty, value);
                    RaisePropertyChanged("UserID");
                }
            }
        }

        public double LineSize
        {
            get { return (Double)this.GetValue(LineSizeProperty); }
            set
            {
                if (LineSize != value)
                {
                    this.SetValue(LineSizeProperty, value);
                }
            }
        }

        public PaintSet Paint
        {
            get { return (PaintSet)this.GetValue(PaintProperty); }
            set
            {
                if (Paint != value)
                {
                    this.SetValue(PaintProperty, value);
                }
            }
        }

        public List<Point> PointSet
        {
            get { return (List<Point>)this.GetValue(PointSetProperty); }
            set
            {
                // Stores the list reference itself; OnMoveCtrlPoint later edits entries of that
                // list in place.
                this.SetValue(PointSetProperty, value);
            }
        }

        /// <summary>
        /// Reads and writes the same Angle property as AngleValue; SetSymPath rotates the corners
        /// by the negative of this value.
        /// </summary>
        public override double CommentAngle
        {
            get { return (double)this.GetValue(AngleProperty); }
            set
            {
                if (CommentAngle != value)
                {
                    this.SetValue(AngleProperty, value);
                }
            }
        }

        public override SolidColorBrush StrokeColor
        {
            get { return (SolidColorBrush)this.GetValue(StrokeColorProperty); }
            set
            {
                if (StrokeColor != value)
                {
                    this.SetValue(StrokeColorProperty, value);
                }
            }
        }

        /// <summary>
        /// Set once in OnCreatingMouseMove or from stored text in FromString; Serialize calls
        /// ToString on it, so it must be non-null by then.
        /// </summary>
        public Geometry PathData
        {
            get { return (Geometry)this.GetValue(PathDataProperty); }
            set
            {
                this.SetValue(PathDataProperty, value);
                RaisePropertyChanged("PathData");
            }
        }
        public Point TopRightPoint
        {
            get { return (Point)this.GetValue(TopRightPointProperty); }
            set
            {
                this.SetValue(TopRightPointProperty, value);
                RaisePropertyChanged("TopRightPoint");
            }
        }
        public Point LeftBottomPoint
        {
            get { return (Point)this.GetValue(LeftBottomPointProperty); }
            set
            {
                this.SetValue(LeftBottomPointProperty, value);
                RaisePropertyChanged("LeftBottomPoint");
            }
        }
        public Point EndPoint
        {
            get { return (Point)this.GetValue(EndPointProperty); }
            set
            {
                this.SetValue(EndPointProperty, value);
                RaisePropertyChanged("EndPoint");
            }
        }
        public Point StartPoint
        {
            get { return (Point)this.GetValue(StartPointProperty); }
            set
            {
                this.SetValue(StartPointProperty, value);
                RaisePropertyChanged("StartPoint");
            }
        }
        public double CenterX
        {
            get { return (double)this.GetValue(CenterXProperty); }
            set
            {
                this.SetValue(CenterXProperty, value);
            }
        }
        public double CenterY
        {
            get { return (double)this.GetValue(CenterYProperty); }
            set
            {
                this.SetValue(CenterYProperty, value);
            }
        }
        public double AngleValue
        {
            get { return (double)this.GetValue(AngleProperty); }
            set
            {
                this.SetValue(AngleProperty, value);
            }
        }

        public override bool IsSelected
        {
            get { return (Boolean)this.GetValue(IsSelectedProperty); }
            set
            {
                this.SetValue(IsSelectedProperty, value);
            }
        }
        public override ControlType ControlType
        {
            get { return (ControlType)this.GetValue(ControlTypeProperty); }
            set { this.SetValue(ControlTypeProperty, value); }
        }

        #endregion

        #region Override Methods

        /// <summary>
        /// Resolves the two named parts and draws at once, so corners set before templating appear
        /// on first layout.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            Base_ViewBox = this.GetTemplateChild(PART_ViewBox) as Viewbox;
            Base_SymPath = this.GetTemplateChild(PART_SymPath) as Path;

            SetSymPath();
        }
        /// <summary>
        /// Rebuilds the visible symbol from the four corners, sizes the Viewbox to the rotated
        /// shape and centres the control on the rotation pivot.
        /// </summary>
        void SetSymPath()
        {
            // Forces the template in when this runs before the control is loaded; on that first
            // call OnApplyTemplate draws once, and this call then draws again.
            ApplyTemplate();
            // PaintSet.None leaves an outline and Fill paints the interior with StrokeColor; other
            // values leave the current Fill as it is.
            switch (Paint)
            {
                case PaintSet.None:
                    Base_SymPath.Fill = null;
                    break;
                case PaintSet.Fill:
                    Base_SymPath.Fill = StrokeColor;
                    break;
                default:
                    break;
            }

            // The pivot is the centroid of all four corners, so moving any one corner also shifts
            // the pivot.
            var centerPoint = MathSet.FindCentroid(new List<Point>() { StartPoint, LeftBottomPoint, EndPoint, TopRightPoint });
            // Negated so the corners turn by minus CommentAngle about the pivot before drawing.
            var angle = CommentAngle * -1;

            var f = new PathFigure();
            f.StartPoint = MathSet.RotateAbout(centerPoint, StartPoint, angle);
            var f1 = new LineSegment();
            f1.Point = MathSet.RotateAbout(centerPoint, StartPoint, angle);
            f.Segments.Add(f1);
            //기본방향 - 로테이트 시켜서 리턴 받음.
            var f2 = new LineSegment();
            f2.Point = MathSet.RotateAbout(centerPoint, LeftBottomPoint, angle);
            f.Segments.Add(f2);
            var f3 = new LineSegment();
            f3.Point = MathSet.RotateAbout(centerPoint, EndPoint, angle);
            f.Segments.Add(f3);
            var f4 = new LineSegment();
            f4.Point = MathSet.RotateAbout(centerPoint, TopRightPoint, angle);
            f.Segments.Add(f4);

            var g = new PathGeometry();
            g.Figures = new PathFigureCollection();
            // Closing the figure adds the side from TopRightPoint back to the start.
            f.IsClosed = true;
            g.Figures.Add(f);

            // The Viewbox takes the size of the rotated shape's bounding box, so a rotated symbol
            // gets a larger box than its unrotated rectangle.
            Base_ViewBox.Width = g.Bounds.Width;
            Base_ViewBox.Height = g.Bounds.Height;

            // The built geometry is kept in Tag; PathData is not changed here.
            Tag = g;

            #region u30BBu30F3u30BFu30FCu539Fu70B9u306Bu914Du7F6E
            // Subtracting half the Viewbox size centres the box on the rotated pivot within the
            // parent Canvas.
            Canvas.SetLeft(this, (MathSet.RotateAbout(centerPoint, centerPoint, angle).X - Base_ViewBox.Width / 2));
            Canvas.SetTop(this, (MathSet.RotateAbout(centerPoint, centerPoint, angle).Y - Base_ViewBox.Height / 2));
            #endregion
        }

        /// <summary>
        /// Expects PointSet to hold at least four points in Start, LeftBottom, End, TopRight order;
        /// fewer points throw on indexing. Once the template exists, each corner assignment also
        /// redraws through its callback, and the final SetSymPath draws in any case.
        /// </summary>
        public override void UpdateControl()
        {
            StartPoint = new Point(PointSet[0].X, PointSet[0].Y);
            LeftBottomPoint = new Point(PointSet[1].X, PointSet[1].Y);
            EndPoint = new Point(PointSet[2].X, PointSet[2].Y);
            TopRightPoint = new Point(PointSet[3].X, PointSet[3].Y);

            SetSymPath();
        }
        /// <summary>
        /// Paint has no change callback, so the explicit SetSymPath is what makes the new fill
        /// show.
        /// </summary>
        public void ChangePaint(PaintSet state)
        {
            Paint = state;
            // change Paint
            SetSymPath();
        }

        #endregion

        #region Mouse Move 
        /// <summary>
        /// Called while a new symbol is dragged out: pt becomes the corner opposite StartPoint, and
        /// the other two corners are derived so the box stays axis-aligned. With StartPoint (10,20)
        /// and pt (50,80), LeftBottomPoint becomes (10,80) and TopRightPoint (50,20). bAxisLocked
        /// and bShiftKeyPressed are not read.
        /// </summary>
        public override void OnCreatingMouseMove(Point pt, bool bAxisLocked, bool bShiftKeyPressed)
        {
            this.EndPoint = pt;

            LeftBottomPoint = new Point(StartPoint.X, EndPoint.Y);
            TopRightPoint = new Point(EndPoint.X, StartPoint.Y);

            // The stroke is reset to red on every move.
            this.StrokeColor = new SolidColorBrush(Colors.Red);

            // The geometry text is parsed only once, when the drag first leaves the start point;
            // later moves keep the existing PathData.
            if (this.StartPoint != this.EndPoint)
            {
                if (this.PathData == null)
                {
                    using (var converter = new StringToPathConverter())
                    {
                        PathData = converter.Convert("M-5,5L0,0L20,30L40,-20 ");
                    }
                }
            }

            // Each move builds a new list, in the order UpdateControl and SetSymPath expect.
            PointSet = new List<Point>() { StartPoint, LeftBottomPoint, EndPoint, TopRightPoint };
        }

        /// <summary>
        /// Moves one corner by (dx, dy), then repositions its two neighbours so that the opposite
        /// corner stays fixed and the shape keeps right angles at it.
        /// </summary>
        public override void OnMoveCtrlPoint(Point pt, double dx, double dy)
        {
            IPath ctrl = this;
            // getNearPoint picks the stored corner closest to pt; since Point is a struct, node is
            // a copy, and the list changes only at the write-back below.
            var node = MathSet.getNearPoint(ctrl.PointSet, pt);
            node.X += dx;
            node.Y += dy;

            var index = 0;
            // The search needs pt to equal a stored corner exactly; if no entry matches, index
            // ends equal to Count and the PointSet[index] reads below go past the list.
            for (index = 0; index < ctrl.PointSet.Count; index++)
            {
                if (pt.Equals(ctrl.PointSet[index]))
                {
                    ctrl.PointSet[index] = node;
                    break;
                }
            }

            // With four corners, index 2 gives opposite 0, pre 1 and nx 3; index 0 gives opposite
            // 2, pre 3 and nx 1.
            var opposite = (index + ctrl.PointSet.Count / 2) % ctrl.PointSet.Count;
            var pre = (index + (ctrl.PointSet.Count - 1)) % ctrl.PointSet.Count;
            var nx = (index + 1) % ctrl.PointSet.Count;

            double r = MathSet.DistanceTo(ctrl.PointSet[opposite], ctrl.PointSet[index]);

            // The moved corner's offset from the opposite corner is projected onto the direction
            // toward pre, used here as a unit vector. Example: corners (0,0),(0,10),(10,10),(10,0)
            // with End dragged to (12,15); the direction to pre is (0,1), the projection is 15, so
            // pre becomes (0,15).
            var preVector = MathSet.GetNormVectorBetween(ctrl.PointSet[opposite], ctrl.PointSet[pre]);
            double projection = MathSet.DotProduct(preVector.X, preVector.Y, ctrl.PointSet[index].X - ctrl.PointSet[opposite].X, ctrl.PointSet[index].Y - ctrl.PointSet[opposite].Y);
            ctrl.PointSet[pre] = new Point(ctrl.PointSet[opposite].X + preVector.X * projection, ctrl.PointSet[opposite].Y + preVector.Y * projection);

            // The same projection toward nx: the direction is (1,0) and the projection is 12, so
            // nx becomes (12,0), which leaves the rectangle (0,0) to (12,15).
            var nextVector = MathSet.GetNormVectorBetween(ctrl.PointSet[opposite], ctrl.PointSet[nx]);
            projection = MathSet.DotProduct(nextVector.X, nextVector.Y, ctrl.PointSet[index].X - ctrl.PointSet[opposite].X, ctrl.PointSet[index].Y - ctrl.PointSet[opposite].Y);
            ctrl.PointSet[nx] = new Point(ctrl.PointSet[opposite].X + nextVector.X * projection, ctrl.PointSet[opposite].Y + nextVector.Y * projection);

            // Copies the edited list into the corner properties and redraws.
            UpdateControl();
        }

        #endregion

        #region CreatingControl

        /// <summary>
        /// Uses only StartPoint and EndPoint as diagonal corners and ignores CommentAngle and the
        /// other two corners.
        /// </summary>
        public override Rect ItemRect
        {
            get
            {
                var minX = Math.Min(StartPoint.X, EndPoint.X);
                var minY = Math.Min(StartPoint.Y, EndPoint.Y);
                var maxX = Math.Max(StartPoint.X, EndPoint.X);
                var maxY = Math.Max(StartPoint.Y, EndPoint.Y);

                return new Rect(new Point(minX, minY), new Point(maxX, maxY));
            }
        }
        /// <summary>
        /// Packs the control's state into S_SymControl, JSON-serializes it, compresses the text
        /// through JsonSerializerHelper and prefixes the marker |DZ|. PathData must be set, because
        /// ToString is called on it.
        /// </summary>
        public override string Serialize()
        {
            using (var obj = new S_SymControl())
            {
                // The transform is written as the fixed text 0|0.
                obj.TransformPoint = "0|0";
                obj.PointSet = PointSet;
                obj.UserID = this.UserID;
                obj.SizeSet = LineSize.ToString();
                obj.PaintState = this.Paint;
                obj.PathInfo = PathData.ToString();
                // The color is stored as text, though FromString takes its brush from its caller
                // instead.
                obj.StrokeColor = this.StrokeColor.Color.ToString();
                obj.StartPoint = this.StartPoint;
                obj.Angle = this.CommentAngle;
                obj.EndPoint = this.EndPoint;
                obj.LB = this.LeftBottomPoint;
                obj.TR = this.TopRightPoint;
                obj.Opac = this.Opacity;
                obj.Memo = this.Memo;
                obj.Name = this.GetType().Name;
                return "|DZ|" + JsonSerializerHelper.CompressString(JsonSerializerHelper.JsonSerialize(obj));
            }
        }

        /// <summary>
        /// str must be plain JSON rather than the compressed |DZ| form, because it is deserialized
        /// directly.
        /// </summary>
        public static SymControl FromString(string str, SolidColorBrush brush, string sProjectNo)
        {
            SymControl c = null;

            using (var obj = JsonSerializerHelper.JsonDeserialize<S_SymControl>(str))
            {
                var sizes = obj.SizeSet.Split(delimiterChars2, StringSplitOptions.RemoveEmptyEntries);
                var converter = new StringToPathConverter();
                // The initializer runs before any template exists, so the corner callbacks skip
                // drawing and the symbol is first drawn in OnApplyTemplate. StrokeColor comes from
                // the brush argument, not from the stored color.
                c = new SymControl()
                {
                    LineSize = Convert.ToDouble(sizes.First()),
                    PointSet = obj.PointSet,
                    Paint = obj.PaintState,
                    StartPoint = obj.StartPoint,
                    StrokeColor = brush,
                    EndPoint = obj.EndPoint,
                    CommentAngle = obj.Angle,
                    UserID = obj.UserID,
                    LeftBottomPoint = obj.LB,
                    TopRightPoint = obj.TR,
                    PathData = converter.Convert(obj.PathInfo),
                    Opacity = obj.Opac,
                    Memo = obj.Memo
                };
            }
            return c;
        }
        #endregion
    }
}
