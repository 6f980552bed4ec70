/*
 * Draws a rectangle with a scalloped, cloud-like outline as a WPF markup control. Its four corners
 * are held in the StartPoint, LeftBottomPoint, EndPoint and TopRightPoint dependency properties,
 * and PointSet mirrors them in that same order around the shape. Most geometry and style
 * properties route their changes through PointValueChanged to SetRectCloud. Once the template's
 * two Path parts are found, SetRectCloud restyles them according to Paint and rebuilds PathData
 * from four edges of arcs made by GenerateLineWithCloud; in filled modes it also builds a plain
 * corner polygon in PathSubData. OnCreatingMouseMove shapes the rectangle while it is being drawn,
 * OnMoveCtrlPoint and UpdateControl handle editing it afterwards, and Serialize and FromString
 * convert the state to and from a compressed JSON record.
 */
using MarkupToPDF.Controls.Common;
using System;
using System.Windows;
using System.Windows.Shapes;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;

namespace MarkupToPDF.Controls.Shape
{
    public class RectCloudControl : MarkupToPDF.Common.CommentUserInfo, IDisposable, IPath, IMarkupCommonData, System.ComponentModel.INotifyPropertyChanged, IShapeControl, IDashControl
    {
        #region Interface
        /// <summary>
        /// Chord length of each arc along an edge, in the same units as the corner points. A change
        /// rebuilds the cloud through PointValueChanged, and SetRectCloud replaces a zero value
        /// with 10.
        /// </summary>
        public double ArcLength
        {
            get { return (double)GetValue(ArcLengthProperty); }
            set
            {
                if (ArcLength != value)
                {
                    SetValue(ArcLengthProperty, value);
                    OnPropertyChanged("ArcLength");
                }
            }
        }

        /// <summary>
        /// Plain backing field. Setting it raises no notification and triggers no rebuild.
        /// </summary>
        public double Toler
        {
            get
            {
                return this._toler;
            }
            set
            {
                this._toler = value;
            }
        }

        /// <summary>
        /// Plain flag, separate from Paint, which is what actually selects the fill mode in
        /// SetRectCloud. Setting it triggers no rebuild.
        /// </summary>
        public bool Fill
        {
            get
            {
                return this._fill;
            }
            set
            {
                this._fill = value;
            }
        }

        /// <summary>
        /// Stored in the dependency property registered under the name AngleValue. A change
        /// triggers a rebuild through PointValueChanged, although SetRectCloud does not read the
        /// angle.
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

        /// <summary>
        /// CenterX and CenterY both use PointValueChanged, so changing either one rebuilds the
        /// cloud.
        /// </summary>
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

        /// <summary>
        /// The corner at StartPoint's X and EndPoint's Y while drawing, stored at index 1 in
        /// PointSet. SetValue can rebuild the cloud through the change callback before
        /// PropertyChanged is raised.
        /// </summary>
        public Point LeftBottomPoint
        {
            get
            {
                return (Point)GetValue(LeftBottomPointProperty);
            }
            set
            {
                SetValue(LeftBottomPointProperty, value);
                OnPropertyChanged("LeftBottomPoint");
            }
        }


        /// <summary>
        /// The corner at EndPoint's X and StartPoint's Y while drawing, stored at index 3 in
        /// PointSet.
        /// </summary>
        public Point TopRightPoint
        {
            get
            {
                return (Point)GetValue(TopRightPointProperty);
            }
            set
            {
                SetValue(TopRightPointProperty, value);
                OnPropertyChanged("TopRightPoint");
            }
        }
        #endregion
        #region Method

        /// <summary>
        /// SetRectCloud dereferences both paths, so the parts must be looked up first. Until this
        /// runs, PointValueChanged skips rebuilding because Base_ArcPath is null. As a result,
        /// properties set in an object initializer, as FromString does, are first drawn here.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            this.Base_ArcPath = GetTemplateChild(PART_ArcPath) as Path;
            this.Base_BodyPath = GetTemplateChild(PART_BodyPath) as Path;

