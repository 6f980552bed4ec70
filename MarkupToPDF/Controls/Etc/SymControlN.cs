/*
 * A WPF annotation control that shows a stamp: a compressed XAML drawing scaled inside a Viewbox
 * that spans the rectangle given by four corner points. While the stamp is first dragged out,
 * OnCreatingMouseMove loads the drawing from STAMP, stores it in PathXathData and derives the two
 * remaining corners from the start and the pointer. OnMoveCtrlPoint later edits corners in
 * PointSet, and UpdateControl copies the list back into the four point properties. SetViewBox,
 * which needs the template's PART_ViewBox, sizes the Viewbox to the corners' bounds and centres
 * the control on them in a Canvas. Serialize and FromString carry the corners, drawing and
 * metadata to and from JSON.
 */
using MarkupToPDF.Common;
using MarkupToPDF.Controls.Common;

using MarkupToPDF.Serialize.Core;
using MarkupToPDF.Serialize.S_Control;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Markup;
using System.Windows.Media;

namespace MarkupToPDF.Controls.Etc
{
    /// <summary>
    /// The template must supply a Viewbox named PART_ViewBox. SetViewBox, SetChild and
    /// OnCreatingMouseMove write to it without a null check, so a template lacking it makes them
    /// throw.
    /// </summary>
    [TemplatePart(Name = PART_ViewBox, Type = typeof(Viewbox))]
    public class SymControlN : CommentUserInfo, INotifyPropertyChanged, IViewBox, IPath, IMarkupCommonData
    {
        private const string PART_ViewBox = "PART_ViewBox";

        /// <summary>
        /// Set by OnApplyTemplate. While it is null, the point, angle and centre callbacks skip
        /// rebuilding, so values assigned before the template is applied, as in FromString, take
        /// effect at the first SetViewBox.
        /// </summary>
        public Viewbox Base_ViewBox = null;

