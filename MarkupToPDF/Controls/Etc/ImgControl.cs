/*
 * Represents a placed image markup defined by four corners (StartPoint, LeftBottomPoint, EndPoint,
 * TopRightPoint) and a rotation angle. Changes to the corner, angle or centre dependency
 * properties run SetImage once the PART_Image template part has been found. SetImage rotates the
 * corners about their centroid, sizes the image to the rotated bounds, centres the control on its
 * Canvas at that centroid and stores the outline geometry. Interactive edits work on PointSet, and
 * UpdateControl copies it back into the corner properties. Serialize and FromString convert the
 * state to and from JSON, and FromString loads the image from its stored path.
 */
using MarkupToPDF.Controls.Common;
using MarkupToPDF.Serialize.Core;
using MarkupToPDF.Serialize.S_Control;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.RightsManagement;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Svg2Xaml;

namespace MarkupToPDF.Controls.Etc
{
    public class ImgControl : MarkupToPDF.Common.CommentUserInfo, IDisposable, INormal, INotifyPropertyChanged, IViewBox, IPath, IMarkupCommonData
    {
        /// <summary>
        /// Set by OnApplyTemplate; while it is null, the property-changed callbacks skip the layout
        /// rebuild.
        /// </summary>
        public Image Base_Image = null;
        private const string PART_Image = "PART_Image";

