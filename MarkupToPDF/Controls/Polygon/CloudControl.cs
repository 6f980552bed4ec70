/*
 * Draws a markup shape from an ordered list of points, either as a plain polyline or as a "cloud"
 * outline made of circular arcs along each edge, and can save it to and load it from compressed
 * JSON. Dependency properties hold the points, paint mode, dash pattern and arc length. Once the
 * template paths are found, changing most of these re-runs SetCloud, which applies the template
 * and calls Generate. Generate styles the two template paths, rebuilds the main outline and the
 * filled sub-polygon, and publishes them through PathData and PathSubData. ClosePath then adds the
 * closing edge to the geometry from the most recent Generate, so it must run after Generate.
 */
using MarkupToPDF.Common;
using MarkupToPDF.Controls.Common;
using MarkupToPDF.Serialize.Core;
using MarkupToPDF.Serialize.S_Control;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Shapes;
#nullable disable
namespace MarkupToPDF.Controls.Polygon
{
    public class CloudControl : CommentUserInfo, IDisposable, INotifyPropertyChanged, IPath, IMarkupCommonData, IShapeControl, ICloudControl, IDashControl
    {
        /// <summary>
        /// Template part names that OnApplyTemplate looks up. The main outline goes in one path and
        /// the filled polygon behind it in the other.
        /// </summary>
        private const string PART_CloudPath = "PART_CloudPath";
        private const string PART_CloudSubPath = "PART_CloudSubPath";
        /// <summary>
        /// Arc radius as a fraction of the chord each arc spans. Both the full arcs and the closing
        /// arc in GenerateLineWithCloud use it.
        /// </summary>
        private const double _CloudArcDepth = 0.8;
        public static readonly DependencyProperty UserIDProperty = DependencyProperty.Register("UserID", typeof(string), typeof(CloudControl), (PropertyMetadata)new PropertyMetadata((PropertyChangedCallback)null));
        public static readonly DependencyProperty LineSizeProperty = DependencyProperty.Register("LineSize", typeof(double), typeof(CloudControl), (PropertyMetadata)new PropertyMetadata((object)3.0));
        /// <summary>
        /// The default is one very long dash. With a single-entry dash array the outline draws as
        /// an unbroken line for any path shorter than that length.
        /// </summary>
        public static readonly DependencyProperty DashSizeProperty = DependencyProperty.Register("DashSize", typeof(DoubleCollection), typeof(CloudControl), (PropertyMetadata)new PropertyMetadata((object)new DoubleCollection()
        {
            99999999.0
        }, new PropertyChangedCallback(CloudControl.PointValueChanged)));
        public static readonly DependencyProperty FillColorProperty = DependencyProperty.Register("FillColor", typeof(SolidColorBrush), typeof(CloudControl), (PropertyMetadata)new PropertyMetadata((object)new SolidColorBrush(Colors.Red)));
        public static readonly DependencyProperty IsCompletedProperty = DependencyProperty.Register("IsCompleted", typeof(bool), typeof(CloudControl), (PropertyMetadata)null);
        public static readonly DependencyProperty PaintProperty = DependencyProperty.Register("Paint", typeof(PaintSet), typeof(CloudControl), (PropertyMetadata)new PropertyMetadata((object)PaintSet.None, new PropertyChangedCallback(CloudControl.PointValueChanged)));
        public static readonly DependencyProperty StrokeColorProperty = DependencyProperty.Register("StrokeColor", typeof(SolidColorBrush), typeof(CloudControl), (PropertyMetadata)new PropertyMetadata((object)new SolidColorBrush(Colors.Red)));
        public static readonly DependencyProperty ArcLengthProperty = DependencyProperty.Register("ArcLength", typeof(double), typeof(CloudControl), (PropertyMetadata)new PropertyMetadata((object)10.0, new PropertyChangedCallback(CloudControl.PointValueChanged)));
        public static readonly DependencyProperty PathDataProperty = DependencyProperty.Register("PathData", typeof(Geometry), typeof(CloudControl), (PropertyMetadata)null);
        public static readonly DependencyProperty PathSubDataProperty = DependencyProperty.Register("PathSubData", typeof(Geometry), typeof(CloudControl), (PropertyMetadata)null);
        public static readonly DependencyProperty EndPointProperty = DependencyProperty.Register("EndPoint", typeof(Point), typeof(CloudControl), (PropertyMetadata)new PropertyMetadata((object)new Point(0.0, 0.0), new PropertyChangedCallback(CloudControl.PointValueChanged)));
        public static readonly DependencyProperty StartPointProperty = DependencyProperty.Register("StartPoint", typeof(Point), typeof(CloudControl), (PropertyMetadata)new PropertyMetadata((object)new Point(0.0, 0.0), new PropertyChangedCallback(CloudControl.PointValueChanged)));
        /// <summary>
        /// Replacing the list runs PointValueChanged. Adding or removing items in the existing list
        /// does not, so code that edits it in place must call SetCloud itself.
        /// </summary>
        public static readonly DependencyProperty PointSetProperty = DependencyProperty.Register("PointSet", typeof(List<Point>), typeof(CloudControl), (PropertyMetadata)new PropertyMetadata((object)new List<Point>(), new PropertyChangedCallback(CloudControl.PointValueChanged)));
        public static readonly DependencyProperty isTransOnProperty = DependencyProperty.Register("isTransOn", typeof(bool), typeof(CloudControl), (PropertyMetadata)new PropertyMetadata((object)false));
        public static readonly DependencyProperty isChainProperty = DependencyProperty.Register("isChain", typeof(bool), typeof(CloudControl), (PropertyMetadata)new PropertyMetadata((object)false));
        /// <summary>
        /// Registered under the name "PointC" to match the CLR property below, not the field name.
        /// </summary>
        public static readonly DependencyProperty StylusPointSetProperty = DependencyProperty.Register("PointC", typeof(StylusPointSet), typeof(CloudControl), (PropertyMetadata)new PropertyMetadata((object)new StylusPointSet(), new PropertyChangedCallback(CloudControl.PointValueChanged)));
        /// <summary>
        /// Registered as "AngleValue". A change redraws through DrawingCloud instead of SetCloud.
        /// </summary>
        public static readonly DependencyProperty AngleProperty = DependencyProperty.Register("AngleValue", typeof(double), typeof(CloudControl), (PropertyMetadata)new PropertyMetadata((object)0.0, new PropertyChangedCallback(CloudControl.AngleValueChanged)));
        public static readonly DependencyProperty CenterXProperty = DependencyProperty.Register("CenterX", typeof(double), typeof(CloudControl), (PropertyMetadata)new PropertyMetadata((object)0.0, new PropertyChangedCallback(CloudControl.OnCenterXYChanged)));
        public static readonly DependencyProperty CenterYProperty = DependencyProperty.Register("CenterY", typeof(double), typeof(CloudControl), (PropertyMetadata)new PropertyMetadata((object)0.0, new PropertyChangedCallback(CloudControl.OnCenterXYChanged)));
        public static readonly DependencyProperty IsSelectedProperty = DependencyProperty.Register("IsSelected", typeof(bool), typeof(CloudControl), (PropertyMetadata)new FrameworkPropertyMetadata((object)false, new PropertyChangedCallback(CloudControl.IsSelectedChanged)));
        public static readonly DependencyProperty ControlTypeProperty = DependencyProperty.Register("ControlType", typeof(ControlType), typeof(CloudControl), (PropertyMetadata)new FrameworkPropertyMetadata((object)ControlType.PolygonCloud));
        public static readonly DependencyProperty OverViewPathDataProperty = DependencyProperty.Register("OverViewPathData", typeof(Geometry), typeof(CloudControl), (PropertyMetadata)null);
        public static readonly DependencyProperty CanvasXProperty = DependencyProperty.Register("CanvasX", typeof(double), typeof(CloudControl), (PropertyMetadata)new PropertyMetadata((object)0.0, new PropertyChangedCallback(CloudControl.OnSetCansvasChanged)));
        public static readonly DependencyProperty CanvasYProperty = DependencyProperty.Register("CanvasY", typeof(double), typeof(CloudControl), (PropertyMetadata)new PropertyMetadata((object)0.0, new PropertyChangedCallback(CloudControl.OnSetCansvasChanged)));
        /// <summary>
        /// Backing field of the lowercase pointSet property. It is separate from the PointSet
        /// dependency property, which is what Generate and ClosePath read.
        /// </summary>
        public List<Point> _pointSet;
        /// <summary>
        /// Stays null until OnApplyTemplate finds the part, and again after Dispose. The property
        /// callbacks test it to skip redrawing while no template path exists.
        /// </summary>
        public Path Base_CloudPath = (Path)null;
        public Path Base_CloudSubPath = (Path)null;
        /// <summary>
        /// The smallest gap between the first and last point for which ClosePath adds a closing
        /// edge. It is saved and restored by Serialize and FromString.
        /// </summary>
        private double _toler = 1.0;
        private bool _fill = false;
        /// <summary>
        /// Generate replaces this geometry on every call, and ClosePath appends the closing edge to
        /// it. PathData refers to this same object, so figures appended later show up without
        /// PathData being reassigned.
        /// </summary>
        private PathGeometry _pathGeometry = new PathGeometry();
        private PathGeometry _pathSubGeometry = new PathGeometry();