        static SymControlN()
        {
            // Makes WPF look up the default style keyed by this type, which is where the template
            // carrying PART_ViewBox comes from.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(SymControlN), new FrameworkPropertyMetadata(typeof(SymControlN)));
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propName));
        }

        #region DependencyProperty: String UserID
        /// <summary>
        /// Compressed stamp XAML read only in OnCreatingMouseMove. It is a plain property, so
        /// changes raise no notification and it is not serialized; PathXathData receives its value
        /// when the stamp is first drawn.
        /// </summary>
        public string STAMP { get; set; }

        public static readonly DependencyProperty UserIDProperty =
            DependencyProperty.Register("UserID", typeof(string), typeof(SymControlN), new PropertyMetadata(null));

        public string UserID
        {
            get
            {
                return (string)GetValue(UserIDProperty);
            }
            set
            {
                // The notification is raised only when the value actually changes; SetValue by
                // itself does not raise PropertyChanged.
                if (UserID != value)
                {
                    SetValue(UserIDProperty, value);
                    RaisePropertyChanged("UserID");
                }
            }
        }
        #endregion
        #region DependencyProperty: SolidColorBrush StrokeColor
        public static readonly DependencyProperty StrokeColorProperty =
            DependencyProperty.Register("StrokeColor", typeof(SolidColorBrush), typeof(SymControlN), new PropertyMetadata(new SolidColorBrush(Colors.Red)));

        public override SolidColorBrush StrokeColor
        {
            get
            {
                return (SolidColorBrush)GetValue(StrokeColorProperty);
            }
            set
            {
                if (StrokeColor != value)
                {
                    SetValue(StrokeColorProperty, value);
                }
            }
        }
        #endregion

        #region DependencyProperty: PathXathData
        public static readonly DependencyProperty PathXathDataProperty =
            DependencyProperty.Register("PathXathData", typeof(string), typeof(SymControlN), new PropertyMetadata(null));

        /// <summary>
        /// Holds the drawing still compressed. SetChild and OnCreatingMouseMove decompress it with
        /// UnCompressStamp before parsing, and Serialize stores it unchanged in DBData.
        /// </summary>
        public string PathXathData
        {
            get
            {
                return (string)GetValue(PathXathDataProperty);
            }
            set
            {
                SetValue(PathXathDataProperty, value);
                RaisePropertyChanged("PathXathData");
            }
        }
        #endregion

        #region DependencyProperty: List<Point> PointSet
        public static readonly DependencyProperty PointSetProperty =
            DependencyProperty.Register("PointSet", typeof(List<Point>), typeof(SymControlN), new PropertyMetadata(new List<Point>()));

        /// <summary>
        /// Corners in the order StartPoint, LeftBottomPoint, EndPoint, TopRightPoint, which
        /// UpdateControl relies on when copying them back into the point properties.
        /// </summary>
        public List<Point> PointSet
        {
            get
            {
                return (List<Point>)GetValue(PointSetProperty);
            }
            set
            {
                SetValue(PointSetProperty, value);
            }
        }
        #endregion

        #region DependencyProperty: Point TopRightPoint

        /// <summary>
        /// All four corner properties share PointValueChanged, so setting any of them after the
        /// template is applied rebuilds the Viewbox.
        /// </summary>
        public static readonly DependencyProperty TopRightPointProperty =
            DependencyProperty.Register("TopRightPoint", typeof(Point), typeof(SymControlN), new PropertyMetadata(new Point(0d, 0d), new PropertyChangedCallback(PointValueChanged)));

        public Point TopRightPoint
        {
            get
            {
                return (Point)GetValue(TopRightPointProperty);
            }
            set
            {
                SetValue(TopRightPointProperty, value);
                RaisePropertyChanged("TopRightPoint");
            }
        }
        #endregion

        #region DependencyProperty: Point LeftBottomPoint

        public static readonly DependencyProperty LeftBottomPointProperty =
            DependencyProperty.Register("LeftBottomPoint", typeof(Point), typeof(SymControlN), new PropertyMetadata(new Point(0d, 0d), new PropertyChangedCallback(PointValueChanged)));

        public Point LeftBottomPoint
        {
            get
            {
                return (Point)GetValue(LeftBottomPointProperty);
            }
            set
            {
                SetValue(LeftBottomPointProperty, value);
                RaisePropertyChanged("LeftBottomPoint");
            }
        }
        #endregion

        #region  DependencyProperty: Point EndPoint
        public static readonly DependencyProperty EndPointProperty =
            DependencyProperty.Register("EndPoint", typeof(Point), typeof(SymControlN), new PropertyMetadata(new Point(0d, 0d), new PropertyChangedCallback(PointValueChanged)));

        public Point EndPoint
        {
            get
            {
                return (Point)GetValue(EndPointProperty);
            }
            set
            {
                SetValue(EndPointProperty, value);
                RaisePropertyChanged("EndPoint");
            }
        }
        #endregion

        #region  DependencyProperty: Point StartPoint
        public static readonly DependencyProperty StartPointProperty =
            DependencyProperty.Register("StartPoint", typeof(Point), typeof(SymControlN), new PropertyMetadata(new Point(0d, 0d), new PropertyChangedCallback(PointValueChanged)));
        public Point StartPoint
        {
            get
            {
                return (Point)GetValue(StartPointProperty);
            }
            set
            {
                SetValue(StartPointProperty, value);
                RaisePropertyChanged("StartPoint");
            }
        }
        #endregion
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // The part must be looked up before SetViewBox, which dereferences it. Because of the
            // as cast, a part of another type leaves the field null.
            Base_ViewBox = GetTemplateChild(PART_ViewBox) as Viewbox;
            this.SetViewBox();
        }

        public void SetViewBox()
        {
            // Applies the template if it has not been applied yet, so that Base_ViewBox is set
            // when SetViewBox is called directly, as UpdateControl and OnCreatingMouseMove do.
            ApplyTemplate();
 
            Point Center = MathSet.FindCentroid(new List<Point> { this.StartPoint, this.LeftBottomPoint, this.EndPoint, this.TopRightPoint });


            // The rotation angle is fixed at 0 here, so CommentAngle never enters the geometry;
            // each corner is passed through RotateAbout with that angle.
            double angle = 0;
            PathFigure aFigure = new PathFigure();
            // The figure starts at StartPoint and its first segment goes to that same point. It
            // then runs through LeftBottomPoint, EndPoint and TopRightPoint, and IsClosed adds the
            // edge back to the start.
            aFigure.StartPoint = MathSet.RotateAbout(Center, StartPoint, angle);
            LineSegment lineSegment1 = new LineSegment();
            lineSegment1.Point = MathSet.RotateAbout(Center, StartPoint, angle);
            aFigure.Segments.Add(lineSegment1);

            LineSegment lineSegment = new LineSegment();
            lineSegment.Point = MathSet.RotateAbout(Center, LeftBottomPoint, angle);
            aFigure.Segments.Add(lineSegment);

            LineSegment lineSegment2 = new LineSegment();
            lineSegment2.Point = MathSet.RotateAbout(Center, EndPoint, angle);
            aFigure.Segments.Add(lineSegment2);

            LineSegment lineSegment3 = new LineSegment();
            lineSegment3.Point = MathSet.RotateAbout(Center, TopRightPoint, angle);
            aFigure.Segments.Add(lineSegment3);

            PathGeometry geometry = new PathGeometry();
            geometry.Figures = new PathFigureCollection();


            aFigure.IsClosed = true;
            geometry.Figures.Add(aFigure);

            // The Viewbox takes the size of the outline's bounding box, so the stamp drawing is
            // stretched to the corners. For corners (10,20), (10,60), (50,60), (50,20) it becomes
            // 40 wide and 40 high.
            Base_ViewBox.Width = geometry.Bounds.Width;
            Base_ViewBox.Height = geometry.Bounds.Height;

            // The outline is kept in Tag; nothing in this class reads it back.
            this.Tag = geometry;

            // The drawing is parsed only when the Viewbox is empty, so later rebuilds caused by
            // moving corners resize it without parsing the XAML again.
            if (Base_ViewBox.Child == null)
            {
               this.SetChild();
            }
            // Places the control so the Viewbox's centre lands on Center rotated about itself. If
            // that yields (30,40) with the 40 by 40 box above, Left becomes 30 - 20 = 10 and Top
            // becomes 40 - 20 = 20.
            Canvas.SetLeft(this, MathSet.RotateAbout(Center, Center, angle).X - Base_ViewBox.Width/2);
            Canvas.SetTop(this, MathSet.RotateAbout(Center, Center, angle).Y - Base_ViewBox.Height/2);
        }
        public void SetChild()
        {
            // With no stored drawing, the Viewbox is given no child.
            if (this.PathXathData !=null)
            {
                String sResult = MarkupToPDF.Serialize.Core.JsonSerializerHelper.UnCompressStamp(this.PathXathData);
               
                // Flush pushes the buffered text into the stream, and the position is rewound to 0
                // because XamlReader.Load reads from the current position.
                MemoryStream stream = new MemoryStream();
                StreamWriter writer = new StreamWriter(stream);
                writer.Write(sResult);
                writer.Flush();
                stream.Position = 0;


                // The string is checked by IsDrawingOnly before anything is instantiated. When the
                // check fails, or the root is not a UIElement, the Viewbox child is set to null.
                object canvas = IsDrawingOnly(sResult) ? XamlReader.Load(stream) : null;
                UIElement aUIElement = canvas as UIElement;
                Base_ViewBox.Child = aUIElement;
            }

        }

        /// <summary>
        /// True when the stamp XAML names only drawing objects: panels, decorators, shapes, text,
        /// and the geometries, brushes and transforms of System.Windows.Media. The XAML is only
        /// read here, so nothing in it is created; a stamp naming any other type, or a factory
        /// method or constructor arguments, is not loaded.
        /// </summary>
        private static bool IsDrawingOnly(string xaml)
        {
            // Type names resolve against the WPF schema context. Malformed XAML makes the reader
            // throw rather than return false.
            using (var reader = new System.Xaml.XamlXmlReader(new StringReader(xaml), XamlReader.GetWpfSchemaContext()))
            {
                while (reader.Read())
                {
                    // x:FactoryMethod and x:Arguments would build a node through a call instead of
                    // the default constructor, so either one rejects the whole stamp.
                    if (reader.NodeType == System.Xaml.XamlNodeType.StartMember && (reader.Member == System.Xaml.XamlLanguage.FactoryMethod || reader.Member == System.Xaml.XamlLanguage.Arguments))
                        return false;
                    // Only object nodes carry a type; member, value and namespace nodes are
                    // skipped.
                    if (reader.NodeType != System.Xaml.XamlNodeType.StartObject)
                        continue;
                    // An unknown type has no underlying CLR type and is rejected. The Media test
                    // matches that namespace exactly, so Freezables in sub-namespaces such as
                    // System.Windows.Media.Imaging fail it. NullExtension admits {x:Null},
                    // DefinitionBase admits Grid rows and columns, and Inline admits the runs
                    // inside a TextBlock.
                    Type type = reader.Type.UnderlyingType;
                    if (type == null || !(typeof(Panel).IsAssignableFrom(type) || typeof(Decorator).IsAssignableFrom(type)
                        || typeof(System.Windows.Shapes.Shape).IsAssignableFrom(type) || type == typeof(TextBlock)
                        || typeof(System.Windows.Documents.Inline).IsAssignableFrom(type) || typeof(DefinitionBase).IsAssignableFrom(type)
                        || type == typeof(NullExtension) || (type.Namespace == "System.Windows.Media" && typeof(Freezable).IsAssignableFrom(type))))
                        return false;
                }
            }
            // Reached only when every object node has passed.
            return true;
        }
        #region DependencyProperty: Bool IsSelected
        public static readonly DependencyProperty IsSelectedProperty =
            DependencyProperty.Register("IsSelected", typeof(bool), typeof(SymControlN), new FrameworkPropertyMetadata(false, new PropertyChangedCallback(IsSelectedChanged)));

        public static void IsSelectedChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
        }
        public override bool IsSelected
        {
            get
            {
                return (bool)GetValue(IsSelectedProperty);
            }
            set
            {
                SetValue(IsSelectedProperty, value);
            }
        }
        #endregion

        #region DependencyProperty: ControlType
        public static readonly DependencyProperty ControlTypeProperty =
            DependencyProperty.Register("ControlType", typeof(ControlType), typeof(SymControlN), new FrameworkPropertyMetadata(ControlType.Stamp));

        public override ControlType ControlType
        {
            get
            {
                return (ControlType)GetValue(ControlTypeProperty);
            }
            set
            {
                SetValue(ControlTypeProperty, value);
            }
        }
        #endregion

        #region DependencyProperty: double Angle
        public static readonly DependencyProperty AngleProperty =
            DependencyProperty.Register("Angle", typeof(double), typeof(SymControlN), new PropertyMetadata(0d, new PropertyChangedCallback(AngleValueChanged)));

        /// <summary>
        /// Stored under the property registered as Angle. Changing it rebuilds the Viewbox through
        /// AngleValueChanged, but SetViewBox uses a fixed angle of 0, so the value only travels
        /// through Serialize and FromString.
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
        /// Before the template is applied, Base_ViewBox is null and nothing is rebuilt. Afterwards
        /// the new value is written again and SetViewBox recomputes the Viewbox size and the
        /// control's position.
        /// </summary>
        public static void PointValueChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            SymControlN aSymControlN = (SymControlN)sender;
            if (e.OldValue != e.NewValue && aSymControlN.Base_ViewBox != null)
            {
                aSymControlN.SetValue(e.Property, e.NewValue);
                aSymControlN.SetViewBox();
            }
        }

        public static void OnCenterXYChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            SymControlN aSymControlN = (SymControlN)sender;
            if (e.OldValue != e.NewValue && aSymControlN.Base_ViewBox != null)
            {
                aSymControlN.SetValue(e.Property, e.NewValue);
                aSymControlN.SetViewBox();
            }
        }
        public static void AngleValueChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            SymControlN aSymControlN = (SymControlN)sender;
            if (e.OldValue != e.NewValue && aSymControlN.Base_ViewBox != null)
            {
                aSymControlN.SetValue(e.Property, e.NewValue);
                aSymControlN.SetViewBox();
            }
        }
        #endregion
        #region DependencyProperty: Point CenterX
        /// <summary>
        /// These have no CLR wrappers. Setting them through SetValue rebuilds the Viewbox once the
        /// template part exists, although SetViewBox itself does not read them.
        /// </summary>
        public static readonly DependencyProperty CenterXProperty =
            DependencyProperty.Register("CenterX", typeof(double), typeof(SymControlN), new PropertyMetadata(0d, new PropertyChangedCallback(OnCenterXYChanged)));

        public static readonly DependencyProperty CenterYProperty =
            DependencyProperty.Register("CenterY", typeof(double), typeof(SymControlN), new PropertyMetadata(0d, new PropertyChangedCallback(OnCenterXYChanged)));
        #endregion

        #region DependencyProperty: double LineSize
        public static readonly DependencyProperty LineSizeProperty =
            DependencyProperty.Register("LineSize", typeof(double), typeof(SymControlN), new PropertyMetadata(1.0));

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
                }
            }
        }
        #endregion

        #region DependencyProperty: Geometry PathData

        public static readonly DependencyProperty PathDataProperty =
            DependencyProperty.Register("PathData", typeof(Geometry), typeof(SymControlN));

        public Geometry PathData
        {
            get
            {
                return (Geometry)GetValue(PathDataProperty);
            }
            set
            {
                SetValue(PathDataProperty, value);
                RaisePropertyChanged("PathData");
            }
        }
        #endregion

        /// <summary>
        /// PointSet must hold at least four points in creation order. Each assignment may run
        /// SetViewBox through PointValueChanged; the final call rebuilds the Viewbox in any case,
        /// applying the template first if needed.
        /// </summary>
        public override void UpdateControl()
        {
            this.StartPoint = new Point(this.PointSet[0].X, this.PointSet[0].Y);
            this.LeftBottomPoint = new Point(this.PointSet[1].X, this.PointSet[1].Y);
            this.EndPoint = new Point(this.PointSet[2].X, this.PointSet[2].Y);
            this.TopRightPoint = new Point(this.PointSet[3].X, this.PointSet[3].Y);

            this.SetViewBox();
        }

        public override void OnCreatingMouseMove(Point pt, bool bAxisLocked, bool bShiftKeyPressed)
        {
            // The stamp is loaded only while StartPoint equals EndPoint. Once the pointer has
            // moved EndPoint away, later moves only reshape the corners.
            if (this.StartPoint == this.EndPoint)
            {
                //msdn:Parses an XML stream containing a XAML object tree and then 
                //  instantiates the object tree. And returns the root object from the XAML.

                String sResult = MarkupToPDF.Serialize.Core.JsonSerializerHelper.UnCompressStamp(this.STAMP);

                MemoryStream stream = new MemoryStream();
                StreamWriter writer = new StreamWriter(stream);
                writer.Write(sResult);
                writer.Flush();
                stream.Position = 0;


                // StrokeColor is reset to red here, the same as the property's default.
                this.StrokeColor = new SolidColorBrush(Colors.Red);

                object canvas = IsDrawingOnly(sResult) ? XamlReader.Load(stream) : null;
                UIElement aUIElement = canvas as UIElement;

                // SetViewBox runs before PathXathData is set. If PathXathData is still null,
                // SetChild adds nothing, and the element parsed above becomes the child below.
                this.SetViewBox();

                // Keeps the compressed text rather than the parsed element, so Serialize and
                // SetChild can rebuild the drawing from it.
                this.PathXathData = STAMP;

                Base_ViewBox.Child = aUIElement;
            }

            this.EndPoint = pt;
            // The other two corners complete an axis-aligned rectangle. Start (10,20) and pointer
            // (50,60) give LeftBottomPoint (10,60) and TopRightPoint (50,20).
            this.LeftBottomPoint = new Point(this.StartPoint.X, this.EndPoint.Y);
            this.TopRightPoint = new Point(this.EndPoint.X, this.StartPoint.Y);

            // A new list replaces PointSet, in the order UpdateControl and OnMoveCtrlPoint expect.
            this.PointSet = new List<Point> { this.StartPoint, this.LeftBottomPoint, this.EndPoint, this.TopRightPoint };
        }

        public override void OnMoveCtrlPoint(Point pt, double dx, double dy)
        {
            IPath pathControl = this;

            // matchedPoint is a copy because Point is a struct, so shifting it by dx and dy
            // changes the list only when it is stored back below.
            Point matchedPoint = MathSet.getNearPoint(pathControl.PointSet, pt);
            matchedPoint.X += dx;
            matchedPoint.Y += dy;

            int n = 0;

            // pt must equal one corner exactly for this search to find the index n of the dragged
            // corner.
            for (n = 0; n < pathControl.PointSet.Count; n++)
            {
                if (pt.Equals(pathControl.PointSet[n]))
                {
                    pathControl.PointSet[n] = matchedPoint;
                    break;
                }
            }

            // With four corners, n = 0 gives opposite 2, pre 3 and next 1. Adding Count before
            // subtracting 1 keeps pre from going negative.
            int opposite = (n + pathControl.PointSet.Count / 2) % pathControl.PointSet.Count;
            int pre = (n + pathControl.PointSet.Count - 1) % pathControl.PointSet.Count;
            int next = (n + 1) % pathControl.PointSet.Count;

            double t = MathSet.DistanceTo(pathControl.PointSet[opposite], pathControl.PointSet[n]);
            // Each neighbour moves to opposite + v × (v · (moved − opposite)), where v is the
            // vector GetNormVectorBetween returns for the opposite corner and that neighbour. When
            // v has unit length, this projects the moved corner onto that side, so the opposite
            // corner stays fixed and the sides keep their directions.
            Point pre1 = MathSet.GetNormVectorBetween(pathControl.PointSet[opposite], pathControl.PointSet[pre]);
            double norm1 = MathSet.DotProduct(pre1.X, pre1.Y,
                (pathControl.PointSet[n].X - pathControl.PointSet[opposite].X), (pathControl.PointSet[n].Y - pathControl.PointSet[opposite].Y));
            pathControl.PointSet[pre] = new Point(pathControl.PointSet[opposite].X + pre1.X * norm1, pathControl.PointSet[opposite].Y + pre1.Y * norm1);

            Point next1 = MathSet.GetNormVectorBetween(pathControl.PointSet[opposite], pathControl.PointSet[next]);
            norm1 = MathSet.DotProduct(next1.X, next1.Y, (pathControl.PointSet[n].X - pathControl.PointSet[opposite].X), (pathControl.PointSet[n].Y - pathControl.PointSet[opposite].Y));
            pathControl.PointSet[next] = new Point(pathControl.PointSet[opposite].X + next1.X * norm1, pathControl.PointSet[opposite].Y + next1.Y * norm1);

            // Copies the edited list into the four point properties and rebuilds the Viewbox.
            UpdateControl();
        }
        public override Rect ItemRect
        {
            get
            {
                // Built from StartPoint and EndPoint alone, as diagonal corners. Min and Max order
                // them, so start (50,60) and end (10,20) give the rectangle from (10,20) to
                // (50,60).
                double left = Math.Min(this.StartPoint.X, this.EndPoint.X);
                double top = Math.Min(this.StartPoint.Y, this.EndPoint.Y);
                double right = Math.Max(this.StartPoint.X, this.EndPoint.X);
                double bottom = Math.Max(this.StartPoint.Y, this.EndPoint.Y);

                return new Rect(new Point(left, top), new Point(right, bottom));
            }
        }

        public override string Serialize()
        {
            using (S_SymControlN sControl = new S_SymControlN())
            {
                // TransformPoint is always written as 0|0, and Angle carries CommentAngle. DBData
                // receives the still-compressed drawing.
                sControl.TransformPoint = "0|0";
                sControl.PointSet = this.PointSet;
                sControl.UserID = this.UserID;
                sControl.DBData = this.PathXathData;
                sControl.StartPoint = this.StartPoint;
                sControl.Angle = this.CommentAngle;
                sControl.EndPoint = this.EndPoint;
                sControl.LB = this.LeftBottomPoint;
                sControl.TR = this.TopRightPoint;
                sControl.Opac = this.Opacity;
                sControl.Memo = this.Memo;
                sControl.Name = this.GetType().Name;
                // The |DZ| prefix is placed before the compressed JSON of the fields set above.
                return "|DZ|" + JsonSerializerHelper.CompressString(JsonSerializerHelper.JsonSerialize(sControl));
            }

        }
        public static SymControlN FromString(string str, SolidColorBrush brush, string sProjectNo)
        {
            // The new control has no template yet, so the point setters in the initializer rebuild
            // nothing. The Viewbox and the drawing are built once the template is applied and
            // SetViewBox runs.
            using (S_SymControlN sControl = JsonSerializerHelper.JsonDeserialize<S_SymControlN>(str))
            {
                return new SymControlN()
                {
                    PointSet = sControl.PointSet,
                    StartPoint = sControl.StartPoint,
                    EndPoint = sControl.EndPoint,
                    CommentAngle = sControl.Angle,
                    LeftBottomPoint = sControl.LB,
                    TopRightPoint = sControl.TR,
                    Opacity = sControl.Opac,
                    PathXathData = sControl.DBData,
                    UserID = sControl.UserID,
                    Memo = sControl.Memo

                };
            }
        }
    }
}
