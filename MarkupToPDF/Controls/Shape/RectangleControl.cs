/*
 * Draws a markup rectangle in WPF as a closed path through four corner points. The corners come
 * from three places: the mouse drag while the shape is created (OnCreatingMouseMove), a drag of
 * one corner (OnMoveCtrlPoint, which then calls UpdateControl), or stored data (FromString).
 * Changes to the points, dash, paint, mouse mode and angle properties run callbacks that call
 * SetRectPath. SetRectPath rebuilds PathData and OverViewPathData, but only after OnApplyTemplate
 * has found the PART_RectPath template part. PointSet keeps the corners in the order start,
 * left-bottom, end, top-right, and Serialize writes the state as compressed JSON with a "|DZ|"
 * prefix.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;


using System.Windows.Controls;
using System.Windows;
using System.Windows.Media;
using System.Windows.Shapes;

using MarkupToPDF.Controls.Common;
using MarkupToPDF.Common;
using MarkupToPDF.Serialize.Core;
using MarkupToPDF.Serialize.S_Control;

namespace MarkupToPDF.Controls.Shape
{
	/// <summary>
	/// 설명 : RectAngle도형
	/// </summary>
	public class RectangleControl : CommentUserInfo, IDisposable, INotifyPropertyChanged, IMarkupCommonData, IShapeControl, IPath , IDashControl
	{
		/// <summary>
		/// 도형을 그릴 Path
		/// </summary>
		private const string PART_RectPath = "PART_RectPath";
		/// <summary>
		/// The Path found in the template. It stays null until OnApplyTemplate finds PART_RectPath,
		/// and Dispose sets it back to null. While it is null, the change callbacks store values
		/// but draw nothing.
		/// </summary>
		public Path Base_RectPath { get; set; }

        #region DependencyProperty
        /// <summary>
        /// Item 작성자
        /// </summary>
        public static readonly DependencyProperty UserIDProperty =
         DependencyProperty.Register("UserID", typeof(string), typeof(RectangleControl), new PropertyMetadata(null));

        // 마우스의 현재상태
        public static readonly DependencyProperty mousemodeProperty =
          DependencyProperty.Register("mousemode", typeof(MouseMode), typeof(RectangleControl),
          new PropertyMetadata(MouseMode.None, new PropertyChangedCallback(PointValueChanged)));
        /// <summary>
        /// A change runs PointValueChanged, so a new mouse mode also rebuilds the path once the
        /// template part exists.
        /// </summary>
        public MouseMode mousemode
        {
            get { return (MouseMode)GetValue(mousemodeProperty); }
            set
            {
                SetValue(mousemodeProperty, value);
                OnPropertyChanged("mousemode");
            }
        }

        /// <summary>
        /// 도형이 활성화 되어 있는지 여부
        /// </summary>
        public static readonly DependencyProperty IsSelectedProperty =
          DependencyProperty.Register("IsSelected", typeof(bool), typeof(RectangleControl),
          new FrameworkPropertyMetadata(false, new PropertyChangedCallback(IsSelectedChanged)));
        public override bool IsSelected
        {
            get { return (bool)GetValue(IsSelectedProperty); }
            set
            {
                SetValue(IsSelectedProperty, value);
                OnPropertyChanged("IsSelected");
            }
        }

		/// <summary>
		/// ControlType
		/// </summary>
		public static readonly DependencyProperty ControlTypeProperty =
		  DependencyProperty.Register("ControlType", typeof(ControlType), typeof(RectangleControl),
		  new FrameworkPropertyMetadata(ControlType.Rectangle));
		/// <summary>
		/// Only Rectangle and Mark let SetRectPath apply Paint. There is no change callback, so
		/// setting this alone does not redraw.
		/// </summary>
		public override ControlType ControlType
		{
			get { return (ControlType)GetValue(ControlTypeProperty); }
			set
			{
				SetValue(ControlTypeProperty, value);
				OnPropertyChanged("ControlType");
			}
		}

		/// <summary>
		/// Line 색상
		/// </summary>
		public static readonly DependencyProperty StrokeColorProperty =
		  DependencyProperty.Register("StrokeColor", typeof(SolidColorBrush), typeof(RectangleControl),
		  new PropertyMetadata(new SolidColorBrush(Colors.Red)));
		/// <summary>
		/// Defaults to a red brush. SetRectPath uses it as the solid fill and as the base of the
		/// hatch brush. There is no callback, so a new colour shows only on the next rebuild.
		/// </summary>
		public override SolidColorBrush StrokeColor
		{
			get { return (SolidColorBrush)GetValue(StrokeColorProperty); }
			set 
			{
				SetValue(StrokeColorProperty, value);
				OnPropertyChanged("StrokeColor");
			}
		}

		/// <summary>
		/// Line 굵기
		/// </summary>
		public static readonly DependencyProperty LineSizeProperty =
		  DependencyProperty.Register("LineSize", typeof(double), typeof(RectangleControl),
		  new PropertyMetadata(3d));
        /// <summary>
        /// Defaults to 3. Serialize writes it as the SizeSet string, and FromString reads back the
        /// first token of that string.
        /// </summary>
        public double LineSize
		{
			get { return (double)GetValue(LineSizeProperty); }
			set 
			{
				SetValue(LineSizeProperty, value);
				OnPropertyChanged("LineSize");
			}
		}
        
        /// <summary>
        /// 점선 모양
        /// </summary>
        public static readonly DependencyProperty DashSizeProperty =
          DependencyProperty.Register("DashSize", typeof(DoubleCollection), typeof(RectangleControl),
          new PropertyMetadata(new DoubleCollection{ 1,1},new PropertyChangedCallback(PointValueChanged)));
        /// <summary>
        /// The setter skips SetValue when the value is equal. A real change runs PointValueChanged,
        /// which copies the entries into the Path's StrokeDashArray.
        /// </summary>
        public DoubleCollection DashSize
        {
            get { return (DoubleCollection)GetValue(DashSizeProperty); }
            set
            {
                if (DashSize != value)
                {
                    SetValue(DashSizeProperty, value);
                }
            }
        }

		/// <summary>
		/// Rect Shape을 그리기 위한 DependencyProperty
		/// </summary>
		public static readonly DependencyProperty PathDataProperty =
		  DependencyProperty.Register("PathData", typeof(Geometry), typeof(RectangleControl));
		/// <summary>
		/// Rect Shape을 그리기 위한 Geometry
		/// </summary>
		public Geometry PathData
		{
			// Holds the geometry that SetRectPath builds. It has no change callback of its own.
			get { return (Geometry)GetValue(PathDataProperty); }
			set 
			{
				SetValue(PathDataProperty, value);
				OnPropertyChanged("PathData");
			}
		}

        /// <summary>
        /// OverViewPathData
        /// </summary>
        public static readonly DependencyProperty OverViewPathDataProperty =
          DependencyProperty.Register("OverViewPathData", typeof(Geometry), typeof(RectangleControl));
        /// <summary>
        /// ApplyOverViewData fills this from PathData after every rebuild, so both hold the same
        /// Geometry object.
        /// </summary>
        public Geometry OverViewPathData
        {
            get { return (Geometry)GetValue(OverViewPathDataProperty); }
            set
            {
                SetValue(OverViewPathDataProperty, value);
                OnPropertyChanged("OverViewPathData");
            }
        }
		/// <summary>
		/// 배경색
		/// </summary>
		public static readonly DependencyProperty FillColorProperty =
		  DependencyProperty.Register("FillColor", typeof(SolidColorBrush), typeof(RectangleControl),
		  new PropertyMetadata(new SolidColorBrush(Colors.White)));
		/// <summary>
		/// Defaults to white, but SetRectPath sets it to null at the end of every rebuild. That
		/// means Serialize usually finds it null and leaves the fill colour out.
		/// </summary>
		public SolidColorBrush FillColor
		{
			get { return (SolidColorBrush)GetValue(FillColorProperty); }
			set
			{
				SetValue(FillColorProperty, value);
				OnPropertyChanged("FillColor");
			}
		}
        
		/// <summary>
		/// Paint(심볼, Paint, none)
		/// </summary>
		public static readonly DependencyProperty PaintProperty =
		  DependencyProperty.Register("Paint", typeof(PaintSet), typeof(RectangleControl),
		  new PropertyMetadata(PaintSet.None, new PropertyChangedCallback(PointValueChanged)));
		/// <summary>
		/// The setter ignores equal values, and a real change redraws through PointValueChanged.
		/// ChangePaint also calls SetRectPath directly, so a redraw happens even when the value
		/// does not change.
		/// </summary>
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
		/// X Canvas 크기
		/// </summary>
		public static readonly DependencyProperty CanvasXProperty =
		  DependencyProperty.Register("CanvasX", typeof(double), typeof(RectangleControl),
		  new PropertyMetadata(0d, new PropertyChangedCallback(OnSetCansvasChanged)));
		/// <summary>
		/// A change runs OnSetCansvasChanged. That callback moves the control on its Canvas to
		/// SetPoint, not to this value.
		/// </summary>
		public double CanvasX
		{
			get { return (double)GetValue(CanvasXProperty); }
			set 
			{
				if (CanvasX != value)
				{
					SetValue(CanvasXProperty, value);
					OnPropertyChanged("CanvasX");
				}
			}
		}

		/// <summary>
		/// Y Canvas 크기
		/// </summary>
		public static readonly DependencyProperty CanvasYProperty =
		  DependencyProperty.Register("CanvasY", typeof(double), typeof(RectangleControl),
		  new PropertyMetadata(0d, new PropertyChangedCallback(OnSetCansvasChanged)));
		public double CanvasY
		{
			get { return (double)GetValue(CanvasYProperty); }
			set 
			{
				if (CanvasY != value)
				{
					SetValue(CanvasYProperty, value);
					OnPropertyChanged("CanvasY");
				}
			}
		}

		/// <summary>
		/// 우측상단점
		/// </summary>
		public static readonly DependencyProperty TopRightPointProperty =
		  DependencyProperty.Register("TopRightPoint", typeof(Point), typeof(RectangleControl),
		  new PropertyMetadata(new Point(0, 0), new PropertyChangedCallback(PointValueChanged)));
		/// <summary>
		/// While the shape is being created, this corner is (EndPoint.X, StartPoint.Y). Like every
		/// point property here, a change redraws through PointValueChanged.
		/// </summary>
		public Point TopRightPoint
		{
			get { return (Point)GetValue(TopRightPointProperty); }
			set 
			{
				SetValue(TopRightPointProperty, value);
				OnPropertyChanged("TopRightPoint");
			}
		}

		/// <summary>
		/// 좌측하단점
		/// </summary>
		public static readonly DependencyProperty LeftBottomPointProperty =
		  DependencyProperty.Register("LeftBottomPoint", typeof(Point), typeof(RectangleControl),
		  new PropertyMetadata(new Point(0, 0), new PropertyChangedCallback(PointValueChanged)));
		/// <summary>
		/// While the shape is being created, this corner is (StartPoint.X, EndPoint.Y).
		/// </summary>
		public Point LeftBottomPoint
		{
			get { return (Point)GetValue(LeftBottomPointProperty); }
			set 
			{
				SetValue(LeftBottomPointProperty, value);
				OnPropertyChanged("LeftBottomPoint");
			}
		}

		/// <summary>
		/// StartPoint
		/// </summary>
		public static readonly DependencyProperty StartPointProperty =
		  DependencyProperty.Register("StartPoint", typeof(Point), typeof(RectangleControl),
		  new PropertyMetadata(new Point(0, 0), new PropertyChangedCallback(PointValueChanged)));
		/// <summary>
		/// The first corner. The figure starts here, and the polyline ends here again.
		/// </summary>
		public Point StartPoint
		{
			get { return (Point)GetValue(StartPointProperty); }
			set 
			{
				SetValue(StartPointProperty, value);
				OnPropertyChanged("StartPoint");
			}
		}
       
		/// <summary>
		/// SetPoint
		/// </summary>
		public static readonly DependencyProperty SetPointProperty =
		  DependencyProperty.Register("SetPoint", typeof(Point), typeof(RectangleControl),
		  new PropertyMetadata(new Point(0, 0), new PropertyChangedCallback(PointValueChanged)));
		/// <summary>
		/// OnSetCansvasChanged reads this point as the control's left and top position on the
		/// Canvas.
		/// </summary>
		public Point SetPoint
		{
			get { return (Point)GetValue(SetPointProperty); }
			set 
			{
				SetValue(SetPointProperty, value);
				OnPropertyChanged("SetPoint");
			}
		}
        
		/// <summary>
		/// OriginPoint
		/// </summary>
		public static readonly DependencyProperty OriginPointProperty =
		  DependencyProperty.Register("OriginPoint", typeof(Point), typeof(RectangleControl),
		  new PropertyMetadata(new Point(0, 0), new PropertyChangedCallback(PointValueChanged)));
		public Point OriginPoint
		{
			get { return (Point)GetValue(OriginPointProperty); }
			set 
			{
				SetValue(OriginPointProperty, value);
				OnPropertyChanged("OriginPoint");
			}
		}
		/// <summary>
		/// Registered under the name "Angle" but read and written through CommentAngle. Its
		/// callback rebuilds the path, although SetRectPath does not read the angle.
		/// </summary>
		public static readonly DependencyProperty AngleProperty =
		  DependencyProperty.Register("Angle", typeof(double), typeof(RectangleControl),
		  new PropertyMetadata(0d, new PropertyChangedCallback(AngleValueChanged)));

		/// <summary>
		/// 각도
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


		/// <summary>
		/// PointSet
		/// </summary>
		public static readonly DependencyProperty PointSetProperty =
		  DependencyProperty.Register("PointSet", typeof(List<Point>), typeof(RectangleControl),
		  new PropertyMetadata(new List<Point>()));
		/// <summary>
		/// The corners in the order start, left-bottom, end, top-right. UpdateControl reads indexes
		/// 0 to 3, so the list needs at least four entries. The setter raises no change notice and
		/// does not redraw.
		/// </summary>
		public List<Point> PointSet
		{
			get { return (List<Point>)GetValue(PointSetProperty); }
			set 
			{
				SetValue(PointSetProperty, value);
			}
		}
       
        /// <summary>
        /// EndPoint
        /// </summary>
        public static readonly DependencyProperty EndPointProperty =
          DependencyProperty.Register("EndPoint", typeof(Point), typeof(RectangleControl),
          new PropertyMetadata(new Point(0, 0), new PropertyChangedCallback(PointValueChanged)));
        /// <summary>
        /// The corner diagonally opposite StartPoint; OnCreatingMouseMove sets it from the mouse
        /// position.
        /// </summary>
        public Point EndPoint
        {
            get { return (Point)GetValue(EndPointProperty); }
            set
            {
                SetValue(EndPointProperty, value);
                OnPropertyChanged("EndPoint");
            }
        }

		/// <summary>
		/// Stored only when the value differs, so setting the same ID raises no PropertyChanged.
		/// </summary>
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
        #endregion

		/// <summary>
		/// Cansvas를 조정하는 핸들러, 이동
		/// </summary>
		/// <param name="sender">해당 객체</param>
		/// <param name="e">값</param>
		public static void OnSetCansvasChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
		{
			// Stores the new value again, then places the control's top-left corner on the Canvas
			// at SetPoint.
			RectangleControl comp = (RectangleControl)sender;
			if (e.OldValue != e.NewValue
			   && comp != null)
			{
				comp.SetValue(e.Property, e.NewValue);
				Canvas.SetLeft(comp, comp.SetPoint.X);
				Canvas.SetTop(comp, comp.SetPoint.Y);
			}
		}
       
		/// <summary>
		/// Controller , 콤포넌트 Control Changed Event Handler
		/// </summary>
		/// <param name="sender">해당 객체</param>
		/// <param name="e"></param>
		public static void OnUpdateChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
		{
			// Stores the new value again, then rebuilds the rectangle geometry from the current
			// points.
			RectangleControl comp = (RectangleControl)sender;
			if (e.OldValue != e.NewValue
			   && comp != null)
			{
				comp.SetValue(e.Property, e.NewValue);
				comp.SetRectPath();
			}
		}

		/// <summary>
		/// When Base_RectPath is still null, the value is only stored; OnApplyTemplate draws the
		/// shape later.
		/// </summary>
		public static void AngleValueChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
		{
			RectangleControl comp = (RectangleControl)sender;
			if (e.OldValue != e.NewValue
			   && comp.Base_RectPath != null)
			{
				comp.SetValue(e.Property, e.NewValue);
				comp.SetRectPath();
			}
		}

        /// <summary>
        /// 콤포넌트 활성화 여부 Event Handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public static void IsSelectedChanged(
         DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
        }


		/// <summary>
		/// 콤포넌트 PointValue 변경 Event Handler
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		public static void PointValueChanged(
		 DependencyObject sender, DependencyPropertyChangedEventArgs e)
		{
			// This callback is shared by the point, dash, paint and mouse-mode properties. It
			// redraws only once the template part has been found.
			RectangleControl comp = (RectangleControl)sender;
			if (e.OldValue != e.NewValue
			   && comp.Base_RectPath != null)
			{
				comp.SetValue(e.Property, e.NewValue);
				comp.SetRectPath();
			}
		}

		/// <summary>
		/// 도형에 Point 값 적용
		/// </summary>
		private void SetRectPath()
		{
			// Forces the template to load if it has not yet, so Base_RectPath can be set when this
			// runs before the control is loaded.
			this.ApplyTemplate();
			if (Base_RectPath != null)
			{
				// The dash array is cleared first so that each rebuild does not add the same
				// entries again.
				Base_RectPath.StrokeDashArray.Clear();
                if (DashSize != null)
                {
                    foreach (double i in DashSize)
                    {
                        this.Base_RectPath.StrokeDashArray.Add(i);
                    }
                    Base_RectPath.StrokeDashCap = PenLineCap.Square;
                }
             
                // IsClosed makes the stroke run from the last polyline point back to the figure's
                // start.
                var lineSegment = new PathFigure();
				lineSegment.IsClosed = true;
				// For any other ControlType, Paint is ignored and the Path keeps whatever Fill
				// brush it already had.
				if (ControlType == ControlType.Rectangle || ControlType == ControlType.Mark)
				{
					switch (Paint)
					{
						// Marking the figure as not filled stops any Fill brush still on the Path
						// from painting the inside.
						case PaintSet.None:
							FillColor = null;
							lineSegment.IsFilled = false;
							break;
						// A solid fill uses the stroke colour, so the inside matches the outline.
						case PaintSet.Fill:
							FillColor = StrokeColor;
							Base_RectPath.Fill = FillColor;
							lineSegment.IsFilled = true;
							break;
						case PaintSet.Hatch:
							// Builds a hatch brush from the stroke colour; FillColor is left
							// unchanged here.
							Base_RectPath.Fill = HatchMake.CreateHatchBrush(StrokeColor, 0.3);
							lineSegment.IsFilled = true;
							break;
					}
				}

				lineSegment.StartPoint = StartPoint;
				// The corners are visited in order around the rectangle. Example: start (0,0) and
				// end (10,5) give left-bottom (0,5) and top-right (10,0), so the path runs (0,0)
				// to (0,5) to (10,5) to (10,0) and back to (0,0).
				var points = new List<Point> { LeftBottomPoint, EndPoint, TopRightPoint, StartPoint };
				var ps = new PolyLineSegment(points, true);
				lineSegment.Segments.Add(ps);
				var pathGeometry = new PathGeometry();
				pathGeometry.Figures = new PathFigureCollection();
				pathGeometry.Figures.Add(lineSegment);

				// FillColor is set to null after every rebuild, even in the Fill case. The brush
				// already given to the Path keeps showing.
				FillColor = null;
				PathData = pathGeometry;
				ApplyOverViewData();
			}
		}

		public override void ApplyOverViewData()
		{
			// Shares the same Geometry instance instead of making a separate one.
			this.OverViewPathData = this.PathData;
		}

		static RectangleControl()
		{
			// Redefining default value of FrameworkElement.DefaultStyleKeyProperty   
			// changes the associated Style to be sought in Generic.xaml   
			FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(
			 typeof(RectangleControl), new FrameworkPropertyMetadata(typeof(RectangleControl)));
		}

		/// <summary>
		/// 콤포넌트가 Load시 기본적으로 어떻게 투영되는지에 대해 명시적으로 진행할 작업 재정의
		/// </summary>
		public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();

			//RectAngle을 그려줌
			this.Base_RectPath = GetTemplateChild(PART_RectPath) as Path;
			// Without the part nothing is drawn, and Base_RectPath stays null, so the callbacks
			// keep skipping the redraw.
			if (Base_RectPath == null) return;

			// Draws the points set before loading, for example those set by FromString.
			SetRectPath();
			//포커스 셋팅
			Base_RectPath.Focus();
		}

		/// <summary>
		/// EndPoint가 마우스 이동(MouseMove)에 의해서 변경된 후 , 다시 포인트 값을 셋팅하는 함수
		/// </summary>
		public override void UpdateControl()
		{
			// Copies PointSet back into the named corner properties. Each assignment can run
			// PointValueChanged, so the path may be rebuilt up to four times.
			StartPoint = new Point(PointSet[0].X, PointSet[0].Y);
			LeftBottomPoint = new Point(PointSet[1].X, PointSet[1].Y);
			EndPoint = new Point(PointSet[2].X, PointSet[2].Y);
			TopRightPoint = new Point(PointSet[3].X, PointSet[3].Y);
		}

        /// <summary>
        /// Only the CLR setters call this. Values set through SetValue or a binding raise no
        /// PropertyChanged from here.
        /// </summary>
        private void OnPropertyChanged(string name)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(name));
            }
        }
		/// <summary>
		/// Sets Paint and always redraws, even when the value is unchanged and the Paint setter
		/// skipped it.
		/// </summary>
		public void ChangePaint(PaintSet state)
		{
			Paint = state;
			SetRectPath();
		}
       
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Rect Shape을 그리기 위한 함수
		/// EndPoint가 마우스 이동(MouseMove)에 의해서 변경 
		/// , LeftBottomPoint와 TopRightPoint는 EndPoint를 이용해 만들어짐
		/// </summary>
		/// <param name="pt"></param>
		/// <param name="bAxisLocked"></param>
		/// <param name="bShiftKeyPressed"></param>
		public override void OnCreatingMouseMove(Point pt, bool bAxisLocked, bool bShiftKeyPressed)
		{
			// With Shift held, EndPoint becomes the point GetSquareEndPoint returns; otherwise it
			// is the mouse point. The two remaining corners are then taken from the StartPoint and
			// EndPoint coordinates.
			EndPoint = bShiftKeyPressed ? GetSquareEndPoint(StartPoint, pt) : pt;
			LeftBottomPoint = new Point(StartPoint.X, EndPoint.Y);
			TopRightPoint = new Point(EndPoint.X, StartPoint.Y);

			// Rebuilt in the index order that UpdateControl and OnMoveCtrlPoint expect.
			PointSet = new List<Point> { StartPoint, LeftBottomPoint, EndPoint, TopRightPoint };
		}

		public override void OnMoveCtrlPoint(Point pt, double dx, double dy)
		{
			// pt is the corner being dragged. MathSet.getNearPoint picks a point from PointSet
			// near pt, and that point is moved by dx and dy.
			IPath path = this;
			Point movedPoint = MathSet.getNearPoint(path.PointSet, pt);
			movedPoint.X += dx;
			movedPoint.Y += dy;

			// The loop finds the entry exactly equal to pt and replaces it with the moved point.
			// The index math below assumes a match was found.
			int i = 0;
			//첫번째에서는 단순하게 좌표 이동
			for (i = 0; i < PointSet.Count; i++)
			{
				if (pt.Equals(PointSet[i]))
				{
					PointSet[i] = movedPoint;
					break;
				}
			}
			//첫 좌표 +1 은 뒤쪽 이웃좌표
			int frontPos = (i + 1) % path.PointSet.Count();
			//첫 좌표 -1은 앞쪽 이웃좌표에 의한 수정
			int backPos = (i + path.PointSet.Count() - 1) % path.PointSet.Count();
			// With four corners, the opposite corner is two steps away. Example: i=0 gives
			// frontPos 1, backPos 3 and oppositePos 2.
			int oppositePos = (i + path.PointSet.Count() / 2) % path.PointSet.Count();

			double distance = MathSet.DistanceTo(path.PointSet[oppositePos], path.PointSet[i]);

			// The moved corner's offset from the opposite corner is projected onto the direction
			// toward each neighbour, and that neighbour is moved to match, so the sides stay at
			// right angles. Example: corners (0,0),(0,5),(10,5),(10,0) with corner 0 moved to
			// (-2,-1). The offset is (-12,-6). Direction (0,-1) gives 6, so corner 3 moves to
			// (10,-1). Direction (-1,0) gives 12, so corner 1 moves to (-2,5).
			var directionvectorI = MathSet.GetNormVectorBetween(path.PointSet[oppositePos], path.PointSet[backPos]);

			double value = MathSet.DotProduct(directionvectorI.X, directionvectorI.Y
			 , path.PointSet[i].X - path.PointSet[oppositePos].X, path.PointSet[i].Y - path.PointSet[oppositePos].Y);
			path.PointSet[backPos] = new Point(path.PointSet[oppositePos].X + directionvectorI.X * value
			 , path.PointSet[oppositePos].Y + directionvectorI.Y * value);

			var directionvectorI1 = MathSet.GetNormVectorBetween(path.PointSet[oppositePos], path.PointSet[frontPos]);
			value = MathSet.DotProduct(directionvectorI1.X, directionvectorI1.Y
			 , path.PointSet[i].X - path.PointSet[oppositePos].X, path.PointSet[i].Y - path.PointSet[oppositePos].Y);
			path.PointSet[frontPos] = new Point(path.PointSet[oppositePos].X + directionvectorI1.X * value
			 , path.PointSet[oppositePos].Y + directionvectorI1.Y * value);

			// Pushes the edited list into the corner properties, which redraws the path.
			UpdateControl();
		}

		public override Rect ItemRect
		{
			// Built from StartPoint and EndPoint only, in whichever order they lie. Example: start
			// (10,5) and end (0,0) give the rect from (0,0) to (10,5).
			get
			{
				double left = Math.Min(this.StartPoint.X, this.EndPoint.X);
				double top = Math.Min(this.StartPoint.Y, this.EndPoint.Y);
				double right = Math.Max(this.StartPoint.X, this.EndPoint.X);
				double bottom = Math.Max(this.StartPoint.Y, this.EndPoint.Y);
				return new Rect(new Point(left, top), new Point(right, bottom));
			}
		}

		/// <summary>
		/// 게시물 등록을 위해 도형의 정보를 string 형태로 만들어 줌
		/// </summary>
		/// <returns>게시물 등록을 위한 string</returns>
		public override string Serialize()
		{
			using (S_RectControl obj = new S_RectControl())
			{
				// The transform is always written as "0|0".
				obj.TransformPoint = "0|0";
				obj.SizeSet = string.Format("{0}", LineSize);
				obj.PaintState = Paint;
				obj.PointSet = PointSet;
				obj.StrokeColor = StrokeColor.Color.ToString();
				// Written only when non-null. Because SetRectPath sets FillColor to null after
				// every rebuild, the fill colour is usually left out.
				if (FillColor != null)
				{
					obj.FillColor = FillColor.Color.ToString();
				}

				obj.StartPoint = StartPoint;
				obj.UserID = UserID;
				obj.EndPoint = EndPoint;
				obj.LB = LeftBottomPoint;
				obj.TR = TopRightPoint;
				obj.Angle = CommentAngle;

                obj.DashSize = DashSize;

				obj.Opac = Opacity;
			

				obj.Name = GetType().Name;
				obj.Memo = Memo;
				// The "|DZ|" prefix is put in front of the compressed JSON text.
				return "|DZ|" + JsonSerializerHelper.CompressString(JsonSerializerHelper.JsonSerialize(obj));
			}
		}

		/// <summary>
		/// 게시물 조회할 때 string으로 받은 정보로 객체 생성해 줌
		/// </summary>
		/// <param name="str">게시물 조회의 결과로 가져온 string</param>
		/// <returns>RectangleControl</returns>
		public static RectangleControl FromString(string str, SolidColorBrush brush, string sProjectNo)
		{
			// Parses str directly as JSON. The stroke brush comes from the brush argument, not
			// from stored data, and FillColor is not restored.
			using (S_RectControl deObj = JsonSerializerHelper.JsonDeserialize<S_RectControl>(str))
			{
				// If SizeSet splits into no tokens, First() throws InvalidOperationException.
				string[] sizes = deObj.SizeSet.Split(delimiterChars2, StringSplitOptions.RemoveEmptyEntries);

				// These values are set before any template exists, so the callbacks only store
				// them; OnApplyTemplate later draws the shape from them.
				return new RectangleControl
				{
					LineSize = Convert.ToDouble(sizes.First())
                    , Paint = deObj.PaintState
					, StartPoint = deObj.StartPoint
					, EndPoint = deObj.EndPoint
					, CommentAngle = deObj.Angle
                    , StrokeColor = brush
                    , DashSize = deObj.DashSize                 
					, Opacity = deObj.Opac               
					, LeftBottomPoint = deObj.LB
					, TopRightPoint = deObj.TR
					, PointSet = deObj.PointSet
					, UserID = deObj.UserID
					, Memo = deObj.Memo
				};
			}
		}
        #region " IDisposable Support "
        /// <summary>
        /// 소멸자
        /// </summary>	
        public void Dispose()
        {
            // Only drops the template Path reference; after this, property changes no longer
            // redraw.
            Base_RectPath = null;
        }
        #endregion
    }
}