            this.SetRectCloud();
        }
        protected void OnPropertyChanged(string propName)
        {
            if (PropertyChanged != null) PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propName));
        }

        /// <summary>
        /// Clearing the part references also stops later property changes from rebuilding, because
        /// PointValueChanged checks Base_ArcPath.
        /// </summary>
        public void Dispose()
        {
            this.Base_ArcPath = null;
            this.Base_BodyPath = null;
        }

        /// <summary>
        /// Registered as the IsSelected change callback. Selection changes leave the geometry as it
        /// is.
        /// </summary>
        public static void IsSelectedChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
        }
        #endregion
        #region
        /// <summary>
        /// Runs four steps in order: copy the dash pattern, choose brushes by Paint, build the
        /// filled polygon, then build the four arc edges and publish them to PathData and the
        /// overview. Both template parts must exist, because they are used without a null check.
        /// </summary>
        private void SetRectCloud()
        {
            this.ApplyTemplate();
            var figure = new System.Windows.Media.PathFigure();

            // Clearing first stops dash entries from earlier rebuilds from piling up. Both paths
            // end up with the same pattern.
            Base_ArcPath.StrokeDashArray.Clear();
            Base_BodyPath.StrokeDashArray.Clear();
            foreach (double element in DashSize)
			{
                Base_ArcPath.StrokeDashArray.Add(element);
                Base_BodyPath.StrokeDashArray.Add(element);
            }
            // None strips only the body path; the arc path keeps whatever brushes it had before.
            // Fill strokes the body at 0.5 and fills both paths with FillColor. Hatch hides the
            // body stroke and fills both paths with a hatch brush made from StrokeColor.
            switch (Paint)
            {
                case PaintSet.None:
                    figure.IsFilled = false;
                    Base_BodyPath.Fill = null;
                    Base_BodyPath.Stroke = null;
                    break;
                case PaintSet.Fill:
                    Base_BodyPath.Stroke = StrokeColor;
                    Base_BodyPath.StrokeThickness = 0.5;
                    Base_ArcPath.Stroke = StrokeColor;
                    Base_ArcPath.Fill = FillColor;
                    Base_BodyPath.Fill = FillColor;
                    break;
                case PaintSet.Hatch:
                    Base_BodyPath.Stroke = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Transparent);
                    Base_BodyPath.StrokeThickness = 2;
                    Base_BodyPath.Fill = HatchMake.CreateHatchBrush(StrokeColor, 0.3);
                    Base_ArcPath.Fill = HatchMake.CreateHatchBrush(StrokeColor, 0.3);
                    figure.IsFilled = true;
                    break;
            }

            #region [PathSubData]
            // The closed polygon through Start, LeftBottom, End and TopRight covers the interior
            // behind the arcs. It lists StartPoint both as the figure start and as its first
            // point, so its first segment has zero length. In None mode PathSubData keeps its
            // previous value.
            if (Paint != PaintSet.None)
            {
                figure.StartPoint = StartPoint;
                List<Point> _point = new List<Point>() { StartPoint, LeftBottomPoint, EndPoint, TopRightPoint };
                System.Windows.Media.PolyLineSegment segment = new System.Windows.Media.PolyLineSegment(_point, true);
                figure.Segments.Add(segment);
                System.Windows.Media.PathGeometry track = new System.Windows.Media.PathGeometry();
                track.Figures = new System.Windows.Media.PathFigureCollection();
                figure.IsClosed = true;
                track.Figures.Add(figure);
                this.PathSubData = track;
            }
            #endregion


            // A zero chord would make arcCount infinite in GenerateLineWithCloud, and its loop
            // would never end. Because ArcLength's callback rebuilds the cloud, replacing 0 with
            // 10 runs one nested SetRectCloud before this call continues.
            this.ArcLength = this.ArcLength == 0 ? 10 : this.ArcLength;
            Debug.WriteLine(ArcLength);
            // The sign of the area that MathSet.AreaOf returns for the corners in PointSet order
            // depends on which way round they run. A positive area makes every arc sweep
            // clockwise; otherwise the default counterclockwise sweep is kept.
            double dArea = MathSet.AreaOf(new List<Point>() { this.StartPoint, this.LeftBottomPoint, this.EndPoint, this.TopRightPoint });
            bool isReverse = dArea > 0;

            // Each edge gets its own open figure, built in corner order, so every edge ends where
            // the next one begins and the last edge returns to StartPoint.
            this._pathGeometry = new System.Windows.Media.PathGeometry();
            var lineFigure = GenerateLineWithCloud(this.StartPoint, this.LeftBottomPoint, ArcLength, isReverse);
            this._pathGeometry.Figures.Add(lineFigure);

            lineFigure = GenerateLineWithCloud(this.LeftBottomPoint, EndPoint, ArcLength, isReverse);
            this._pathGeometry.Figures.Add(lineFigure);

            lineFigure = GenerateLineWithCloud(EndPoint, this.TopRightPoint, ArcLength, isReverse);
            this._pathGeometry.Figures.Add(lineFigure);

            lineFigure = GenerateLineWithCloud(this.TopRightPoint, this.StartPoint, ArcLength, isReverse);
            this._pathGeometry.Figures.Add(lineFigure);

            // GenerateLineWithCloud returns unfilled figures. In filled modes they are switched to
            // filled, so the bulge of each arc is painted by the arc path's fill.
            if (Paint != PaintSet.None)
            {
                foreach (var item in this._pathGeometry.Figures)
                {
                    item.IsFilled = true;
                }
            }
            // The finished cloud outline. ApplyOverViewData then mirrors it into OverViewPathData.
            PathData = this._pathGeometry;
            ApplyOverViewData();
        }

        /// <summary>
        /// If Paint actually changes and the template is applied, its setter already rebuilds
        /// through PointValueChanged. The explicit call also rebuilds when the state is unchanged.
        /// </summary>
        public void ChangePaint(PaintSet state)
        {
            this.Paint = state;
            this.SetRectCloud();
        }

        /// <summary>
        /// Writes the corners into PointSet by index. PointSet must already hold four entries, as
        /// OnCreatingMouseMove creates; otherwise the indexer throws.
        /// </summary>
        public void CloseSettingPoint()
        {
            this.PointSet[0] = this.StartPoint;
            this.PointSet[1] = this.LeftBottomPoint;
            this.PointSet[2] = this.EndPoint;
            this.PointSet[3] = this.TopRightPoint;
        }

        public override void ApplyOverViewData()
        {
            this.OverViewPathData = PathData;
        }

        /// <summary>
        /// Reverse of CloseSettingPoint. Each assignment fires PointValueChanged, so the cloud can
        /// be rebuilt once per corner, up to four times.
        /// </summary>
        public override void UpdateControl()
        {
            this.StartPoint = new System.Windows.Point(this.PointSet[0].X, this.PointSet[0].Y);
            this.LeftBottomPoint = new System.Windows.Point(this.PointSet[1].X, this.PointSet[1].Y);
            this.EndPoint = new System.Windows.Point(this.PointSet[2].X, this.PointSet[2].Y);
            this.TopRightPoint = new System.Windows.Point(this.PointSet[3].X, this.PointSet[3].Y);
        }

        /// <summary>
        /// Walks from p1 toward p2 in steps of arcLength_, adding one arc per step, then adds a
        /// closing arc that ends exactly on p2. For example, an edge of length 35 with a chord of
        /// 10 gives arcCount 3.5. The loop ends arcs at 10 and 20, and the closing arc spans the
        /// remaining 15.
        /// </summary>
        public static System.Windows.Media.PathFigure GenerateLineWithCloud(Point p1, Point p2, double arcLength_, bool reverse)
        {
            System.Windows.Media.PathFigure figure = new System.Windows.Media.PathFigure();
            figure.StartPoint = p1;

            double cLength = arcLength_;
            double dxv = (p2.X - p1.X);
            double dyv = (p2.Y - p1.Y);
            double edgeLength = MathSet.DistanceTo(p1, p2);
            // Taking absolute components keeps the angle between 0 and 90 degrees whatever the
            // edge direction. Because both radii of each arc are equal, the rotation angle does
            // not change the arc's shape.
            double edgeAngle = Math.Atan2(Math.Abs(dyv), Math.Abs(dxv)) * 180.0 / Math.PI;

            Point lastPoint = new Point(p1.X, p1.Y);
            // For a zero-length edge the division gives NaN, but arcCount is 0. Neither the loop
            // nor the closing arc runs, so the figure holds only its start point.
            double arcCount = edgeLength / cLength;
            dxv = dxv / edgeLength;
            dyv = dyv / edgeLength;

            double dstMul = 1;

            // The loop stops while more than one full chord remains. When arcCount is above 2, the
            // closing arc therefore spans more than one and at most two chord lengths; for
            // example, 40/10 ends regular arcs at 10 and 20 and leaves 20 for the last one. When
            // arcCount is 2 or less, the loop does not run and a single arc covers the whole edge.
            for (dstMul = 1; dstMul < arcCount - 1; dstMul++)
            {
                System.Windows.Media.ArcSegment c_segment = new System.Windows.Media.ArcSegment();
                // The radius is 0.8 times the chord. A 10-unit chord gets radius 8, so the arc
                // rises about 8 − √(64 − 25) ≈ 1.76 above the edge.
                c_segment.Size = new System.Windows.Size(cLength * _CloudArcDepth, cLength * _CloudArcDepth);
                c_segment.Point = new Point(p1.X + dstMul * dxv * cLength, p1.Y + dstMul * dyv * cLength);
                lastPoint = c_segment.Point;
                c_segment.RotationAngle = edgeAngle + 90;
                if (reverse) c_segment.SweepDirection = System.Windows.Media.SweepDirection.Clockwise;
                figure.Segments.Add(c_segment);
            }
            // For any edge of positive length arcCount is above zero, so this closing arc is
            // always added. Its radius scales with its own, longer chord, so it bulges more than
            // the regular arcs.
            if (arcCount > dstMul || arcCount > 0)
            {
                cLength = MathSet.DistanceTo(lastPoint, p2);
                System.Windows.Media.ArcSegment c_segment = new System.Windows.Media.ArcSegment();
                c_segment.Size = new System.Windows.Size(cLength * _CloudArcDepth, cLength * _CloudArcDepth);
                c_segment.Point = new Point(p2.X, p2.Y);
                c_segment.RotationAngle = edgeAngle;
                if (reverse) c_segment.SweepDirection = System.Windows.Media.SweepDirection.Clockwise;
                figure.Segments.Add(c_segment);
            }
            // Returned open and unfilled. SetRectCloud switches filling on for painted modes.
            figure.IsClosed = false;
            figure.IsFilled = false;
            return figure;
        }
        /// <summary>
        /// StartPoint stays fixed while the mouse moves. With Shift held, GetSquareEndPoint picks
        /// the end point instead of the raw mouse position. The other two corners are then derived
        /// so that the edges stay axis-aligned, and PointSet is replaced by a new four-corner list
        /// in ring order.
        /// </summary>
        public override void OnCreatingMouseMove(System.Windows.Point pt, bool bAxisLocked, bool bShiftKeyPressed)
        {
            this.EndPoint = bShiftKeyPressed == true ? GetSquareEndPoint(StartPoint, pt) : pt;

            LeftBottomPoint = new System.Windows.Point(this.StartPoint.X, this.EndPoint.Y);
            TopRightPoint = new System.Windows.Point(this.EndPoint.X, StartPoint.Y);

            this.PointSet = new List<Point>() { this.StartPoint, this.LeftBottomPoint, this.EndPoint, this.TopRightPoint };
        }
        /// <summary>
        /// Moves one corner by (dx, dy) while the opposite corner stays put, then re-projects the
        /// two neighbours so that they stay on the lines from the opposite corner. For example,
        /// with corners (0,0), (0,10), (20,10), (20,0), moving End to (30,15) places LeftBottom at
        /// (0,15) and TopRight at (30,0).
        /// </summary>
        public override void OnMoveCtrlPoint(Point pt, double dx, double dy)
        {
            IPath seg = this;
            // The stored point nearest pt is the one shifted. The loop below then looks for the
            // entry exactly equal to pt, replaces it, and keeps its index i for the neighbour
            // arithmetic.
            Point nearPoint = MathSet.getNearPoint(seg.PointSet, pt);
            nearPoint.X += dx;
            nearPoint.Y += dy;
            int i = 0;
            for (i = 0; i < this.PointSet.Count; i++)
            {
                if (pt.Equals(this.PointSet[i]))
                {
                    this.PointSet[i] = nearPoint;
                    break;
                }
            }

            // For four corners halfCount is 2. With i = 2, the indices are firstIndex 0 (the
            // opposite corner), beforeIndex 1 and AfterIndex 3. The modulo wraps them around the
            // ring.
            int halfCount = seg.PointSet.Count / 2;
            int firstIndex = (i + halfCount) % seg.PointSet.Count();
            int beforeIndex = (i + (seg.PointSet.Count() - 1)) % seg.PointSet.Count();
            int AfterIndex =  (i + 1) % seg.PointSet.Count();
            #region 이전
            // The dot product of the moved corner's offset with the direction from the opposite
            // corner toward a neighbour places that neighbour along the same line. In the example,
            // the direction (0,1) dotted with (30,15) gives 15, so LeftBottom becomes (0,15).
            Point vector2 = MathSet.GetNormVectorBetween(seg.PointSet[firstIndex], seg.PointSet[beforeIndex]);
            double dot1 = MathSet.DotProduct(vector2.X, vector2.Y,
                     seg.PointSet[i].X - seg.PointSet[firstIndex].X, seg.PointSet[i].Y - seg.PointSet[firstIndex].Y);
            seg.PointSet[beforeIndex] = new Point(seg.PointSet[firstIndex].X + vector2.X * dot1,
                                            seg.PointSet[firstIndex].Y + vector2.Y * dot1);

            Point vector = MathSet.GetNormVectorBetween(seg.PointSet[firstIndex], seg.PointSet[AfterIndex]);
            dot1 = MathSet.DotProduct(vector.X, vector.Y,
                    seg.PointSet[i].X - seg.PointSet[firstIndex].X, seg.PointSet[i].Y - seg.PointSet[firstIndex].Y);
            seg.PointSet[AfterIndex] = new Point(seg.PointSet[firstIndex].X + vector.X * dot1,
                                            seg.PointSet[firstIndex].Y + vector.Y * dot1);
            #endregion

            // Copies the edited ring back into the corner properties, which triggers the rebuild.
            UpdateControl();
        }
        #endregion
        #region IMarkupCommonData Member
        /// <summary>
        /// The bounds use only StartPoint and EndPoint as opposite corners. LeftBottomPoint and
        /// TopRightPoint are not included.
        /// </summary>
        public override System.Windows.Rect ItemRect
        {
            get
            {
                double left = System.Math.Min(this.StartPoint.X, EndPoint.X);
                double top = System.Math.Min(this.StartPoint.Y, EndPoint.Y);
                double right = System.Math.Max(this.StartPoint.X, EndPoint.X);
                double bottom = System.Math.Max(this.StartPoint.Y, EndPoint.Y);
                return new System.Windows.Rect(new System.Windows.Point(left, top), new System.Windows.Point(right, bottom));
            }
        }
        #endregion
        #region override
        /// <summary>
        /// TransformPoint is always written as "0|0". SizeSet carries LineSize as text, and
        /// FromString reads back its first token. The result is the "|DZ|" marker followed by the
        /// compressed JSON of the record.
        /// </summary>
        public override string Serialize()
        {
            using (MarkupToPDF.Serialize.S_Control.S_RectCloudControl sControl = new MarkupToPDF.Serialize.S_Control.S_RectCloudControl())
            {
                sControl.TransformPoint = "0|0";
                sControl.PointSet = this.PointSet;
                sControl.SizeSet = string.Format("{0}", this.LineSize);
                sControl.StrokeColor = this.StrokeColor.Color.ToString();
                sControl.StartPoint = this.StartPoint;
                sControl.UserID = this.UserID;
                sControl.Opac = this.Opacity;
                sControl.TR = TopRightPoint;
                sControl.LB = LeftBottomPoint;
                sControl.EndPoint = EndPoint;
                sControl.PaintState = Paint;
                sControl.DashSize = DashSize;
                sControl.ArcLength = ArcLength;
                sControl.Name = this.GetType().Name;
                sControl.Memo = Memo;
                return "|DZ|" + MarkupToPDF.Serialize.Core.JsonSerializerHelper.CompressString(MarkupToPDF.Serialize.Core.JsonSerializerHelper.JsonSerialize(sControl));
            }
        }

        /// <summary>
        /// str is handed directly to JsonDeserialize. The stroke brush comes from the brush
        /// argument rather than from stored colour text, and LineSize comes from the first SizeSet
        /// token. Values set here do not rebuild the cloud until the template is applied.
        /// </summary>
        static public RectCloudControl FromString(string str, System.Windows.Media.SolidColorBrush brush, string sProjectNo)
        {
            using (MarkupToPDF.Serialize.S_Control.S_RectCloudControl sControl = MarkupToPDF.Serialize.Core.JsonSerializerHelper.JsonDeserialize< MarkupToPDF.Serialize.S_Control.S_RectCloudControl >(str))
            {
                string[] sizes = sControl.SizeSet.Split(delimiterChars2, StringSplitOptions.RemoveEmptyEntries);
                return new RectCloudControl()
                {
                    StartPoint = sControl.StartPoint,
                    EndPoint = sControl.EndPoint,
                    LeftBottomPoint = sControl.LB,
                    Paint = sControl.PaintState,
                    Opacity = sControl.Opac,
                    DashSize = sControl.DashSize,
                    TopRightPoint = sControl.TR,
                    PointSet = sControl.PointSet,
                    StrokeColor = brush,
                    ArcLength = sControl.ArcLength,
                    LineSize = Convert.ToDouble(sizes.First()),
                    UserID = sControl.UserID,
                    Memo = sControl.Memo
                };
            }
        }

        #endregion
        #region region

        /// <summary>
        /// Mouse mode also uses PointValueChanged, so changing it rebuilds the cloud once the
        /// template is applied.
        /// </summary>
        public static readonly System.Windows.DependencyProperty mousemodeProperty = System.Windows.DependencyProperty.Register("mousemode", typeof(MouseMode), typeof(RectCloudControl), new System.Windows.PropertyMetadata(MouseMode.None, PointValueChanged));
        public MouseMode mousemode
        {
            get
            {
                return (MouseMode)GetValue(mousemodeProperty);
            }
            set
            {
                SetValue(mousemodeProperty, value);
                OnPropertyChanged("mousemode");
            }
        }

        /// <summary>
        /// The change callback IsSelectedChanged does nothing, so selection leaves the geometry as
        /// it is.
        /// </summary>
        public static readonly System.Windows.DependencyProperty IsSelectedProperty
                = System.Windows.DependencyProperty.Register("IsSelected", typeof(bool), typeof(RectCloudControl),
                new System.Windows.FrameworkPropertyMetadata(false, IsSelectedChanged));
        public override bool IsSelected
        {
            get { return (bool)GetValue(IsSelectedProperty); }
            set
            {
                SetValue(IsSelectedProperty, value);
            }
        }

        /// <summary>
        /// Defaults to RectCloud for this control.
        /// </summary>
        public static readonly System.Windows.DependencyProperty ControlTypeProperty = System.Windows.DependencyProperty.Register("ControlType", typeof(ControlType),
              typeof(RectCloudControl), new System.Windows.FrameworkPropertyMetadata(ControlType.RectCloud));
        public override ControlType ControlType
        {
            get { return (ControlType)GetValue(ControlTypeProperty); }
            set { SetValue(ControlTypeProperty, value); }
        }

        public static readonly System.Windows.DependencyProperty OverViewPathDataProperty = System.Windows.DependencyProperty.Register("OverViewPathData", typeof(System.Windows.Media.Geometry),
                typeof(RectCloudControl), new System.Windows.PropertyMetadata(null));
        public System.Windows.Media.Geometry OverViewPathData
        {
            get { return (System.Windows.Media.Geometry)GetValue(OverViewPathDataProperty); }
            set
            {
                SetValue(OverViewPathDataProperty, value);
                OnPropertyChanged("OverViewPathData");
            }
        }

        /// <summary>
        /// Stroke width, defaulting to 3. Serialize writes it into SizeSet.
        /// </summary>
        public static readonly System.Windows.DependencyProperty LineSizeProperty = System.Windows.DependencyProperty.Register("LineSize", typeof(double),
                    typeof(RectCloudControl), new System.Windows.PropertyMetadata(3.0d));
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

        public static readonly System.Windows.DependencyProperty UserIDProperty = System.Windows.DependencyProperty.Register("UserID", typeof(string),
               typeof(RectCloudControl), new System.Windows.PropertyMetadata(null));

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

        /// <summary>
        /// Assigning a different collection rebuilds the cloud. Each rebuild copies the entries
        /// into both paths' StrokeDashArray.
        /// </summary>
        public static readonly System.Windows.DependencyProperty DashSizeProperty = System.Windows.DependencyProperty.Register("DashSize", typeof(System.Windows.Media.DoubleCollection),
                   typeof(RectCloudControl), new System.Windows.PropertyMetadata(new System.Windows.Media.DoubleCollection() { 99999999 }, PointValueChanged));

        public System.Windows.Media.DoubleCollection DashSize
        {
            get { return (System.Windows.Media.DoubleCollection)GetValue(DashSizeProperty); }
            set
            {
                if (DashSize != value)
                {
                    SetValue(DashSizeProperty, value);
                }
            }
        }


        /// <summary>
        /// Used only in Fill mode. It has no change callback, so a new colour shows at the next
        /// rebuild.
        /// </summary>
        public static readonly System.Windows.DependencyProperty FillColorProperty = System.Windows.DependencyProperty.Register("FillColor", typeof(System.Windows.Media.SolidColorBrush),
              typeof(RectCloudControl), new System.Windows.PropertyMetadata(new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Red)));

        public System.Windows.Media.SolidColorBrush FillColor
        {
            get { return (System.Windows.Media.SolidColorBrush)GetValue(FillColorProperty); }
            set
            {
                if (FillColor != value)
                {
                    SetValue(FillColorProperty, value);
                }
            }
        }

        /// <summary>
        /// Defaults to None. A change reselects brushes and fill through PointValueChanged.
        /// </summary>
        public static readonly System.Windows.DependencyProperty PaintProperty = System.Windows.DependencyProperty.Register("Paint", typeof(PaintSet),
              typeof(RectCloudControl), new System.Windows.PropertyMetadata(PaintSet.None, PointValueChanged));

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

        /// <summary>
        /// It has no change callback. SetRectCloud reads it when choosing stroke and hatch brushes,
        /// so a new colour shows at the next rebuild.
        /// </summary>
        public static readonly System.Windows.DependencyProperty StrokeColorProperty = System.Windows.DependencyProperty.Register("StrokeColor", typeof(System.Windows.Media.SolidColorBrush),
                typeof(RectCloudControl), new System.Windows.PropertyMetadata(new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Red))
                );
        public override System.Windows.Media.SolidColorBrush StrokeColor
        {
            get { return (System.Windows.Media.SolidColorBrush)GetValue(StrokeColorProperty); }
            set
            {
                if (StrokeColor != value)
                {
                    SetValue(StrokeColorProperty, value);
                }
            }
        }

        /// <summary>
        /// The cloud outline that SetRectCloud builds from the four arc edges.
        /// </summary>
        public static readonly DependencyProperty PathDataProperty = System.Windows.DependencyProperty.Register("PathData", typeof(System.Windows.Media.Geometry),
                typeof(RectCloudControl), new System.Windows.PropertyMetadata(null));

        public System.Windows.Media.Geometry PathData
        {
            get { return (System.Windows.Media.Geometry)GetValue(PathDataProperty); }
            set { SetValue(PathDataProperty, value); }
        }

        /// <summary>
        /// The plain four-corner polygon that SetRectCloud sets only in Fill and Hatch modes.
        /// </summary>
        public static readonly DependencyProperty PathSubDataProperty = System.Windows.DependencyProperty.Register("PathSubData", typeof(System.Windows.Media.Geometry),
              typeof(RectCloudControl), new System.Windows.PropertyMetadata(null));

        public System.Windows.Media.Geometry PathSubData
        {
            get { return (System.Windows.Media.Geometry)GetValue(PathSubDataProperty); }
            set { SetValue(PathSubDataProperty, value); }
        }

        /// <summary>
        /// Default chord of 10. A change rebuilds the cloud.
        /// </summary>
        public static readonly System.Windows.DependencyProperty ArcLengthProperty = System.Windows.DependencyProperty.Register("ArcLength", typeof(double), typeof(RectCloudControl), new System.Windows.PropertyMetadata(10.0, PointValueChanged));

        /// <summary>
        /// The corner diagonally opposite StartPoint while drawing, at index 2 in PointSet.
        /// </summary>
        public static readonly System.Windows.DependencyProperty EndPointProperty = System.Windows.DependencyProperty.Register("EndPoint", typeof(Point), typeof(RectCloudControl), new System.Windows.PropertyMetadata(new Point(0, 0), PointValueChanged));

        public Point EndPoint
        {
            get { return (Point)GetValue(EndPointProperty); }
            set { SetValue(EndPointProperty, value); }
        }
        /// <summary>
        /// The anchor corner while drawing, at index 0 in PointSet, and the start of the first
        /// cloud edge.
        /// </summary>
        public Point StartPoint
        {
            get { return (Point)GetValue(StartPointProperty); }
            set { SetValue(StartPointProperty, value); }
        }
        public static readonly System.Windows.DependencyProperty StartPointProperty = System.Windows.DependencyProperty.Register("StartPoint", typeof(Point), typeof(RectCloudControl), new System.Windows.PropertyMetadata(new Point(0, 0), PointValueChanged));

        public static readonly System.Windows.DependencyProperty TopRightPointProperty = System.Windows.DependencyProperty.Register("TopRightPoint", typeof(Point), typeof(RectCloudControl), new System.Windows.PropertyMetadata(new Point(0, 0), PointValueChanged));

        public static readonly System.Windows.DependencyProperty LeftBottomPointProperty = System.Windows.DependencyProperty.Register("LeftBottomPoint", typeof(Point), typeof(RectCloudControl), new System.Windows.PropertyMetadata(new Point(0, 0), PointValueChanged));

        /// <summary>
        /// The corner ring Start, LeftBottom, End, TopRight. CloseSettingPoint and UpdateControl
        /// keep it in step with the corner properties by index.
        /// </summary>
        public List<Point> PointSet
        {
            get { return (List<Point>)GetValue(PointSetProperty); }
            set { SetValue(PointSetProperty, value); }
        }

        public static readonly System.Windows.DependencyProperty PointSetProperty = System.Windows.DependencyProperty.Register("PointSet", typeof(List<Point>), typeof(RectCloudControl), new System.Windows.PropertyMetadata(new List<Point>(), PointValueChanged));


        /// <summary>
        /// Registered under AngleValue, a different name from the CommentAngle property that reads
        /// it.
        /// </summary>
        public static readonly System.Windows.DependencyProperty AngleProperty = System.Windows.DependencyProperty.Register("AngleValue", typeof(double),
                typeof(RectCloudControl), new System.Windows.PropertyMetadata(default(double), PointValueChanged));

        public static readonly System.Windows.DependencyProperty CenterXProperty = System.Windows.DependencyProperty.Register
                ("CenterX", typeof(double), typeof(RectCloudControl), new System.Windows.PropertyMetadata(0.0, PointValueChanged));

        public static readonly System.Windows.DependencyProperty CenterYProperty = System.Windows.DependencyProperty.Register("CenterY", typeof(double),
                typeof(RectCloudControl), new System.Windows.PropertyMetadata(0.0, PointValueChanged));

        /// <summary>
        /// Shared change callback for the geometry-related properties. The rebuild runs only once
        /// OnApplyTemplate has found the arc path. WPF has already stored the new value when this
        /// fires, so the SetValue writes the same value again before SetRectCloud rebuilds.
        /// </summary>
        public static void PointValueChanged(System.Windows.DependencyObject sender, System.Windows.DependencyPropertyChangedEventArgs e)
        {
            RectCloudControl ctrl = (RectCloudControl)sender;
            if (e.OldValue != e.NewValue && ctrl.Base_ArcPath != null)
            {
                ctrl.SetValue(e.Property, e.NewValue);
                ctrl.SetRectCloud();
            }
        }

        /// <summary>
        /// Template part names that OnApplyTemplate looks up.
        /// </summary>
        private const string PART_ArcPath = "PART_ArcPath";
        private const string PART_BodyPath = "PART_BodyPath";

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Points the default style key at this type, so WPF applies the style keyed by
        /// RectCloudControl, which supplies the two parts.
        /// </summary>
        static RectCloudControl()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(RectCloudControl), new FrameworkPropertyMetadata
                (typeof(RectCloudControl)));
        }

        /// <summary>
        /// Template parts. They are null until OnApplyTemplate runs and again after Dispose, and
        /// PointValueChanged uses the arc path as its readiness check.
        /// </summary>
        public Path Base_ArcPath = null;
        public Path Base_BodyPath = null;
        private double _toler = 1;
        private bool _fill = false;
        /// <summary>
        /// Replaced with a new geometry on every rebuild before the four edges are added.
        /// </summary>
        private System.Windows.Media.PathGeometry _pathGeometry = new System.Windows.Media.PathGeometry();
        /// <summary>
        /// Arc radius as a fraction of its chord length. Any value of at least 0.5 lets the arc
        /// reach its endpoint without its radius being enlarged.
        /// </summary>
        private const double _CloudArcDepth = 0.8;
        #endregion
    }
}
