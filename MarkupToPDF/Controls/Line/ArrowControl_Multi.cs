/*
 * Draws an annotation arrow as an open polyline from StartPoint, through MiddlePoint if one is
 * set, to EndPoint, with an arrowhead on the last leg, and writes it to and reads it from a JSON
 * string. The point, size and dash properties share one change callback that rebuilds the geometry
 * through SetArrowMultiPath, but only after OnApplyTemplate has found the template's path part;
 * values set earlier are just stored and drawn on that first build. A MiddlePoint of (0,0) means
 * "no middle point" everywhere and gives a straight two-point arrow. While drawing,
 * OnCreatingMouseMove moves EndPoint and rebuilds PointSet; control-point edits change PointSet
 * and UpdateControl copies its three entries back into the point properties, which redraws the
 * shape.
 */
using MarkupToPDF.Common;
using MarkupToPDF.Controls.Common;
using MarkupToPDF.Serialize.Core;
using MarkupToPDF.Serialize.S_Control;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace MarkupToPDF.Controls.Line
{
    /// <summary>
    /// PointSet, when filled, holds StartPoint, MiddlePoint and EndPoint in that order, and
    /// UpdateControl and OnMoveCtrlPoint rely on that order.
    /// </summary>
    public class ArrowControl_Multi : CommentUserInfo, IDisposable, System.ComponentModel.INotifyPropertyChanged, IMarkupCommonData, IDashControl, IPath
    {
        #region PARTS
        /// <summary>
        /// Name of the template's Path element that OnApplyTemplate looks up; the template has to
        /// use this exact name for the arrow to be drawn.
        /// </summary>
        private const string PART_ArrowMultiPath = "PART_ArrowMultiPath";
        #endregion
        #region Dependency Properties
        public static readonly DependencyProperty IsSelectedProperty =
           DependencyProperty.Register("IsSelected", typeof(bool), typeof(ArrowControl_Multi), new FrameworkPropertyMetadata(new PropertyChangedCallback(IsSelectedChanged)));
        public static void IsSelectedChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
        }
        /// <summary>
        /// Defaults to ArrowMultiLine, so a new instance reports its kind without being told.
        /// </summary>
        public static readonly DependencyProperty ControlTypeProperty =
         DependencyProperty.Register("ControlType", typeof(ControlType), typeof(ArrowControl_Multi), new FrameworkPropertyMetadata(ControlType.ArrowMultiLine));
        /// <summary>
        /// Copy of PathData; SetArrowMultiPath and ApplyOverViewData both set it to PathData.
        /// </summary>
        public static readonly DependencyProperty OverViewPathDataProperty =
           DependencyProperty.Register("OverViewPathData", typeof(Geometry), typeof(ArrowControl_Multi), new PropertyMetadata(null));
        public static readonly DependencyProperty UserIDProperty =
            DependencyProperty.Register("UserID", typeof(string), typeof(ArrowControl_Multi), new PropertyMetadata(null));
        /// <summary>
        /// Changing the width rebuilds the geometry, since DrawSet.DrawArrow takes LineSize to
        /// build the arrowhead.
        /// </summary>
        public static readonly DependencyProperty LineSizeProperty =
            DependencyProperty.Register("LineSize", typeof(double), typeof(ArrowControl_Multi), new PropertyMetadata(3.0, new PropertyChangedCallback(PointValueChanged)));
        /// <summary>
        /// The default holds a single entry; SetArrowMultiPath copies whatever this collection
        /// holds into the path's StrokeDashArray.
        /// </summary>
        public static readonly DependencyProperty DashSizeProperty =
          DependencyProperty.Register("DashSize", typeof(DoubleCollection), typeof(ArrowControl_Multi), new PropertyMetadata(new DoubleCollection() { 99999099.0 }, new PropertyChangedCallback(PointValueChanged)));
        /// <summary>
        /// Unlike the point, size and dash properties, this one has no change callback, so setting
        /// it does not call SetArrowMultiPath.
        /// </summary>
        public static readonly DependencyProperty StrokeColorProperty =
            DependencyProperty.Register("StrokeColor", typeof(SolidColorBrush), typeof(ArrowControl_Multi), new PropertyMetadata(new SolidColorBrush(Colors.Red)));
        public static readonly DependencyProperty PathDataProperty =
            DependencyProperty.Register("PathData", typeof(Geometry), typeof(ArrowControl_Multi), null);
        public static readonly DependencyProperty StartPointProperty =
            DependencyProperty.Register("StartPoint", typeof(Point), typeof(ArrowControl_Multi), new PropertyMetadata(new Point(0, 0), new PropertyChangedCallback(PointValueChanged)));
        public static readonly DependencyProperty EndPointProperty =
            DependencyProperty.Register("EndPoint", typeof(Point), typeof(ArrowControl_Multi), new PropertyMetadata(new Point(100, 100), new PropertyChangedCallback(PointValueChanged)));
        public static readonly DependencyProperty MiddlePointProperty =
            DependencyProperty.Register("MiddlePoint", typeof(Point), typeof(ArrowControl_Multi), new PropertyMetadata(new Point(0, 0), new PropertyChangedCallback(PointValueChanged)));
        /// <summary>
        /// The default empty list is one object shared by every instance that has not been given
        /// its own list, and UpdateControl throws on it because it reads three entries.
        /// </summary>
        public static readonly DependencyProperty PointSetProperty =
            DependencyProperty.Register("PointSet", typeof(List<Point>), typeof(ArrowControl_Multi), new PropertyMetadata(new List<Point>(), new PropertyChangedCallback(PointValueChanged)));
        #endregion
        #region Routed Events
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Shared by LineSize, DashSize and the four point properties. PointSet is compared by
        /// reference, so adding to or editing the existing list does not reach this callback; only
        /// assigning a new list does.
        /// </summary>
        public static void PointValueChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            ArrowControl_Multi arrow = (ArrowControl_Multi)sender;
            //파트가 만들어져 있지 않은 상태에 SetValue해주면 에러가 발생함
            if (e.OldValue != e.NewValue && arrow.Base_ArrowMultiPath != null)
            {
                arrow.SetValue(e.Property, e.NewValue);
                arrow.SetArrowMultiPath();
            }
        }
        #endregion
        #region Properties
        /// <summary>
        /// Raises PropertyChanged only when the value really changes.
        /// </summary>
        public string UserID
        {
            get
            {
                return (string)GetValue(ArrowControl_Multi.UserIDProperty);
            }
            set
            {
                if (this.UserID != value)
                {
                    this.SetValue(ArrowControl_Multi.UserIDProperty, value);
                    OnPropertyChanged("UserID");
                }
            }
        }
        public double LineSize
        {
            get
            {
                return (double)GetValue(ArrowControl_Multi.LineSizeProperty);
            }
            set
            {
                if (LineSize != value)
                {
                    SetValue(ArrowControl_Multi.LineSizeProperty, value);
                }
            }
        }
        /// <summary>
        /// Unlike most properties here, every set raises PropertyChanged, even when the value is
        /// the same.
        /// </summary>
        public Geometry OverViewPathData
        {
            get
            {
                return (Geometry)GetValue(ArrowControl_Multi.OverViewPathDataProperty);
            }
            set
            {
                SetValue(ArrowControl_Multi.OverViewPathDataProperty, value);
                OnPropertyChanged("OverViewPathData");
            }
        }
        public override bool IsSelected
        {
            get
            {
                return (bool)GetValue(ArrowControl_Multi.IsSelectedProperty);
            }
            set
            {
                SetValue(ArrowControl_Multi.IsSelectedProperty, value);
            }
        }
        public override ControlType ControlType
        {
            get
            {
                return (ControlType)GetValue(ArrowControl_Multi.ControlTypeProperty);
            }
            set
            {
                SetValue(ArrowControl_Multi.ControlTypeProperty, value);
            }
        }
        public DoubleCollection DashSize
        {
            get
            {
                return (DoubleCollection)GetValue(ArrowControl_Multi.DashSizeProperty);
            }
            set
            {
                if (DashSize != value)
                {
                    SetValue(ArrowControl_Multi.DashSizeProperty, value);
                }
            }
        }
        /// <summary>
        /// The setter does not raise PropertyChanged; redraws come from the dependency property
        /// callback, and only when a different list object is assigned.
        /// </summary>
        public List<Point> PointSet
        {
            get
            {
                return (List<Point>)this.GetValue(ArrowControl_Multi.PointSetProperty);
            }
            set
            {
                this.SetValue(ArrowControl_Multi.PointSetProperty, value);
            }
        }
        public override SolidColorBrush StrokeColor
        {
            get
            {
                return (SolidColorBrush)GetValue(ArrowControl_Multi.StrokeColorProperty);
            }
            set
            {
                if (StrokeColor != value)
                {
                    SetValue(ArrowControl_Multi.StrokeColorProperty, value);
                }
            }
        }
        public Geometry PathData
        {
            get
            {
                return (Geometry)this.GetValue(ArrowControl_Multi.PathDataProperty);
            }
            set
            {
                this.SetValue(ArrowControl_Multi.PathDataProperty, value);
            }
        }
        public Point EndPoint
        {
            get
            {
                return (Point)this.GetValue(ArrowControl_Multi.EndPointProperty);
            }
            set
            {
                this.SetValue(ArrowControl_Multi.EndPointProperty, value);
            }
        }
        public Point StartPoint
        {
            get
            {
                return (Point)this.GetValue(ArrowControl_Multi.StartPointProperty);
            }
            set
            {
                this.SetValue(ArrowControl_Multi.StartPointProperty, value);
            }
        }
        /// <summary>
        /// Also raises PropertyChanged. Setting it to (0,0) turns the arrow back into a straight
        /// start-to-end arrow on the next redraw.
        /// </summary>
        public Point MiddlePoint
        {
            get
            {
                return (Point)this.GetValue(ArrowControl_Multi.MiddlePointProperty);
            }
            set
            {
                this.SetValue(ArrowControl_Multi.MiddlePointProperty, value);
                OnPropertyChanged("MiddlePoint");
            }
        }
        #endregion

        #region PART
        /// <summary>
        /// Stays null until OnApplyTemplate runs and again after Dispose; PointValueChanged checks
        /// it to decide whether to redraw.
        /// </summary>
        public System.Windows.Shapes.Path Base_ArrowMultiPath = null;

        /// <summary>
        /// Reused on every redraw: SetArrowMultiPath clears and refills it, and PathData points to
        /// this same object.
        /// </summary>
        GeometryGroup instanceGroup = new GeometryGroup();
        #endregion
        /// <summary>
        /// Makes WPF look up the default style keyed by this type, and so the template that
        /// supplies the named path part.
        /// </summary>
        static ArrowControl_Multi()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ArrowControl_Multi), new FrameworkPropertyMetadata(typeof(ArrowControl_Multi)));
        }
        public ArrowControl_Multi()
        {
        }
        /// <summary>
        /// Gets the path part and builds the geometry once, since property changes made before this
        /// point skipped the redraw.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            this.Base_ArrowMultiPath = this.GetTemplateChild(PART_ArrowMultiPath) as System.Windows.Shapes.Path;
            SetArrowMultiPath();
        }
        /// <summary>
        /// Makes the overview geometry match the current geometry.
        /// </summary>
        public override void ApplyOverViewData()
        {
            this.OverViewPathData = this.PathData;
        }
        /// <summary>
        /// Needs Base_ArrowMultiPath to be set and dereferences it directly. For example, start
        /// (0,0)... is not possible for the middle, so with start (10,10), middle (50,10) and end
        /// (50,60) the line runs 10,10 to 50,10 to 50,60 and the arrowhead sits on the
        /// middle-to-end leg.
        /// </summary>
        public void SetArrowMultiPath()
        {
            // Clearing first stops dash values from earlier redraws from piling up in front of the
            // new ones.
            Base_ArrowMultiPath.StrokeDashArray.Clear();
            foreach (double value in DashSize)
            {
                Base_ArrowMultiPath.StrokeDashArray.Add(value);
            }
            Base_ArrowMultiPath.StrokeDashCap = PenLineCap.Square;

            // Without this, each redraw would add another arrowhead and line on top of the earlier
            // ones.
            instanceGroup.Children.Clear();

            PathFigure figure = new PathFigure();
            figure.StartPoint = StartPoint;
            // This first segment leads back to StartPoint itself, so it has zero length and draws
            // nothing.
            LineSegment line = new LineSegment();
            line.Point = StartPoint;
            figure.Segments.Add(line);
            // (0,0) is the "no middle point" marker, so a bend point placed exactly at the origin
            // is drawn as a straight arrow.
            if (MiddlePoint == new Point(0, 0))
            {
                instanceGroup.Children.Add(DrawSet.DrawArrow(StartPoint, EndPoint, LineSize));
            }
            else
            {
                // With a bend, the arrowhead follows the direction of the middle-to-end leg, not
                // the start-to-end direction.
                instanceGroup.Children.Add(DrawSet.DrawArrow(MiddlePoint, EndPoint, LineSize));
                LineSegment line1 = new LineSegment();
                line1.Point = MiddlePoint;
                figure.Segments.Add(line1);
            }
            // The end segment is added in both branches, after the optional middle segment, so the
            // points stay in start, middle, end order.
            LineSegment line2 = new LineSegment();
            line2.Point = EndPoint;
            figure.Segments.Add(line2);
            PathGeometry pathGeometry = new PathGeometry();
            pathGeometry.Figures.Add(figure);
            // Keeps the open polyline from being filled; with a bend, filling would shade the
            // triangle between the three points.
            figure.IsFilled = false;
            instanceGroup.Children.Add(pathGeometry);
            // The group holds the arrowhead first and the line second, and both properties end up
            // pointing to this one group.
            this.PathData = instanceGroup;
            this.OverViewPathData = this.PathData;
        }

        protected void OnPropertyChanged(string propName)
        {
            if (PropertyChanged != null)
                this.PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propName));
        }
        /// <summary>
        /// PointSet must hold at least three entries in start, middle, end order. Each of the three
        /// assignments goes through the change callback, so the shape can be rebuilt up to three
        /// times.
        /// </summary>
        public override void UpdateControl()
        {
            this.StartPoint = new Point(PointSet[0].X, PointSet[0].Y);
            this.MiddlePoint = new Point(PointSet[1].X, PointSet[1].Y);
            this.EndPoint = new Point(PointSet[2].X, PointSet[2].Y);
        }
        /// <summary>
        /// Called while the arrow is first being dragged out: the pointer becomes EndPoint,
        /// measured from MiddlePoint if a bend exists and from StartPoint if not.
        /// </summary>
        public override void OnCreatingMouseMove(Point pt, bool bAxisLocked, bool bShiftKeyPressed)
        {
            EndPoint = pt;
            if (MiddlePoint == new Point(0, 0))
            {
                Point ptMove = EndPoint;
                // returnAngle sets CommentAngle and may change ptMove through ref; that changed
                // point is used only when the axis is locked or Shift is held, and otherwise the
                // raw pointer position stays.
                CommentAngle = MathSet.returnAngle(StartPoint, ref ptMove, bShiftKeyPressed);
                if (bAxisLocked || bShiftKeyPressed)
                {
                    EndPoint = ptMove;
                }
            }
            else
            {
                Point ptMove = EndPoint;
                CommentAngle = MathSet.returnAngle(MiddlePoint, ref ptMove, bShiftKeyPressed);
                if (bAxisLocked || bShiftKeyPressed)
                {
                    EndPoint = ptMove;
                }
            }

            // A new list object is assigned so the change callback sees a different reference and
            // the three entries match the current points.
            this.PointSet = new List<Point>() { StartPoint, MiddlePoint, EndPoint };
        }
        /// <summary>
        /// Moves one control point by (dx, dy). For example, with pt (50,10) in PointSet, dx 5 and
        /// dy -3, and (50,10) as the point getNearPoint returns, that entry becomes (55,7) and the
        /// shape is redrawn.
        /// </summary>
        public override void OnMoveCtrlPoint(Point pt, double dx, double dy)
        {
            // The offset is added to the point getNearPoint returns, while the list search below
            // looks for pt itself.
            Point ptNear = MathSet.getNearPoint(this.PointSet, pt);
            ptNear.X = ptNear.X + dx;
            ptNear.Y = ptNear.Y + dy;

            // Only entries exactly equal to pt are replaced, and every such entry is replaced, so
            // duplicate points move together and a pt that matches no entry leaves the list
            // unchanged.
            for (int i = 0; i < this.PointSet.Count; i++)
            {
                if (pt.Equals(this.PointSet[i]))
                {
                    this.PointSet[i] = ptNear;
                }
            }

            // The list was edited in place, so its own callback does not fire; this copies the
            // entries into the point properties so the redraw happens.
            this.UpdateControl();
        }
        /// <summary>
        /// Bounding box over all three points, MiddlePoint included. For example, start (10,20),
        /// middle (30,40) and end (50,5) give a rectangle from (10,5) to (50,40). A straight arrow
        /// (MiddlePoint (0,0)) is bounded by its two ends.
        /// </summary>
        public override Rect ItemRect
        {
            get
            {
                // Without this, the (0,0) marker of a straight arrow would stretch the box out to
                // the origin.
                Point middle = (MiddlePoint == new Point(0, 0) ? StartPoint : MiddlePoint);
                double left = Math.Min(StartPoint.X, EndPoint.X);
                left = Math.Min(middle.X, left);
                double top = Math.Min(StartPoint.Y, EndPoint.Y);
                top = Math.Min(middle.Y, top);
                double right = Math.Max(StartPoint.X, EndPoint.X);
                right = Math.Max(middle.X, right);
                double bottom = Math.Max(StartPoint.Y, EndPoint.Y);
                bottom = Math.Max(middle.Y, bottom);

                return new Rect(new Point(left, top), new Point(right, bottom));
            }
        }
        /// <summary>
        /// The result is "|DZ|" followed by the compressed JSON of the snapshot; the snapshot
        /// object is disposed once the string is built.
        /// </summary>
        public override string Serialize()
        {
            using (S_ArrowControl_Multi sControl = new S_ArrowControl_Multi())
            {
                // The transform is always written as zero.
                sControl.TransformPoint = "0|0";
                sControl.PointSet = PointSet;
                sControl.SizeSet = string.Format("{0}", LineSize);
                sControl.StrokeColor = this.StrokeColor.Color.ToString();
                sControl.StartPoint = StartPoint;
                sControl.EndPoint = EndPoint;
                sControl.UserID = UserID;
                sControl.Opac = Opacity;
                sControl.DashSize = DashSize;
                sControl.MidPoint = MiddlePoint;
                sControl.Name = this.GetType().Name;
                sControl.Memo = this.Memo;
                return "|DZ|" + JsonSerializerHelper.CompressString(JsonSerializerHelper.JsonSerialize(sControl));
            }
        }
        /// <summary>
        /// Expects plain JSON in str. The stroke color comes from brush, not from the color stored
        /// in the JSON. The control has no template yet, so the property values below are only
        /// stored, and the drawing is built by OnApplyTemplate.
        /// </summary>
        public static new ArrowControl_Multi FromString(string str, SolidColorBrush brush, string sProjectNo)
        {
            ArrowControl_Multi arrowControl = null;
            using (S_ArrowControl_Multi sControl = JsonSerializerHelper.JsonDeserialize<S_ArrowControl_Multi>(str))
            {
                // Only the first non-empty entry of SizeSet is used, as the line width; an empty
                // SizeSet makes First throw.
                string[] sizes = sControl.SizeSet.Split(delimiterChars2, StringSplitOptions.RemoveEmptyEntries);
                arrowControl = new ArrowControl_Multi()
                {
                    LineSize = Convert.ToDouble(sizes.First()),
                    StartPoint = sControl.StartPoint,
                    MiddlePoint = sControl.MidPoint,
                    DashSize = sControl.DashSize,
                    EndPoint = sControl.EndPoint,
                    PointSet = sControl.PointSet,
                    Opacity = sControl.Opac,
                    StrokeColor = brush,
                    UserID = sControl.UserID,
                    Memo = sControl.Memo
                };
                return arrowControl;
            }
        }

        /// <summary>
        /// Drops the reference to the template path, so later property changes no longer call
        /// SetArrowMultiPath.
        /// </summary>
        public void Dispose()
        {
            Base_ArrowMultiPath = null;
        }

    }
}
