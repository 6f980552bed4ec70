/*
 * A WPF templated control draws a triangle markup from StartPoint, MidPoint and EndPoint and can
 * save and restore it as a compressed JSON string. Property callbacks and OnApplyTemplate both
 * funnel into SetTri, which rebuilds the dash pattern, the fill and a closed PathGeometry on the
 * template part, then copies it to OverViewPathData. PointSet holds the same three vertices in
 * index order 0 = start, 1 = mid, 2 = end; editing code changes PointSet and calls UpdateControl
 * to push it back into the three points. While no template part has been found, callbacks skip the
 * rebuild, so OnApplyTemplate performs the first full SetTri.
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
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Shapes;

namespace MarkupToPDF.Controls.Shape
{
	public class TriControl : CommentUserInfo, IDisposable, INotifyPropertyChanged, IPath, IMarkupCommonData, IShapeControl, IDashControl
	{
		/// <summary>
		/// Name the template must give its Path element; OnApplyTemplate looks it up by this string
		/// and stores the result in Base_TriPath.
		/// </summary>
		private const string PART_TriPath = "PART_TriPath";

		public static readonly DependencyProperty OverViewPathDataProperty = DependencyProperty.Register(nameof(OverViewPathData), typeof(Geometry), typeof(TriControl), new PropertyMetadata(null));
		public static readonly DependencyProperty IsSelectedProperty = DependencyProperty.Register("IsSelected", typeof(bool), typeof(TriControl), new FrameworkPropertyMetadata(false, new PropertyChangedCallback(IsSelectedChanged)));
		public static readonly DependencyProperty ControlTypeProperty = DependencyProperty.Register("ControlType", typeof(ControlType), typeof(TriControl), new FrameworkPropertyMetadata(ControlType.Triangle));
		public static readonly DependencyProperty LineSizeProperty = DependencyProperty.Register("LineSize", typeof(double), typeof(TriControl), new PropertyMetadata(3.0));
		public static readonly DependencyProperty UserIDProperty = DependencyProperty.Register("UserID", typeof(string), typeof(TriControl), new PropertyMetadata(null));

		/// <summary>
		/// The default DoubleCollection is one object held in the metadata, so every TriControl
		/// that never assigns DashSize reads that same instance; {1, 1} means dash and gap each one
		/// stroke-thickness long.
		/// </summary>
		public static readonly DependencyProperty DashSizeProperty = DependencyProperty.Register("DashSize", typeof(DoubleCollection), typeof(TriControl), new PropertyMetadata(new DoubleCollection() { 1, 1 }, new PropertyChangedCallback(PointValueChanged)));

		public static readonly DependencyProperty PathDataProperty = DependencyProperty.Register("PathData", typeof(Geometry), typeof(TriControl), null);
		public static readonly DependencyProperty StrokeColorProperty = DependencyProperty.Register("StrokeColor", typeof(SolidColorBrush), typeof(TriControl), new PropertyMetadata(new SolidColorBrush(Colors.Red)));
		public static readonly DependencyProperty FillColorProperty = DependencyProperty.Register("FillColor", typeof(SolidColorBrush), typeof(TriControl), new PropertyMetadata(new SolidColorBrush(Colors.Red)));
		public static readonly DependencyProperty EndPointProperty = DependencyProperty.Register("EndPoint", typeof(Point), typeof(TriControl), new PropertyMetadata(new Point(0, 0), new PropertyChangedCallback(PointValueChanged)));
		public static readonly DependencyProperty MidPointProperty = DependencyProperty.Register("MidPoint", typeof(Point), typeof(TriControl), new PropertyMetadata(new Point(0, 0), new PropertyChangedCallback(PointValueChanged)));
		public static readonly DependencyProperty StartPointProperty = DependencyProperty.Register("StartPoint", typeof(Point), typeof(TriControl), new PropertyMetadata(new Point(0, 0), new PropertyChangedCallback(PointValueChanged)));
		public static readonly DependencyProperty PaintProperty = DependencyProperty.Register("Paint", typeof(PaintSet), typeof(TriControl), new PropertyMetadata(PaintSet.None, new PropertyChangedCallback(PointValueChanged)));
		/// <summary>
		/// As with DashSize, the default List is a single object in metadata shared by instances
		/// that never assign PointSet.
		/// </summary>
		public static readonly DependencyProperty PointSetProperty = DependencyProperty.Register("PointSet", typeof(List<Point>), typeof(TriControl), new PropertyMetadata(new List<Point>(), new PropertyChangedCallback(PointValueChanged)));

		public static readonly DependencyProperty AngleProperty = DependencyProperty.Register("Angle", typeof(double), typeof(TriControl), new PropertyMetadata(0.0, new PropertyChangedCallback(AngleValueChanged)));

		public static readonly DependencyProperty CenterXProperty = DependencyProperty.Register("CenterX", typeof(double), typeof(TriControl), new PropertyMetadata(0.0, new PropertyChangedCallback(OnCenterXYChanged)));
		public static readonly DependencyProperty CenterYProperty = DependencyProperty.Register("CenterY", typeof(double), typeof(TriControl), new PropertyMetadata(0.0, new PropertyChangedCallback(OnCenterXYChanged)));

		public Path Base_TriPath { get; set; }

		static TriControl()
		{
			DefaultStyleKeyProperty.OverrideMetadata(typeof(TriControl), new FrameworkPropertyMetadata(typeof(TriControl)));
		}

		public static void IsSelectedChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
		{
		}

		/// <summary>
		/// Shared by the point, dash and paint properties: it writes the new value back and
		/// rebuilds the geometry, but only once Base_TriPath exists, so values set in an object
		/// initializer before the template loads cause no rebuild.
		/// </summary>
		public static void PointValueChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
		{
			TriControl tc = (TriControl)sender;
			if (e.OldValue != e.NewValue && tc.Base_TriPath != null)
			{
				tc.SetValue(e.Property, e.NewValue);
				tc.SetTri();
			}
		}

		/// <summary>
		/// CenterX and CenterY changes rerun SetTri under the same Base_TriPath guard, although
		/// SetTri itself never reads the centre values.
		/// </summary>
		public static void OnCenterXYChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
		{
			TriControl tc = (TriControl)sender;
			if (e.OldValue != e.NewValue && tc.Base_TriPath != null)
			{
				tc.SetValue(e.Property, e.NewValue);
				tc.SetTri();
			}
		}

		public static void AngleValueChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
		{
			TriControl tc = (TriControl)sender;
			if (e.OldValue != e.NewValue && tc.Base_TriPath != null)
			{
				tc.SetValue(e.Property, e.NewValue);
				tc.SetTri();
			}
		}

		/// <summary>
		/// LineSize has no change callback, so setting it does not rebuild the path geometry.
		/// </summary>
		public double LineSize
		{
			get { return (double)GetValue(LineSizeProperty); }
			set
			{
				if (LineSize == value) return;

				SetValue(LineSizeProperty, value);
			}
		}

		public string UserID
		{
			get { return (string)GetValue(UserIDProperty); }
			set
			{
				if (UserID == value) return;

				SetValue(UserIDProperty, value);
				OnPropertyChanged("UserID");
			}
		}

		/// <summary>
		/// SetTri overwrites this value according to Paint, which is why FromString does not
		/// restore it.
		/// </summary>
		public SolidColorBrush FillColor
		{
			get { return (SolidColorBrush)GetValue(FillColorProperty); }
			set
			{
				if (FillColor == value) return;

				SetValue(FillColorProperty, value);
			}
		}

		public DoubleCollection DashSize
		{
			get { return (DoubleCollection)GetValue(DashSizeProperty); }
			set
			{
				if (DashSize == value) return;

				SetValue(DashSizeProperty, value);
			}
		}

		public PaintSet Paint
		{
			get { return (PaintSet)GetValue(PaintProperty); }
			set
			{
				if (Paint == value) return;

				SetValue(PaintProperty, value);
			}
		}

		public override SolidColorBrush StrokeColor
		{
			get { return (SolidColorBrush)GetValue(StrokeColorProperty); }
			set
			{
				if (StrokeColor == value) return;

				SetValue(StrokeColorProperty, value);
			}
		}

		/// <summary>
		/// Unlike most properties here, this setter also raises INotifyPropertyChanged, so
		/// listeners of PropertyChanged see every overview geometry update.
		/// </summary>
		public Geometry OverViewPathData
		{
			get { return (Geometry)GetValue(OverViewPathDataProperty); }
			set
			{
				SetValue(OverViewPathDataProperty, value);
				OnPropertyChanged(nameof(OverViewPathData));
			}
		}

		public Geometry PathData
		{
			get { return (Geometry)GetValue(PathDataProperty); }
			set
			{
				SetValue(PathDataProperty, value);
			}
		}

		public Point EndPoint
		{
			get { return (Point)GetValue(EndPointProperty); }
			set
			{
				SetValue(EndPointProperty, value);
			}
		}

		public Point StartPoint
		{
			get { return (Point)GetValue(StartPointProperty); }
			set
			{
				SetValue(StartPointProperty, value);
			}
		}

		public Point MidPoint
		{
			get { return (Point)GetValue(MidPointProperty); }
			set
			{
				SetValue(MidPointProperty, value);
			}
		}

		public List<Point> PointSet
		{
			get { return (List<Point>)GetValue(PointSetProperty); }
			set
			{
				SetValue(PointSetProperty, value);
			}
		}

		public override bool IsSelected
		{
			get { return (bool)GetValue(IsSelectedProperty); }
			set { SetValue(IsSelectedProperty, value); }
		}

		public override ControlType ControlType
		{
			get { return (ControlType)GetValue(ControlTypeProperty); }
			set { SetValue(ControlTypeProperty, value); }
		}

		#region TRI CENTER POINT

		public override double CommentAngle
		{
			get { return (double)GetValue(AngleProperty); }
			set
			{
				if (CommentAngle == value) return;

				SetValue(AngleProperty, value);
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

		#endregion

		public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();

			// If the template has no element of type Path under this name, Base_TriPath stays null
			// and every later point change is stored without redrawing.
			Base_TriPath = GetTemplateChild(PART_TriPath) as Path;
			if (Base_TriPath == null)
				return;

			SetTri();
		}

		private void SetTri()
		{
			// Ensures the template is applied before Base_TriPath is used; SetTri is reached only
			// when Base_TriPath is already non-null.
			this.ApplyTemplate();

			// The dash array is cleared and refilled from DashSize on every rebuild, so a replaced
			// DashSize collection fully takes effect.
			Base_TriPath.StrokeDashArray.Clear();
			foreach (double strip in DashSize)
			{
				Base_TriPath.StrokeDashArray.Add(strip);
			}

			Base_TriPath.StrokeDashCap = PenLineCap.Square;

			PathFigure pf = new PathFigure();
			switch (Paint)
			{
				// None sets FillColor to null, which Serialize relies on to leave the fill colour
				// out of the saved data.
				case PaintSet.None:
					FillColor = null;
					pf.IsFilled = false;
					break;

				case PaintSet.Fill:
					// Fill reuses the stroke colour, so a filled triangle is one solid colour;
					// FillColor has no callback, so assigning it here does not re-enter SetTri.
					FillColor = StrokeColor;
					Base_TriPath.Fill = FillColor;
					pf.IsFilled = true;
					break;

				case PaintSet.Hatch:
					Base_TriPath.Fill = HatchMake.CreateHatchBrush(StrokeColor, 0.3);
					pf.IsFilled = true;
					break;
			}

			pf.StartPoint = StartPoint;
			List<Point> points = new List<Point>() { StartPoint };
			// MidPoint is used only when both of its coordinates are nonzero; with MidPoint (0,0)
			// or (0,40) the points are {Start, End} and the closed figure draws a single line.
			if (MidPoint.X != 0 && MidPoint.Y != 0)
				points.Add(MidPoint);

			points.Add(EndPoint);

			PolyLineSegment pls = new PolyLineSegment(points, true);
			pf.Segments.Add(pls);
			PathGeometry pg = new PathGeometry();
			pg.Figures = new PathFigureCollection();
			// IsClosed adds the segment from the last point back to StartPoint, giving the
			// triangle's third side without repeating the start point.
			pf.IsClosed = true;
			pg.Figures.Add(pf);
			PathData = pg;
			ApplyOverViewData();
		}


		public void Dispose()
		{
			// Clearing Base_TriPath makes all the property callbacks skip SetTri from then on.
			Base_TriPath = null;
		}

		public event PropertyChangedEventHandler PropertyChanged;

		protected void OnPropertyChanged(string propName)
		{
			if (PropertyChanged != null)
				PropertyChanged(this, new PropertyChangedEventArgs(propName));
		}

		public override void ApplyOverViewData()
		{
			OverViewPathData = PathData;
		}

		/// <summary>
		/// Needs at least three entries in PointSet; each assignment goes through
		/// PointValueChanged, so the geometry is rebuilt after every one of the three points once
		/// the template is present.
		/// </summary>
		public override void UpdateControl()
		{
			StartPoint = new System.Windows.Point(PointSet[0].X, PointSet[0].Y);
			MidPoint = new System.Windows.Point(PointSet[1].X, PointSet[1].Y);
			EndPoint = new System.Windows.Point(PointSet[2].X, PointSet[2].Y);
		}

        /// <summary>
        /// Called while the shape is being drawn: the start stays fixed and the pointer position
        /// becomes the end point before any constraint is applied.
        /// </summary>
        public override void OnCreatingMouseMove(System.Windows.Point pt, bool bAxisLocked, bool bShiftKeyPressed)
        {
            EndPoint = pt;

            if (bAxisLocked)
            {
                var ep = EndPoint;
                // returnAngleString may adjust ep through its ref parameter; only that adjusted
                // point is kept, not the returned string.
                String sAngle = MathSet.returnAngleString(StartPoint, ref ep, true);

                EndPoint = ep;
            }

            if (bShiftKeyPressed)
            {
                // With Shift, the segment from StartPoint to the pointer becomes the height of an
                // equilateral triangle, and the two computed base corners replace MidPoint and
                // EndPoint.
                List<Point> pts = GetRegularTrianglePoints(StartPoint, EndPoint);
                if (pts.Count() == 2)
                {
                    MidPoint = pts[0];
                    EndPoint = pts[1];
                }
            }

            // PointSet is rebuilt in the start, mid, end order that UpdateControl and
            // OnMoveCtrlPoint read by index.
            PointSet = new List<System.Windows.Point>()
            {
                StartPoint,
                MidPoint,
                EndPoint
            };
        }

        /// <summary>
        /// Moves a vertex during editing: the point from MathSet.getNearPoint for pt is shifted by
        /// dx and dy and stored at each PointSet index whose value exactly equals pt, then
        /// UpdateControl copies the list into the three point properties.
        /// </summary>
        public override void OnMoveCtrlPoint(Point pt, double dx, double dy)
        {
            Point finalEdgePt = MathSet.getNearPoint(PointSet, pt);

            finalEdgePt.X += dx;
            finalEdgePt.Y += dy;

            // PointSet is changed in place, which does not fire PointValueChanged; the redraw
            // comes from UpdateControl.
            for (int i = 0; i < PointSet.Count; i++)
            {
                if (pt.Equals(PointSet[i]))
                {
                    PointSet[i] = finalEdgePt;
                }
            }

            UpdateControl();
        }

        #region Override Function

        /// <summary>
        /// Bounding box of all three points; MidPoint is included even when it is (0,0), so a start
        /// (10,10) and end (50,40) with MidPoint (0,0) give a box from (0,0) to (50,40).
        /// </summary>
        public override Rect ItemRect
        {
            get
            {
                double left = Math.Min(StartPoint.X, EndPoint.X);
                left = Math.Min(MidPoint.X, left);

                double top = Math.Min(StartPoint.Y, EndPoint.Y);
                top = Math.Min(MidPoint.Y, top);

                double right = Math.Max(StartPoint.X, EndPoint.X);
                right = Math.Max(MidPoint.X, right);

                double bottom = Math.Max(StartPoint.Y, EndPoint.Y);
                bottom = Math.Max(MidPoint.Y, bottom);

                return new Rect(new Point(left, top), new Point(right, bottom));
            }
        }

        /// <summary>
        /// Copies the visible state into an S_TriControl, turns it into JSON, compresses that text
        /// and prefixes the result with "|DZ|".
        /// </summary>
        public override string Serialize()
		{
			using (S_TriControl _s_Tri = new S_TriControl())
			{
				_s_Tri.TransformPoint = "0|0";
				_s_Tri.Paint = Paint;
				_s_Tri.SizeSet = String.Format("{0}", LineSize);
				_s_Tri.StrokeColor = StrokeColor.Color.ToString();
				if (FillColor != null)
				{
					_s_Tri.FillColor = FillColor.Color.ToString();
				}
				_s_Tri.StartPoint = StartPoint;
				_s_Tri.EndPoint = EndPoint;
				_s_Tri.MidPoint = MidPoint;
                _s_Tri.Opac = Opacity;
				_s_Tri.UserID = UserID;
				_s_Tri.PointSet = PointSet;
				_s_Tri.Angle = CommentAngle;
				_s_Tri.DashSize = DashSize;
				_s_Tri.Name = this.GetType().Name;
				_s_Tri.Memo = Memo;
                
                string buffer = JsonSerializerHelper.JsonSerialize(_s_Tri);
                return "|DZ|" + JsonSerializerHelper.CompressString(buffer);
			}
		}

		/// <summary>
		/// The brush argument becomes the stroke colour, not the stored StrokeColor, and FillColor
		/// is left unset because SetTri derives it from Paint.
		/// </summary>
		public static TriControl FromString(string str, SolidColorBrush brush, string sProjectNo)
		{
			using (S_TriControl _s_Tri = JsonSerializerHelper.JsonDeserialize<S_TriControl>(str))
			{
				// delimiterChars2 comes from the base type; with RemoveEmptyEntries an empty
				// SizeSet leaves no entries, and sizes.First() then throws.
				String[] sizes = _s_Tri.SizeSet.Split(delimiterChars2, System.StringSplitOptions.RemoveEmptyEntries);
                return new TriControl()
				{
					LineSize = Convert.ToDouble(sizes.First()),
					MidPoint = _s_Tri.MidPoint,
					StartPoint = _s_Tri.StartPoint,
					Paint = _s_Tri.Paint,
					EndPoint = _s_Tri.EndPoint,
					Opacity = _s_Tri.Opac,
					CommentAngle = _s_Tri.Angle,
					DashSize = _s_Tri.DashSize,
					PointSet = _s_Tri.PointSet,
					StrokeColor = brush,
					UserID = _s_Tri.UserID,
					Memo = _s_Tri.Memo
				};
			}
		}

		#endregion

		/// <summary>
		/// Returns the two base corners of an equilateral triangle whose apex is StartP and whose
		/// height runs from StartP to EndP; bCheckAxis is not read.
		/// </summary>
		private List<Point> GetRegularTrianglePoints(Point StartP, Point EndP, bool bCheckAxis = false)
		{
			List<Point> ptsPoint = new List<Point>();
			double dirX = (EndP.X - StartP.X), dirY = (EndP.Y - StartP.Y);
			double l = Math.Sqrt(dirX * dirX + dirY * dirY),
			l2 = l * Math.Tan(Math.PI / 6);
			dirX = dirX / l;
			dirY = dirY / l;

			double unitX = dirX, unitY = dirY;
			// Rotating the unit direction (ux, uy) by 90° gives (-uy, ux); for direction (0,1)
			// this is (-1,0).
			dirX = -unitY;
			dirY = +unitX;

			// The corners lie l2 on each side of EndP; in the example they are (-17.32, 30) and
			// (17.32, 30), each about 34.64 from StartP and from each other, so all sides are
			// equal. If StartP equals EndP, l is 0 and the divisions give NaN coordinates.
			ptsPoint.Add(new Point(EndP.X + dirX * l2, EndP.Y + dirY * l2));
			ptsPoint.Add(new Point(EndP.X - dirX * l2, EndP.Y - dirY * l2));

			return ptsPoint;
		}
	}
}
