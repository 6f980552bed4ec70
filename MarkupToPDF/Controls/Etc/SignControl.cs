/*
 * A WPF markup control that shows a user's signature image inside a four-cornered box that can be
 * rotated and reshaped. The corners live in the StartPoint, LeftBottomPoint, EndPoint and
 * TopRightPoint dependency properties and are mirrored in PointSet in that order. Drag handlers
 * edit PointSet and UpdateControl copies it back into the corners. Corner, angle or center changes
 * rerun SetImage once the template's image part exists, which sizes that image and positions the
 * control on its Canvas. The signature comes from GetUserSign as Base64 text, and Serialize and
 * FromString convert the state to and from JSON.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Drawing.Imaging;

using Telerik.Windows.Controls;

using MarkupToPDF.Controls.Common;
using MarkupToPDF.Common;

namespace MarkupToPDF.Controls.Etc
{
    /// <summary>
    /// The template must supply an Image named PART_Image. OnApplyTemplate stores it in Base_Image,
    /// and every redraw callback waits until it is found.
    /// </summary>
    [TemplatePart(Name = PART_Image, Type = typeof(Image))]
    public class SignControl : CommentUserInfo,  IDisposable, INormal, INotifyPropertyChanged, IPath, IMarkupCommonData, IViewBox
    {
        /// <summary>
        /// Passed with UserNumber to GetUserSign.GetSign in OnCreatingMouseMove to choose which
        /// signature to load; FromString takes its own project number instead.
        /// </summary>
        public string ProjectNO { get; set; }

        #region Field
        private const string PART_Image = "PART_Image";
        public static readonly DependencyProperty UserIDProperty;
        public static readonly DependencyProperty SignImageProperty;
        public static readonly DependencyProperty StartPointProperty;
        public static readonly DependencyProperty EndPointProperty;
        public static readonly DependencyProperty PointSetProperty;
        public static readonly DependencyProperty UserNubmerProperty;
        public static readonly DependencyProperty TopRightPointProperty;
        public static readonly DependencyProperty LeftBottomPointProperty;
        public static readonly DependencyProperty AngleProperty;


        public static readonly DependencyProperty CenterXProperty;
        public static readonly DependencyProperty CenterYProperty;

        public static readonly DependencyProperty IsSelectedProperty;
        public static readonly DependencyProperty ControlTypeProperty;
        #endregion

        /// <summary>
        /// Null until OnApplyTemplate finds the template part, and null again after Dispose. The
        /// change callbacks test it so that values set early are only stored and get drawn when the
        /// template is applied.
        /// </summary>
        public Image Base_Image = null;

        #region DependencyProperty
        public void Dispose()
        {
            Base_Image = null;
        }
        /// <summary>
        /// Corners, Angle and CenterX/CenterY register callbacks that redraw the image. UserID,
        /// UserNumber, SignImage, PointSet and IsSelected have no redraw callback.
        /// </summary>
        static SignControl()
        {
            UserIDProperty = DependencyProperty.Register("UserID", typeof(string), typeof(SignControl), new PropertyMetadata(null));
            SignImageProperty = DependencyProperty.Register("SignImage", typeof(ImageSource), typeof(SignControl), new PropertyMetadata(null));
           
            StartPointProperty = DependencyProperty.Register("StartPoint", typeof(Point), typeof(SignControl), new PropertyMetadata(new Point(0, 0), PointValueChanged));
            EndPointProperty = DependencyProperty.Register("EndPoint", typeof(Point), typeof(SignControl), new PropertyMetadata(new Point(0, 0), PointValueChanged));
            PointSetProperty = DependencyProperty.Register("PointSet", typeof(List<Point>), typeof(SignControl), new PropertyMetadata(new List<Point>()));
            UserNubmerProperty = DependencyProperty.Register("UserNumber", typeof(string), typeof(SignControl), new PropertyMetadata(null));

            TopRightPointProperty = DependencyProperty.Register("TopRightPoint", typeof(Point), typeof(SignControl), 
                new PropertyMetadata(new Point(0, 0), PointValueChanged));
            LeftBottomPointProperty = DependencyProperty.Register("LeftBottomPoint", typeof(Point), typeof(SignControl), new PropertyMetadata(new Point(0, 0), PointValueChanged));
            AngleProperty = DependencyProperty.Register("Angle", typeof(double), typeof(SignControl), new PropertyMetadata(0.0, AngleValueChanged));


            CenterXProperty = DependencyProperty.Register("CenterX", typeof(double), typeof(SignControl), new PropertyMetadata(0.0, OnCenterXYChanged));
            CenterYProperty = DependencyProperty.Register("CenterY", typeof(double), typeof(SignControl), new PropertyMetadata(0.0, OnCenterXYChanged));

            IsSelectedProperty = DependencyProperty.Register("IsSelected", typeof(bool), typeof(SignControl), new FrameworkPropertyMetadata(false, IsSelectedChanged));

            ControlTypeProperty = DependencyProperty.Register("ControlType", typeof(ControlType), typeof(SignControl),
                new FrameworkPropertyMetadata(ControlType.Sign));

            // Makes WPF look up the default style, and so the template that provides PART_Image,
            // by the SignControl type.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(SignControl), new FrameworkPropertyMetadata(typeof(SignControl)));
        }

        /// <summary>
        /// Shared by all four corner properties. It calls SetImage to recompute the image size and
        /// the control's Canvas position from the new corner.
        /// </summary>
        public static void PointValueChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            SignControl ctrl = (SignControl)sender;
            if (e.OldValue != e.NewValue && ctrl.Base_Image!=null)
            {
                ctrl.SetValue(e.Property, e.NewValue);
                ctrl.SetImage();
            }
        }
        /// <summary>
        /// Selection changes trigger no work in this control.
        /// </summary>
        public static void IsSelectedChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            
        }
        /// <summary>
        /// SetImage reads only the corners and the angle, so a center change redraws with the same
        /// corner-based result.
        /// </summary>
        public static void OnCenterXYChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            SignControl ctrl = (SignControl)sender;
            if (e.OldValue != e.NewValue && ctrl.Base_Image != null)
            {
                ctrl.SetValue(e.Property, e.NewValue);
                ctrl.SetImage();
            }
        }
        /// <summary>
        /// A new angle re-rotates the outline in SetImage, which changes the image's bounding size
        /// and its Canvas offset.
        /// </summary>
        public static void AngleValueChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            SignControl ctrl = (SignControl)sender;
            if (e.OldValue != e.NewValue && ctrl.Base_Image != null)
            {
                ctrl.SetValue(e.Property, e.NewValue);
                ctrl.SetImage();
            }
        }

        /// <summary>
        /// PropertyChanged is raised only when the ID actually differs.
        /// </summary>
        public string UserID
        {
            get { return (string)GetValue(UserIDProperty); }
            set
            {
                if (UserID != value)
                {
                    SetValue(UserIDProperty, value);
                    RaisePropertyChanged("UserID");
                }
            }
        }
        /// <summary>
        /// Neither center setter raises PropertyChanged; the redraw comes from OnCenterXYChanged.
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
     
        public Point EndPoint
        {
            get { return (Point)GetValue(EndPointProperty); }
            set
            {
                if (EndPoint != value)
                {
                    SetValue(EndPointProperty, value);
                    RaisePropertyChanged("EndPoint");
                }
            }
        }
        /// <summary>
        /// The setter neither redraws nor raises PropertyChanged. Index order is 0 start, 1
        /// left-bottom, 2 end, 3 top-right, and UpdateControl must run to push it into the corner
        /// properties.
        /// </summary>
        public List<Point> PointSet
        {
            get { return (List<Point>)GetValue(PointSetProperty); }
            set { SetValue(PointSetProperty, value); }
        }
        public Point StartPoint
        {
            get { return (Point)GetValue(StartPointProperty); }
            set
            {
                if (StartPoint != value)
                {
                    SetValue(StartPointProperty, value);
                    RaisePropertyChanged("StartPoint");
                }
            }
        }

        public string UserNumber
        {
            get { return (string)GetValue(UserNubmerProperty); }
            set
            {
                if (UserNumber != value)
                {
                    SetValue(UserNubmerProperty, value);
                    RaisePropertyChanged("UserNumber");
                }
            }
        }

        /// <summary>
        /// Unlike StartPoint and EndPoint, this setter raises PropertyChanged even when the value
        /// is unchanged.
        /// </summary>
        public Point TopRightPoint
        {
            get { return (Point)GetValue(TopRightPointProperty); }
            set
            {
                SetValue(TopRightPointProperty, value);
                RaisePropertyChanged("TopRightPoint");
            }
        }
        public Point LeftBottomPoint
        {
            get { return (Point)GetValue(LeftBottomPointProperty); }
            set
            {
                SetValue(LeftBottomPointProperty, value);
                RaisePropertyChanged("LeftBottomPoint");
            }
        }
        /// <summary>
        /// Stored in AngleProperty, registered as "Angle". SetImage negates it before rotating. No
        /// PropertyChanged event is raised; AngleValueChanged does the redraw.
        /// </summary>
        public override double CommentAngle
        {
            get { return (double)GetValue(AngleProperty); }
            set
            {
                if (CommentAngle != value)
                {
                    SetValue(AngleProperty, value);
                }
            }
        }
        public double LineSize { get; set; }
     
        public Geometry PathData { get; set; }

        /// <summary>
        /// Set from the decoded signature in OnCreatingMouseMove and FromString. Serialize does not
        /// write it, so it is always refetched by user number.
        /// </summary>
        public ImageSource SignImage
        {
            get { return (ImageSource)GetValue(SignImageProperty); }
            set
            {
                SetValue(SignImageProperty, value);
            }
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
        /// <summary>
        /// Applies the new <see cref="T:System.Windows.Controls.ControlTemplate" />.
        /// </summary>
        public override void OnApplyTemplate()
        {
            // The template part must be fetched before SetImage, because SetImage writes the
            // image's Width and Height.
            base.OnApplyTemplate();
            Base_Image = this.GetTemplateChild(PART_Image) as Image;
            SetImage();
        }
        /// <summary>
        /// Takes the centroid of the four corners and rotates each corner by the negated angle
        /// about it. It builds a closed outline from them and sizes the image to that outline's
        /// axis-aligned bounds. It then places the control so those bounds are centered on the
        /// rotated centroid. Example: an unrotated 200×100 box gives a 200×100 image whose left and
        /// top are the centroid minus 100 and minus 50.
        /// </summary>
        private void SetImage()
        {
            // Makes sure the template is applied before Base_Image is used.
            ApplyTemplate();
            Point centerPoint = MathSet.FindCentroid(new List<Point> { StartPoint, LeftBottomPoint, EndPoint, TopRightPoint });
            double angle = CommentAngle * -1;
            PathFigure pathFigure = new PathFigure();
            pathFigure.StartPoint = MathSet.RotateAbout(centerPoint, StartPoint, angle);
            // The first segment goes to the start point itself, so it adds no length and leaves
            // the bounds unchanged.
            pathFigure.Segments.Add(new LineSegment() { Point = MathSet.RotateAbout(centerPoint, StartPoint, angle) });
            pathFigure.Segments.Add(new LineSegment() { Point = MathSet.RotateAbout(centerPoint, LeftBottomPoint, angle) });
            pathFigure.Segments.Add(new LineSegment() { Point = MathSet.RotateAbout(centerPoint, EndPoint, angle) });
            pathFigure.Segments.Add(new LineSegment() { Point = MathSet.RotateAbout(centerPoint, TopRightPoint, angle) });
            PathGeometry pathGeometry = new PathGeometry();
            pathGeometry.Figures = new PathFigureCollection();
            pathFigure.IsClosed = true;
            pathGeometry.Figures.Add(pathFigure);
            // For a rotated box these bounds are larger than its sides. A 200×100 box turned a
            // quarter turn gives a 100-wide, 200-high image.
            Base_Image.Width=pathGeometry.Bounds.Width;
            Base_Image.Height=pathGeometry.Bounds.Height;
            // The rotated outline is kept in Tag alongside the control.
            this.Tag = pathGeometry;
            Canvas.SetLeft(this,
                    MathSet.RotateAbout(centerPoint, centerPoint, angle).X
                    - Base_Image.Width / 2);
            Canvas.SetTop(this,
                    MathSet.RotateAbout(centerPoint, centerPoint, angle).Y
                    - Base_Image.Height / 2);
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Notifies PropertyChanged listeners, if any, with the given property name. The callers
        /// pass the names of their own properties.
        /// </summary>
        protected void RaisePropertyChanged(string propName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propName));
        }

        #region IPath 成员
        /// <summary>
        /// Requires PointSet to hold at least four points. Each corner assignment can fire
        /// PointValueChanged, so one call may run SetImage several times.
        /// </summary>
        public override void UpdateControl()
        {
            StartPoint = new Point(PointSet[0].X, PointSet[0].Y);
            TopRightPoint = new Point(PointSet[3].X, PointSet[3].Y);
            LeftBottomPoint = new Point(PointSet[1].X, PointSet[1].Y);
            EndPoint = new Point(PointSet[2].X, PointSet[2].Y);

        }
        /// <summary>
        /// The pointer becomes EndPoint, and the other two corners are derived so the box stays
        /// axis-aligned with StartPoint. Example: start (10,10) and pointer (110,60) give
        /// left-bottom (10,60) and top-right (110,10).
        /// </summary>
        public override void OnCreatingMouseMove(Point pt, bool bAxisLocked, bool bShiftKeyPressed)
        {
            EndPoint = pt;
            LeftBottomPoint = new Point(StartPoint.X, EndPoint.Y);
            TopRightPoint = new Point(EndPoint.X, StartPoint.Y);
            // The signature is fetched only once per control: on the first move that gives a
            // non-empty box while no image is set. A null result leaves SignImage null, so the
            // next move tries again.
            if (StartPoint != EndPoint && SignImage == null)
            {
                string sSign = GetUserSign.GetSign(UserNumber, ProjectNO, false);
                if (sSign != null)
                {
                    // The Base64 text is decoded, read through System.Drawing, and re-encoded as
                    // PNG into a second stream. That PNG stream becomes the BitmapImage source and
                    // is left open.
                    byte[] bitmapData = Convert.FromBase64String(sSign);
                    var streamBitmap = new MemoryStream();
                    streamBitmap.Write(bitmapData, 0, bitmapData.Length);
                    streamBitmap.Position = 0;
                    using System.Drawing.Image imgBitmap=System.Drawing.Image.FromStream(streamBitmap);
                    BitmapImage bi = new BitmapImage();
                    bi.BeginInit();
                    MemoryStream ms = new MemoryStream();
                    imgBitmap.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
                    ms.Seek(0, SeekOrigin.Begin);                               
                    bi.StreamSource = ms;
                    bi.EndInit();
                    streamBitmap.Close();
                    
                    SignImage = bi;
                }
            }
            // Rebuilt on every move in the order that UpdateControl and OnMoveCtrlPoint index by.
            PointSet = new List<Point> { StartPoint, LeftBottomPoint, EndPoint, TopRightPoint };
            
        }

        /// <summary>
        /// Moves the dragged corner by (dx, dy) while the opposite corner stays fixed. Both
        /// neighbours are then re-projected so the box keeps its rectangular shape and rotation.
        /// The pt argument is expected to equal one of the stored corners exactly, because that
        /// match selects which entry is replaced.
        /// </summary>
        public override void OnMoveCtrlPoint(Point pt, double dx, double dy)
        {
            IPath path = this;
            Point corner = MathSet.getNearPoint(path.PointSet, pt);
            corner.X = corner.X + dx;
            corner.Y = corner.Y + dy;
            int idx = 0;
            for (idx = 0; idx < PointSet.Count; idx++)
            {
                if (pt.Equals(PointSet[idx]))
                {
                    path.PointSet[idx] = corner;
                    break;
                }
            }
            // With four corners, these indices are the opposite corner, the previous corner and
            // the next corner. Example: moving index 2 (EndPoint) gives opposite 0, previous 1 and
            // next 3.
            int beforeHalfIdx = (idx + PointSet.Count() / 2) % PointSet.Count();
            int beforeIdx = (idx + (PointSet.Count() - 1)) % PointSet.Count();
            int afterIdx = (idx + 1) % PointSet.Count();
            // With a unit direction vector along the side from the opposite corner, the dot
            // product is the moved corner's distance along that side. The neighbour is then placed
            // at that distance, and the sign of the vector cancels out. Example: box
            // (0,0),(0,100),(200,100),(200,0) with EndPoint moved to (250,120) gives previous
            // (0,120).
            Point pointBeginNormVector = MathSet.GetNormVectorBetween(path.PointSet[beforeHalfIdx], path.PointSet[beforeIdx]);
            double dbPerpProjDis = MathSet.DotProduct(pointBeginNormVector.X, pointBeginNormVector.Y,
                                    path.PointSet[idx].X - path.PointSet[beforeHalfIdx].X,
                                    path.PointSet[idx].Y - path.PointSet[beforeHalfIdx].Y);
            path.PointSet[beforeIdx] =
              new Point(path.PointSet[beforeHalfIdx].X + pointBeginNormVector.X * dbPerpProjDis,
                        path.PointSet[beforeHalfIdx].Y + pointBeginNormVector.Y * dbPerpProjDis);

            // Same projection along the other side. In the example the next corner becomes
            // (250,0), so the result is (0,0),(0,120),(250,120),(250,0).
            Point pointEndNormVector = MathSet.GetNormVectorBetween(path.PointSet[beforeHalfIdx], path.PointSet[afterIdx]);
            dbPerpProjDis = MathSet.DotProduct(pointEndNormVector.X, pointEndNormVector.Y,
                                    path.PointSet[idx].X - path.PointSet[beforeHalfIdx].X,
                                    path.PointSet[idx].Y - path.PointSet[beforeHalfIdx].Y);
            path.PointSet[afterIdx] =
              new Point(path.PointSet[beforeHalfIdx].X + pointEndNormVector.X * dbPerpProjDis,
                        path.PointSet[beforeHalfIdx].Y + pointEndNormVector.Y * dbPerpProjDis);
            // Copies the edited PointSet into the corner properties, whose callbacks redraw the
            // image.
            UpdateControl();
        }

        /// <summary>
        /// Built only from StartPoint and EndPoint as diagonal corners. The angle is not applied,
        /// so this is the unrotated box.
        /// </summary>
        public override System.Windows.Rect ItemRect
        {
            get
            {
                double minX = Math.Min(StartPoint.X, EndPoint.X);
                double minY = Math.Min(StartPoint.Y, EndPoint.Y);
                double maxX = Math.Max(StartPoint.X, EndPoint.X);
                double maxY = Math.Max(StartPoint.Y, EndPoint.Y);
                return new System.Windows.Rect(new Point(minX, minY), new Point(maxX, maxY));
            }
        }
        #endregion
        #region 序列化和反序列化

        /// <summary>
        /// Writes the corners, angle, opacity, memo and user identifiers, but not the image. The
        /// output is "|DZ|" followed by the compressed JSON text.
        /// </summary>
        public override string Serialize()
        {
            using (var sControl = new MarkupToPDF.Serialize.S_Control.S_SignControl())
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
                // A missing UserNumber is replaced by UserID, so the signature can still be looked
                // up when the control is loaded again.
                sControl.UserNumber = this.UserNumber == null ? this.UserID : this.UserNumber;
                sControl.Memo = this.Memo;
                return "|DZ|"
                    + MarkupToPDF.Serialize.Core.JsonSerializerHelper.CompressString(MarkupToPDF.Serialize.Core.JsonSerializerHelper.JsonSerialize(sControl));
            }
        }

        /// <summary>
        /// Deserializes str as JSON and rebuilds the control. Because Base_Image is still null
        /// during the initializer, no redraw happens until the template is applied.
        /// </summary>
        public static SignControl FromString(string str, SolidColorBrush brush,string sProjectNo)
        {
            SignControl cmt = null;
            using (var sControl = MarkupToPDF.Serialize.Core.JsonSerializerHelper.JsonDeserialize<MarkupToPDF.Serialize.S_Control.S_SignControl>(str))
            {
                cmt = new SignControl
                {
                    CommentAngle = sControl.Angle,
                    StartPoint = sControl.StartPoint,
                    TopRightPoint = sControl.TR,
                    EndPoint = sControl.EndPoint,
                    LeftBottomPoint = sControl.LB,
                    PointSet = sControl.PointSet,
                    Opacity = sControl.Opac,
                    SignImage = null,
                    UserID = sControl.UserID,
                    UserNumber=sControl.UserNumber,
                    Memo=sControl.Memo
                };
                // No image is loaded when the stored UserNumber is null or GetSign returns null,
                // and SignImage then stays null.
                if (sControl.UserNumber != null)
                {
                   string sSign = GetUserSign.GetSign(sControl.UserNumber,sProjectNo, false);
                    if (sSign != null)
                    {
                       // Decodes the Base64 signature and re-encodes it as PNG for the
                       // BitmapImage, the same way as during creation.
                       byte[] bitmapData = Convert.FromBase64String(sSign);
                       BitmapImage bi1 = new BitmapImage();
                        using (var streamBitmap = new MemoryStream())
                        {
                            streamBitmap.WriteAsync(bitmapData, 0, bitmapData.Length);
                            streamBitmap.Position = 0;
                            using System.Drawing.Image imgBitmap = System.Drawing.Image.FromStream(streamBitmap);

                            bi1.BeginInit();
                            MemoryStream ms = new MemoryStream();
                            imgBitmap.Save(ms, ImageFormat.Png);
                            ms.Seek(0, SeekOrigin.Begin);
                            bi1.StreamSource = ms;
                            bi1.EndInit();
                            streamBitmap.Close();
                        }
                        cmt.SignImage = bi1;
                    }
                }
            }
            return cmt;
        }
        #endregion
    }
}