        static CloudControl()
        {
            // Tells WPF to look up the default style keyed by this type. That style's template has
            // to provide the named parts.
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(CloudControl), (PropertyMetadata)new FrameworkPropertyMetadata((object)typeof(CloudControl)));
        }

        public CloudControl()
        {
            // Each control gets its own point list: the registered default list is one object
            // shared by every instance.
            this.PointSet = new List<Point>();
        }

        public bool IsCompleted
        {
            get
            {
                return (bool)this.GetValue(CloudControl.IsCompletedProperty);
            }
            set
            {
                this.SetValue(CloudControl.IsCompletedProperty, (object)value);
            }
        }

        public Geometry OverViewPathData
        {
            get
            {
                return (Geometry)this.GetValue(CloudControl.OverViewPathDataProperty);
            }
            set
            {
                this.SetValue(CloudControl.OverViewPathDataProperty, (object)value);
                this.OnPropertyChanged("OverViewPathData");
            }
        }

        public double CanvasX
        {
            get
            {
                return (double)this.GetValue(CloudControl.CanvasXProperty);
            }
            set
            {
                // CanvasX and CanvasY do not raise PropertyChanged, unlike most setters here.
                // Their only side effect is the OnSetCansvasChanged callback.
                if (this.CanvasX == value)
                    return;
                this.SetValue(CloudControl.CanvasXProperty, (object)value);
            }
        }

