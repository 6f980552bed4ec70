/*
 * Implements a WPF text markup control that shows an editable TextBox while editing and a
 * read-only TextBlock otherwise, and draws a plain fill, a rectangle or a cloud outline behind the
 * text. The outline is sized from whichever of the two parts last changed size. Once the template
 * is applied, size, text and style changes flow into DrawingCloud, which builds PathData and
 * PathDataInner from BoxWidth and BoxHeight using the static geometry builders. Focus events
 * switch IsEditingMode, commit Text and copy the current state into the OverView properties.
 * Serialize and FromString convert the control to and from a compressed JSON S_TextControl record,
 * with sizes and font settings packed into delimited strings and lists.
 */
using MarkupToPDF.Controls.Common;
using MarkupToPDF.Serialize.Core;
using MarkupToPDF.Serialize.S_Control;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace MarkupToPDF.Controls.Text
{
    /// <summary>
    /// Template parts are found by name in OnApplyTemplate. Until then the Base_ fields are null,
    /// and most change callbacks do nothing because each checks one of those fields first.
    /// </summary>
    public class TextControl : MarkupToPDF.Common.CommentUserInfo, IDisposable, INotifyPropertyChanged, IMarkupControlData, IMarkupCommonData, IPath, ITextControl
    {
        #region Param_Default
        /// <summary>
        /// Names of the elements the control template must supply. OnApplyTemplate looks each one
        /// up with GetTemplateChild and casts it with as, so a missing or wrongly typed part leaves
        /// the matching field null.
        /// </summary>
        private const string PART_Grid = "PART_Grid";
        private const string PART_Border = "PART_Border";
        private const string PART_TextBox = "PART_TextBox";
        private const string PART_TextPath = "PART_TextPath";
        private const string PART_TextBlock = "PART_TextBlock";
        private const string PART_Canvas = "PART_TextControlCanvas";
        private const string PART_BaseTextbox_Caret = "Caret";

        /// <summary>
        /// Ratio of arc radius to chord length in GenerateLineWithCloud. At 0.8, an arc over a
        /// chord of length L has radius 0.8L, which is more than the L/2 a semicircle needs, so
        /// each bump is a shallow arc rather than a half circle.
        /// </summary>
        private const double _CloudArcDepth = 0.8;

        #endregion

        #region PathParam

        // 마커 타입 설정
        public static readonly DependencyProperty ControlTypeProperty = DependencyProperty.Register("ControlType",
            typeof(ControlType), typeof(TextControl), new FrameworkPropertyMetadata(Common.ControlType.TextControl));

        // 마커 타입 설정 No
        public static readonly DependencyProperty ControlType_NoProperty = DependencyProperty.Register("ControlType_No",
            typeof(int), typeof(TextControl), new FrameworkPropertyMetadata(0));

        // 마커 셀럭트
        public static readonly DependencyProperty IsSelectedProperty = DependencyProperty.Register("IsSelected",
            typeof(bool), typeof(TextControl), new FrameworkPropertyMetadata(false, IsSelectedChanged));

        public static readonly DependencyProperty PathGeometryProperty = DependencyProperty.Register("PathGeometry", typeof(PathGeometry), typeof(TextControl), new PropertyMetadata(null, SetPathGeometryChanged));

        // 텍스트 내용
        public static readonly DependencyProperty TextProperty = DependencyProperty.Register("Text", typeof(string), typeof(TextControl), new PropertyMetadata(null));

        /// <summary>
        /// Holds the copy of Text taken by ApplyOverViewData, which is also the value used to
        /// restore Text when Text is empty.
        /// </summary>
        public static readonly DependencyProperty OverViewTextProperty = DependencyProperty.Register("OverViewText", typeof(string), typeof(TextControl), new PropertyMetadata(null, new PropertyChangedCallback(TextChanged)));

        // 유저아이디
        public static readonly DependencyProperty UserIDProperty = DependencyProperty.Register("UserID", typeof(string), typeof(TextControl), new PropertyMetadata(null));

        //마커 외각 색상
        public static readonly DependencyProperty StrokeColorProperty = DependencyProperty.Register("StrokeColor", typeof(SolidColorBrush), typeof(TextControl), new PropertyMetadata(new SolidColorBrush(Colors.Red)));

        /// <summary>
        /// IsHighLight, LineSize, StartPoint, EndPoint, TextSize, Paint and OverViewPaint all share
        /// PointValueChanged. Changing any of them after the template is applied recolours the
        /// background and redraws the outline.
        /// </summary>
        public static readonly DependencyProperty IsHighlightProperty = DependencyProperty.Register("IsHighLight", typeof(bool), typeof(TextControl), new PropertyMetadata(false, new PropertyChangedCallback(PointValueChanged)));

        // 배경색상
        public static readonly DependencyProperty BackColorProperty = DependencyProperty.Register("BackColor", typeof(SolidColorBrush), typeof(TextControl), new PropertyMetadata(new SolidColorBrush(Colors.White)));

        public static readonly DependencyProperty BackInnerColorProperty = DependencyProperty.Register("BackInnerColor", typeof(SolidColorBrush), typeof(TextControl), new PropertyMetadata(new SolidColorBrush(Colors.White)));

        // 언더라인
        public static readonly DependencyProperty UnderLineProperty = DependencyProperty.Register("UnderLine", typeof(TextDecorationCollection), typeof(TextControl), new PropertyMetadata(null));

        // 선 두께
        public static readonly DependencyProperty LineSizeProperty = DependencyProperty.Register("LineSize", typeof(Thickness), typeof(TextControl), new PropertyMetadata(new Thickness(4.0), new PropertyChangedCallback(PointValueChanged)));

        public static readonly DependencyProperty PointSetProperty = DependencyProperty.Register("PointSet", typeof(List<Point>), typeof(TextControl), new PropertyMetadata(new List<Point>()));

        // 구름형태로 변할 데이터
        public static readonly DependencyProperty PathDataProperty = DependencyProperty.Register("PathData", typeof(Geometry), typeof(TextControl));
        /// <summary>
        /// PathDataInner is the filled shape behind the text, and OverViewPathData is the copy
        /// taken by ApplyOverViewData. None of the three geometry properties has a change callback,
        /// so setting one only stores it and raises PropertyChanged through the CLR setter.
        /// </summary>
        public static readonly DependencyProperty PathDataInnerProperty = DependencyProperty.Register("PathDataInner", typeof(Geometry), typeof(TextControl));
        public static readonly DependencyProperty OverViewPathDataProperty = DependencyProperty.Register("OverViewPathData", typeof(Geometry), typeof(TextControl));

        // 텍스트 스타일
        public static readonly DependencyProperty TextStyleProperty = DependencyProperty.Register("TextStyle", typeof(FontStyle), typeof(TextControl), new PropertyMetadata(FontStyles.Normal));
        public static readonly DependencyProperty TextFamilyProperty = DependencyProperty.Register("TextFamily", typeof(FontFamily), typeof(TextControl), new PropertyMetadata(new FontFamily("Arial")));
        public static readonly DependencyProperty TextWeightProperty = DependencyProperty.Register("TextWeight", typeof(FontWeight), typeof(TextControl), new PropertyMetadata(FontWeights.Normal));

        // 포인터 중심 x,y
        public static readonly DependencyProperty CenterXProperty = DependencyProperty.Register("CenterX", typeof(double), typeof(TextControl), new PropertyMetadata(0.0, OnCenterXYChanged));

        public static readonly DependencyProperty CenterYProperty = DependencyProperty.Register("CenterY", typeof(double), typeof(TextControl), new PropertyMetadata(0.0, OnCenterXYChanged));

        // 캔버스 x,y 설정
        public static readonly DependencyProperty CanvasXProperty = DependencyProperty.Register("CanvasX", typeof(double), typeof(TextControl), new PropertyMetadata(0.0, OnSetCansvasChanged));

        /// <summary>
        /// CanvasX and CanvasY both route to OnSetCansvasChanged, which moves the control on its
        /// parent Canvas, so these two values are the control's placement.
        /// </summary>
        public static readonly DependencyProperty CanvasYProperty = DependencyProperty.Register("CanvasY", typeof(double), typeof(TextControl), new PropertyMetadata(0.0, OnSetCansvasChanged));

        public static readonly DependencyProperty StartPointProperty = DependencyProperty.Register("StartPoint", typeof(Point), typeof(TextControl), new PropertyMetadata(new Point(0, 0), new PropertyChangedCallback(PointValueChanged)));

        public static readonly DependencyProperty EndPointProperty = DependencyProperty.Register("EndPoint", typeof(Point), typeof(TextControl), new PropertyMetadata(new Point(100, 100), new PropertyChangedCallback(PointValueChanged)));

        // 마커 사이즈
        public static readonly DependencyProperty TextSizeProperty = DependencyProperty.Register("TextSize", typeof(double), typeof(TextControl), new PropertyMetadata(30.0, new PropertyChangedCallback(PointValueChanged)));

        public static readonly DependencyProperty PaintProperty = DependencyProperty.Register("Paint", typeof(PaintSet), typeof(TextControl), new PropertyMetadata(PaintSet.None, new PropertyChangedCallback(PointValueChanged)));

        public static readonly DependencyProperty OverViewPaintProperty = DependencyProperty.Register("OverViewPaint", typeof(PaintSet), typeof(TextControl), new PropertyMetadata(PaintSet.None, new PropertyChangedCallback(PointValueChanged)));

        /// <summary>
        /// Registered under the name Angle but exposed through the CommentAngle property, so
        /// bindings and PropertyChanged listeners must use the name Angle.
        /// </summary>
        public static readonly DependencyProperty AngleProperty = DependencyProperty.Register("Angle", typeof(double), typeof(TextControl), new PropertyMetadata(0.0, new PropertyChangedCallback(AngleValueChanged)));

        /// <summary>
        /// Defaults to true. A change after the template is applied calls EditingMode or
        /// UnEditingMode through OnIsEditingChanged.
        /// </summary>
        public static readonly DependencyProperty EnableEditingProperty = DependencyProperty.Register("EnableEditing", typeof(bool), typeof(TextControl), new PropertyMetadata(true, new PropertyChangedCallback(OnIsEditingChanged)));

        /// <summary>
        /// TextBox 보이는 현상
        /// </summary>
        public static readonly DependencyProperty TextBoxVisibilityProperty = DependencyProperty.Register(nameof(TextBoxVisibility), typeof(Visibility),
            typeof(TextControl), new PropertyMetadata(Visibility.Visible, OnTextBoxVisibilityChanged));
        /// <summary>
        /// TextBlock 보이는 현상
        /// </summary>
        public static readonly DependencyProperty TextBlockVisibilityProperty = DependencyProperty.Register(nameof(TextBlockVisibility), typeof(Visibility),
            typeof(TextControl), new PropertyMetadata(Visibility.Collapsed, OnTextBlockVisibilityChanged));

        #endregion

        #region Param_Public
        // Path (화살표 + 텍스트박스)
        public Path Base_TextPath = null;
        /// <summary>
        /// These part references, like Base_TextPath above, stay null until OnApplyTemplate runs.
        /// Dispose sets five of them back to null.
        /// </summary>
        public Grid Base_Grid = null;
        public Border Base_Border = null;
        public Canvas Base_Canvas = null;
        public TextBlock Base_TextBlock = null;
        public TextBox Base_TextBox = null;
        /// <summary>
        /// Border drawn as the visible caret. The TextBox's own caret is made transparent, and
        /// MoveCustomCaret places this border at the caret's character position.
        /// </summary>
        public Border BaseTextbox_Caret = null;

        public RotateTransform _rotation = null;
        public TranslateTransform _translation = null;
        public ScaleTransform _scale = null;
        #endregion

        public event PropertyChangedEventHandler PropertyChanged;

        #region Method_Contorl
        /// <summary>
        /// Stores selection in a dependency property and raises PropertyChanged on every set, even
        /// when the value is unchanged.
        /// </summary>
        public override bool IsSelected
        {
            get { return (bool)GetValue(IsSelectedProperty); }
            set
            {
                SetValue(IsSelectedProperty, value);
                OnPropertyChanged(nameof(IsSelected));
            }
        }


        public TextControl()
        {
        }

        /// <summary>
        /// Makes WPF look up the default style keyed by TextControl; that style supplies the
        /// template whose named parts OnApplyTemplate reads.
        /// </summary>
        static TextControl()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(TextControl), new FrameworkPropertyMetadata(typeof(TextControl)));
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // The lines below dereference Base_TextBox, Base_TextBlock and BaseTextbox_Caret
            // directly, so the template must provide these parts with matching types or
            // OnApplyTemplate throws.
            this.Base_TextPath = GetTemplateChild(PART_TextPath) as Path;
            this.Base_TextBox = GetTemplateChild(PART_TextBox) as TextBox;
            this.Base_TextBlock = GetTemplateChild(PART_TextBlock) as TextBlock;

            this.Base_Grid = GetTemplateChild(PART_Grid) as Grid;
            this.Base_Border = GetTemplateChild(PART_Border) as Border;
            this.Base_Canvas = GetTemplateChild(PART_Canvas) as Canvas;
            this.BaseTextbox_Caret = GetTemplateChild(PART_BaseTextbox_Caret) as Border;

            // Copies the stored Text into the box and places the caret after the last character,
            // so editing resumes at the end of the text.
            Base_TextBox.Text = this.Text;
            Base_TextBox.CaretIndex = Base_TextBox.Text.Length;

            // Hides the native caret so that only the Caret border marks where typing goes.
            Base_TextBox.CaretBrush = new SolidColorBrush(Colors.Transparent);
            // Builds the TextBox's visual tree before MoveCustomCaret asks it for character
            // positions.
            Base_TextBox.ApplyTemplate();

            MoveCustomCaret();
            Base_TextBox.SizeChanged += Base_TextBox_SizeChanged;
            Base_TextBox.TextChanged += Base_TextBox_TextChanged;

            Base_TextBlock.SizeChanged += Base_TextBlock_SizeChanged;
            Base_TextBox.GotFocus += Base_TextBox_GotFocus;
            Base_TextBox.LostFocus += Base_TextBox_LostFocus;

            // Keyboard, mouse and typing all change the selection, so this handler keeps the
            // custom caret aligned with the real caret index.
            this.Base_TextBox.SelectionChanged += (sender, e) => MoveCustomCaret();

            // Applies the background colours and line thickness, then draws the outline from the
            // BoxWidth and BoxHeight known so far. The SizeChanged handlers redraw once layout
            // measures the text.
            SetText();
            DrawingCloud();
        }

        /// <summary>
        /// Sets the font on both template parts when they exist and on the control itself. It also
        /// stores the font in TextFamily, so Serialize writes the same family.
        /// </summary>
        public void SetFontFamily(FontFamily fontFamily)
        {
            if (this.Base_TextBlock != null)
            {
                this.Base_TextBlock.FontFamily = fontFamily;
            }
            if (this.Base_TextBox != null)
            {
                this.Base_TextBox.FontFamily = fontFamily;
            }
            this.FontFamily = fontFamily;
            this.TextFamily = fontFamily;
        }


        public void MoveCustomCaret()
        {
            // When the box has no layout yet, GetRectFromCharacterIndex returns an empty rect with
            // infinite coordinates. Each coordinate is checked separately, so a finite one is
            // still applied.
            Point p = Base_TextBox.GetRectFromCharacterIndex(Base_TextBox.CaretIndex).Location;
            if (!double.IsInfinity(p.X))
            {
                Canvas.SetLeft(BaseTextbox_Caret, p.X);
            }
            if (!double.IsInfinity(p.Y))
            {
                Canvas.SetTop(BaseTextbox_Caret, p.Y);
            }
        }

        /// <summary>
        /// Copies the live values into the OverView properties. Text is handled in both directions:
        /// an empty Text is restored from OverViewText, and any other Text is copied into
        /// OverViewText. For example, Text "A" sets OverViewText to "A"; clearing the box and
        /// losing focus then sets Text back to "A". A null Text is not the empty string, so null is
        /// copied into OverViewText.
        /// </summary>
        public override void ApplyOverViewData()
        {
            this.OverViewPathData = this.PathData;
            if (this.Text == "") this.Text = this.OverViewText;else this.OverViewText = this.Text;
            this.OverViewPaint = this.Paint;
        }
        #endregion

        #region Event_ParamChanged
        /// <summary>
        /// The TextBox and the TextBlock both feed BoxWidth and BoxHeight, so the outline follows
        /// whichever of them was resized last.
        /// </summary>
        private void Base_TextBox_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            this.BoxWidth = e.NewSize.Width;
            this.BoxHeight = e.NewSize.Height;
            DrawingCloud();

        }

        private void Base_TextBlock_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            this.BoxWidth = e.NewSize.Width;
            this.BoxHeight = e.NewSize.Height;
            DrawingCloud();
        }

        /// <summary>
        /// While the box has focus, its text is copied into Text. Outside editing mode, changes to
        /// the box only trigger a redraw.
        /// </summary>
        private void Base_TextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (IsEditingMode)
            {
                // If the box text contains this marker sequence, the box is reset to the last
                // stored Text, so the edit that introduced it is discarded.
                if (this.Base_TextBox.Text.Contains("|OR||DZ|"))
                {
                    this.Base_TextBox.Text = this.Text;
                }
                this.Text = this.Base_TextBox.Text;
            }
            // Redraws after every text change, whether or not editing mode is on.
            DrawingCloud();
        }

        /// <summary>
        /// TextBox 포커스 에드
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Base_TextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            // Focus makes the custom caret visible and turns on IsEditingMode, which lets
            // Base_TextBox_TextChanged copy edits into Text.
            BaseTextbox_Caret.Visibility = Visibility.Visible;
            this.IsEditingMode = true;
        }
        /// <summary>
        /// TextBox 포커스 로즈
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Base_TextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            // Commits the box text before leaving editing mode. ApplyOverViewData then reads Text,
            // so this order decides what the OverView copy holds.
            this.Text = Base_TextBox.Text;
            BaseTextbox_Caret.Visibility = Visibility.Collapsed;
            this.IsEditingMode = false;
            ApplyOverViewData();
        }

        #endregion;

        #region Method_EditingMode
        /// <summary>
        /// Shows the TextBox and custom caret and hides the TextBlock; UnEditingMode below does the
        /// reverse. Both copy UnderLine to the TextBlock only when UnderLine is non-null.
        /// </summary>
        public void EditingMode()
        {
            this.TextBoxVisibility = Visibility.Visible;
            this.TextBlockVisibility = Visibility.Collapsed;
            BaseTextbox_Caret.Visibility = Visibility.Visible;
            if (UnderLine != null) Base_TextBlock.TextDecorations = UnderLine;
        }
        public void UnEditingMode()
        {
            this.TextBoxVisibility = Visibility.Collapsed;
            this.TextBlockVisibility = Visibility.Visible;
            BaseTextbox_Caret.Visibility = Visibility.Collapsed;
            if (UnderLine != null) Base_TextBlock.TextDecorations = UnderLine;
        }

        /// <summary>
        /// Chooses the background brushes from IsHighLight and takes the outline thickness from the
        /// left side of LineSize.
        /// </summary>
        public void SetText()
        {
            if (IsHighLight)
            {
                // The inner fill alpha is 255 * 0.6 = 153. The outer alpha is 255 * 0.10 = 25.5,
                // which Convert.ToByte rounds to 26. The non-highlight branch uses the same two
                // alphas with white instead of yellow.
                BackInnerColor = new SolidColorBrush(
                                System.Windows.Media.Color.FromArgb(
                                    Convert.ToByte(255 * 0.6),
                                    Colors.Yellow.R, Colors.Yellow.G, Colors.Yellow.B));

                BackColor = new SolidColorBrush(
                                System.Windows.Media.Color.FromArgb(
                                    Convert.ToByte(255 * 0.10),
                                    Colors.Yellow.R, Colors.Yellow.G, Colors.Yellow.B));
            }
            else
            {
                BackInnerColor = new SolidColorBrush(
                                System.Windows.Media.Color.FromArgb(
                                    Convert.ToByte(255 * 0.6),
                                    Colors.White.R, Colors.White.G, Colors.White.B));

                BackColor = new SolidColorBrush(
                                System.Windows.Media.Color.FromArgb(
                                    Convert.ToByte(255 * 0.10),
                                    Colors.White.R, Colors.White.G, Colors.White.B));
            }

            // Only the Left component of LineSize becomes the stroke thickness. Base_TextPath is
            // null before the template is applied.
            if (Base_TextPath != null)
            {
                Base_TextPath.StrokeThickness = this.LineSize.Left;
            }
        }

        /// <summary>
        /// Rebuilds the outline geometry from BoxWidth, BoxHeight and the style chosen by
        /// ControlType_No. Nothing happens until Base_TextPath exists, and values other than 0, 1
        /// and 2 leave the current geometry in place.
        /// </summary>
        public void DrawingCloud()
        {
            // Corners of the box in the order (0,0), (0,H), (W+2,H), (W+2,0). For a 100 by 40 box
            // this gives (0,0), (0,40), (102,40), (102,0), with the outline reaching 2 units past
            // the measured width.
            List<Point> pData = new List<Point>();
            pData.Add(new Point(0, 0));
            pData.Add(new Point(0, 0 + BoxHeight + 0));
            pData.Add(new Point(0 + BoxWidth + 2, 0 + BoxHeight + 0));
            pData.Add(new Point(0 + BoxWidth + 2, 0));

            if (Base_TextPath != null)
            {
                switch (this.ControlType_No)
                {
                    // Plain text: PathData becomes an empty geometry, so only the filled inner
                    // rectangle shows.
                    case 0: //Type : TextControl
                        this.PathData = new PathGeometry();
                        this.PathDataInner = GenerateInner(pData);
                        break;
                    // Rectangle: a closed, unfilled outline around the same corners as the fill.
                    case 1: //Type : Rect
                        this.PathData = Generate_Rect(pData);
                        List<Point> pData2 = new List<Point>();
                        pData2.Add(new Point(0, 0));
                        pData2.Add(new Point(0, 0 + BoxHeight + 0));
                        pData2.Add(new Point(0 + BoxWidth + 10, 0 + BoxHeight + 0));
                        pData2.Add(new Point(0 + BoxWidth + 10, 0));
                        this.PathDataInner = GenerateInner(pData);
                        break;
                    // Cloud: each side of the box is replaced by a chain of arcs built by
                    // Generate.
                    case 2: //Type : Cloud
                        this.PathData = Generate(pData);
                        this.PathDataInner = GenerateInner(pData);
                        break;
                }
            }
        }
        #endregion

        #region Method_Dispose
        public void Dispose()
        {
            this.Base_Border = null;
            this.Base_Canvas = null; 
            this.Base_Grid = null;
            this.Base_TextBlock = null;
            this.Base_TextBox = null;
        }
        #endregion
        #region Method_Draw_Function
        /// <summary>
        /// Takes the first two entries of PointSet as StartPoint and EndPoint; with fewer than two
        /// points nothing changes. Both assignments go through PointValueChanged, so a redraw
        /// follows once the template is applied.
        /// </summary>
        public override void UpdateControl()
        {
            if (this.PointSet.Count > 1)
            {
                StartPoint = new Point(PointSet[0].X, PointSet[0].Y);
                EndPoint = new Point(PointSet[1].X, PointSet[1].Y);
            }
        }

        /// <summary>
        /// 텍스트박스의 기본 구름
        /// </summary>
        /// <param name="pData">닫힌 도면 좌표</param>
        /// <returns></returns>
        public static PathGeometry Generate_Rect(List<Point> pData)
        {
            // The polyline lists pData[0] again as its first point. IsClosed adds the edge from
            // the last point back to the start, so four corners give a complete rectangle.
            PathFigure pathFigure = new PathFigure();

            //라인의 시작점
            pathFigure.StartPoint = pData[0];

            // 이전의 라인에서 끝난 점과 이어짐!
            PolyLineSegment polyLineSegment = new PolyLineSegment(pData, true);

            // 패스정보 추가
            pathFigure.Segments.Add(polyLineSegment);
            PathGeometry geometry = new PathGeometry();
            geometry.Figures = new PathFigureCollection();

            // 닫힌도면이므로 True
            pathFigure.IsClosed = true;

            // 색상처리
            pathFigure.IsFilled = false;

            // 저장
            geometry.Figures.Add(pathFigure);

            return geometry;
        }
        /// <summary>
        /// Builds one open but filled figure per polygon edge, and the modulo wraps the last point
        /// back to the first, so four corners give four arc chains. The sign of MathSet.AreaOf
        /// picks one sweep direction that is passed to every edge, so all edges curve the same way
        /// relative to the winding.
        /// </summary>
        public static PathGeometry Generate(List<Point> pData)
        {
            PathGeometry geometry = new PathGeometry();

            // 닫힌도형 검사 조건문
            int length = pData.Count;

            // 닫힌도형이면서 ( 고른 원) 계산
            double totalArea = MarkupToPDF.Controls.Common.MathSet.AreaOf(pData);

            // 시계 or 반시계 방향 판단 우선 절대값으로 진행
            bool reverse = (totalArea > 0);

            // 닫힌도면 계산
            for (int i = 0; i < length; i++)
            {
                // Control 좌표에 따라 GenerateLineWithCloud 구름형태 계산
                PathFigure pathFigure = GenerateLineWithCloud(pData[(i) % length], pData[(i + 1) % length], 20, reverse);
                pathFigure.IsClosed = false;
                pathFigure.IsFilled = true;
                geometry.Figures.Add(pathFigure);
            }
            return geometry;
        }
        /// <summary>
        /// Builds a single closed polygon through pData. Unlike Generate_Rect, the figure is
        /// filled, so it paints the background behind the text.
        /// </summary>
        public static PathGeometry GenerateInner(List<Point> pData)
        {
            PathGeometry geometry = new PathGeometry();

            // 닫힌도형 검사 조건문
            int length = pData.Count;
            // 닫힌도형이면서 ( 고른 원) 계산
            double totalArea = MarkupToPDF.Controls.Common.MathSet.AreaOf(pData);

            // 시계 or 반시계 방향 판단 우선 절대값으로 진행
            bool reverse = (totalArea > 0);

            int count = pData.Count;
            PathFigure pathFigure = new PathFigure();
            //라인의 시작점
            pathFigure.StartPoint = pData[0];
            // 이전의 라인에서 끝난 점과 이어짐!
            PolyLineSegment polyLineSegment = new PolyLineSegment(pData, true);
            // 패스정보 추가
            pathFigure.Segments.Add(polyLineSegment);
            // 닫힌도면이므로 True
            pathFigure.IsClosed = true;
            // 색상처리
            pathFigure.IsFilled = true;

            geometry.Figures.Add(pathFigure);
            return geometry;
        }
        // 구름형태로 변화시키기
        public static PathFigure GenerateLineWithCloud(Point p1, Point p2, double _arcLength, bool reverse)
        {
            // Divides the segment p1 to p2 into steps of _arcLength and joins them with circular
            // arcs. Example: for p1 (0,0), p2 (100,0) and length 20, dist is 100 and n is 5. The
            // loop adds arcs ending at (20,0), (40,0) and (60,0). The final arc then covers the
            // remaining 40 units to (100,0) with radius 32.
            PathFigure pathFigure = new PathFigure();

            // 구름 크기
            double arcLength = _arcLength;

            // 직선에 대한 수학적 계산
            double dx = p2.X - p1.X;
            double dy = p2.Y - p1.Y;
            double dist = MarkupToPDF.Controls.Common.MathSet.DistanceTo(p1, p2);

            // Angle of the segment, folded into the range 0 to 90 degrees by the absolute values.
            // It only sets each arc's RotationAngle, which has no visible effect because every arc
            // uses equal radii.
            double angle = Math.Atan2(Math.Abs(dy), Math.Abs(dx)) * 180 / Math.PI;

            Point lastPoint = new Point(p1.X, p1.Y);
            double n = dist / _arcLength;

            // dx and dy become the unit direction from p1 to p2, so i * dx * arcLength lands
            // exactly i steps of arcLength along the line.
            dx /= dist;
            dy /= dist;


            pathFigure.StartPoint = p1;

            double i = 1;
            // Stops one chord short of n so the closing arc below never has a chord shorter than
            // zero. Each arc's radius is arcLength * _CloudArcDepth, for example 20 * 0.8 = 16.
            for (i = 1; i < n - 1; i++)
            {
                ArcSegment arcSegment = new ArcSegment();
                arcSegment.Size = new Size(arcLength * _CloudArcDepth, arcLength * _CloudArcDepth);
                arcSegment.Point = new Point(p1.X + i * dx * arcLength, p1.Y + i * dy * arcLength);
                lastPoint = arcSegment.Point;
                arcSegment.RotationAngle = angle + 90;
                // ArcSegment sweeps counterclockwise by default; reverse switches to clockwise, so
                // the bumps bulge to the other side of the line.
                if (reverse)
                    arcSegment.SweepDirection =
                            System.Windows.Media.SweepDirection.Clockwise;
                pathFigure.Segments.Add(arcSegment);
            }
            if (n > i || n > 0)
            {
                // The closing arc uses the leftover distance as its chord, so its radius is 0.8
                // times that distance and it ends exactly on p2, whatever fraction n has.
                arcLength = MarkupToPDF.Controls.Common.MathSet.DistanceTo(lastPoint, p2);
                ArcSegment arcSegment = new ArcSegment();
                arcSegment.Size = new Size(arcLength * _CloudArcDepth, arcLength * _CloudArcDepth);
                arcSegment.Point = new Point(p2.X, p2.Y);
                arcSegment.RotationAngle = angle;
                if (reverse) arcSegment.SweepDirection = System.Windows.Media.SweepDirection.Clockwise;
                pathFigure.Segments.Add(arcSegment);
            }
            return pathFigure;
        }
        #endregion
        #region Method_Param

        /// <summary>
        /// Setters in this region compare before calling SetValue, so assigning an equal value
        /// neither stores it nor raises PropertyChanged. Brushes compare by reference, so a new
        /// brush of the same colour still counts as a change. This setter raises no PropertyChanged
        /// even when the value changes.
        /// </summary>
        public override SolidColorBrush StrokeColor
        {
            get { return (SolidColorBrush)GetValue(StrokeColorProperty); }
            set
            {
                if (StrokeColor != value)
                {
                    SetValue(StrokeColorProperty, value);
                }
            }
        }
        public bool EnableEditing
        {
            get { return (bool)GetValue(EnableEditingProperty); }
            set
            {
                if (EnableEditing != value)
                {
                    SetValue(EnableEditingProperty, value);
                    OnPropertyChanged(nameof(EnableEditing));
                }
            }
        }

        public Thickness LineSize
        {
            get { return (Thickness)GetValue(LineSizeProperty); }
            set
            {
                if (LineSize != value)
                {
                    SetValue(LineSizeProperty, value);
                    OnPropertyChanged(nameof(LineSize));
                }
            }
        }

        public override ControlType ControlType
        {
            get { return (ControlType)GetValue(ControlTypeProperty); }
            set
            {
                SetValue(ControlTypeProperty, value);
            }
        }

        /// <summary>
        /// Selects the outline style in DrawingCloud (0 plain, 1 rectangle, 2 cloud). It has no
        /// change callback, so a new value takes effect only at the next redraw triggered by size,
        /// text or PointValueChanged.
        /// </summary>
        public int ControlType_No
        {
            get { return (int)GetValue(ControlType_NoProperty); }
            set
            {
                SetValue(ControlType_NoProperty, value);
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
                    OnPropertyChanged(nameof(UserID));
                }
            }
        }
        public double CenterX
        {
            get { return (double)GetValue(CenterXProperty); }
            set
            {
                SetValue(CenterXProperty, value);
                OnPropertyChanged(nameof(CenterX));
            }
        }

        public double CenterY
        {
            get { return (double)GetValue(CenterYProperty); }
            set
            {
                SetValue(CenterYProperty, value);
                OnPropertyChanged(nameof(CenterY));
            }
        }

        /// <summary>
        /// Text is the committed content. The TextBox copies into it while editing and on losing
        /// focus, and Serialize writes it out.
        /// </summary>
        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set
            {
                if (Text != value)
                {
                    SetValue(TextProperty, value);
                    OnPropertyChanged(nameof(Text));

                }
            }
        }

        public string OverViewText
        {
            get { return (string)GetValue(OverViewTextProperty); }
            set
            {
                if (OverViewText != value)
                {
                    SetValue(OverViewTextProperty, value);
                    OnPropertyChanged(nameof(OverViewText));
                }
            }
        }
        public Geometry OverViewPathData
        {
            get { return (Geometry)GetValue(OverViewPathDataProperty); }
            set
            {

                if (OverViewPathData != value)
                {
                    SetValue(OverViewPathDataProperty, value);
                    OnPropertyChanged(nameof(OverViewPathData));

                }
            }
        }

        /// <summary>
        /// 텍스트박스 보이는 현상
        /// </summary>
        public Visibility TextBoxVisibility
        {
            get { return (Visibility)GetValue(TextBoxVisibilityProperty); }
            set
            {
                if (TextBoxVisibility != value)
                {
                    SetValue(TextBoxVisibilityProperty, value);
                    OnPropertyChanged(nameof(TextBoxVisibility));
                }
            }
        }

        /// <summary>
        /// 텍스트블록 보이는 현상
        /// </summary>
        public Visibility TextBlockVisibility
        {
            get { return (Visibility)GetValue(TextBlockVisibilityProperty); }
            set
            {
                if (TextBlockVisibility != value)
                {
                    SetValue(TextBlockVisibilityProperty, value);
                    OnPropertyChanged(nameof(TextBlockVisibility));
                }
            }
        }

        /// <summary>
        /// 텍스트 크기
        /// </summary>
        public double TextSize
        {
            get { return (double)GetValue(TextSizeProperty); }
            set
            {
                if (TextSize != value)
                {
                    SetValue(TextSizeProperty, value);
                    OnPropertyChanged(nameof(TextSize));

                }
            }
        }

        public SolidColorBrush BackColor
        {
            get { return (SolidColorBrush)GetValue(BackColorProperty); }
            set
            {
                if (this.BackColor != value)
                {
                    SetValue(BackColorProperty, value);
                    OnPropertyChanged(nameof(BackColor));
                }
            }
        }
        public SolidColorBrush BackInnerColor
        {
            get { return (SolidColorBrush)GetValue(BackInnerColorProperty); }
            set
            {
                if (this.BackInnerColor != value)
                {
                    SetValue(BackInnerColorProperty, value);
                    OnPropertyChanged(nameof(BackInnerColor));
                }
            }
        }

        public TextDecorationCollection UnderLine
        {
            get { return (TextDecorationCollection)GetValue(UnderLineProperty); }
            set
            {
                if (UnderLine != value)
                {
                    SetValue(UnderLineProperty, value);
                    OnPropertyChanged(nameof(UnderLine));
                }
            }
        }

        /// <summary>
        ///  캔버스에서 x,y좌표를 설정
        /// </summary>
        public double CanvasX
        {
            get { return (double)GetValue(CanvasXProperty); }
            set
            {
                if (CanvasX != value)
                {
                    SetValue(CanvasXProperty, value);
                    OnPropertyChanged(nameof(CanvasX));
                }
            }
        }

        public double CanvasY
        {
            get { return (double)GetValue(CanvasYProperty); }
            set
            {
                if (CanvasY != value)
                {
                    SetValue(CanvasYProperty, value);
                    OnPropertyChanged(nameof(CanvasY));
                }
            }
        }

        public Point EndPoint
        {
            get { return (Point)GetValue(EndPointProperty); }
            set
            {
                if (EndPoint != value)
                {
                    SetValue(EndPointProperty, value);
                    OnPropertyChanged(nameof(EndPoint));
                }
            }
        }

        public Point StartPoint
        {
            get { return (Point)GetValue(StartPointProperty); }
            set
            {
                if (StartPoint != value)
                {
                    SetValue(StartPointProperty, value);
                    OnPropertyChanged(nameof(StartPoint));
                }
            }
        }
        public FontStyle TextStyle
        {
            get { return (FontStyle)GetValue(TextStyleProperty); }
            set
            {
                if (TextStyle != value)
                {
                    SetValue(TextStyleProperty, value);
                    OnPropertyChanged(nameof(TextStyle));
                }
            }
        }

        public FontFamily TextFamily
        {
            get { return (FontFamily)GetValue(TextFamilyProperty); }
            set
            {
                if (this.TextFamily != value)
                {
                    SetValue(TextFamilyProperty, value);
                    OnPropertyChanged(nameof(TextFamily));
                }

            }
        }
        public FontWeight TextWeight
        {
            get { return (FontWeight)GetValue(TextWeightProperty); }
            set
            {
                if (TextWeight != value)
                {
                    SetValue(TextWeightProperty, value);
                    OnPropertyChanged(nameof(TextWeight));
                }
            }
        }

        public PaintSet Paint
        {
            get { return (PaintSet)GetValue(PaintProperty); }
            set
            {
                if (Paint != value)
                {
                    SetValue(PaintProperty, value);
                    OnPropertyChanged(nameof(Paint));

                }
            }
        }
        public PaintSet OverViewPaint
        {
            get { return (PaintSet)GetValue(OverViewPaintProperty); }
            set
            {
                if (OverViewPaint != value)
                {
                    SetValue(OverViewPaintProperty, value);
                    OnPropertyChanged(nameof(OverViewPaint));

                }
            }
        }

        /// <summary>
        /// Explicit IPath view of LineSize as a single number. Reading returns the left thickness;
        /// writing sets all four sides, so 3 becomes Thickness(3,3,3,3).
        /// </summary>
        double IPath.LineSize
        {
            get { return this.LineSize.Left; }
            set
            {
                this.LineSize = new Thickness(value);
                OnPropertyChanged(nameof(LineSize));
            }
        }

        /// <summary>
        /// Written by DrawingCloud on every redraw. DrawingCloud assigns new geometry objects
        /// rather than editing the old ones, so an earlier OverViewPathData copy is not altered by
        /// later redraws.
        /// </summary>
        public Geometry PathData
        {
            get { return (Geometry)GetValue(PathDataProperty); }
            set
            {
                SetValue(PathDataProperty, value);
                OnPropertyChanged(nameof(PathData));
            }
        }

        public Geometry PathDataInner
        {
            get { return (Geometry)GetValue(PathDataInnerProperty); }
            set
            {
                SetValue(PathDataInnerProperty, value);
                OnPropertyChanged(nameof(PathDataInner));
            }
        }

        /// <summary>
        /// Backed by AngleProperty. PropertyChanged is raised with the registered name Angle, and
        /// UpdateLayout then runs a synchronous layout pass so layout reflects the new angle before
        /// the setter returns.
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
                    this.UpdateLayout();
                }
            }
        }

        public bool IsHighLight
        {
            get { return (bool)GetValue(IsHighlightProperty); }
            set
            {
                if (IsHighLight != value)
                {
                    SetValue(IsHighlightProperty, value);
                    OnPropertyChanged(nameof(IsHighLight));
                }
            }
        }

        /// <summary>
        /// Read by UpdateControl and written out as is by Serialize. Replacing the list raises
        /// PropertyChanged, but adding to or removing from the existing list does not.
        /// </summary>
        public List<Point> PointSet
        {
            get { return (List<Point>)GetValue(PointSetProperty); }
            set
            {
                SetValue(PointSetProperty, value);
                OnPropertyChanged(nameof(PointSet));
            }
        }

        /// <summary>
        /// A plain field rather than a dependency property. The focus handlers set it, and
        /// Base_TextBox_TextChanged reads it to decide whether edits reach Text.
        /// </summary>
        private bool _IsEditingMode;
        public bool IsEditingMode
        {
            get { return _IsEditingMode; }
            set
            {
                _IsEditingMode = value;
                OnPropertyChanged(nameof(IsEditingMode));
            }
        }

        public PathGeometry PathGeometry
        {
            get { return (PathGeometry)GetValue(PathGeometryProperty); }
            set
            {
                SetValue(PathGeometryProperty, value);
                OnPropertyChanged(nameof(PathGeometry));
            }
        }

        /// <summary>
        /// Measured size of the text part, written by the SizeChanged handlers and by FromString.
        /// DrawingCloud, ItemRect and Serialize read it; setting it alone does not redraw.
        /// </summary>
        private double _BoxWidth;
        public double BoxWidth
        {
            get { return _BoxWidth; }
            set
            {
                _BoxWidth = value;
                OnPropertyChanged(nameof(BoxWidth));
            }
        }

        private double _BoxHeight;
        public double BoxHeight
        {
            get { return _BoxHeight; }
            set
            {
                _BoxHeight = value;
                OnPropertyChanged(nameof(BoxHeight));
            }
        }
        #endregion
        #region Method_ValueChanged

        public static void SetPathGeometryChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            TextControl control = (TextControl)sender;
            if (e.OldValue != e.NewValue && control.Base_TextPath != null)
            {
                control.SetValue(e.Property, e.NewValue);
            }
        }
        public static void OnTextBoxVisibilityChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            TextControl control = (TextControl)sender;
            if (e.OldValue != e.NewValue && control.Base_TextPath != null)
            {
                control.SetValue(e.Property, e.NewValue);
            }
        }
        public static void OnTextBlockVisibilityChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            TextControl control = (TextControl)sender;
            if (e.OldValue != e.NewValue && control.Base_TextPath != null)
            {
                control.SetValue(e.Property, e.NewValue);
            }
        }
        public static void IsSelectedChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
        }

        public static void OnSetCansvasChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            TextControl control = (TextControl)sender;
            if (e.OldValue != e.NewValue && control != null)
            {
                control.SetValue(e.Property, e.NewValue);
                // Placing the control on its parent Canvas here means any change to CanvasX or
                // CanvasY moves it, including changes from OnTranslate and FromString. Unlike the
                // other callbacks, this one does not wait for the template.
                Canvas.SetLeft(control, control.CanvasX);
                Canvas.SetTop(control, control.CanvasY);
            }
        }

        public static void OnIsEditingChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            TextControl control = (TextControl)sender;
            if (e.OldValue != e.NewValue && control.Base_TextBlock != null)
            {
                control.SetValue(e.Property, e.NewValue);
                // The mode follows the new EnableEditing value. Before the template exists,
                // Base_TextBlock is null and neither mode is applied.
                if (control.EnableEditing)
                {
                    control.EditingMode();
                }
                else
                {
                    control.UnEditingMode();
                }
            }
        }

        public static void TextChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            TextControl control = (TextControl)sender;
            if (e.OldValue != e.NewValue)
            {
                control.SetValue(e.Property, e.NewValue);
            }
        }

        public static void OnCenterXYChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            TextControl control = (TextControl)sender;
            if (e.OldValue != e.NewValue && control.Base_TextBlock != null)
            {
                control.SetValue(e.Property, e.NewValue);
            }
        }

        public static void AngleValueChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            TextControl control = (TextControl)sender;
            if (e.OldValue != e.NewValue && control.Base_TextBlock != null)
            {
                control.SetValue(e.Property, e.NewValue);
            }
        }

        /// <summary>
        /// Shared by the style and geometry properties registered above. It waits for Base_TextBox,
        /// so nothing is drawn before OnApplyTemplate, and then it recolours and redraws.
        /// </summary>
        public static void PointValueChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            TextControl control = (TextControl)sender;
            if (e.OldValue != e.NewValue && control.Base_TextBox != null)
            {
                control.SetText();
                control.DrawingCloud();
            }
        }

        protected void OnPropertyChanged(string propName)
        {
            if (this.PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propName));
        }
        #endregion
        #region Method_Translate
        /// <summary>
        /// Bounds found by rotating the box's far corner (BoxWidth, BoxHeight) by CommentAngle
        /// around the canvas position. Example: a 100 by 50 box at 90 degrees gives the offset
        /// (-50, 100). Rect normalises its two corners, so X spans CanvasX - 50 to CanvasX and Y
        /// spans CanvasY to CanvasY + 100.
        /// </summary>
        public override Rect ItemRect
        {
            get
            {
                Point p1 = new Point(CanvasX, CanvasY);
                Point p2 = new Point();
                double angle;

                angle = this.CommentAngle * Math.PI / 180;
                p2.X = BoxWidth * Math.Cos(angle) - (BoxHeight) * Math.Sin(angle);
                p2.Y = BoxWidth * Math.Sin(angle) + (BoxHeight) * Math.Cos(angle);

                Point p3 = new Point(p1.X + p2.X, p1.Y + p2.Y);


                return new Rect(p1, p3);
            }
        }
        /// <summary>
        /// Moves StartPoint and EndPoint by the delta. The new CanvasX and CanvasY come from the
        /// control's current Canvas left and top plus the delta, and their change callback then
        /// moves the control.
        /// </summary>
        public override void OnTranslate(double dx, double dy)
        {
            StartPoint = new Point(StartPoint.X + dx, StartPoint.Y + dy);
            EndPoint = new Point(EndPoint.X + dx, EndPoint.Y + dy);

            this.SetValue(CanvasXProperty, Canvas.GetLeft(this) + dx);
            this.SetValue(CanvasYProperty, Canvas.GetTop(this) + dy);
        }

        #endregion
        #region Method_Serialize
        /// <summary>
        /// Packs the state into an S_TextControl, serializes it to JSON, compresses that and
        /// prefixes a fixed marker. SizeSet joins line size and text size with a bar, so LineSize 4
        /// and TextSize 30 give "4|30". fontConfig holds family, style and weight, plus a fourth
        /// entry "true" only when UnderLine is set; FromString tests for the underline by this
        /// count.
        /// </summary>
        public override string Serialize()
        {
            using (S_TextControl _S_Text = new S_TextControl())
            {
                _S_Text.TransformPoint = "0|0";
                _S_Text.SizeSet = string.Format("{0}|{1}", this.LineSize.Left.ToString(), this.TextSize.ToString());
                _S_Text.Text = Text;
                _S_Text.UserID = UserID;
                // Only the stroke colour is written as FontColor; FromString takes its colour from
                // the brush argument instead.
                _S_Text.FontColor = StrokeColor.Color.ToString();
                // A StartPoint of (0,0) is replaced by the canvas position, because FromString
                // uses the stored StartPoint both as StartPoint and as the placement on the
                // canvas.
                if (this.StartPoint == new Point()) _S_Text.StartPoint = new Point(CanvasX, CanvasY);
                else _S_Text.StartPoint = this.StartPoint;
                _S_Text.EndPoint = EndPoint;
                _S_Text.Opac = this.Opacity;
                _S_Text.PointSet = PointSet;
                _S_Text.Angle = CommentAngle;
                // paintMethod carries ControlType_No, so the outline style survives the round
                // trip.
                _S_Text.paintMethod = ControlType_No;
                _S_Text.BoxW = BoxWidth;
                _S_Text.BoxH = BoxHeight;
                _S_Text.isHighLight = this.IsHighLight;
                _S_Text.Name = this.GetType().Name;
                _S_Text.fontConfig = new List<string> { this.TextFamily.ToString(), this.TextStyle.ToString(), this.TextWeight.ToString() };
                if (this.UnderLine != null)
                {
                    _S_Text.fontConfig.Add("true");
                }
                _S_Text.Memo = this.Memo;
                return "|DZ|" + JsonSerializerHelper.CompressString(JsonSerializerHelper.JsonSerialize(_S_Text));
            }
        }

        /// <summary>
        /// Builds a control from the JSON of an S_TextControl. The first SizeSet part becomes
        /// LineSize and the second becomes TextSize, so a SizeSet with fewer than two parts throws,
        /// as does a fontConfig with fewer than three entries. CanvasX and CanvasY come from the
        /// stored StartPoint, and the stroke colour comes from brush.
        /// </summary>
        public static TextControl FromString(string str, SolidColorBrush brush, string sProjectNo)
        {
            using (S_TextControl _S_Text = JsonSerializerHelper.JsonDeserialize<S_TextControl>(str))
            {
                string[] sizes;
                sizes = _S_Text.SizeSet.Split(delimiterChars2, StringSplitOptions.RemoveEmptyEntries);
                // The initializer assignments run in order through the CLR setters. CanvasX and
                // CanvasY place the control on a Canvas at once, while the PointValueChanged
                // redraws wait until the template is applied.
                TextControl textcontrol = new TextControl
                {
                    Text = _S_Text.Text,
                    StartPoint = _S_Text.StartPoint,
                    EndPoint = _S_Text.EndPoint,
                    CanvasX = _S_Text.StartPoint.X,
                    CanvasY = _S_Text.StartPoint.Y,
                    BoxWidth = _S_Text.BoxW,
                    BoxHeight = _S_Text.BoxH,
                    ControlType_No = _S_Text.paintMethod,
                    LineSize = new Thickness(Convert.ToDouble(sizes.First())),
                    TextSize = Convert.ToDouble(sizes[1]),
                    StrokeColor = brush,
                    FontSize = 10,
                    UserID = _S_Text.UserID,
                    IsHighLight = _S_Text.isHighLight,
                    CommentAngle = _S_Text.Angle,
                    PointSet = _S_Text.PointSet,
                    Opacity = _S_Text.Opac,
                    Memo = _S_Text.Memo,
                    TextFamily = new FontFamily(_S_Text.fontConfig[0]),
                    TextStyle = MarkupToPDF.Common.StringToFont.ConFontStyle(_S_Text.fontConfig[1]),
                    TextWeight = MarkupToPDF.Common.StringToFont.ConFontWeight(_S_Text.fontConfig[2])
                };
                // Serialize writes a fourth entry only when the text was underlined, so the entry
                // count alone restores the underline.
                if (_S_Text.fontConfig.Count() == 4)
                {
                    textcontrol.UnderLine = TextDecorations.Underline;
                }

                return textcontrol;

            }
        }
        #endregion
    }
}
