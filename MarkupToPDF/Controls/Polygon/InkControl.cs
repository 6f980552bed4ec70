/*
 * Draws a freehand ink markup as a WPF Path and converts it to and from a compressed JSON string.
 * Point data lives in two dependency properties: PointC holds separate strokes and PointSet holds
 * one flat list. Changes to points, dash, paint, angle or center run callbacks that call
 * SetPolyPath, which finds the template's PART_PolyPath and rebuilds its geometry, using PointC
 * whenever it has strokes. UpdateControl flattens PointC into PointSet and resets StartPoint and
 * EndPoint, and OnMoveCtrlPoint edits one point and then calls it. Serialize writes only the flat
 * PointSet, so a control made by FromString draws from PointSet alone.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shapes;
using MarkupToPDF.Common;
using MarkupToPDF.Controls.Common;
using MarkupToPDF.Serialize.Core;
using MarkupToPDF.Serialize.S_Control;

namespace MarkupToPDF.Controls.Polygon
{
    /// <summary>
    /// Keeps its state in dependency properties, and most CLR wrappers also raise PropertyChanged.
    /// Both notification paths therefore fire for a wrapper set, but only the dependency property
    /// path fires when SetValue is called directly.
    /// </summary>
    public class InkControl : CommentUserInfo, IDisposable, INotifyPropertyChanged, IShapeControl, IPath, IMarkupCommonData, IMarkupControlData, IDashControl
    {
        public static readonly DependencyProperty UserIDProperty = DependencyProperty.Register("UserID", typeof(string), typeof(InkControl), new PropertyMetadata(null));

        #region DependencyProperty 속성
        public static readonly DependencyProperty LineSizeProperty
         = DependencyProperty.Register("LineSize", typeof(double), typeof(InkControl), new PropertyMetadata((double)3));
        public static readonly DependencyProperty StrokeColorProperty = DependencyProperty.Register("StrokeColor", typeof(SolidColorBrush), typeof(InkControl), new PropertyMetadata(new SolidColorBrush(Colors.Red)));

        public static readonly DependencyProperty PathDataProperty
            = DependencyProperty.Register("PathData", typeof(Geometry), typeof(InkControl));

        /// <summary>
        /// The default is a single dash far longer than any stroke, so the path draws as a solid
        /// line.
        /// </summary>
        public static readonly DependencyProperty DashSizeProperty = DependencyProperty.Register("DashSize", typeof(DoubleCollection), typeof(InkControl), new PropertyMetadata(new DoubleCollection() { 99999999.0 }, PointValueChanged));

        public static readonly DependencyProperty OverViewPathDataProperty = DependencyProperty.Register("OverViewPathData", typeof(Geometry), typeof(InkControl));

        public static readonly DependencyProperty PaintProperty = DependencyProperty.Register("Paint", typeof(PaintSet), typeof(InkControl), new PropertyMetadata(PaintSet.None, PointValueChanged));

        public static readonly DependencyProperty IsCompletedProperty = DependencyProperty.Register("IsCompleted", typeof(bool), typeof(InkControl));

        //시작점
        public static readonly DependencyProperty StartPointProperty = DependencyProperty.Register("StartPoint", typeof(Point), typeof(InkControl), new PropertyMetadata(new Point(0, 0), PointValueChanged));

        //끝점
        public static readonly DependencyProperty EndPointProperty = DependencyProperty.Register("EndPoint", typeof(Point), typeof(InkControl), new PropertyMetadata(new Point(100, 100), PointValueChanged));

        /// <summary>
        /// The default list is one instance shared by every InkControl until a new list is
        /// assigned. Items added to it in place raise no change callback.
        /// </summary>
        public static readonly DependencyProperty PointSetProperty = DependencyProperty.Register("PointSet", typeof(List<Point>), typeof(InkControl), new PropertyMetadata(new List<Point>(), PointValueChanged));

        /// <summary>
        /// Registered under the name "PointC", which is the CLR wrapper's name. Each entry is one
        /// stroke, and each stroke becomes its own figure in SetPolyPath.
        /// </summary>
        public static readonly DependencyProperty StylusPointSetProperty = DependencyProperty.Register("PointC", typeof(List<StylusPointSet>), typeof(InkControl), new PropertyMetadata(new List<StylusPointSet>(), PointValueChanged));

        public static readonly DependencyProperty AngleProperty = DependencyProperty.Register("Angle", typeof(double), typeof(InkControl), new PropertyMetadata(0.0, AngleValueChanged));

        public static readonly DependencyProperty CenterXProperty = DependencyProperty.Register("CenterX", typeof(double), typeof(InkControl), new PropertyMetadata(0.0, OnCenterXYChanged));

        public static readonly DependencyProperty CenterYProperty = DependencyProperty.Register("CenterY", typeof(double), typeof(InkControl), new PropertyMetadata(0.0, OnCenterXYChanged));


        public static readonly DependencyProperty IsSelectedProperty =
        DependencyProperty.Register(
         "IsSelected",
         typeof(bool),
         typeof(InkControl),
         new FrameworkPropertyMetadata(false, new PropertyChangedCallback
                 (IsSelectedChanged)));

        public static readonly DependencyProperty ControlTypeProperty = DependencyProperty.Register("ControlType", typeof(ControlType), typeof(InkControl), new FrameworkPropertyMetadata(ControlType.Ink));

        /// <summary>
        /// The canvas callback writes the value back but does not rebuild the path, so moving the
        /// control on the canvas leaves PathData unchanged.
        /// </summary>
        public static readonly DependencyProperty CanvasXProperty = DependencyProperty.Register("CanvasX", typeof(double), typeof(InkControl), new PropertyMetadata(0.0, OnSetCansvasChanged));

        public double CanvasX
        {
            get { return (double)GetValue(CanvasXProperty); }
            set
            {
                if (this.CanvasX != value)
                {
                    SetValue(CanvasXProperty, value);
                    OnPropertyChanged("CanvasX");
                }
            }

        }

        public static readonly DependencyProperty CanvasYProperty = DependencyProperty.Register("CanvasY", typeof(double), typeof(InkControl), new PropertyMetadata(0.0, OnSetCansvasChanged));

        public double CanvasY
        {
            get { return (double)GetValue(CanvasYProperty); }
            set
            {
                if (this.CanvasY != value)
                {
                    SetValue(CanvasYProperty, value);
                    OnPropertyChanged("CanvasY");
                }

            }

        }


        public bool IsCompleted
        {
            get { return (bool)GetValue(IsCompletedProperty); }
            set { SetValue(IsCompletedProperty, value); OnPropertyChanged("IsCompleted"); }
        }

        public Geometry OverViewPathData
        {
            get
            {
                return (Geometry)GetValue(OverViewPathDataProperty);
            }
            set
            {
                SetValue(OverViewPathDataProperty, value);
                OnPropertyChanged("OverViewPathData");
            }
        }

        public override bool IsSelected
        {
            get { return (bool)GetValue(IsSelectedProperty); }
            set { SetValue(IsSelectedProperty, value); OnPropertyChanged("IsSelected"); }
        }

        public PaintSet Paint
        {
            get { return (PaintSet)GetValue(PaintProperty); }
            set
            {
                // Compares by value, so assigning the same PaintSet raises no PropertyChanged.
                if (Paint.Equals(value) == false)
                {
                    SetValue(PaintProperty, value);
                    OnPropertyChanged("Paint");
                }
            }
        }


        public override ControlType ControlType
        {
            get
            {
                return (ControlType)GetValue(ControlTypeProperty);
            }
            set
            {
                SetValue(ControlTypeProperty, value);
                OnPropertyChanged("ControlType");
            }
        }

        public double LineSize
        {
            get { return (double)GetValue(LineSizeProperty); }
            set
            {
                if (LineSize != value)
                {
                    SetValue(LineSizeProperty, value);
                    OnPropertyChanged("LineSize");
                }
            }
        }

        public DoubleCollection DashSize
        {
            get { return (DoubleCollection)GetValue(DashSizeProperty); }
            set
            {
                // This is a reference comparison, so a new DoubleCollection with equal contents
                // still counts as a change and triggers a path rebuild.
                if (DashSize != (value))
                {
                    SetValue(DashSizeProperty, value);
                    OnPropertyChanged("DashSize");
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

        public List<Point> PointSet
        {
            get { return (List<Point>)GetValue(PointSetProperty); }
            set
            {
                SetValue(PointSetProperty, value);
                this.OnPropertyChanged("PointSet");
            }
        }


        public List<StylusPointSet> PointC
        {
            get { return (List<StylusPointSet>)GetValue(StylusPointSetProperty); }
            set
            {
                SetValue(StylusPointSetProperty, value);
                OnPropertyChanged("PointC");
            }
        }

        public double CenterX
        {
            get
            {
                return (double)GetValue(CenterXProperty);
            }
            set
            {
                SetValue(CenterXProperty, value);
                this.OnPropertyChanged("CenterX");
            }
        }

        public double CenterY
        {
            get
            {
                return (double)GetValue(CenterYProperty);
            }
            set
            {
                SetValue(CenterYProperty, value);
                this.OnPropertyChanged("CenterY");
            }
        }

        public override SolidColorBrush StrokeColor
        {
            get { return (SolidColorBrush)GetValue(StrokeColorProperty); }
            set
            {
                if (StrokeColor != (value))
                {
                    SetValue(StrokeColorProperty, value);
                    OnPropertyChanged("StrokeColor");
                }
            }
        }

        public Geometry PathData
        {
            get { return (Geometry)GetValue(PathDataProperty); }
            set
            {
                SetValue(PathDataProperty, value);
                OnPropertyChanged("PathData");
            }
        }

        /// <summary>
        /// Backed by AngleProperty, and it raises PropertyChanged with the name "Angle", not
        /// "CommentAngle". Listeners must watch "Angle".
        /// </summary>
        public override double CommentAngle
        {
            get { return (double)GetValue(AngleProperty); }
            set
            {
                if (CommentAngle != value)
                {
                    SetValue(AngleProperty, value);
                    OnPropertyChanged("Angle");
                }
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

        public Point StartPoint
        {

            get { return (Point)GetValue(StartPointProperty); }
            set
            {
                SetValue(StartPointProperty, value);
                OnPropertyChanged("StartPoint");
            }
        }



        public static void OnSetCansvasChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            InkControl ink = (InkControl)sender;
            if (e.OldValue != e.NewValue)
            {
                if (ink != null)
                {
                    ink.SetValue(e.Property, e.NewValue);
                }

            }

        }

        /// <summary>
        /// Shared by the point, dash and paint properties. It stores the new value and then
        /// rebuilds the whole path. When SetPolyPath assigns StartPoint or EndPoint, this runs
        /// again only if the value really changed, because WPF skips the callback for an unchanged
        /// effective value.
        /// </summary>
        public static void PointValueChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            InkControl ink = (InkControl)sender;
            if (e.OldValue != e.NewValue)
            {
                if (ink != null)
                {
                    ink.SetValue(e.Property, e.NewValue);
                    ink.SetPolyPath();
                }
            }

        }
        public static void AngleValueChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            InkControl ink = (InkControl)sender;
            if (e.OldValue != e.NewValue)
            {
                if (ink != null)
                {
                    ink.SetValue(e.Property, e.NewValue);
                    ink.SetPolyPath();
                }
            }

        }
        public static void OnCenterXYChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            InkControl ink = (InkControl)sender;
            if (e.OldValue != e.NewValue)
            {
                if (ink != null)
                {
                    ink.SetValue(e.Property, e.NewValue);
                    ink.SetPolyPath();
                }
            }
        }
        public static void IsSelectedChanged(System.Windows.DependencyObject sender,
         System.Windows.DependencyPropertyChangedEventArgs e)
        {
        }
        #endregion

        #region PartName

        /// <summary>
        /// The name the control template must give its Path. Without it, SetPolyPath draws nothing.
        /// </summary>
        const string PART_PolyPath = "PART_PolyPath";
        #endregion

        #region member


        /// <summary>
        /// Set in OnApplyTemplate and cleared by Dispose. Every drawing step in SetPolyPath is
        /// guarded by it being non-null.
        /// </summary>
        public Path
            Base_PolyPath = null;

        #endregion
        /// <summary>
        /// Points the default style key at InkControl, so the theme style for this type supplies
        /// the template that holds PART_PolyPath.
        /// </summary>
        static InkControl()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(
              typeof(InkControl), new FrameworkPropertyMetadata(typeof(InkControl)));
        }
        public InkControl()
        {
        }





        /// <summary>
        /// Copies the PathData reference, so both properties refer to the same Geometry object.
        /// </summary>
        public override void ApplyOverViewData()
        {
            OverViewPathData = PathData;
        }


        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // The "as" cast yields null when the part is missing or is not a Path. In that case no
            // path is built.
            Base_PolyPath = this.GetTemplateChild(PART_PolyPath) as Path;
            if (Base_PolyPath == null)
                return;
            this.SetPolyPath();
        }

        #region 메소드

        private void SetPolyPath()
        {

            // Forces the template to load, so that a change arriving before layout can still find
            // PART_PolyPath. Once the template has been applied, this does not call
            // OnApplyTemplate again.
            this.ApplyTemplate();
            if (this.Base_PolyPath != null)
            {
                // The dash array is rebuilt from scratch. Without the Clear, every rebuild would
                // append DashSize again to the old entries.
                this.Base_PolyPath.StrokeDashArray.Clear();
                if (DashSize != null)
                {
                    foreach (double dash in DashSize)
                    {
                        this.Base_PolyPath.StrokeDashArray.Add(dash);
                    }
                }

                PathGeometry pathG = new PathGeometry();
                // Each stroke becomes a figure starting at its first point. For example, strokes
                // [(0,0),(1,1),(2,0)] and [(5,5),(6,6)] give two unconnected figures starting at
                // (0,0) and (5,5). Every stroke needs at least one point, or pointSet[0] throws.
                if (this.PointC != null && this.PointC.Count > 0)
                {
                    foreach (StylusPointSet stroke in PointC)
                    {
                        PathFigure pathF = new PathFigure();
                        pathF.StartPoint = stroke.pointSet[0];
                        Debug.WriteLine("SP : " + pathF.StartPoint);
                        PolyLineSegment PolyL = new PolyLineSegment();
                        // The first point is added again after StartPoint, which produces a
                        // zero-length first segment and leaves the drawn shape unchanged.
                        foreach (Point pp in stroke.pointSet)
                        {
                            PolyL.Points.Add(pp);
                        }
                        pathF.Segments.Add(PolyL);
                        pathG.Figures.Add(pathF);
                    }
                    // On the stroke branch, Fill, StartPoint, EndPoint and OverViewPathData are
                    // left as they were.
                    this.PathData = pathG;
                }
                else
                {
                    PathFigure pathF = new PathFigure();
                    PolyLineSegment PolyL = new PolyLineSegment();
                    // PointSet must hold at least one point here, or First() below throws
                    // InvalidOperationException.
                    foreach (Point pp in this.PointSet)
                    {
                        PolyL.Points.Add(pp);
                    }
                    // These assignments can re-enter SetPolyPath through PointValueChanged. The
                    // nested call sees the same values, so it does not recurse again.
                    this.StartPoint = PolyL.Points.First();
                    pathF.StartPoint = this.StartPoint;
                    this.EndPoint = PolyL.Points.Last();
                    pathF.Segments.Add(PolyL);
                    pathG.Figures.Add(pathF);
                    // Fill is applied only for the Ink control type, so other types keep whatever
                    // Fill the template gives them.
                    if (this.ControlType == ControlType.Ink)
                    {
                        switch (this.Paint)
                        {
                            case PaintSet.None:
                                this.Base_PolyPath.Fill = null;
                                break;
                            case PaintSet.Fill:
                                this.Base_PolyPath.Fill = this.StrokeColor;
                                break;
                            case PaintSet.Hatch:
                                // The hatch scale grows with the line width. For example, a
                                // LineSize of 3 passes 0.3.
                                this.Base_PolyPath.Fill = HatchMake.CreateHatchBrush(this.StrokeColor, (this.LineSize * 0.1));
                                break;
                        }
                    }

                    this.PathData = pathG;
                    this.OverViewPathData = PathData;
                }
            }
        }



        public void ChangePaint(PaintSet state)
        {
        }





        /// <summary>
        /// Offsets the stored point nearest to pt by (dx, dy). Only the first entry exactly equal
        /// to pt is replaced, in PointSet and in the stroke of PointC that holds it. If pt matches
        /// no stored point, the points are left unchanged before UpdateControl runs.
        /// </summary>
        public override void OnMoveCtrlPoint(Point pt, double dx, double dy)
        {
            // Point is a struct, so nearPoint is a copy. Shifting it changes no stored point until
            // it is written back below.
            Point nearPoint = MathSet.getNearPoint(this.PointSet, pt);
            nearPoint.X = nearPoint.X + dx;
            nearPoint.Y = nearPoint.Y + dy;

            // This edits the list in place, which raises no dependency property callback, so the
            // drawing waits for UpdateControl.
            for (int i = 0; i < this.PointSet.Count; i++)
            {
                if (pt.Equals(this.PointSet[i]))
                {
                    PointSet[i] = nearPoint;
                    break;
                }
            }

            // Only the first stroke that contains pt is changed. When PointC has strokes,
            // UpdateControl rebuilds PointSet from them, so this edit is the one that survives.
            foreach (StylusPointSet pSet in this.PointC)
            {
                int index = pSet.pointSet.IndexOf(pt);
                if (index >= 0)
                {
                    pSet.pointSet[index] = nearPoint;
                    break;
                }
            }

            // Refreshes PointSet and the end points after the edit.
            this.UpdateControl();
        }
        #endregion
        #region Interface
        /// <summary>
        /// Flattens the strokes in order. Strokes of 3 and 2 points give a PointSet of 5.
        /// StartPoint becomes the first point of the first stroke and EndPoint the last point of
        /// the last stroke. Without strokes in PointC (a markup loaded with FromString), PointSet
        /// keeps its own points, and it must hold at least one point or PointSet[0] throws.
        /// </summary>
        public override void UpdateControl()
        {
            // When there are strokes, an empty list is assigned and filled afterwards. Its
            // callback rebuilds the path from PointC, so the list being empty at that moment does
            // not matter. Without strokes, a copy is assigned so that the new reference fires the
            // callback and the path is redrawn from the kept points.
            PointSet = (this.PointC.Count > 0 ? new List<Point>() : new List<Point>(PointSet));
            foreach (StylusPointSet pSet in this.PointC)
            {
                // AddRange fills the list already stored in the property, so no further change
                // callback fires here.
                PointSet.AddRange(pSet.pointSet);
            }

            // Copies the first and last flattened points. When either one differs from before, the
            // assignment triggers another path rebuild.
            StartPoint = new Point(PointSet[0].X, PointSet[0].Y);
            EndPoint = new Point(PointSet[PointSet.Count - 1].X, PointSet[PointSet.Count - 1].Y);
        }




        /// <summary>
        /// Writes a snapshot of style, paint, dash and flat points. The strokes in PointC are not
        /// written, so their boundaries are lost on reload.
        /// </summary>
        public override string Serialize()
        {
            using (S_PolyControl sControl = new S_PolyControl())
            {
                // The transform is always written as zero, because the points are stored in
                // absolute coordinates.
                sControl.TransformPoint = "0|0";
                sControl.SizeSet = string.Format("{0}", LineSize);
                // Color.ToString gives the ARGB hex form, for example "#FFFF0000" for red.
                sControl.StrokeColor = this.StrokeColor.Color.ToString();
                sControl.Name = this.GetType().Name;
                sControl.PaintState = this.Paint;
                sControl.Opac = Opacity;
                sControl.UserID = this.UserID;
                sControl.PaintState = this.Paint;

                sControl.Type = this.ControlType;

                // A new list is filled so the serialized object does not hold the control's own
                // PointSet instance.
                sControl.PointSet = new List<Point>();
                sControl.DashSize = DashSize;
                sControl.IsCompleted = IsCompleted;
                sControl.StartPoint = StartPoint;
                sControl.EndPoint = EndPoint;
                foreach (System.Windows.Point point in this.PointSet)
                {
                    sControl.PointSet.Add(point);
                }

                sControl.Memo = this.Memo;
                // The result is the "|DZ|" marker followed by the compressed JSON text.
                return "|DZ|" + JsonSerializerHelper.CompressString(JsonSerializerHelper.JsonSerialize(sControl));
            }
        }
        /// <summary>
        /// Parses str directly as JSON for S_PolyControl. The stored color is ignored and the brush
        /// argument is used instead.
        /// </summary>
        public static InkControl FromString(string str, SolidColorBrush brush, string sProjectNo)
        {
            using (S_PolyControl sControl = JsonSerializerHelper.JsonDeserialize<S_PolyControl>(str))
            {
                // SizeSet may hold several values separated by delimiterChars2, and only the first
                // one becomes LineSize. For example, "3" gives 3.0. An empty SizeSet makes First()
                // throw.
                string[] sizes = sControl.SizeSet.Split(CommentUserInfo.delimiterChars2, StringSplitOptions.RemoveEmptyEntries);

                // Each initializer assignment can run a change callback. SetPolyPath does nothing
                // while Base_PolyPath is null, so drawing waits until the template is applied.
                return new InkControl()
                {
                    LineSize = Convert.ToDouble(sizes.First()),
                    IsCompleted = sControl.IsCompleted,
                    Opacity = sControl.Opac,
                    StrokeColor = brush,
                    ControlType = sControl.Type,
                    DashSize = sControl.DashSize,
                    StartPoint = sControl.StartPoint,
                    PointSet = sControl.PointSet,
                    UserID = sControl.UserID,
                    Paint = sControl.PaintState,
                    EndPoint = sControl.EndPoint,
                    Memo = sControl.Memo
                };
            }

        }
        #endregion

        /// <summary>
        /// Raises the INotifyPropertyChanged event used by the wrappers. A null check skips the
        /// call when nobody is subscribed.
        /// </summary>
        private void OnPropertyChanged(string name)
        {

            if (this.PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(name));
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Drops the template part reference. Later SetPolyPath calls then skip drawing, because
        /// ApplyTemplate does not run OnApplyTemplate again for a template that is already applied.
        /// </summary>
        public void Dispose()
        {
            Base_PolyPath = null;
        }
    }
}