        public double CanvasY
        {
            get
            {
                return (double)this.GetValue(CloudControl.CanvasYProperty);
            }
            set
            {
                if (this.CanvasY == value)
                    return;
                this.SetValue(CloudControl.CanvasYProperty, (object)value);
            }
        }

        public override bool IsSelected
        {
            get
            {
                return (bool)this.GetValue(CloudControl.IsSelectedProperty);
            }
            set
            {
                this.SetValue(CloudControl.IsSelectedProperty, (object)value);
            }
        }

        public override ControlType ControlType
        {
            get
            {
                return (ControlType)this.GetValue(CloudControl.ControlTypeProperty);
            }
            set
            {
                this.SetValue(CloudControl.ControlTypeProperty, (object)value);
            }
        }

        public double LineSize
        {
            get
            {
                return (double)this.GetValue(CloudControl.LineSizeProperty);
            }
            set
            {
                if (this.LineSize == value)
                    return;
                this.SetValue(CloudControl.LineSizeProperty, (object)value);
            }
        }

        public bool isChain
        {
            get
            {
                return (bool)this.GetValue(CloudControl.isChainProperty);
            }
            set
            {
                this.SetValue(CloudControl.isChainProperty, (object)value);
                this.OnPropertyChanged("isChain");
            }
        }

        public bool isTransOn
        {
            get
            {
                return (bool)this.GetValue(CloudControl.isTransOnProperty);
            }
            set
            {
                this.SetValue(CloudControl.isTransOnProperty, (object)value);
                this.OnPropertyChanged("isTransOn");
            }
        }

        public DoubleCollection DashSize
        {
            get
            {
                return (DoubleCollection)this.GetValue(CloudControl.DashSizeProperty);
            }
            set
            {
                // This compares references. A different DoubleCollection with the same values is
                // still set and still redraws through PointValueChanged.
                if (this.DashSize == value)
                    return;
                this.SetValue(CloudControl.DashSizeProperty, (object)value);
                this.OnPropertyChanged("DashSize");
            }
        }

        public string UserID
        {
            get
            {
                return (string)this.GetValue(CloudControl.UserIDProperty);
            }
            set
            {
                // String comparison is by value, so the same ID is not reassigned and raises no
                // notification.
                if (!(this.UserID != value))
                    return;
                this.SetValue(CloudControl.UserIDProperty, (object)value);
                this.OnPropertyChanged("UserID");
            }
        }

        public PaintSet Paint
        {
            get
            {
                return (PaintSet)this.GetValue(CloudControl.PaintProperty);
            }
            set
            {
                if (this.Paint == value)
                    return;
                this.SetValue(CloudControl.PaintProperty, (object)value);
                this.OnPropertyChanged("Paint");
            }
        }

        public SolidColorBrush FillColor
        {
            get
            {
                return (SolidColorBrush)this.GetValue(CloudControl.FillColorProperty);
            }
            set
            {
                // Brushes are compared by reference. A new brush of the same colour is still set.
                if (this.FillColor == value)
                    return;
                this.SetValue(CloudControl.FillColorProperty, (object)value);
                this.OnPropertyChanged("FillColor");
            }
        }

        public override SolidColorBrush StrokeColor
        {
            get
            {
                return (SolidColorBrush)this.GetValue(CloudControl.StrokeColorProperty);
            }
            set
            {
                if (this.StrokeColor == value)
                    return;
                this.SetValue(CloudControl.StrokeColorProperty, (object)value);
                this.OnPropertyChanged("StrokeColor");
            }
        }

        public Geometry PathData
        {
            get
            {
                return (Geometry)this.GetValue(CloudControl.PathDataProperty);
            }
            set
            {
                this.SetValue(CloudControl.PathDataProperty, (object)value);
                this.OnPropertyChanged("PathData");
            }
        }

        public Geometry PathSubData
        {
            get
            {
                return (Geometry)this.GetValue(CloudControl.PathSubDataProperty);
            }
            set
            {
                this.SetValue(CloudControl.PathSubDataProperty, (object)value);
                this.OnPropertyChanged("PathSubData");
            }
        }