        /// <summary>
        /// Overrides the default style key so the control takes its own themed template, which
        /// supplies the PART_Image element.
        /// </summary>
        static ImgControl()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ImgControl), new FrameworkPropertyMetadata(typeof(ImgControl)));
        }

        public ImgControl()
           : base()
        {
        }

        /// <summary>
        /// Only drops the reference to the template image; other state is left as it is.
        /// </summary>
        public void Dispose()
        {
            this.Base_Image = null;
        }

        #region Property changed event handler

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises the plain CLR PropertyChanged event, separate from the dependency property
        /// system, for listeners bound through INotifyPropertyChanged.
        /// </summary>
        protected void OnPropertyChanged(string propName)
        {
            if (this.PropertyChanged != null)
                this.PropertyChanged(this, new PropertyChangedEventArgs(propName));
        }

        #endregion

        #region Override method

        /// <summary>
        /// The overview geometry is the same instance as PathData, so both refer to the outline
        /// built by SetImage.
        /// </summary>
        public override void ApplyOverViewData()
        {
            OverViewPathData = PathData;
        }

        #endregion

        #region method

        public static void IsSelectedChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
        }

        /// <summary>
        /// Shared by StartPoint, EndPoint, TopRightPoint and LeftBottomPoint. Once Base_Image
        /// exists, it writes the new value back and rebuilds the layout with SetImage.
        /// </summary>
        public static void PointValueChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            ImgControl C_Control = (ImgControl)sender;
            if (e.OldValue != e.NewValue && C_Control.Base_Image != null)
            {
                C_Control.SetValue(e.Property, e.NewValue);
                C_Control.SetImage();
            }
        }

        /// <summary>
        /// Same pattern as PointValueChanged, for CenterX and CenterY.
        /// </summary>
        public static void OnCenterXYChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            ImgControl C_Control = (ImgControl)sender;
            if (e.OldValue != e.NewValue && C_Control.Base_Image != null)
            {
                C_Control.SetValue(e.Property, e.NewValue);
                C_Control.SetImage();
            }
        }

        /// <summary>
        /// Runs when CommentAngle changes, because CommentAngle reads and writes AngleProperty.
        /// </summary>
        public static void AngleValueChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            ImgControl C_Control = (ImgControl)sender;
            if (e.OldValue != e.NewValue && C_Control.Base_Image != null)
            {
                C_Control.SetValue(e.Property, e.NewValue);
                C_Control.SetImage();
            }
        }

        #endregion

        #region Properties

        public static readonly DependencyProperty IsSelectedProperty = DependencyProperty.Register(
            "IsSelected",
            typeof(bool),
            typeof(ImgControl),
            new FrameworkPropertyMetadata(false, new PropertyChangedCallback(ImgControl.IsSelectedChanged)));

        /// <summary>
        /// Defaults to ImgControl, so new instances report their markup kind without it being set.
        /// </summary>
        public static readonly DependencyProperty ControlTypeProperty = DependencyProperty.Register(
            "ControlType",
            typeof(MarkupToPDF.Controls.Common.ControlType),
            typeof(ImgControl),
            new FrameworkPropertyMetadata(MarkupToPDF.Controls.Common.ControlType.ImgControl));

        public static readonly DependencyProperty PathDataProperty = DependencyProperty.Register(
            "PathData", typeof(Geometry), typeof(ImgControl));

        public static readonly DependencyProperty OverViewPathDataProperty = DependencyProperty.Register(
            "OverViewPathData", typeof(Geometry), typeof(ImgControl));

        public static readonly DependencyProperty ImageDataProperty = DependencyProperty.Register(
            "ImageData", typeof(ImageSource), typeof(ImgControl), new PropertyMetadata(null));

        public static readonly DependencyProperty UserIDProperty = DependencyProperty.Register(
            "UserID", typeof(string), typeof(ImgControl), new PropertyMetadata(null));

        public static readonly DependencyProperty FilePathProperty = DependencyProperty.Register(
            "FilePath", typeof(string), typeof(ImgControl), new PropertyMetadata(null));

        /// <summary>
        /// Raises PropertyChanged only when the value actually differs, as StartPoint and EndPoint
        /// also do.
        /// </summary>
        public string UserID
        {
            get
            {
                return (string)this.GetValue(ImgControl.UserIDProperty);
            }
            set
            {
                if (this.UserID != value)
                {
                    this.SetValue(ImgControl.UserIDProperty, value);
                    this.OnPropertyChanged("UserID");
                }
            }
        }

        public string FilePath
        {
            get
            {
                return (string)this.GetValue(ImgControl.FilePathProperty);
            }
            set
            {
                this.SetValue(ImgControl.FilePathProperty, value);
            }
        }

        public static readonly DependencyProperty StartPointProperty = DependencyProperty.Register(
            "StartPoint",
            typeof(Point),
            typeof(ImgControl),
            new PropertyMetadata(new Point(0, 0), new PropertyChangedCallback(ImgControl.PointValueChanged)));

        /// <summary>
        /// Unlike the other corners, which default to (0,0), EndPoint defaults to (100,100).
        /// </summary>
        public static readonly DependencyProperty EndPointProperty = DependencyProperty.Register(
            "EndPoint",
            typeof(Point),
            typeof(ImgControl),
            new PropertyMetadata(new Point(100, 100), new PropertyChangedCallback(ImgControl.PointValueChanged)));

        /// <summary>
        /// Holds the corners in the order StartPoint, LeftBottomPoint, EndPoint, TopRightPoint.
        /// UpdateControl and OnMoveCtrlPoint rely on these index positions.
        /// </summary>
        public static readonly DependencyProperty PointSetProperty = DependencyProperty.Register(
            "PointSet",
            typeof(List<Point>),
            typeof(ImgControl),
            new PropertyMetadata(new List<Point>()));

        public static readonly DependencyProperty TopRightPointProperty = DependencyProperty.Register(
            "TopRightPoint",
            typeof(Point),
            typeof(ImgControl),
            new PropertyMetadata(new Point(0, 0), new PropertyChangedCallback(ImgControl.PointValueChanged)));

        public static readonly DependencyProperty LeftBottomPointProperty = DependencyProperty.Register(
            "LeftBottomPoint",
            typeof(Point),
            typeof(ImgControl),
            new PropertyMetadata(new Point(0, 0), new PropertyChangedCallback(ImgControl.PointValueChanged)));

        public static readonly DependencyProperty AngleProperty = DependencyProperty.Register(
            "Angle",
            typeof(double),
            typeof(ImgControl),
            new PropertyMetadata(0.0, new PropertyChangedCallback(ImgControl.AngleValueChanged)));

        public static readonly DependencyProperty CenterXProperty = DependencyProperty.Register(
            "CenterX",
            typeof(double),
            typeof(ImgControl),
            new PropertyMetadata(0.0, new PropertyChangedCallback(ImgControl.OnCenterXYChanged)));

        public static readonly DependencyProperty CenterYProperty = DependencyProperty.Register(
            "CenterY",
            typeof(double),
            typeof(ImgControl),
            new PropertyMetadata(0.0, new PropertyChangedCallback(ImgControl.OnCenterXYChanged)));

        public double CenterX
        {
            get { return (double)this.GetValue(CenterXProperty); }
            set { this.SetValue(CenterXProperty, value); }
        }

        public double CenterY
        {
            get { return (double)this.GetValue(CenterYProperty); }
            set { this.SetValue(CenterYProperty, value); }
        }

        public Point EndPoint
        {
            get
            {
                return (Point)this.GetValue(ImgControl.EndPointProperty);
            }
            set
            {
                if (this.EndPoint != value)
                {
                    this.SetValue(ImgControl.EndPointProperty, value);
                    this.OnPropertyChanged("EndPoint");
                }
            }
        }

        public List<Point> PointSet
        {
            get
            {
                return (List<Point>)this.GetValue(ImgControl.PointSetProperty);
            }
            set
            {
                this.SetValue(ImgControl.PointSetProperty, value);
            }
        }

        public Point StartPoint
        {
            get
            {
                return (Point)this.GetValue(ImgControl.StartPointProperty);
            }
            set
            {
                if (this.StartPoint != value)
                {
                    this.SetValue(ImgControl.StartPointProperty, value);
                    this.OnPropertyChanged("StartPoint");
                }
            }
        }

        /// <summary>
        /// TopRightPoint and LeftBottomPoint raise PropertyChanged on every assignment, even when
        /// the value is unchanged.
        /// </summary>
        public Point TopRightPoint
        {
            get
            {
                return (Point)this.GetValue(ImgControl.TopRightPointProperty);
            }
            set
            {
                this.SetValue(ImgControl.TopRightPointProperty, value);
                this.OnPropertyChanged("TopRightPoint");
            }
        }

        public Point LeftBottomPoint
        {
            get
            {
                return (Point)this.GetValue(ImgControl.LeftBottomPointProperty);
            }
            set
            {
                this.SetValue(ImgControl.LeftBottomPointProperty, value);
                this.OnPropertyChanged("LeftBottomPoint");
            }
        }

        /// <summary>
        /// Stored in AngleProperty, so setting a different angle triggers AngleValueChanged and,
        /// once the template is applied, a layout rebuild.
        /// </summary>
        public override double CommentAngle
        {
            get
            {
                return (double)this.GetValue(ImgControl.AngleProperty);
            }
            set
            {
                if (this.CommentAngle != value)
                {
                    this.SetValue(ImgControl.AngleProperty, value);
                }
            }
        }

        public ImageSource ImageData
        {
            get { return (ImageSource)this.GetValue(ImageDataProperty); }
            set { this.SetValue(ImageDataProperty, value); }
        }

        public override bool IsSelected
        {
            get { return (bool)GetValue(IsSelectedProperty); }
            set { this.SetValue(ImgControl.IsSelectedProperty, value); }
        }

        public override MarkupToPDF.Controls.Common.ControlType ControlType
        {
            get { return (MarkupToPDF.Controls.Common.ControlType)this.GetValue(ImgControl.ControlTypeProperty); }
            set
            {
                this.SetValue(ImgControl.ControlTypeProperty, value);
                this.OnPropertyChanged("ControlType");
            }
        }

        public Geometry OverViewPathData
        {
            get { return (Geometry)this.GetValue(ImgControl.OverViewPathDataProperty); }
            set
            {
                this.SetValue(ImgControl.OverViewPathDataProperty, value);
                this.OnPropertyChanged("OverViewPathData");
            }
        }

        #endregion

        /// <summary>
        /// Finds the template image and zeroes its size, then lets SetImage give it its real size
        /// and position.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            this.Base_Image = this.GetTemplateChild(ImgControl.PART_Image) as Image;
            Base_Image.Width = 0;
            Base_Image.Height = 0;

            SetImage();
        }

        /// <summary>
        /// Rebuilds the rotated outline from the four corners, then sizes and positions both the
        /// image and the control from it.
        /// </summary>
        public void SetImage()
        {
            // Makes sure the template has been applied, so Base_Image can be set before it is
            // sized below.
            ApplyTemplate();
            // The centroid of the four corners is the pivot for the rotation and the point the
            // control is centred on.
            Point Centroid = MathSet.FindCentroid(new List<Point> { this.StartPoint, this.LeftBottomPoint, this.EndPoint, this.TopRightPoint });

            // The corners are rotated by the negated CommentAngle before the bounds are measured.
            double render_angle = CommentAngle * -1;

            // The figure starts at the rotated StartPoint, then runs through left-bottom, end and
            // top-right, and is closed back to the start.
            PathFigure pfLayoutOut = new PathFigure();
            pfLayoutOut.StartPoint = MathSet.RotateAbout(Centroid, StartPoint, render_angle);
            LineSegment lsLayoutOut = new LineSegment();
            lsLayoutOut.Point = MathSet.RotateAbout(Centroid, StartPoint, render_angle);
            pfLayoutOut.Segments.Add(lsLayoutOut);

            LineSegment lsLayoutOut2 = new LineSegment();
            lsLayoutOut2.Point = MathSet.RotateAbout(Centroid, LeftBottomPoint, render_angle);
            pfLayoutOut.Segments.Add(lsLayoutOut2);

            LineSegment lsLayoutOut3 = new LineSegment();
            lsLayoutOut3.Point = MathSet.RotateAbout(Centroid, EndPoint, render_angle);
            pfLayoutOut.Segments.Add(lsLayoutOut3);

            LineSegment lsLayoutOut4 = new LineSegment();
            lsLayoutOut4.Point = MathSet.RotateAbout(Centroid, TopRightPoint, render_angle);
            pfLayoutOut.Segments.Add(lsLayoutOut4);

            PathGeometry pg = new PathGeometry();
            pg.Figures = new PathFigureCollection();
            pfLayoutOut.IsClosed = true;
            pg.Figures.Add(pfLayoutOut);
            // The image takes the width and height of the rotated outline's bounding box, so a
            // rotated rectangle gets a larger box than the unrotated one.
            this.Base_Image.Width = pg.Bounds.Width;
            this.Base_Image.Height = pg.Bounds.Height;
            // Tag and PathData both receive the outline geometry.
            Tag = pg;
            // Rotating the centroid about itself leaves it unchanged, so the control is centred on
            // the centroid. For example, a 100 by 50 box centred at (50,25) gets Left 0 and Top 0.
            Canvas.SetLeft(this, MathSet.RotateAbout(Centroid, Centroid, render_angle).X - this.Base_Image.Width / 2);
            Canvas.SetTop(this, MathSet.RotateAbout(Centroid, Centroid, render_angle).Y - this.Base_Image.Height / 2);

            PathData = pg;
            ApplyOverViewData();
        }

        /// <summary>
        /// Copies PointSet back into the corner properties by index: 0 start, 1 left-bottom, 2 end,
        /// 3 top-right. Each assignment can trigger SetImage through PointValueChanged, and
        /// PointSet needs at least four entries.
        /// </summary>
        public override void UpdateControl()
        {
            StartPoint = new Point(PointSet[0].X, PointSet[0].Y);
            LeftBottomPoint = new Point(PointSet[1].X, PointSet[1].Y);
            TopRightPoint = new Point(PointSet[3].X, PointSet[3].Y);
            EndPoint = new Point(PointSet[2].X, PointSet[2].Y);
        }

        public double LineSize { get; set; }

        /// <summary>
        /// Holds the geometry built by SetImage as an ordinary CLR property, separate from
        /// PathDataProperty.
        /// </summary>
        public Geometry PathData { get; set; }

        /// <summary>
        /// While the image is being drawn, the pointer becomes EndPoint and the other two corners
        /// follow axis-aligned. For example, start (10,10) and pointer (60,40) give left-bottom
        /// (10,40) and top-right (60,10).
        /// </summary>
        public override void OnCreatingMouseMove(Point pt, bool bAxisLocked,
            bool bShiftKeyPressed)
        {
            EndPoint = pt;
            LeftBottomPoint = new Point(StartPoint.X, EndPoint.Y);
            TopRightPoint = new Point(EndPoint.X, StartPoint.Y);
            PointSet = new List<Point> { StartPoint, LeftBottomPoint, EndPoint, TopRightPoint };
        }

        /// <summary>
        /// Moves one corner by (dx, dy) and re-fits its two neighbours so the opposite corner stays
        /// fixed and each side keeps its direction.
        /// </summary>
        public override void OnMoveCtrlPoint(Point pt, double dx, double dy)
        {
            IPath path = this;
            // The corner nearest to pt is found and shifted, and the loop below replaces the
            // PointSet entry equal to pt with the shifted copy.
            Point dragPt = MathSet.getNearPoint(path.PointSet, pt);

            dragPt.X += dx;
            dragPt.Y += dy;

            int dragidx = 0;
            for (dragidx = 0; dragidx < path.PointSet.Count; dragidx++)
            {
                if (pt.Equals(path.PointSet[dragidx]))
                {
                    path.PointSet[dragidx] = dragPt;
                    break;
                }
            }

            // With four corners, the opposite corner is two steps away and the neighbours are one
            // step either side. Dragging index 2 (EndPoint) gives opposite 0, previous 1 and next
            // 3.
            int opposeidx =
                       (dragidx + path.PointSet.Count() / 2) % path.PointSet.Count();
            int previdx =
                (dragidx + path.PointSet.Count() - 1) % path.PointSet.Count();
            int nextidx =
                (dragidx + 1) % path.PointSet.Count();

            double dragDist = path.PointSet[opposeidx].DistanceTo(path.PointSet[dragidx]);

            Point newNext = path.PointSet[opposeidx].GetNormVectorBetween(path.PointSet[previdx]);

            // Projects the vector from the fixed opposite corner to the dragged corner onto the
            // side direction toward the previous corner. This length says how far along that side
            // the previous corner now sits.
            double newDist =
              MathSet.DotProduct(newNext.X, newNext.Y,
                                 path.PointSet[dragidx].X - path.PointSet[opposeidx].X,
                                 path.PointSet[dragidx].Y - path.PointSet[opposeidx].Y);

            // The previous corner is placed at that distance from the fixed corner along its
            // original side direction.
            path.PointSet[previdx] = new Point(
                                    path.PointSet[opposeidx].X + newNext.X * newDist,
                                    path.PointSet[opposeidx].Y + newNext.Y * newDist);

            // The same projection is repeated along the other side to place the next corner.
            Point newNext2 = path.PointSet[opposeidx].GetNormVectorBetween(path.PointSet[nextidx]);
            newDist =
               MathSet.DotProduct(newNext2.X, newNext2.Y,
                                  path.PointSet[dragidx].X - path.PointSet[opposeidx].X,
                                  path.PointSet[dragidx].Y - path.PointSet[opposeidx].Y);

            path.PointSet[nextidx] = new Point(
                                   path.PointSet[opposeidx].X + newNext2.X * newDist,
                                   path.PointSet[opposeidx].Y + newNext2.Y * newDist);

            // Pushes the edited PointSet into the corner properties, which in turn can refresh the
            // layout.
            UpdateControl();
        }

        /// <summary>
        /// Uses only StartPoint and EndPoint, so the rectangle spans those two corners axis-aligned
        /// and does not reflect the angle or the other two corners.
        /// </summary>
        public override Rect ItemRect
        {
            get
            {
                var left = Math.Min(this.StartPoint.X, this.EndPoint.X);
                var top = Math.Min(this.StartPoint.Y, this.EndPoint.Y);
                var right = Math.Max(this.StartPoint.X, this.EndPoint.X);
                var bottom = Math.Max(this.StartPoint.Y, this.EndPoint.Y);
                return new Rect(new Point(left, top), new Point(right, bottom));
            }
        }

        /// <summary>
        /// Copies the corners, angle, opacity, owner, image path and memo into the serializable
        /// form, then returns it as compressed JSON.
        /// </summary>
        public override string Serialize()
        {
            using (S_ImgControl S_Img = new S_ImgControl())
            {
                S_Img.Angle = this.CommentAngle;
                S_Img.EndPoint = this.EndPoint;
                S_Img.LB = this.LeftBottomPoint;
                // Records the runtime type name, so a subclass would serialize under its own name.
                S_Img.Name = this.GetType().Name;
                S_Img.PointSet = this.PointSet;
                S_Img.StartPoint = this.StartPoint;
                S_Img.UserID = this.UserID;
                S_Img.Opac = this.Opacity;
                S_Img.TR = this.TopRightPoint;
                S_Img.ImagePath = this.FilePath;
                S_Img.Memo = Memo;
                // The "|DZ|" prefix marks the compressed payload.
                return "|DZ|" + JsonSerializerHelper.CompressString(JsonSerializerHelper.JsonSerialize(S_Img));
            }
        }

        /// <summary>
        /// Expects plain JSON for S_ImgControl, since the string goes straight to JsonDeserialize
        /// with no prefix removal or decompression.
        /// </summary>
        public static ImgControl FromString(string str, SolidColorBrush brush, string sProjectNo)
        {
            ImgControl ret = null;
            using (S_ImgControl S_Img = JsonSerializerHelper.JsonDeserialize<S_ImgControl>(str))
            {
                Image img = new Image();
                // Any path containing ".svg" anywhere is treated as SVG; all other paths are
                // loaded as bitmaps.
                if (S_Img.ImagePath.Contains(".svg"))
                {
                    byte[] byteimage = null;
                    DrawingImage ret_xaml = null;

                    using (System.Net.WebClient client = new WebClient())
                    {
                        // The SVG bytes are downloaded from the stored path and converted into a
                        // DrawingImage by SvgReader.
                        byteimage = client.DownloadData(new Uri(S_Img.ImagePath));
                        System.IO.Stream memory = new MemoryStream(byteimage);
                        ret_xaml = SvgReader.Load(memory);
                    }
                    img.Source = ret_xaml;
                }
                else
                {
                    // Non-SVG images load from the stored path as a URI through BitmapImage.
                    img.Source = new BitmapImage(new Uri(S_Img.ImagePath));
                }

                // Assigning the corners and angle here does not rebuild the layout, because
                // Base_Image is still null until the template is applied.
                ret = new ImgControl
                {
                    CommentAngle = S_Img.Angle,
                    StartPoint = S_Img.StartPoint,
                    TopRightPoint = S_Img.TR,
                    EndPoint = S_Img.EndPoint,
                    LeftBottomPoint = S_Img.LB,
                    PointSet = S_Img.PointSet,
                    Opacity = S_Img.Opac,
                    FilePath = S_Img.ImagePath,
                    UserID = S_Img.UserID,
                    ImageData = img.Source,
                    Memo = S_Img.Memo
                };

                ret.ImageData = img.Source;
            }
            return ret;
        }
    }
}
