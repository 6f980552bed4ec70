/*
 * Draws a white rectangular markup box as a closed four-corner path inside the template's
 * PART_RectPath. Corner points, paint, dash and mouse mode are dependency properties whose change
 * callback rebuilds the geometry through SetRectPath. That happens only once OnApplyTemplate has
 * found the path, so values set earlier take effect on the first template pass. While the box is
 * dragged out, OnCreatingMouseMove derives the two remaining corners and fills PointSet, and
 * UpdateControl copies it back into the corner properties. Serialize packs the state into
 * compressed JSON behind a "|DZ|" prefix, and FromString builds a control from a JSON string.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Shapes;
using System.ComponentModel;

using MarkupToPDF.Serialize.Core;
using MarkupToPDF.Serialize.S_Control;
using MarkupToPDF.Common;
using MarkupToPDF.Controls.Common;

namespace MarkupToPDF.Controls.Cad
{
    public class OverlapWhiteControl : CommentUserInfo, IDisposable, INotifyPropertyChanged, IMarkupCommonData
       , IShapeControl, IPath, IDashControl
    {

        #region 오버랩 컨트롤 변수 선언
        
        private const string PART_RectPath = "PART_RectPath"; 
       
        public static readonly DependencyProperty UserIDProperty = DependencyProperty.Register("UserID", typeof(string), typeof(OverlapWhiteControl), new PropertyMetadata(null));
       
        /// <summary>
        /// Changing the mouse mode also runs PointValueChanged, so it rebuilds the path just as a
        /// point change does.
        /// </summary>
        public static readonly DependencyProperty mousemodeProperty = DependencyProperty.Register("mousemode", typeof(MouseMode), typeof(OverlapWhiteControl), new PropertyMetadata(MouseMode.None, PointValueChanged));

        public static readonly DependencyProperty IsSelectedProperty = DependencyProperty.Register("IsSelected", typeof(bool), typeof(OverlapWhiteControl), new FrameworkPropertyMetadata(false, IsSelectedChanged));

        /// <summary>
        /// Defaults to OverlapWhite, the only type for which SetRectPath applies the Paint switch.
        /// </summary>
        public static readonly DependencyProperty ControlTypeProperty = DependencyProperty.Register("ControlType", typeof(ControlType), typeof(OverlapWhiteControl), new FrameworkPropertyMetadata((ControlType.OverlapWhite)));
        
        public static readonly DependencyProperty StrokeColorProperty = DependencyProperty.Register("StrokeColor", typeof(SolidColorBrush), typeof(OverlapWhiteControl), new PropertyMetadata(new SolidColorBrush(Colors.White)));
       
        /// <summary>
        /// Default stroke thickness of 3, written out as SizeSet.
        /// </summary>
        public static readonly DependencyProperty LineSizeProperty = DependencyProperty.Register("LineSize", typeof(double), typeof(OverlapWhiteControl), new PropertyMetadata(3.0));
        
        /// <summary>
        /// Default dash pattern is one unit on, one unit off; a change rebuilds the path so
        /// StrokeDashArray is copied again.
        /// </summary>
        public static readonly DependencyProperty DashSizeProperty = DependencyProperty.Register("DashSize",  typeof(DoubleCollection), typeof(OverlapWhiteControl), new PropertyMetadata(new DoubleCollection() { 1, 1 }, PointValueChanged));
        
        public static readonly DependencyProperty PathDataProperty = DependencyProperty.Register("PathData", typeof(Geometry), typeof(OverlapWhiteControl), new PropertyMetadata(null));
       
        public static readonly DependencyProperty OverViewPathDataProperty = DependencyProperty.Register("OverViewPathData", typeof(Geometry), typeof(OverlapWhiteControl), new PropertyMetadata(null));
       
        public static readonly DependencyProperty PaintProperty = DependencyProperty.Register("Paint", typeof(PaintSet), typeof(OverlapWhiteControl), new PropertyMetadata(PaintSet.None, PointValueChanged));
        
        public static readonly DependencyProperty FillColorProperty = DependencyProperty.Register("FillColor", typeof(SolidColorBrush), typeof(OverlapWhiteControl), new PropertyMetadata(new SolidColorBrush(Colors.White)));

        public static readonly DependencyProperty CanvasXProperty = DependencyProperty.Register("CanvasX", typeof(double), typeof(OverlapWhiteControl), new PropertyMetadata(0.0, new PropertyChangedCallback(OnSetCansvasChanged)));
        
        public static readonly DependencyProperty CanvasYProperty = DependencyProperty.Register("CanvasY", typeof(double), typeof(OverlapWhiteControl), new PropertyMetadata(0.0, new PropertyChangedCallback(OnSetCansvasChanged)));
        
        public static readonly DependencyProperty TopRightPointProperty = DependencyProperty.Register("TopRightPoint", typeof(Point), typeof(OverlapWhiteControl), new PropertyMetadata(new Point(0, 0), new PropertyChangedCallback(PointValueChanged)));
        
        public static readonly DependencyProperty LeftBottomPointProperty = DependencyProperty.Register("LeftBottomPoint", typeof(Point), typeof(OverlapWhiteControl), new PropertyMetadata(new Point(0, 0), new PropertyChangedCallback(PointValueChanged)));
        
        public static readonly DependencyProperty StartPointProperty = DependencyProperty.Register("StartPoint", typeof(Point), typeof(OverlapWhiteControl), new PropertyMetadata(new Point(0, 0), new PropertyChangedCallback(PointValueChanged)));
        
        public static readonly DependencyProperty SetPointProperty = DependencyProperty.Register("SetPoint", typeof(Point), typeof(OverlapWhiteControl), new PropertyMetadata(new Point(0, 0), new PropertyChangedCallback(PointValueChanged)));
        
        public static readonly DependencyProperty OriginPointProperty = DependencyProperty.Register("OriginPoint", typeof(Point), typeof(OverlapWhiteControl), new PropertyMetadata(new Point(0, 0), new PropertyChangedCallback(PointValueChanged)));
       
        public static readonly DependencyProperty AngleProperty = DependencyProperty.Register("Angle", typeof(double), typeof(OverlapWhiteControl), new PropertyMetadata(0.00, new PropertyChangedCallback(AngleValueChanged)));
        
        /// <summary>
        /// Holds the corners as start, left-bottom, end, top-right. It has no change callback, so
        /// assigning it alone redraws nothing until UpdateControl copies it into the point
        /// properties.
        /// </summary>
        public static readonly DependencyProperty PointSetProperty = DependencyProperty.Register("PointSet", typeof(List<Point>), typeof(OverlapWhiteControl), new PropertyMetadata(new List<Point>()));

        public static readonly DependencyProperty EndPointProperty = DependencyProperty.Register("EndPoint", typeof(Point), typeof(OverlapWhiteControl), new PropertyMetadata(new Point(0, 0), new PropertyChangedCallback(PointValueChanged)));

        /// <summary>
        /// Null until OnApplyTemplate finds PART_RectPath, and again after Dispose; SetRectPath and
        /// the point and angle callbacks check it before drawing.
        /// </summary>
        public Path Base_RectPath { get; set; }
        #endregion

        #region 프로퍼티 정의


        public MouseMode mousemode
        {
            get { return (MouseMode)GetValue(mousemodeProperty); }
            // Setters of this kind raise PropertyChanged after SetValue; the DashSize, PointSet,
            // Paint and CommentAngle setters do not raise it.
            set { SetValue(mousemodeProperty, value); OnPropertyChanged("mousemode"); }
        }       

        public override SolidColorBrush StrokeColor
        {
            get { return (SolidColorBrush)GetValue(StrokeColorProperty); }
            set { SetValue(StrokeColorProperty, value); OnPropertyChanged("StrokeColor"); }
        }
        


        public double LineSize
        {
            get { return (double)GetValue(LineSizeProperty); }
            set { SetValue(LineSizeProperty, value); OnPropertyChanged("LineSize"); }
        }

        public Geometry PathData
        {
            get { return (Geometry)GetValue(PathDataProperty); }
            set { SetValue(PathDataProperty, value); OnPropertyChanged("PathData"); }
        }


        public Geometry OverViewPathData
        {
            get { return (Geometry)GetValue(OverViewPathDataProperty); }
          set { SetValue(OverViewPathDataProperty, value); OnPropertyChanged("OverViewPathData"); }
        }

        public SolidColorBrush FillColor
        {
            get { return (SolidColorBrush)GetValue(FillColorProperty); }
            set { SetValue(FillColorProperty, value); OnPropertyChanged("FillColor"); }
        }


       
        public DoubleCollection DashSize
        {
            get { return (DoubleCollection)GetValue(DashSizeProperty); }
            // DoubleCollection has no equality operator of its own, so only assigning the very
            // same instance is skipped; a new collection with equal numbers still triggers a
            // rebuild.
            set { if (DashSize == value) return; SetValue(DashSizeProperty, value); }
        }

        public Point StartPoint
        {
            get { return (Point)GetValue(StartPointProperty); }
            set { SetValue(StartPointProperty, value); OnPropertyChanged("StartPoint"); }
        }

        public Point SetPoint
        {
            get { return (Point)GetValue(SetPointProperty); }
            set { SetValue(SetPointProperty, value); OnPropertyChanged("SetPoint"); }
        }

        public Point OriginPoint
        {
            get { return (Point)GetValue(OriginPointProperty); }
            set { SetValue(OriginPointProperty, value); OnPropertyChanged("OriginPoint"); }
        }

        public Point TopRightPoint
        {
            get { return (Point)GetValue(TopRightPointProperty); }
            set { SetValue(TopRightPointProperty, value); OnPropertyChanged("TopRightPoint"); }
        }

        public Point LeftBottomPoint
        {
            get { return (Point)GetValue(LeftBottomPointProperty); }
            set { SetValue(LeftBottomPointProperty, value); OnPropertyChanged("LeftBottomPoint"); }
        }

        public Point EndPoint
        {
            get { return (Point)GetValue(EndPointProperty); }
            set { SetValue(EndPointProperty, value); OnPropertyChanged("EndPoint"); }
        }


        public override bool IsSelected
        {
            get { return (bool)GetValue(IsSelectedProperty); }
            set { SetValue(IsSelectedProperty, value); OnPropertyChanged("IsSelected"); }
        }

        public override ControlType ControlType
        {
            get { return (ControlType)GetValue(ControlTypeProperty); }
            set { SetValue(ControlTypeProperty, value); OnPropertyChanged("ControlType"); }
        }

        public List<Point> PointSet
        {
            get { return (List<Point>)GetValue(PointSetProperty); }
            set { SetValue(PointSetProperty, value); }
        }

        public double CanvasX
        {
            get { return (double)GetValue(CanvasXProperty); }
            // Repeating the current value returns early, so neither the callback nor
            // PropertyChanged fires.
            set { if (CanvasX == value) { return; } SetValue(CanvasXProperty, value); OnPropertyChanged("CanvasX"); }
        }

        public double CanvasY
        {
            get { return (double)GetValue(CanvasYProperty); }
            set { if (CanvasY == value) { return; } SetValue(CanvasYProperty, value); OnPropertyChanged("CanvasY"); }
        }

        public PaintSet Paint
        {
            get { return (PaintSet)GetValue(PaintProperty); }
            set { if (Paint == value) { return; } SetValue(PaintProperty, value); }
        }


        /// <summary>
        /// Stored in the Angle dependency property, whose callback is AngleValueChanged rather than
        /// PointValueChanged.
        /// </summary>
        public override double CommentAngle
        {
            get { return (double)GetValue(AngleProperty); }
            set { if (CommentAngle == value) { return; } SetValue(AngleProperty, value); }
        }

        public string UserID
        {
            get { return (string)GetValue(UserIDProperty); }
            set { if (UserID != value) { SetValue(UserIDProperty, value); OnPropertyChanged("UserID"); } }
        }

     

        /// <summary>
        /// Handles CanvasX and CanvasY changes by placing the control on its parent Canvas at
        /// SetPoint's coordinates; the new CanvasX or CanvasY value itself is not used for the
        /// position.
        /// </summary>
        public static void OnSetCansvasChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            OverlapWhiteControl ctrl = (OverlapWhiteControl)sender;

            if (e.OldValue != e.NewValue && ctrl != null)
            {
                ctrl.SetValue(e.Property, e.NewValue);

                Canvas.SetLeft(ctrl, ctrl.SetPoint.X);
                Canvas.SetTop(ctrl, ctrl.SetPoint.Y);
            }
        }

        public static void OnUpdateChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            OverlapWhiteControl ctrl = (OverlapWhiteControl)sender;

            if (e.OldValue != e.NewValue && ctrl != null)
            {
                ctrl.SetValue(e.Property, e.NewValue);
                ctrl.SetRectPath();
            }
        }

        /// <summary>
        /// Rebuilds the path after the Angle value changes, once the template part exists;
        /// SetRectPath draws from the corner points only.
        /// </summary>
        public static void AngleValueChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            OverlapWhiteControl ctrl = (OverlapWhiteControl)sender;

            if (e.OldValue != e.NewValue && ctrl.Base_RectPath != null)
            {
                ctrl.SetValue(e.Property, e.NewValue);
                ctrl.SetRectPath();
            }
        }

        public static void IsSelectedChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {

        }



        /// <summary>
        /// Shared callback for the point properties, mouse mode, dash size and paint. It writes the
        /// new value back with SetValue and redraws; before the template is applied Base_RectPath
        /// is null and nothing is drawn.
        /// </summary>
        public static void PointValueChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            OverlapWhiteControl ctrl = (OverlapWhiteControl)sender;

            if (e.OldValue != e.NewValue && ctrl.Base_RectPath != null)
            {
                ctrl.SetValue(e.Property, e.NewValue);
                ctrl.SetRectPath();
            }
        }


        /// <summary>
        /// Rebuilds PathData from the four corners and mirrors it into OverViewPathData.
        /// ApplyTemplate runs first so that a control not yet templated has its PART_RectPath
        /// looked up before the null check; without the part the method does nothing.
        /// </summary>
        public void SetRectPath()
        {
            ApplyTemplate();


            if (Base_RectPath != null)
            {
                // The dash array is cleared before copying so that repeated rebuilds do not append
                // the pattern again; a null DashSize leaves a solid line.
                Base_RectPath.StrokeDashArray.Clear();
                if (DashSize != null)
                {
                    foreach(var dash in DashSize)
                    {
                        Base_RectPath.StrokeDashArray.Add(dash);
                    }  
                    
                    Base_RectPath.StrokeDashCap = PenLineCap.Square;
                }

                PathFigure figure = new PathFigure()
                {
                    IsClosed = true
                };
                // With Paint None, the fill brush is dropped and the figure is left unfilled;
                // Check and X keep the figure's default filled state and the current FillColor.
                if(ControlType == ControlType.OverlapWhite)
                {
                    switch (Paint)
                    {
                        case PaintSet.None:
                            FillColor = null;
                            
                            figure.IsFilled = false;
                            break;
                        case PaintSet.Check:
                            
                            break;
                        case PaintSet.X:
                            
                            break;
                    }
                }


                // The outline runs start, left-bottom, end, top-right and back to start; corners
                // (10,10), (10,40), (50,40), (50,10) trace that box clockwise on screen.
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

                
            
                PathGeometry geometry = new PathGeometry();
                geometry.Figures = new PathFigureCollection();
                geometry.Figures.Add(figure);

                // Only PaintSet.None leaves the box without a fill colour, so Serialize then
                // writes none.
                if (Paint == PaintSet.None) FillColor = null;
                PathData = geometry;
                // Keeps the overview geometry in step with every rebuild.
                ApplyOverViewData();
            }
        }

        /// <summary>
        /// The overview geometry is simply whatever PathData holds at the time of the call.
        /// </summary>
        public override void ApplyOverViewData()
        {
            OverViewPathData = PathData;
        }



        #endregion

        #region 생성자
        static OverlapWhiteControl()
        {
            // Tells WPF to look up the default style keyed by this type, which is where the
            // control's template comes from.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(OverlapWhiteControl), new FrameworkPropertyMetadata(typeof(OverlapWhiteControl)));



        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Caches the path part, draws it at once and gives it keyboard focus; a template without
        /// PART_RectPath leaves the control undrawn.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            Base_RectPath = GetTemplateChild(PART_RectPath) as Path;

            if (Base_RectPath == null)
                return;

            SetRectPath();
          Base_RectPath.Focus();
        }

        /// <summary>
        /// Needs at least four entries in PointSet, or the list indexer throws. Each assignment
        /// fires PointValueChanged, so with the template applied the path is rebuilt up to four
        /// times.
        /// </summary>
        public override void UpdateControl()
        {
            StartPoint = new Point(PointSet[0].X, PointSet[0].Y);
            LeftBottomPoint = new Point(PointSet[1].X, PointSet[1].Y);
            EndPoint = new Point(PointSet[2].X, PointSet[2].Y);
            TopRightPoint = new Point(PointSet[3].X, PointSet[3].Y);
        }

        #endregion

        private void OnPropertyChanged(string name)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(name));
            }
        }

        /// <summary>
        /// Paint's setter returns early for an unchanged value, so the explicit SetRectPath still
        /// refreshes the box when the same paint is chosen again.
        /// </summary>
        public void ChangePaint(PaintSet state)
        {
            
           
            Paint = state;

            SetRectPath();
        }


        /// <summary>
        /// Called while the box is dragged out: StartPoint stays fixed and the pointer sets
        /// EndPoint, or GetSquareEndPoint supplies it while Shift is held. For start (0,0) and
        /// pointer (80,30), LeftBottomPoint becomes (0,30) and TopRightPoint becomes (80,0).
        /// </summary>
        public override void OnCreatingMouseMove(Point pt, bool bAxisLocked, bool bShiftKeyPressed)
        {

            EndPoint = bShiftKeyPressed ? GetSquareEndPoint(StartPoint, pt) : pt;

            LeftBottomPoint = new Point(StartPoint.X, EndPoint.Y);
            TopRightPoint = new Point(EndPoint.X, StartPoint.Y);
            // A new list in the order UpdateControl reads: start, left-bottom, end, top-right.
            PointSet = new List<Point>() { StartPoint, LeftBottomPoint, EndPoint, TopRightPoint };
            // UpdateControl reads the list back into the same four properties, so PointSet and the
            // corner properties agree after each move.
            UpdateControl();
        }

        /// <summary>
        /// Bounding box of StartPoint and EndPoint alone, normalised for any drag direction: start
        /// (50,40) and end (10,10) give a Rect from (10,10) to (50,40).
        /// </summary>
        public override Rect ItemRect
        {  get 
                {
                      double left = Math.Min(StartPoint.X, EndPoint.X);
                      double top = Math.Min(StartPoint.Y, EndPoint.Y);
                      double right = Math.Max(StartPoint.X, EndPoint.X);
                          double bottom = Math.Max(StartPoint.Y, EndPoint.Y);

                          return new Rect(new Point(left, top), new Point(right, bottom));
                      }
        }

        /// <summary>
        /// Copies points, PointSet, size, paint, colours, dash, opacity, angle, user and memo into
        /// an S_OverlapWhiteControl, then returns "|DZ|" followed by the compressed JSON.
        /// </summary>
        public override string Serialize()
        {
            using (S_OverlapWhiteControl sControl = new S_OverlapWhiteControl())
            {
                sControl.TransformPoint = "0|0";
                // Formatted with the current culture; FromString reads it back by splitting
                // SizeSet and taking its first entry.
                sControl.SizeSet = string.Format("{0}", LineSize);
                sControl.PaintState = this.Paint;
                sControl.PointSet = this.PointSet;
                // Color.ToString gives the #AARRGGBB hex form; FillColor is left out when null.
                sControl.StrokeColor = StrokeColor.Color.ToString();

                if (FillColor != null)
                {
                    sControl.FillColor = FillColor.Color.ToString();
                }


                sControl.StartPoint = this.StartPoint;
                sControl.UserID = this.UserID;
                sControl.EndPoint = this.EndPoint;
                sControl.LB = this.LeftBottomPoint;
                sControl.TR = this.TopRightPoint;
                sControl.Angle = this.CommentAngle;
                sControl.DashSize = this.DashSize;
                sControl.Opac = this.Opacity;
                sControl.Name = this.GetType().Name;
                sControl.Memo = Memo;

                return "|DZ|" + JsonSerializerHelper.CompressString(JsonSerializerHelper.JsonSerialize(sControl));
            }
        }

        /// <summary>
        /// Deserialises an S_OverlapWhiteControl from the JSON string. Stroke and fill are always
        /// set to white, whatever colours were stored. Properties are assigned before any template
        /// exists, so their callbacks draw nothing, and the path is first built in OnApplyTemplate.
        /// </summary>
        public static OverlapWhiteControl FromString(string str, SolidColorBrush brush, string sProjectNo)
        {
            using (S_OverlapWhiteControl sControl = JsonSerializerHelper.JsonDeserialize<S_OverlapWhiteControl>(str))
            {

                string[] sizes = sControl.SizeSet.Split(delimiterChars2,
                StringSplitOptions.RemoveEmptyEntries);
                return new OverlapWhiteControl()
                {
                    LineSize = Convert.ToDouble(sizes.First()),
                    Paint = sControl.PaintState,
                    StartPoint = sControl.StartPoint,
                    EndPoint = sControl.EndPoint,
                    CommentAngle = sControl.Angle,
                    StrokeColor = Brushes.White,
                    DashSize = sControl.DashSize,
                    Opacity = sControl.Opac,
                    LeftBottomPoint = sControl.LB,
                    TopRightPoint = sControl.TR,
                    PointSet = sControl.PointSet,
                    UserID = sControl.UserID,
                    FillColor = Brushes.White,
                    Memo = sControl.Memo
                };
            }
        }


        /// <summary>
        /// Drops the cached path part, so later point changes skip the redraw.
        /// </summary>
        public void Dispose()
        {
            Base_RectPath = null;
        }
    }
}