        public Point EndPoint
        {
            get
            {
                return (Point)this.GetValue(CloudControl.EndPointProperty);
            }
            set
            {
                this.SetValue(CloudControl.EndPointProperty, (object)value);
                this.OnPropertyChanged("EndPoint");
            }
        }

        public Point StartPoint
        {
            get
            {
                return (Point)this.GetValue(CloudControl.StartPointProperty);
            }
            set
            {
                this.SetValue(CloudControl.StartPointProperty, (object)value);
                this.OnPropertyChanged("StartPoint");
            }
        }

        /// <summary>
        /// Generate and ClosePath index into this list without checking it, so most drawing paths
        /// need at least one point.
        /// </summary>
        public List<Point> PointSet
        {
            get
            {
                return (List<Point>)this.GetValue(CloudControl.PointSetProperty);
            }
            set
            {
                this.SetValue(CloudControl.PointSetProperty, (object)value);
                this.OnPropertyChanged("PointSet");
            }
        }

        public List<Point> pointSet
        {
            get
            {
                return this._pointSet;
            }
            set
            {
                this._pointSet = value;
                this.OnPropertyChanged("pointSet");
            }
        }

        public double ArcLength
        {
            get
            {
                return (double)this.GetValue(CloudControl.ArcLengthProperty);
            }
            set
            {
                if (this.ArcLength == value)
                    return;
                this.SetValue(CloudControl.ArcLengthProperty, (object)value);
                this.OnPropertyChanged("ArcLength");
            }
        }

        /// <summary>
        /// Plain CLR property with no redraw. It only takes effect the next time ClosePath runs.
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

        public StylusPointSet PointC
        {
            get
            {
                return (StylusPointSet)this.GetValue(CloudControl.StylusPointSetProperty);
            }
            set
            {
                this.SetValue(CloudControl.StylusPointSetProperty, (object)value);
                this.OnPropertyChanged("PointC");
            }
        }

        public double CenterX
        {
            get
            {
                return (double)this.GetValue(CloudControl.CenterXProperty);
            }
            set
            {
                this.SetValue(CloudControl.CenterXProperty, (object)value);
                this.OnPropertyChanged("CenterX");
            }
        }

        public double CenterY
        {
            get
            {
                return (double)this.GetValue(CloudControl.CenterYProperty);
            }
            set
            {
                this.SetValue(CloudControl.CenterYProperty, (object)value);
                this.OnPropertyChanged("CenterY");
            }
        }

        public double AngleValue
        {
            get
            {
                return (double)this.GetValue(CloudControl.AngleProperty);
            }
            set
            {
                this.SetValue(CloudControl.AngleProperty, (object)value);
                this.OnPropertyChanged("AngleValue");
            }
        }

