/*
 * Draws an editable polygon or polyline markup from an ordered list of points held in `PointSet`.
 * Dependency properties hold the geometry and style. Changes to the points, dash pattern, paint,
 * angle or centre go through static callbacks into `SetPolyPath`. `SetPolyPath` copies the dash
 * pattern onto the template's `Path`, builds a `PathGeometry` from the points, picks a fill from
 * `Paint`, and mirrors the result into `OverViewPathData`. Nothing is drawn until
 * `OnApplyTemplate` has found the template part. Mouse editing changes the list in place and then
 * calls `UpdateControl`, and `Serialize` and `FromString` round-trip the state through
 * `S_PolyControl` JSON.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Windows.Ink;
using System.IO;
using System.Windows.Media.Animation;
using MarkupToPDF.Controls.Common;
using MarkupToPDF.Common;
using MarkupToPDF.Serialize.S_Control;
using MarkupToPDF.Serialize.Core;

namespace MarkupToPDF.Controls.Polygon
{
    /// <summary>
    /// Used for more than one `ControlType`: every type gets the same stroked outline, but only
    /// `ControlType.PolygonControl` gets a fill chosen from `Paint`.
    /// </summary>
    public class PolygonControl : CommentUserInfo, IDisposable, INotifyPropertyChanged, IShapeControl,IPath, IMarkupCommonData, IMarkupControlData
    {
        #region Constructor
        /// <summary>
        /// Name of the `Path` element the control's style template must contain; `OnApplyTemplate`
        /// looks it up by this name.
        /// </summary>
        private const string PART_PolyPath = "PART_PolyPath";
        /// <summary>
        /// Stays null until the template is applied, and again after `Dispose`; while it is null
        /// `SetPolyPath` does nothing, so property changes are stored but not drawn.
        /// </summary>
        public System.Windows.Shapes.Path Base_PolyPath = null;

        static PolygonControl()
        {
            // Points the default style lookup at this type, so the theme style that supplies
            // `PART_PolyPath` is used.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(PolygonControl), new FrameworkPropertyMetadata(typeof(PolygonControl)));
        }

        public PolygonControl()
        {
            // Each control gets its own point list: the registered default list is one object
            // shared by every instance.
            PointSet = new List<Point>();
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // The `as` cast gives null when the part is missing or is not a `Path`, and the method
            // then leaves the control without geometry.
            Base_PolyPath = this.GetTemplateChild(PART_PolyPath) as System.Windows.Shapes.Path;
            if(Base_PolyPath == null) return;
          
                // Earlier callbacks returned early because the path part did not exist yet, so the
                // geometry for all properties set so far is built here for the first time.
                SetPolyPath();
         
        }
        #endregion

        #region Avaliable DependencyProperty
        public static readonly DependencyProperty UserIDProperty =
           DependencyProperty.Register("UserID", typeof(string), typeof(PolygonControl), null);

        public static readonly DependencyProperty LineSizeProperty =
         DependencyProperty.Register("LineSize", typeof(double), typeof(PolygonControl), new PropertyMetadata((double)3));


        public static readonly DependencyProperty StrokeColorProperty =
                DependencyProperty.Register("StrokeColor", typeof(SolidColorBrush), typeof(PolygonControl),
                new PropertyMetadata(new SolidColorBrush(Colors.Red)));


        public static readonly DependencyProperty PathDataProperty =
              DependencyProperty.Register("PathData", typeof(Geometry), typeof(PolygonControl));

        
        /// <summary>
        /// The default dash pattern is one very long entry, so the first dash covers any realistic
        /// outline and the stroke looks solid; its change callback redraws the path.
        /// </summary>
        public static readonly DependencyProperty DashSizeProperty =
           DependencyProperty.Register("DashSize", typeof(DoubleCollection), typeof(PolygonControl), new PropertyMetadata(
                                                                                    new DoubleCollection { 99999999 }
                                                                                    , PointValueChanged));


        public static readonly DependencyProperty OverViewPathDataProperty =
            DependencyProperty.Register("OverViewPathData", typeof(Geometry), typeof(PolygonControl));

        /// <summary>
        /// Starts as `PaintSet.None`, meaning an outline with no fill.
        /// </summary>
        public static readonly DependencyProperty PaintProperty =
                  DependencyProperty.Register("Paint", typeof(PaintSet), typeof(PolygonControl), new PropertyMetadata(PaintSet.None,PointValueChanged));

        public static readonly DependencyProperty IsCompletedProperty =
                    DependencyProperty.Register("IsCompleted", typeof(bool), typeof(PolygonControl));

        public static readonly DependencyProperty StartPointProperty =
          DependencyProperty.Register("StartPoint", typeof(System.Windows.Point), typeof(PolygonControl)
                  , new PropertyMetadata(new Point(0, 0),PointValueChanged));

        public static readonly DependencyProperty EndPointProperty =
           DependencyProperty.Register("EndPoint", typeof(System.Windows.Point), typeof(PolygonControl)
                   , new PropertyMetadata(new Point(100, 100), PointValueChanged));

        /// <summary>
        /// The change callback fires only when a different list object is assigned; adding,
        /// removing or replacing items in the current list raises nothing, so code that edits the
        /// list must call `UpdateControl` itself.
        /// </summary>
        public static readonly DependencyProperty PointSetProperty =
          DependencyProperty.Register("PointSet", typeof(List<Point>), typeof(PolygonControl), new PropertyMetadata(new List<Point>(), PointValueChanged));

        /// <summary>
        /// A change triggers a rebuild of the path; `SetPolyPath` draws from the current points,
        /// dash pattern and paint.
        /// </summary>
        public static readonly DependencyProperty AngleProperty =
           DependencyProperty.Register("Angle", typeof(double), typeof(PolygonControl), new PropertyMetadata((double)0, AngleValueChanged));

        public static readonly DependencyProperty CenterXProperty =
                    DependencyProperty.Register("CenterX", typeof(double), typeof(PolygonControl), new PropertyMetadata((double)0, OnCenterXYChanged));

        public static readonly DependencyProperty CenterYProperty =
                  DependencyProperty.Register("CenterY", typeof(double), typeof(PolygonControl), new PropertyMetadata((double)0, OnCenterXYChanged));

        public static readonly DependencyProperty IsSelectedProperty =
        DependencyProperty.Register("IsSelected", typeof(bool), typeof(PolygonControl), new FrameworkPropertyMetadata(false, IsSelectedChanged));

        public static readonly DependencyProperty ControlTypeProperty =
                DependencyProperty.Register("ControlType", typeof(ControlType), typeof(PolygonControl), new FrameworkPropertyMetadata(ControlType.PolygonControl));

        /// <summary>
        /// `CanvasX` and `CanvasY` are only stored: their callback writes the value back and does
        /// not rebuild the geometry.
        /// </summary>
        public static readonly DependencyProperty CanvasXProperty =
               DependencyProperty.Register("CanvasX", typeof(double), typeof(PolygonControl), new PropertyMetadata((double)0, OnSetCansvasChanged));
        public static readonly DependencyProperty CanvasYProperty =
                      DependencyProperty.Register("CanvasY", typeof(double), typeof(PolygonControl), new PropertyMetadata((double)0, OnSetCansvasChanged));
                      #endregion
        #region IShapeControl Member

        public bool IsCompleted
        {
            get { return (bool)this.GetValue(IsCompletedProperty); }
            set
            {
                this.SetValue(IsCompletedProperty, value);
                OnPropertyChanged("IsCompleted");
            }
        }


        public Geometry OverViewPathData
        {
            get { return (Geometry)this.GetValue(OverViewPathDataProperty); }
            set
            {
                this.SetValue(OverViewPathDataProperty, value);
                OnPropertyChanged("OverViewPathData");
            }
        }
        public double CanvasX
        {
            get { return (double)this.GetValue(CanvasXProperty); }
            set
            {
                // Returns early on an equal value, so `PropertyChanged` is raised only on real
                // changes; `CanvasY`, `Paint`, `LineSize` and `StrokeColor` use the same check.
                if (this.CanvasX == value) return;
                this.SetValue(CanvasXProperty, value);
                OnPropertyChanged("CanvasX");
            }
        }

        public double CanvasY
        {
            get { return (double)this.GetValue(CanvasYProperty); }
            set
            {
                if (this.CanvasY == value) return;
                this.SetValue(CanvasYProperty, value);
                OnPropertyChanged("CanvasY");
            }
        }
        public override bool IsSelected
        {
            get { return (bool)this.GetValue(IsSelectedProperty); }
            set
            {
                this.SetValue(IsSelectedProperty, value);
                OnPropertyChanged("IsSelected");
            }
        }


        public PaintSet Paint
        {
            get { return (PaintSet)this.GetValue(PaintProperty); }
            set
            {
                if (this.Paint == value) return;
                this.SetValue(PaintProperty, value);
                OnPropertyChanged("Paint");
            }
        }


        public override ControlType ControlType
        {
            get { return (ControlType)this.GetValue(ControlTypeProperty); }
            set
            {
                this.SetValue(ControlTypeProperty, value);
                OnPropertyChanged("ControlType");
            }
        }
        public double LineSize
        {
            get { return (double)this.GetValue(LineSizeProperty); }
            set
            {
                if (this.LineSize == value) return;
                this.SetValue(LineSizeProperty, value);
                OnPropertyChanged("LineSize");
            }
        }


        public DoubleCollection DashSize
        {
            get { return (DoubleCollection)this.GetValue(DashSizeProperty); }
            set
            {
                // Compares collection references, so assigning a new `DoubleCollection` with the
                // same numbers still counts as a change and redraws.
                if (this.DashSize == value) return;
                this.SetValue(DashSizeProperty, value);
                OnPropertyChanged("DashSize");
            }
        }
        public string UserID
        {
            get { return (string)this.GetValue(UserIDProperty); }
            set
            {
                if (this.UserID != value)
                {
                    this.SetValue(UserIDProperty, value);
                    OnPropertyChanged("UserID");
                }
            }
        }
        public List<Point> PointSet
        {
            get { return (List<Point>)this.GetValue(PointSetProperty); }
            set
            {
                // Assigning a new list fires `PointValueChanged`, which rebuilds the path when the
                // template is present; reassigning the same list object does not.
                this.SetValue(PointSetProperty, value);
                OnPropertyChanged("PointSet");
            }
        }

        public double CenterX
        {
            get { return (double)this.GetValue(CenterXProperty); }
            set
            {
                this.SetValue(CenterXProperty, value);
                OnPropertyChanged("CenterX");
            }
        }

        public double CenterY
        {
            get { return (double)this.GetValue(CenterYProperty); }
            set
            {
                this.SetValue(CenterYProperty, value);
                OnPropertyChanged("CenterY");
            }
        }


        public override SolidColorBrush StrokeColor
        {
            get { return (SolidColorBrush)this.GetValue(StrokeColorProperty); }
            set
            {
                if (this.StrokeColor == value) return;
                this.SetValue(StrokeColorProperty, value);
                OnPropertyChanged("StrokeColor");
            }
        }

        public Geometry PathData
        {
            get { return (Geometry)this.GetValue(PathDataProperty); }
            set
            {
                this.SetValue(PathDataProperty, value);
                OnPropertyChanged("PathData");
            }
        }


        public Point EndPoint
        {
            get { return (Point)this.GetValue(EndPointProperty); }
            set
            {
                this.SetValue(EndPointProperty, value);
                OnPropertyChanged("EndPoint");
            }
        }
        public Point StartPoint
        {
            get { return (Point)this.GetValue(StartPointProperty); }
            set
            {
                this.SetValue(StartPointProperty, value);
                OnPropertyChanged("StartPoint");
            }
        }


       
       

        #endregion
        /// <summary>
        /// Needs at least one point; an empty list throws on `PointSet[0]`. For points (0,0),
        /// (10,0), (10,10), `StartPoint` becomes (0,0) and `EndPoint` becomes (10,10). Each of
        /// these assignments that differs from the stored value also redraws through
        /// `PointValueChanged` before the final `SetPolyPath`.
        /// </summary>
        public override void UpdateControl()
        {
            this.StartPoint = new Point(PointSet[0].X, PointSet[0].Y);
          
            this.EndPoint = new Point(PointSet[this.PointSet.Count - 1].X, this.PointSet[this.PointSet.Count - 1].Y);
            SetPolyPath();
        }

        #region IPathControl member

        /// <summary >
        /// This function is called in the onapply template function.
        /// It takes the property values and creates a new object of PathGeometry class,
        /// which is assigned to PathData.
        /// </summary>
        private void SetPolyPath()
        {
            if (Base_PolyPath != null)
            {
                // Clears and refills the array so the template stroke always matches `DashSize`
                // exactly, rather than adding to entries from an earlier rebuild.
                Base_PolyPath.StrokeDashArray.Clear();
                foreach (double n in DashSize)
                {
                    Base_PolyPath.StrokeDashArray.Add(n);
                }


                // The geometry is one figure: it starts at the first point and one poly-line
                // segment runs through every point in list order.
                PathGeometry pathGeometry = new PathGeometry();
                PathFigure currentPathFigure = new PathFigure();
                PolyLineSegment currentPolyLineSegment = new PolyLineSegment(PointSet, true);

                // `First()` and `Last()` throw on an empty point list, so a non-empty `PointSet`
                // is required whenever the template part exists. These assignments can re-enter
                // `SetPolyPath` through `PointValueChanged`; the inner pass assigns the same
                // values again, so the nesting stops there.
                StartPoint = currentPolyLineSegment.Points.First();
                currentPathFigure.StartPoint = StartPoint;
                EndPoint = currentPolyLineSegment.Points.Last();

                currentPathFigure.Segments.Add(currentPolyLineSegment);
                pathGeometry.Figures.Add(currentPathFigure);

                // Other control types leave `Fill` as it already is and keep the figure's default
                // filled state.
                if (this.ControlType == ControlType.PolygonControl)
                {
                    switch (Paint)
                    {
                        case PaintSet.None:
                            // Both the figure's fill flag and the brush are cleared, so an
                            // outline-only polygon shows no interior even if a brush was set by an
                            // earlier rebuild.
                            currentPathFigure.IsFilled = false;
                            Base_PolyPath.Fill = null;
                            break;

                        case PaintSet.Fill:
                            Base_PolyPath.Fill = StrokeColor;
                            break;

                        case PaintSet.Hatch:
                            // Hatch spacing grows with the line width: the default `LineSize` of 3
                            // passes 0.3 to the hatch helper, in the colour of the stroke.
                            Base_PolyPath.Fill = HatchMake.CreateHatchBrush(StrokeColor, LineSize * 0.1);
                            break;
                    }
                }
                // A new geometry object is assigned on every rebuild, so bindings to `PathData`
                // always see a change notification.
                PathData = pathGeometry;
                ApplyOverViewData();
              
            }
        }
        public override void ApplyOverViewData()
        {
            // The overview shares the same `Geometry` instance as `PathData` rather than holding
            // its own.
            OverViewPathData = PathData;
        }
        public void ChangePaint(PaintSet state)
        {
        }

        /// <summary>
        /// Writes the new value back to the property; no geometry is rebuilt for canvas
        /// coordinates.
        /// </summary>
        public static void OnSetCansvasChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            PolygonControl polygon = (PolygonControl)sender;
            if (e.OldValue != e.NewValue)
                if (polygon != null)
                {
                    polygon.SetValue(e.Property, e.NewValue);

                }
        }
        /// <summary>
        /// Dp Callback func
        /// It is a delegate. Hence it takes a sender which is of DependencyObject type and the event args of the property changed are passed.
        /// It sets the property to the new value and re-creates the path by calling SetPolyPath().
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public static void PointValueChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            // Shared callback for the point, dash and paint properties: it stores the value and
            // then redraws from the control's current state.
            PolygonControl polygon = (PolygonControl)sender;
            if (e.OldValue != e.NewValue)
                if (polygon != null)
                {
                    polygon.SetValue(e.Property, e.NewValue);
                    polygon.SetPolyPath();
                    
                }
        }

        /// <summary>
        /// Redraws after an angle change using the current points, dash and paint.
        /// </summary>
        public static void AngleValueChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            PolygonControl polygon = (PolygonControl)sender;
            if (e.OldValue != e.NewValue)
                if (polygon != null)
                {
                    polygon.SetValue(e.Property, e.NewValue);
                    polygon.SetPolyPath();

                }
        }

        /// <summary>
        /// Redraws after a centre change in the same way as the point callback.
        /// </summary>
        public static void OnCenterXYChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            PolygonControl polygon = (PolygonControl)sender;
            if (e.OldValue != e.NewValue)
                if (polygon != null)
                {
                    polygon.SetValue(e.Property, e.NewValue);
                    polygon.SetPolyPath();
                }
        }

        public static void IsSelectedChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {

        }

        #endregion


        #region implement IMarkupControlData
        /// <summary>
        /// While the shape is being drawn, the last list entry is the point that follows the
        /// cursor, so each move replaces it: [A, B] with the cursor at C becomes [A, C]. At least
        /// two points are needed on entry, because the axis lock reads the new last point and
        /// `UpdateControl` needs one point after the removal.
        /// </summary>
        public override void OnCreatingMouseMove(Point pt, bool bAxisLocked, bool bShiftKeyPressed)
        {
            PointSet.RemoveAt(PointSet.Count - 1);
            Point newPoint = pt;
            if (bAxisLocked || bShiftKeyPressed)
            {
                // newPoint is passed by ref, so the angle helper can move it onto the locked
                // direction before it is added back. The computed angle is kept in CommentAngle.
                CommentAngle = MathSet.returnAngle(PointSet[PointSet.Count - 1], ref newPoint, bShiftKeyPressed);
            }
            PointSet.Add(newPoint);
            UpdateControl();
        }
        /// <summary>
        /// Takes the point returned by `getNearPoint`, shifts it by `dx` and `dy`, and puts it in
        /// place of the first vertex exactly equal to `pt`. Because `Point` is a struct, only that
        /// list slot changes. If no vertex equals `pt`, the list stays as it is, but the control is
        /// still refreshed.
        /// </summary>
        public override void OnMoveCtrlPoint(Point pt, double dx, double dy)
        {
            Point nearPoint = MathSet.getNearPoint(this.PointSet, pt);
            nearPoint.X += dx;
            nearPoint.Y += dy;

            for (int i = 0; i < PointSet.Count; i++)
            {
                if (pt.Equals(PointSet[i]))
                {
                    PointSet[i] = nearPoint;
                    break;
                }
            }
            UpdateControl();
        }
       
        #endregion

       
        /// <summary>
        /// Bounding box of all points: (0,0), (10,5) and (4,-3) span x from 0 to 10 and y from -3
        /// to 5, giving a 10 by 8 rectangle at (0,-3). With no points, the min and max stay at
        /// their starting extremes.
        /// </summary>
        public override Rect ItemRect
        {
            get
            {
                double minX = double.MaxValue, minY = double.MaxValue, maxX = double.MinValue, maxY = double.MinValue;
                foreach (Point pt in PointSet)
                {
                    minX = Math.Min(minX, pt.X);
                    minY = Math.Min(minY, pt.Y);
                    maxX = Math.Max(maxX, pt.X);
                    maxY = Math.Max(maxY, pt.Y);
                }

                return new Rect(new Point(minX, minY), new Point(maxX, maxY));
            }
        }
        /// <summary>
        /// Returns the control's values as a prefixed, compressed JSON string
        /// </summary>
        /// <returns></returns>
        public override string Serialize()
        {
            using (S_PolyControl s_PC = new S_PolyControl())
            {
                // The transform is always written as "0|0"; `SizeSet` holds only the line size,
                // which `FromString` reads back as the first entry after splitting.
                s_PC.TransformPoint = "0|0";
                s_PC.SizeSet = string.Format("{0}", LineSize);

                // The colour is stored as text, but `FromString` takes its colour from the `brush`
                // argument instead of this field.
                s_PC.StrokeColor = StrokeColor.Color.ToString();
                s_PC.Name = this.GetType().Name;

                s_PC.PaintState = this.Paint;

                s_PC.Opac = this.Opacity;
                s_PC.UserID = this.UserID;
                s_PC.PaintState = this.Paint;
                s_PC.Type = this.ControlType;
                // Points are copied one by one into a new list owned by the serialized object.
                s_PC.PointSet = new List<Point>();
                s_PC.DashSize = this.DashSize;
                s_PC.StartPoint = this.StartPoint;
                s_PC.EndPoint = this.EndPoint;
                s_PC.IsCompleted = this.IsCompleted;

                foreach (Point pt in PointSet)
                {
                    s_PC.PointSet.Add(pt);
                }
                s_PC.Memo = Memo;
                // The result is the marker "|DZ|" followed by the compressed JSON of the
                // `S_PolyControl`.
                return "|DZ|" + JsonSerializerHelper.CompressString(JsonSerializerHelper.JsonSerialize(s_PC));
            }
        }
        /// <summary>
        /// Converts the values from the string into the equivalent value and returns the PolygonControl obj Instance
        /// </summary>
        /// <param name="str"></param>
        /// <param name="brush"></param>
        /// <param name="sProjectNo"></param>
        /// <returns></returns>
        public static PolygonControl FromString(string str, System.Windows.Media.SolidColorBrush brush, string sProjectNo)
        {
            using (var sControl = JsonSerializerHelper.JsonDeserialize<S_PolyControl>(str))
            {
                // `SizeSet` is split on the shared delimiter set and the first entry becomes
                // `LineSize`; an empty `SizeSet` leaves no entries and `First()` throws.
                string[] sizes = sControl.SizeSet.Split(CommentUserInfo.delimiterChars2, StringSplitOptions.RemoveEmptyEntries);
                // These assignments run before any template exists, so their callbacks store
                // values without drawing; the geometry is built when `OnApplyTemplate` runs. The
                // control keeps the deserialized point list object itself as its `PointSet`.
                var control = new PolygonControl()
                {
                    LineSize = Convert.ToDouble(sizes.First()),
                    IsCompleted = sControl.IsCompleted,
                    Opacity = sControl.Opac,
                    StrokeColor = brush,
                    ControlType = sControl.Type,
                    DashSize = sControl.DashSize,
                    StartPoint = sControl.StartPoint,
                    EndPoint = sControl.EndPoint,
                    PointSet = sControl.PointSet,
                    UserID = sControl.UserID,
                    Paint = sControl.PaintState,

                };
                control.Memo = sControl.Memo;
                return control;
            }
        }
        #region IDisposable Members

        public void Dispose()
        {
            // Only drops the reference to the template path, which stops later rebuilds; property
            // values and event subscribers stay as they are.
            Base_PolyPath = null;
        }
        #endregion

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises the notification with the property's name after each setter has stored its value.
        /// </summary>
        private void OnPropertyChanged(string name)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(name));
            }
        }
        #endregion



    }
    /// <summary>
    /// Holds a point list and reports when the list is replaced; changes made inside the list raise
    /// no notification.
    /// </summary>
    public class StylusPointSet : INotifyPropertyChanged
    {
        public List<Point> _pointSet;
        public StylusPointSet()
        {
            // `_pointSet` always starts null, so every new instance gets an empty list, and the
            // notification is raised before anyone can subscribe.
            if (pointSet == null) pointSet = new List<Point>();
        }

        public List<Point> pointSet
        {
            get
            {
                return _pointSet;
            }
            set
            {
                _pointSet = value;
                OnPropertyChanged("pointSet");
            }
        }
        #region Implement INotifyPropertyChanged
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises the PropertyChanged event for the given property if it has listeners.
        /// </summary>
        /// <param name="name">Name of the property</param>
        private void OnPropertyChanged(string name)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(name));
            }
        }

        #endregion

    }
}
