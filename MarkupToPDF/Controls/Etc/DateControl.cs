/*
 * Draws a date stamp markup as a closed four-corner outline plus the date text turned into
 * geometry, and saves and restores it as compressed JSON. The corners live in StartPoint,
 * LeftBottomPoint, EndPoint and TopRightPoint, and are mirrored in PointSet in that order.
 * Dragging sets them through OnCreatingMouseMove and corner edits go through OnMoveCtrlPoint; both
 * end in SetDate. Change callbacks on the corner, centre and angle properties rebuild the drawing,
 * but only once OnApplyTemplate has found the template parts. SetDate writes the combined geometry
 * to PathData and the outline alone to Tag, and positions the control on its Canvas.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.ComponentModel;
using MarkupToPDF.Controls.Common;
using MarkupToPDF.Serialize.Core;
using MarkupToPDF.Serialize.S_Control;
using MarkupToPDF.Common;


namespace MarkupToPDF.Controls.Etc
{
    /// <summary>
    /// The default style must supply PART_ViewBox and PART_TextBox, because OnApplyTemplate and
    /// SetDate use them without a null check.
    /// </summary>
    public class DateControl : CommentUserInfo, IDisposable, IPath, IMarkupCommonData, INotifyPropertyChanged, IViewBox
    {
        private const string PART_ViewBox = "PART_ViewBox";
        private const string PART_TextBox = "PART_TextBox";
        /// <summary>
        /// Set in OnApplyTemplate and cleared in Dispose. Its null check gates the CenterX, CenterY
        /// and angle callbacks, and SetDate sizes it to the outline bounds.
        /// </summary>
        public Viewbox Base_ViewBox = null;
        /// <summary>
        /// Its null check gates the corner callbacks. OnApplyTemplate hides it and SetDate shows it
        /// again.
        /// </summary>
        public TextBlock Base_TextBox = null;
        public static readonly DependencyProperty IsSelectedProperty =
            DependencyProperty.Register("IsSelected", typeof(bool), typeof(DateControl), new FrameworkPropertyMetadata(false, new PropertyChangedCallback(IsSelectedChanged)));

        public static readonly DependencyProperty ControlTypeProperty =
            DependencyProperty.Register("ControlType", typeof(ControlType), typeof(DateControl), new FrameworkPropertyMetadata(ControlType.Date));

        public static readonly DependencyProperty OverViewPathDataProperty =
            DependencyProperty.Register("OverViewPathData", typeof(Geometry), typeof(DateControl), null);

        public static readonly DependencyProperty OverViewStartPointProperty =
            DependencyProperty.Register("OverViewStartPoint", typeof(Point), typeof(DateControl), new PropertyMetadata(new Point(0, 0)));

        public static readonly DependencyProperty OverViewEndPointProperty =
            DependencyProperty.Register("OverViewEndPoint", typeof(Point), typeof(DateControl), new PropertyMetadata(new Point(0, 0)));

        public static readonly DependencyProperty TextProperty =
            DependencyProperty.Register("Text", typeof(string), typeof(DateControl), new PropertyMetadata(null));
        public static readonly DependencyProperty UserIDProperty =
            DependencyProperty.Register("UserID", typeof(string), typeof(DateControl), new PropertyMetadata(null));

        /// <summary>
        /// Default is red. FromString replaces it with the brush passed in, not with the colour
        /// string that Serialize stores.
        /// </summary>
        public static readonly DependencyProperty FontColorProperty =
            DependencyProperty.Register("FontColor", typeof(SolidColorBrush), typeof(DateControl), new PropertyMetadata(new SolidColorBrush(Colors.Red)));

        /// <summary>
        /// Stored and written out as SizeSet; the drawing built in SetDate does not read it.
        /// </summary>
        public double LineSize
        {
            get
            {
                return (double)GetValue(LineSizeProperty);
            }
            set
            {
                if (LineSize != value)
                {
                    SetValue(LineSizeProperty, value);
                    OnPropertyChanged("LineSize");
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
                    this.SetValue(UserIDProperty, value);
                    OnPropertyChanged("UserID");
                }
            }
        }

        /// <summary>
        /// Backed by the property registered as Angle. Unlike most setters here it raises no
        /// PropertyChanged, though AngleValueChanged still redraws once the view box exists.
        /// </summary>
        public override double CommentAngle
        {
            get
            {
                return (double)GetValue(AngleProperty);
            }

            set
            {
                if (CommentAngle != value)
                {
                    SetValue(AngleProperty, value);
                }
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
        /// Holds the corners in the order Start, LeftBottom, End, TopRight. UpdateControl and
        /// OnMoveCtrlPoint index it 0 to 3, so it needs four entries.
        /// </summary>
        public List<Point> PointSet
        {
            get { return (List<Point>)GetValue(PointSetProperty); }
            set { SetValue(PointSetProperty, value); }
        }

        public Point TopRightPoint
        {
            get { return (Point)GetValue(TopRightPointProperty); }
            set
            {
                SetValue(TopRightPointProperty, value);

                OnPropertyChanged("TopRightPoint");
            }
        }

        public Point LeftBottomPoint
        {
            get { return (Point)GetValue(LeftBottomPointProperty); }
            set
            {
                SetValue(LeftBottomPointProperty, value);

                OnPropertyChanged("LeftBottomPoint");
            }
        }

        public double CenterX
        {
            get { return (double)GetValue(CenterXProperty); }
            set
            {
                SetValue(CenterXProperty, value);
            }
        }

        public double CenterY
        {
            get { return (double)GetValue(CenterYProperty); }
            set
            {
                SetValue(CenterYProperty, value);
            }
        }

        /// <summary>
        /// A null value is replaced by the current date the next time SetDate runs; an empty string
        /// is kept as it is.
        /// </summary>
        public string Text
        {
            get
            {
                return (string)GetValue(TextProperty);
            }
            set
            {
                if (this.Text != value)
                {
                    this.SetValue(TextProperty, value); OnPropertyChanged("Text");
                }
            }
        }

        public Geometry PathData
        {
            get { return (Geometry)GetValue(PathDataProperty); }
            set
            {
                SetValue(PathDataProperty, value); OnPropertyChanged("PathData");
            }
        }

        public SolidColorBrush FontColor
        {
            get { return (SolidColorBrush)GetValue(FontColorProperty); }
            set
            {
                if (FontColor != value)
                {
                    this.SetValue(FontColorProperty, value); OnPropertyChanged("FontColor");
                }
            }
        }

        public Point EndPoint
        {
            get { return (Point)GetValue(EndPointProperty); }
            set
            {
                if (EndPoint != value)
                {
                    SetValue(EndPointProperty, value);
                    OnPropertyChanged("EndPoint");
                }
            }
        }

        public Point StartPoint
        {
            get { return (Point)GetValue(StartPointProperty); }
            set
            {
                if (StartPoint != value)
                {
                    SetValue(StartPointProperty, value);
                    OnPropertyChanged("StartPoint");
                }
            }
        }

        public Point OverViewStartPoint
        {
            get { return (Point)GetValue(OverViewStartPointProperty); }
            set { SetValue(OverViewStartPointProperty, value); }
        }

        public Point OverViewEndPoint
        {
            get { return (Point)GetValue(OverViewEndPointProperty); }
            set { SetValue(OverViewEndPointProperty, value); }
        }

        /// <summary>
        /// The default (100,100), against StartPoint's (0,0), gives a fresh control a 100 by 100
        /// extent in ItemRect.
        /// </summary>
        public static readonly DependencyProperty EndPointProperty =
            DependencyProperty.Register("EndPoint", typeof(Point), typeof(DateControl), new PropertyMetadata(new Point(100, 100), PointValueChanged));
        public static readonly DependencyProperty StartPointProperty =
            DependencyProperty.Register("StartPoint", typeof(Point), typeof(DateControl), new PropertyMetadata(new Point(0, 0), PointValueChanged));

        public static readonly DependencyProperty LineSizeProperty =
            DependencyProperty.Register("LineSize", typeof(double), typeof(DateControl), new PropertyMetadata(3.0));

        public static readonly DependencyProperty TopRightPointProperty =
            DependencyProperty.Register("TopRightPoint", typeof(Point), typeof(DateControl), new PropertyMetadata(new Point(0, 0), TRPointValueChanged));

        public static readonly DependencyProperty PointSetProperty =
            DependencyProperty.Register("PointSet", typeof(List<Point>), typeof(DateControl), new PropertyMetadata(new List<Point>()));

        public static readonly DependencyProperty LeftBottomPointProperty =
            DependencyProperty.Register("LeftBottomPoint", typeof(Point), typeof(DateControl), new PropertyMetadata(new Point(0, 0), LBPointValueChanged));

        public static readonly DependencyProperty PathDataProperty =
          DependencyProperty.Register("PathData", typeof(Geometry), typeof(DateControl), null);

        public static readonly DependencyProperty AngleProperty =
            DependencyProperty.Register("Angle", typeof(double), typeof(DateControl), new PropertyMetadata(0.0, AngleValueChanged));

        public static readonly DependencyProperty CenterXProperty =
            DependencyProperty.Register("CenterX", typeof(double), typeof(DateControl), new PropertyMetadata(0.0, OnCenterXYChanged));

        public static readonly DependencyProperty CenterYProperty =
            DependencyProperty.Register("CenterY", typeof(double), typeof(DateControl), new PropertyMetadata(0.0, OnCenterXYChanged));

        /// <summary>
        /// Rebuilt on every SetDate call and used only to produce the text geometry.
        /// </summary>
        private FormattedText text;

        public static void IsSelectedChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
        }

        /// <summary>
        /// Re-applies the new value and rebuilds the drawing. Until the template has supplied the
        /// text block, a corner change only stores the value.
        /// </summary>
        public static void PointValueChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            DateControl myControl = (DateControl)sender;

            if (e.OldValue != e.NewValue && myControl.Base_TextBox != null)
            {
                myControl.SetValue(e.Property, e.NewValue);
                myControl.SetDate();
            }
        }

        /// <summary>
        /// Same handling as PointValueChanged, for LeftBottomPoint.
        /// </summary>
        public static void LBPointValueChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            DateControl myControl = (DateControl)sender;

            if (e.OldValue != e.NewValue && myControl.Base_TextBox != null)
            {
                myControl.SetValue(e.Property, e.NewValue);
                myControl.SetDate();
            }
        }

        /// <summary>
        /// Same handling as PointValueChanged, for TopRightPoint.
        /// </summary>
        public static void TRPointValueChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            DateControl myControl = (DateControl)sender;

            if (e.OldValue != e.NewValue && myControl.Base_TextBox != null)
            {
                myControl.SetValue(e.Property, e.NewValue);
                myControl.SetDate();
            }
        }

        /// <summary>
        /// Gated on the view box rather than the text block, unlike the corner callbacks.
        /// </summary>
        public static void OnCenterXYChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            DateControl myControl = (DateControl)sender;

            if (e.OldValue != e.NewValue && myControl.Base_ViewBox != null)
            {
                myControl.SetValue(e.Property, e.NewValue);
                myControl.SetDate();
            }
        }

        public static void AngleValueChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            DateControl myControl = (DateControl)sender;

            if (e.OldValue != e.NewValue && myControl.Base_ViewBox != null)
            {
                myControl.SetValue(e.Property, e.NewValue);
                myControl.SetDate();
            }
        }

        /// <summary>
        /// Makes WPF look up the default style keyed by DateControl, which provides the template
        /// parts read in OnApplyTemplate.
        /// </summary>
        static DateControl()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(DateControl), new FrameworkPropertyMetadata(typeof(DateControl)));
        }

        LineGeometry p1 = new LineGeometry();
        LineGeometry p2 = new LineGeometry();
        LineGeometry p3 = new LineGeometry();
        LineGeometry p4 = new LineGeometry();
        GeometryGroup instanceGroup = new GeometryGroup();

        public DateControl() : base()
        {

        }

        /// <summary>
        /// The parts are fetched and the text block is hidden first. SetDate then makes the text
        /// block visible once the geometry exists.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            this.Base_ViewBox = this.GetTemplateChild(PART_ViewBox) as Viewbox;
            this.Base_TextBox = this.GetTemplateChild(PART_TextBox) as TextBlock;

            this.Base_TextBox.Visibility = Visibility.Hidden;

            this.SetDate();

        }

        /// <summary>
        /// Rebuilds the outline and text geometry from the four corners and CommentAngle, then
        /// sizes and places the control.
        /// </summary>
        private void SetDate()
        {
           
            // A null Text is filled with the local current date in year-month-day form with zero
            // padding.
            if(this.Text == null)
            {
                this.Text = DateTime.Now.ToString("yyyy-MM-dd");
            }

            this.ApplyTemplate();
            // The group is reused between calls, so it is emptied first; otherwise old outlines
            // and text would pile up.
            this.instanceGroup.Children.Clear();
            this.Base_TextBox.Visibility = Visibility.Visible;

            // The point FindCentroid returns for the four corners is the pivot used to undo the
            // rotation.
            Point overPoint = MathSet.FindCentroid(new List<Point>
             {
                 this.StartPoint,
                 this.LeftBottomPoint,
                 this.EndPoint,
                 this.TopRightPoint
             });

            // Corners are rotated by the negated CommentAngle about the pivot, so the outline is
            // built in the control's unrotated frame.
            double rotationAngle = this.CommentAngle * -1;

            // The figure starts at the rotated StartPoint, and its first segment ends at that same
            // point, so the first visible edge runs from there to LeftBottom.
            PathFigure pf = new PathFigure();
            pf.StartPoint = MathSet.RotateAbout(overPoint, this.StartPoint, rotationAngle);
            var seg = new LineSegment();
            seg.Point = MathSet.RotateAbout(overPoint, this.StartPoint, rotationAngle);
            pf.Segments.Add(seg);

            LineSegment lSeg = new LineSegment();
            lSeg.Point = MathSet.RotateAbout(overPoint, this.LeftBottomPoint, rotationAngle);
            pf.Segments.Add(lSeg);

            LineSegment ls2 = new LineSegment();
            ls2.Point = MathSet.RotateAbout(overPoint, this.EndPoint, rotationAngle);
            pf.Segments.Add(ls2);

            LineSegment c4 = new LineSegment();
            c4.Point = MathSet.RotateAbout(overPoint, this.TopRightPoint, rotationAngle);
            pf.Segments.Add(c4);
            PathGeometry PG = new PathGeometry();
            PG.Figures = new PathFigureCollection();
            // Closing the figure adds the edge from TopRight back to StartPoint, completing the
            // four sides.
            pf.IsClosed = true;
            PG.Figures.Add(pf);

            // The view box takes the outline's bounding size, so its template content is scaled to
            // the rectangle.
            Base_ViewBox.Width = PG.Bounds.Width;
            Base_ViewBox.Height = PG.Bounds.Height;

            // Tag keeps the outline geometry alone, without the text.
            this.Tag = PG;

            // The pivot serves as both centre and point, so the left and top edges are the pivot
            // minus half the outline size. For example, pivot (50,25) with a 100 by 50 outline
            // gives (0,0).
            Canvas.SetLeft(this, MathSet.RotateAbout(overPoint, overPoint, rotationAngle).X - (this.Base_ViewBox.Width / 2));
            Canvas.SetTop(this, MathSet.RotateAbout(overPoint, overPoint, rotationAngle).Y - (this.Base_ViewBox.Height / 2));

            this.instanceGroup.Children.Add(PG);

            // The text is drawn in Tahoma at size 16 in black, whatever FontColor holds. Its glyph
            // outlines are added at offset (10,10), so PathData carries the text as shapes.
            text = new FormattedText(this.Text,
                CultureInfo.CurrentCulture,
                FlowDirection.LeftToRight,
                new Typeface("Tahoma"),
                16,
                Brushes.Black);
            this.instanceGroup.Children.Add(text.BuildGeometry(new Point(10,10)));

            // PathData receives the shared group instance, with the outline first and the text
            // second.
            this.PathData = this.instanceGroup;
        }


        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Some setters raise this only when the value differs; IsSelected, ControlType,
        /// OverViewPathData, TopRightPoint, LeftBottomPoint and PathData raise it on every set.
        /// CommentAngle, PointSet, CenterX, CenterY and the overview points never raise it.
        /// </summary>
        protected void OnPropertyChanged(string propName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propName));
        }

        /// <summary>
        /// Drops the template part references. After that, the corner, centre and angle callbacks
        /// no longer redraw.
        /// </summary>
        public void Dispose()
        {
            this.Base_TextBox = null;
            this.Base_ViewBox = null;

        }

        /// <summary>
        /// Copies only the start and end corners into the overview points; the other two corners
        /// are not recorded.
        /// </summary>
        public override void ApplyOverViewData()
        {
            this.OverViewStartPoint = new Point(this.StartPoint.X, this.StartPoint.Y);
            this.OverViewEndPoint = new Point(this.EndPoint.X, this.EndPoint.Y);
        }

        /// <summary>
        /// Pushes PointSet back into the named corners by position (0 Start, 1 LeftBottom, 2 End, 3
        /// TopRight) and redraws. Each corner setter may already redraw through its callback, and
        /// SetDate runs once more at the end.
        /// </summary>
        public override void UpdateControl()
        {
            this.StartPoint = new Point(this.PointSet[0].X, this.PointSet[0].Y);
            this.TopRightPoint = new Point(this.PointSet[3].X, this.PointSet[3].Y);
            this.LeftBottomPoint = new Point(this.PointSet[1].X, this.PointSet[1].Y);
            this.EndPoint = new Point(this.PointSet[2].X, this.PointSet[2].Y);
            this.SetDate();
        }

        /// <summary>
        /// The rectangle spans from StartPoint to pt, axis-aligned. For example, start (0,0) and pt
        /// (100,50) give LeftBottom (0,50), TopRight (100,0) and PointSet
        /// [(0,0),(0,50),(100,50),(100,0)].
        /// </summary>
        public override void OnCreatingMouseMove(Point pt, bool bAxisLocked, bool bShiftKeyPressed)
        {
            this.EndPoint = pt;

            this.LeftBottomPoint = new Point(this.StartPoint.X, this.EndPoint.Y);
            this.TopRightPoint = new Point(this.EndPoint.X, this.StartPoint.Y);
            this.PointSet = new List<Point>
             {
                 this.StartPoint,
                 this.LeftBottomPoint,
                 this.EndPoint,
                 this.TopRightPoint
             };
        }

        /// <summary>
        /// Moves one corner and keeps the shape a rectangle by sliding its two neighbours along the
        /// edges that meet at the opposite corner.
        /// </summary>
        public override void OnMoveCtrlPoint(Point pt, double dx, double dy)
        {
            IPath item = this;

            // The corner nearest to pt is taken and shifted by dx and dy. The loop then writes it
            // back into the slot whose point equals pt exactly.
            Point nearPt = MathSet.getNearPoint(item.PointSet, pt);
            nearPt.X += dx;
            nearPt.Y += dy;

            int pos = 0;
            for (pos = 0; pos < item.PointSet.Count; pos++)
            {
                if (pt.Equals(item.PointSet[pos]))
                {
                    item.PointSet[pos] = nearPt;
                    break;
                }
            }
            // With four corners, index2 = (pos+2)%4 is the opposite corner, index3 = (pos+3)%4 is
            // the previous one and index4 = (pos+1)%4 is the next one. For pos 2 (End), these are
            // 0, 1 and 3.
            int index2 = (pos + item.PointSet.Count / 2) % item.PointSet.Count;
            int index3 = (pos + (item.PointSet.Count - 1)) % item.PointSet.Count;
            int index4 = (pos + 1) % item.PointSet.Count;

            double dDist = MathSet.DistanceTo(item.PointSet[index2], item.PointSet[pos]);

            // Each neighbour is placed where the moved corner projects onto the line from the
            // opposite corner through that neighbour. For example, with opposite (0,0), neighbour
            // (0,50), moved corner (120,60) and direction (0,1), the dot product is 60 and the
            // neighbour becomes (0,60).
            Point ptNorm = MathSet.GetNormVectorBetween(item.PointSet[index2], item.PointSet[index3]);
            double dDot = MathSet.DotProduct(ptNorm.X, ptNorm.Y, item.PointSet[pos].X - item.PointSet[index2].X, item.PointSet[pos].Y - item.PointSet[index2].Y);
            item.PointSet[index3] = new Point(item.PointSet[index2].X + ptNorm.X * dDot, item.PointSet[index2].Y + ptNorm.Y * dDot);

            // Same projection for the other neighbour. With opposite (0,0), neighbour (100,0) and
            // direction (1,0), the moved corner (120,60) gives a dot product of 120, so the
            // neighbour becomes (120,0).
            Point ptNorm2 = MathSet.GetNormVectorBetween(item.PointSet[index2], item.PointSet[index4]);
            dDot = MathSet.DotProduct(ptNorm2.X, ptNorm2.Y, item.PointSet[pos].X - item.PointSet[index2].X, item.PointSet[pos].Y - item.PointSet[index2].Y);
            item.PointSet[index4] = new Point(item.PointSet[index2].X + ptNorm2.X * dDot, item.PointSet[index2].Y + ptNorm2.Y * dDot);

            // Copies the adjusted PointSet into the corner properties and redraws.
            UpdateControl();

        }

        /// <summary>
        /// Uses only StartPoint and EndPoint; LeftBottomPoint and TopRightPoint do not widen the
        /// rectangle.
        /// </summary>
        public override Rect ItemRect
        {
            get
            {
                double left = Math.Min(this.StartPoint.X, this.EndPoint.X);
                double top = Math.Min(this.StartPoint.Y, this.EndPoint.Y);
                double right = Math.Max(this.StartPoint.X, this.EndPoint.X);
                double bottom = Math.Max(this.StartPoint.Y, this.EndPoint.Y);

                return new Rect(new Point(left, top), new Point(right, bottom));
            }
        }

        /// <summary>
        /// Packs the state into S_DateControl, serializes it to JSON, compresses that and prefixes
        /// |DZ|. TransformPoint is always 0|0, and FontColor is stored as the colour's string form.
        /// </summary>
        public override string Serialize()
        {
            using (S_DateControl sControl = new S_DateControl())
            {
                sControl.Angle = CommentAngle;
                sControl.EndPoint = EndPoint;
                sControl.UserID = UserID;
                sControl.LB = LeftBottomPoint;

                sControl.Name = this.GetType().Name;
                sControl.PointSet = PointSet;
                sControl.StartPoint = StartPoint;
                sControl.Opac = this.Opacity;
                sControl.TR = TopRightPoint;
                sControl.TransformPoint = "0|0";
                sControl.FontColor = this.FontColor.Color.ToString();

                // SizeSet holds the single LineSize value, which FromString reads back as its
                // first delimited entry.
                sControl.SizeSet = String.Format("{0}", this.LineSize);

                sControl.Text = Text;
                sControl.Memo = this.Memo;
                return "|DZ|" + JsonSerializerHelper.CompressString(JsonSerializerHelper.JsonSerialize(sControl));
            }
        }

        /// <summary>
        /// Parses str directly as S_DateControl JSON. The colour comes from the brush argument
        /// rather than from the stored string.
        /// </summary>
        public static DateControl FromString(string str, SolidColorBrush brush, string sProjectNo)
        {
            using (S_DateControl sControl = JsonSerializerHelper.JsonDeserialize<S_DateControl>(str))
            {
                // SizeSet must yield at least one non-empty entry, because First throws on an
                // empty array; only that first entry is used.
                string[] sizes = sControl.SizeSet.Split(CommentUserInfo.delimiterChars2, StringSplitOptions.RemoveEmptyEntries);
              
                // No template has been applied to the new instance, so the corner and angle
                // callbacks only store these values. No drawing exists until OnApplyTemplate runs.
                return new DateControl()
                {
                    CommentAngle = sControl.Angle,
                   
                    StartPoint = sControl.StartPoint,
                    EndPoint = sControl.EndPoint,
                    LeftBottomPoint = sControl.LB,
                    TopRightPoint = sControl.TR,
                    Opacity = sControl.Opac,
                    FontColor = brush,
                    LineSize = Convert.ToDouble(sizes.First()),
                    Text = sControl.Text,
                    PointSet = sControl.PointSet,
                    UserID = sControl.UserID,
                    Memo = sControl.Memo
                };
            }
        }
    }
}