        /// <summary>
        /// Copies the new value back onto the property that changed. Unlike the other callbacks it
        /// does not redraw, and it does not need the template.
        /// </summary>
        public static void OnSetCansvasChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            CloudControl cloudControl = (CloudControl)sender;
            if (e.OldValue == e.NewValue || (object)cloudControl == null)
                return;
            cloudControl.SetValue(e.Property, e.NewValue);
        }

        /// <summary>
        /// Shared by PointSet, DashSize, Paint, ArcLength, StartPoint, EndPoint and PointC. It does
        /// nothing before OnApplyTemplate, so values set while constructing or deserializing are
        /// drawn only when the template is applied. Generate itself assigns StartPoint and
        /// EndPoint. If those values differ, this callback runs again and causes a nested SetCloud.
        /// </summary>
        public static void PointValueChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            CloudControl cloudControl = (CloudControl)sender;
            if (e.OldValue == e.NewValue || cloudControl.Base_CloudPath == null)
                return;
            cloudControl.SetValue(e.Property, e.NewValue);
            cloudControl.SetCloud();
        }

        /// <summary>
        /// Changes to IsSelected have no side effects on drawing.
        /// </summary>
        public static void IsSelectedChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
        }

        /// <summary>
        /// Centre changes redraw through DrawingCloud, which also copies the template path's Width
        /// and Height onto the control. UpdateControl sets both centre values, so one vertex edit
        /// can redraw up to twice here.
        /// </summary>
        public static void OnCenterXYChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            CloudControl cloudControl = (CloudControl)sender;
            if (e.OldValue == e.NewValue || cloudControl.Base_CloudPath == null)
                return;
            cloudControl.SetValue(e.Property, e.NewValue);
            cloudControl.DrawingCloud();
        }

        public static void AngleValueChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            CloudControl cloudControl = (CloudControl)sender;
            if (e.OldValue == e.NewValue || cloudControl.Base_CloudPath == null)
                return;
            cloudControl.SetValue(e.Property, e.NewValue);
            cloudControl.DrawingCloud();
        }

        /// <summary>
        /// "as Path" leaves a field null when the template has no part of that name or it is not a
        /// Path. Generate then skips the styling that guards against this.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            this.Base_CloudPath = this.GetTemplateChild(PART_CloudPath) as Path;
            this.Base_CloudSubPath = this.GetTemplateChild(PART_CloudSubPath) as Path;
            this.SetCloud();
        }

        /// <summary>
        /// Applying the template first makes sure the part references are looked up before Generate
        /// uses them, when this is called directly rather than from a property callback.
        /// </summary>
        public void SetCloud()
        {
            this.ApplyTemplate();
            this.Generate();
        }

        /// <summary>
        /// Rebuilds everything from PointSet in three stages: brush styling for the paint mode, the
        /// dash pattern, then the outline geometry. It then publishes the results and always
        /// returns 0. With an empty PointSet, the PointSet[0] access throws.
        /// </summary>
        public int Generate()
        {
            this._pathGeometry = (PathGeometry)null;
            this._pathSubGeometry = (PathGeometry)null;
            // None removes any fill. Fill copies the stroke colour into FillColor and fills both
            // paths, unless isChain is set, in which case fill is cleared. Hatch fills both paths
            // with a hatch brush whose line width is LineSize*0.1, so LineSize 3 gives 0.3. In
            // chain mode, Hatch leaves whatever brushes were there before.
            switch (this.Paint)
            {
                case PaintSet.None:
                    // FillColor is cleared even when no template path exists yet.
                    this.FillColor = (SolidColorBrush)null;
                    if (this.Base_CloudSubPath != null)
                    {
                        this.Base_CloudPath.Fill = (Brush)null;
                        this.Base_CloudSubPath.Fill = (Brush)null;
                        this.Base_CloudSubPath.Stroke = (Brush)new SolidColorBrush(Colors.Transparent);
                        break;
                    }
                    break;
                case PaintSet.Fill:
                    this.FillColor = this.StrokeColor;
                    if (this.Base_CloudSubPath != null)
                    {
                        if (this.isChain)
                        {
                            this.Base_CloudPath.Fill = (Brush)null;
                            this.Base_CloudSubPath.Fill = (Brush)null;
                            this.Base_CloudSubPath.Stroke = (Brush)new SolidColorBrush(Colors.Transparent);
                            break;
                        }
                        this.Base_CloudSubPath.Stroke = (Brush)this.StrokeColor;
                        this.Base_CloudSubPath.StrokeThickness = 0.5;
                        this.Base_CloudPath.Stroke = (Brush)this.StrokeColor;
                        this.Base_CloudPath.Fill = (Brush)this.FillColor;
                        this.Base_CloudSubPath.Fill = (Brush)this.FillColor;
                        break;
                    }
                    break;
                case PaintSet.Hatch:
                    if (this.Base_CloudSubPath != null && !this.isChain)
                    {
                        this.Base_CloudPath.Fill = (Brush)HatchMake.CreateHatchBrush(this.StrokeColor, this.LineSize * 0.1);
                        this.Base_CloudSubPath.Fill = (Brush)HatchMake.CreateHatchBrush(this.StrokeColor, this.LineSize * 0.1);
                        this.Base_CloudSubPath.Stroke = (Brush)new SolidColorBrush(Colors.Transparent);
                        break;
                    }
                    break;
            }
            if (this.Base_CloudPath != null)
            {
                // Both dash arrays are cleared before copying, so repeated Generate calls do not
                // pile up entries. Both paths always get the same pattern.
                this.Base_CloudPath.StrokeDashArray.Clear();
                this.Base_CloudSubPath.StrokeDashArray.Clear();
                foreach (double num in this.DashSize)
                {
                    this.Base_CloudPath.StrokeDashArray.Add(num);
                    this.Base_CloudSubPath.StrokeDashArray.Add(num);
                }
            }
            // When MathSet.AreaOf returns a positive value the arcs sweep clockwise, otherwise
            // counterclockwise. ClosePath makes the same choice, so every edge of one shape bulges
            // the same way relative to its winding.
            bool reverse = MathSet.AreaOf(this.PointSet) > 0.0;
            this._pathGeometry = new PathGeometry();
            this._pathSubGeometry = new PathGeometry();
            int count = this.PointSet.Count;
            // Cloud mode makes one separate figure per edge, count-1 in all. The edge from the
            // last point back to the first is added only by ClosePath. A single point yields no
            // figures.
            if (this.isTransOn)
            {
                for (int index = 0; index < count - 1; ++index)
                {
                    PathFigure figure = CloudControl.GenerateLineWithCloud(this.PointSet[index], this.PointSet[index + 1], this.ArcLength, reverse);
                    this._pathGeometry.Figures.Add(figure);
                }
            }
            else
            {
                // Polyline mode makes one open figure through all points in order. ClosePath later
                // extends this figure.
                PathFigure pathFigure = new PathFigure();
                pathFigure.StartPoint = this.PointSet[0];
                for (int index = 0; index < count - 1; ++index)
                    pathFigure.Segments.Add((PathSegment)new LineSegment()
                    {
                        Point = this.PointSet[index + 1]
                    });
                this._pathGeometry.Figures.Add(pathFigure);
            }
            // The sub geometry is the straight-edged polygon of the raw points, drawn behind the
            // cloud to carry the fill. In None mode PathSubData is not reassigned, so it keeps its
            // previous value.
            if (this.Paint == PaintSet.Fill || this.Paint == PaintSet.Hatch)
            {
                PointCollection pointCollection = new PointCollection();
                foreach (Point point in this.PointSet)
                    pointCollection.Add(point);
                this._pathSubGeometry.Figures.Add(new PathFigure()
                {
                    Segments = {
            (PathSegment) new PolyLineSegment() { Points = pointCollection }
          },
                    StartPoint = this.PointSet[0]
                });
                this.PathSubData = (Geometry)this._pathSubGeometry;
            }
            // StartPoint and EndPoint mirror the first and last vertices after every rebuild.
            this.StartPoint = this.PointSet[0];
            this.PathData = (Geometry)this._pathGeometry;
            // The overview geometry is the same object as PathData, not a copy.
            this.OverViewPathData = this.PathData;
            this.StrokeColor = this.StrokeColor;
            this.LineSize = this.LineSize;
            this.EndPoint = this.PointSet[this.PointSet.Count - 1];
            return 0;
        }

        /// <summary>
        /// Divides the edge p1→p2 into steps of arcLength along its unit direction. It adds one
        /// circular ArcSegment per full step, then one closing arc whose radius is sized to the
        /// distance that remains. For example, length 35 and arcLength 10 give stepCount 3.5. The
        /// loop places arcs ending 10 and 20 units along the edge (step 3 fails 3 &lt; 2.5). The
        /// closing arc then covers the last 15 units with radius 12.
        /// </summary>
        public static PathFigure GenerateLineWithCloud(Point p1, Point p2, double arcLength_, bool reverse)
        {
            PathFigure pathFigure = new PathFigure();
            pathFigure.StartPoint = p1;
            double arcLength = arcLength_;
            double dx = p2.X - p1.X;
            double dy = p2.Y - p1.Y;
            double length = MathSet.DistanceTo(p1, p2);
            // Taking absolute values folds the angle into 0–90 degrees. For example, dx=-3 and
            // dy=4 give atan2(4,3) ≈ 53.13. Each ArcSegment here has equal radii, so its
            // RotationAngle does not change the drawn curve.
            double angle = Math.Atan2(Math.Abs(dy), Math.Abs(dx)) * 180.0 / Math.PI;
            // Tracks where the last full arc ended, so the closing arc's radius is based on the
            // part of the edge still uncovered.
            Point prepoint = new Point(p1.X, p1.Y);
            // This is the number of arcLength steps that fit along the edge, and it may be
            // fractional. unitX and unitY form the unit direction vector used to step along the
            // edge.
            double stepCount = length / arcLength;
            // A zero-length edge divides 0 by 0 here. But stepCount is then 0, so no segment is
            // added and the figure holds only its start point.
            double unitX = dx / length;
            double unitY = dy / length;
            double step = 1.0;
            // Full arcs stop one step short of stepCount. This leaves the last piece at least one
            // arcLength long, so the closing arc is never a tiny sliver. Each arc has radius
            // arcLength*0.8, which is more than half its chord, so the circle can span the chord.
            while (step < stepCount - 1.0)
            {
                // ArcSegment defaults to the smaller arc. With a radius of 0.8 times the chord,
                // each arc is a shallow bump between consecutive step points.
                pathFigure.Segments.Add((PathSegment)new ArcSegment()
                {
                    Size = new Size(arcLength * _CloudArcDepth, arcLength * _CloudArcDepth),
                    Point = new Point(p1.X + step * unitX * arcLength, p1.Y + step * unitY * arcLength),
                    RotationAngle = (angle + 90.0),
                    SweepDirection = reverse?(SweepDirection.Clockwise):(SweepDirection.Counterclockwise)
                });
                prepoint = new Point(p1.X + step * unitX * arcLength, p1.Y + step * unitY * arcLength);
                ++step;
            }
            // For any edge of positive length, stepCount > 0 holds, so a closing arc to p2 is
            // always added. For a short edge this is the only arc.
            if (stepCount > step || stepCount > 0.0)
            {
                // When no full arc fits, prepoint is still p1. The closing arc's radius is then
                // 0.8 times the whole edge length.
                double distance = MathSet.DistanceTo(prepoint, p2);
                pathFigure.Segments.Add((PathSegment)new ArcSegment()
                {
                    Size = new Size(distance * _CloudArcDepth, distance * _CloudArcDepth),
                    Point = new Point(p2.X, p2.Y),
                    RotationAngle = angle,
                    SweepDirection = reverse ? (SweepDirection.Clockwise) : (SweepDirection.Counterclockwise)
                });
            }
            // Marks the single-edge figure as fillable. Whether it shows a fill depends on the
            // brush Generate set on the outline path.
            pathFigure.IsFilled = true;
            return pathFigure;
        }
        /// <summary>
        /// Adds the edge from the last point back to the first, using the _pathGeometry left by the
        /// latest Generate, and always returns 0. Nothing is added with fewer than two points. It
        /// is also skipped when the ends are already within Toler of each other, for example a gap
        /// of 0.5 with Toler 1.
        /// </summary>
        public int ClosePath()
        {
            if (this.PointSet.Count > 1)
            {
                double endGap = MathSet.DistanceTo(this.PointSet[0], this.PointSet[this.PointSet.Count - 1]);
                if (endGap > this._toler)
                {
                    bool reverse = MathSet.AreaOf(this.PointSet) > 0.0;
                    int count = this.PointSet.Count;
                    if (this.isTransOn)
                    {
                        // An ArcLength of 0 would divide by zero in GenerateLineWithCloud, so it
                        // becomes 10. Assigning it fires PointValueChanged, which can regenerate
                        // _pathGeometry before the closing figure is appended below.
                        this.ArcLength = this.ArcLength == 0.0 ? 10.0 : this.ArcLength;
                        // The closing edge uses arcs 5 units shorter than the others. For example,
                        // ArcLength 10 gives 5-unit steps on that edge; an ArcLength of 5 or less
                        // keeps its own length there.
                        PathFigure figure = CloudControl.GenerateLineWithCloud(this.PointSet[count - 1], this.PointSet[0], this.ArcLength > 5.0 ? this.ArcLength - 5.0 : this.ArcLength, reverse);
                        // Only Fill mode closes the figure. Other modes leave the closing cloud
                        // edge open.
                        if (this.Paint == PaintSet.Fill)
                            figure.IsClosed = true;
                        this._pathGeometry.Figures.Add(figure);
                    }
                    else
                    {
                        PathFigure pathFigure = new PathFigure();
                        pathFigure.StartPoint = this.PointSet[count - 1];
                        // Extends the last figure (the single polyline figure built by Generate)
                        // back to the first point and then on to the second point, so the first
                        // edge is drawn twice. This needs at least one figure in _pathGeometry.
                        this._pathGeometry.Figures[this._pathGeometry.Figures.Count - 1].Segments.Add((PathSegment)new LineSegment()
                        {
                            Point = this.PointSet[0]
                        });
                        this._pathGeometry.Figures[this._pathGeometry.Figures.Count - 1].Segments.Add((PathSegment)new LineSegment()
                        {
                            Point = this.PointSet[1]
                        });
                    }
                }
            }
            return 0;
        }

        public void DrawingCloud()
        {
            this.AnotherSetCloud();
        }

        /// <summary>
        /// Redraws, then sizes the control to match the template path. Base_CloudPath must be set
        /// by then; the callbacks that reach this check for that.
        /// </summary>
        public void AnotherSetCloud()
        {
            this.StrokeColor = this.StrokeColor;
            this.LineSize = this.LineSize;
            this.SetCloud();
            this.Width = this.Base_CloudPath.Width;
            this.Height = this.Base_CloudPath.Height;
        }

        /// <summary>
        /// Drops the template part references. Afterwards the property callbacks stop redrawing,
        /// because they test Base_CloudPath.
        /// </summary>
        public void Dispose()
        {
            this.Base_CloudPath = (Path)null;
            this.Base_CloudSubPath = (Path)null;
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propName)
        {
            // Reading the handler into a local first means the null check and the call use the
            // same delegate, even if subscribers change in between.
            PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if (propertyChanged == null)
                return;
            propertyChanged((object)this, new PropertyChangedEventArgs(propName));
        }

        /// <summary>
        /// The centre is the midpoint of the first and last points, not the middle of the whole
        /// polygon. For example, (0,0) and (10,4) give (5,2). Setting it can trigger a redraw
        /// through OnCenterXYChanged. An empty PointSet makes the index -1 and throws.
        /// </summary>
        public override void UpdateControl()
        {
            int index = this.PointSet.Count - 1;
            this.CenterX = MathSet.getMiddlePoint(this.PointSet[0], this.PointSet[index]).X;
            this.CenterY = MathSet.getMiddlePoint(this.PointSet[0], this.PointSet[index]).Y;
        }

        /// <summary>
        /// SetCloud is called explicitly because the Paint callback does nothing before the
        /// template is applied, or when the value is unchanged.
        /// </summary>
        public void ChangePaint(PaintSet state)
        {
            this.Paint = state;
            this.SetCloud();
        }

        /// <summary>
        /// The last point in the list is the live point that follows the cursor. Each move replaces
        /// it, so the list must already hold at least one point. Cloud mode is switched on while
        /// drawing.
        /// </summary>
        public override void OnCreatingMouseMove(Point pt, bool bAxisLocked, bool bShiftKeyPressed)
        {
            this.isTransOn = true;
            this.PointSet.RemoveAt(this.PointSet.Count - 1);
            Point newPoint = pt;
            // With axis lock or Shift, returnAngle may adjust newPoint through ref before it is
            // stored. It also gives the angle recorded in CommentAngle.
            if (bAxisLocked | bShiftKeyPressed)
                this.CommentAngle = MathSet.returnAngle(this.StartPoint, ref newPoint, bShiftKeyPressed);
            // The list was edited in place, which does not fire PointValueChanged, so the redraw
            // below is required.
            this.PointSet.Add(newPoint);
            this.SetCloud();
        }

        /// <summary>
        /// Moves the vertex returned by MathSet.getNearPoint by (dx, dy). The new position is
        /// written only to the first list entry exactly equal to pt. If pt matches no vertex
        /// exactly, the list is unchanged, but the centre and the drawing are still refreshed.
        /// </summary>
        public override void OnMoveCtrlPoint(Point pt, double dx, double dy)
        {
            Point nearPoint = MathSet.getNearPoint(((IPath)this).PointSet, pt);
            nearPoint.X += dx;
            nearPoint.Y += dy;
            for (int index = 0; index < ((IPath)this).PointSet.Count; ++index)
            {
                if (pt.Equals(((IPath)this).PointSet[index]))
                {
                    ((IPath)this).PointSet[index] = nearPoint;
                    break;
                }
            }
            this.UpdateControl();
            this.DrawingCloud();
        }

        /// <summary>
        /// Bounding box of the vertices only. Arcs drawn along the edges can extend past it.
        /// </summary>
        public override Rect ItemRect
        {
            get
            {
                double minX = double.MaxValue;
                double minY = double.MaxValue;
                double maxX = double.MinValue;
                double maxY = double.MinValue;
                foreach (Point point in this.PointSet)
                {
                    minX = Math.Min(minX, point.X);
                    minY = Math.Min(minY, point.Y);
                    maxX = Math.Max(maxX, point.X);
                    maxY = Math.Max(maxY, point.Y);
                }
                return new Rect(new Point(minX, minY), new Point(maxX, maxY));
            }
        }

        /// <summary>
        /// Stores style, mode flags, points, endpoints and memo in an S_CloudControl, then returns
        /// it as compressed JSON prefixed with "|DZ|". LineSize is stored as the first field of
        /// SizeSet, and TransformPoint is always "0|0". Angle and centre values are not stored.
        /// </summary>
        public override string Serialize()
        {
            using (S_CloudControl sCloudControl = new S_CloudControl())
            {
                sCloudControl.TransformPoint = "0|0";
                sCloudControl.SizeSet = string.Format("{0}", this.LineSize);
                sCloudControl.StrokeColor = this.StrokeColor.Color.ToString();
                sCloudControl.Name = this.GetType().Name;
                sCloudControl.Toler = this.Toler;
                sCloudControl.PaintState = this.Paint;
                sCloudControl.Opac = this.Opacity;
                sCloudControl.UserID = this.UserID;
                sCloudControl.IsTrans = this.isTransOn;
                sCloudControl.IsChain = this.isChain;
                sCloudControl.PointSet = new List<Point>();
                sCloudControl.DashSize = this.DashSize;
                sCloudControl.StartPoint = this.StartPoint;
                sCloudControl.EndPoint = this.EndPoint;
                sCloudControl.ArcLength = this.ArcLength;
                foreach (Point point in this.PointSet)
                    sCloudControl.PointSet.Add(point);
                sCloudControl.ArcLength = this.ArcLength;
                sCloudControl.Memo = this.Memo;
                return "|DZ|" + JsonSerializerHelper.CompressString(JsonSerializerHelper.JsonSerialize(sCloudControl));
            }
        }

        /// <summary>
        /// str goes straight to JsonDeserialize, so it must be the plain JSON, without Serialize's
        /// prefix or compression. LineSize is parsed from the first non-empty field of SizeSet. The
        /// stroke colour comes from the brush argument, not from the stored colour. Because no
        /// template path exists yet, none of these assignments draws anything.
        /// </summary>
        public static CloudControl FromString(string str, SolidColorBrush brush, string sProjectNo)
        {
            CloudControl cloudControl = null;
            using (S_CloudControl sControl = JsonSerializerHelper.JsonDeserialize<S_CloudControl>(str))
            {
                string[] sizes = sControl.SizeSet.Split(CommentUserInfo.delimiterChars2, StringSplitOptions.RemoveEmptyEntries);
                cloudControl = new CloudControl()
                {
                    LineSize = Convert.ToDouble(sizes.First()),
                    Toler = sControl.Toler,
                    PointSet = sControl.PointSet,
                    ArcLength = sControl.ArcLength,
                    Paint = sControl.PaintState,
                    Opacity = sControl.Opac,
                    StrokeColor = brush,
                    isTransOn = sControl.IsTrans,
                    isChain = sControl.IsChain,
                    DashSize = sControl.DashSize,
                    UserID = sControl.UserID,
                    StartPoint = sControl.StartPoint,
                    EndPoint = sControl.EndPoint,
                    Memo = sControl.Memo
                };
            }
            return cloudControl;
        }

        /// <summary>
        /// Points the overview back at the current outline geometry, for example after PathData has
        /// been replaced elsewhere.
        /// </summary>
        public override void ApplyOverViewData()
        {
            this.OverViewPathData = this.PathData;
        }
    }
}
