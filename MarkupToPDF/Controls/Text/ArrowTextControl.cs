/*
 * Draws and edits a callout annotation: a two-leg connector with an arrow piece runs from
 * StartPoint through a bend to a text box whose top-left corner sits at EndPoint, framed as plain,
 * bordered or cloud-outlined. Changes to geometry-related properties and to the text box size lead
 * into SetArrowTextPath, which rebuilds one shared GeometryGroup, the frame geometry and the fill
 * brushes, then rotates parts by the page angle. OnApplyTemplate must run first, because until it
 * binds the template parts the redraw callbacks skip drawing. Editing runs from focus and Escape
 * into EditEnd, which commits the text and the OverView copies; Serialize and FromString
 * round-trip the state.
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
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;

namespace MarkupToPDF.Controls.Text
{
    /// <summary>
    /// Keeps its state in dependency properties so the control template can bind to them. The IPath
    /// PointSet holds three points in the fixed order start, bend, end, and UpdateControl and
    /// OnCreatingMouseMove both rely on that order.
    /// </summary>
    public class ArrowTextControl : CommentUserInfo, IDisposable, INotifyPropertyChanged, IPath, IMarkupCommonData, ITextControl, IMarkupControlData
    {
        #region  Template Controls

        /// <summary>
        /// Template part names looked up by GetTemplateChild in OnApplyTemplate. The template must
        /// supply the text box under PART_TextBox's value and a Border named by
        /// PART_BaseTextbox_Caret's value, or OnApplyTemplate dereferences null as soon as it
        /// touches Base_TextBox.
        /// </summary>
        private const string PART_ArrowPath = "PART_ArrowPath";
        private const string PART_TextBox = "PART_ArrowTextBox";
        private const string PART_ArrowSubPath = "PART_ArrowSubPath";
        private const string PART_Border = "PART_Border";
        private const string PART_BaseTextbox_Caret = "Caret";

        /// <summary>
        /// Template parts, all null until OnApplyTemplate runs. Several callbacks test
        /// Base_ArrowPath for null as their sign that the template is not applied yet, so drawing
        /// before that point is skipped rather than failing.
        /// </summary>
        public Path Base_ArrowPath = null;
        public Path Base_ArrowSubPath = null;
        public TextBox Base_TextBox = null;
        public TextBlock Base_TextBlock = null;
        public Border BaseTextbox_Caret = null;

        #endregion

        #region Members
        /// <summary>
        /// Scales each cloud arc's radius from its chord length; with the arc length of 20 used by
        /// Generate, each arc gets radii of 20 * 0.8 = 16.
        /// </summary>
        private const double _CloudArcDepth = 0.8;

        /// <summary>
        /// Backing field for IsEditingMode: set true when the text box gets focus and false in
        /// EditEnd. Base_TextBox_SizeChanged copies the text into ArrowText only while it is true.
        /// </summary>
        private bool _IsEditingMode;

        /// <summary>
        /// One group reused for every redraw: SetArrowTextPath clears it, adds the arrow piece and
        /// the two connector legs, and assigns this same instance to PathData.
        /// </summary>
        private GeometryGroup instanceGroup = new GeometryGroup();

        private Path Cemy = new Path();

        /// <summary>
        /// The two connector legs: connectorSMGeometry runs from StartPoint to the bend,
        /// connectorMEGeometry from the bend to the anchor point on the text box edge. Both are
        /// fields so that SetArrowTextPath can move their endpoints in place before re-adding them.
        /// </summary>
        private LineGeometry connectorSMGeometry = new LineGeometry();
        private LineGeometry connectorMEGeometry = new LineGeometry();

        #endregion

        #region DependencyProperty  

        /// <summary>
        /// Box size defaults to 20 and is overwritten from the text box's actual size in
        /// Base_TextBox_SizeChanged. There is no change callback here, so only that handler's
        /// explicit SetArrowTextPath call makes a new size affect the anchors and the frame.
        /// </summary>
        public static readonly DependencyProperty BoxWidthProperty =
            DependencyProperty.Register("BoxWidth", typeof(double), typeof(ArrowTextControl), new PropertyMetadata(20.0));

        public static readonly DependencyProperty BoxHeightProperty =
            DependencyProperty.Register("BoxHeight", typeof(double), typeof(ArrowTextControl), new PropertyMetadata(20.0));

        public static readonly DependencyProperty UserIDProperty =
            DependencyProperty.Register("UserID", typeof(string), typeof(ArrowTextControl), new PropertyMetadata(null));

        /// <summary>
        /// No change callback: a new style only takes effect on the next SetArrowTextPath run,
        /// which picks the frame from it.
        /// </summary>
        public static readonly DependencyProperty ArrowTextStyleProperty =
            DependencyProperty.Register("ArrowTextStyle", typeof(ArrowTextStyleSet), typeof(ArrowTextControl), new PropertyMetadata(ArrowTextStyleSet.Normal));

        /// <summary>
        /// CenterX and CenterY are the pivot of the text box and caret rotation. A change
        /// re-applies the value and redraws once the template exists.
        /// </summary>
        public static readonly DependencyProperty CenterXProperty =
            DependencyProperty.Register("CenterX", typeof(double), typeof(ArrowTextControl), new PropertyMetadata(0.0, OnCenterXYChanged));

        public static readonly DependencyProperty CenterYProperty =
            DependencyProperty.Register("CenterY", typeof(double), typeof(ArrowTextControl), new PropertyMetadata(0.0, OnCenterXYChanged));

        /// <summary>
        /// Properties registered with PointValueChanged cause a full SetArrowTextPath redraw on
        /// change, but only after the template is applied.
        /// </summary>
        public static readonly DependencyProperty AngleProperty =
            DependencyProperty.Register("Angle", typeof(double), typeof(ArrowTextControl), new PropertyMetadata(0.0, PointValueChanged));

        /// <summary>
        /// Canvas coordinates have a callback that only re-applies the new value; no redraw
        /// follows.
        /// </summary>
        public static readonly DependencyProperty CanvasXProperty =
            DependencyProperty.Register("CanvasX", typeof(double), typeof(ArrowTextControl), new PropertyMetadata(0.0, OnSetCansvasChanged));

        public static readonly DependencyProperty CanvasYProperty =
            DependencyProperty.Register("CanvasY", typeof(double), typeof(ArrowTextControl), new PropertyMetadata(0.0, OnSetCansvasChanged));

        /// <summary>
        /// PointValueChanged fires here only when a different list instance is assigned, so editing
        /// entries in place, as OnMoveCtrlPoint does, does not redraw by itself; UpdateControl then
        /// pushes the entries into the point properties that do.
        /// </summary>
        public static readonly DependencyProperty PointSetProperty =
            DependencyProperty.Register("PointSet", typeof(List<Point>), typeof(ArrowTextControl), new PropertyMetadata(new List<Point>(), PointValueChanged));

        /// <summary>
        /// Default font matches the "Arial" fallback that FromString uses when no font config was
        /// stored.
        /// </summary>
        public static readonly DependencyProperty TextFamilyProperty =
            DependencyProperty.Register("TextFamily", typeof(FontFamily), typeof(ArrowTextControl), new PropertyMetadata(new FontFamily("Arial"), TextChanged));

        /// <summary>
        /// Holds the arrow-and-connector geometry group built by SetArrowTextPath; registered
        /// without metadata, so changing it starts no redraw.
        /// </summary>
        public static readonly DependencyProperty PathDataProperty =
            DependencyProperty.Register("PathData", typeof(Geometry), typeof(ArrowTextControl), null);

        /// <summary>
        /// Null means no underline. Serialize writes a fifth font config entry only when this is
        /// non-null, and FromString turns exactly five entries back into an underline.
        /// </summary>
        public static readonly DependencyProperty UnderLineProperty =
            DependencyProperty.Register("UnderLine", typeof(TextDecorationCollection), typeof(ArrowTextControl), new PropertyMetadata(null, PointValueChanged));

        /// <summary>
        /// Used both as the thickness passed to DrawSet.DrawArrow and as the border thickness for
        /// the Rect style, and stored as the SizeSet string when serialized.
        /// </summary>
        public static readonly DependencyProperty LineSizeProperty =
            DependencyProperty.Register("LineSize", typeof(double), typeof(ArrowTextControl), new PropertyMetadata(3.0, PointValueChanged));

        public static readonly DependencyProperty TextStyleProperty =
            DependencyProperty.Register("TextStyle", typeof(FontStyle), typeof(ArrowTextControl), new PropertyMetadata(FontStyles.Normal));

        public static readonly DependencyProperty TextSizeProperty =
            DependencyProperty.Register("TextSize", typeof(double), typeof(ArrowTextControl), new PropertyMetadata(30.0, PointValueChanged));

        public static readonly DependencyProperty TextWeightProperty =
            DependencyProperty.Register("TextWeight", typeof(FontWeight), typeof(ArrowTextControl), new PropertyMetadata(FontWeights.Normal));

        /// <summary>
        /// Registered under the name "isFixed" to match its CLR wrapper. When true,
        /// SetArrowTextPath moves the bend 50 units off the chosen anchor instead of placing it on
        /// the anchor itself.
        /// </summary>
        public static readonly DependencyProperty IsFixedProperty =
            DependencyProperty.Register("isFixed", typeof(bool), typeof(ArrowTextControl), new PropertyMetadata(false, PointValueChanged));

        public static readonly DependencyProperty IsSelectedProperty =
            DependencyProperty.Register("IsSelected", typeof(bool), typeof(ArrowTextControl), new FrameworkPropertyMetadata(false, IsSelectedChanged));

        /// <summary>
        /// Default red; SetArrowTextPath copies this brush as the fill of both arrow paths.
        /// </summary>
        public static readonly DependencyProperty StrokeColorProperty =
            DependencyProperty.Register("StrokeColor", typeof(SolidColorBrush), typeof(ArrowTextControl), new PropertyMetadata(new SolidColorBrush(Colors.Red)));

        public static readonly DependencyProperty ControlTypeProperty =
            DependencyProperty.Register("ControlType", typeof(ControlType), typeof(ArrowTextControl), new FrameworkPropertyMetadata(ControlType.ArrowTextControl));

        /// <summary>
        /// StartPoint is the far end of the connector; EndPoint is where SetArrowTextPath places
        /// the text box's top-left corner on the canvas.
        /// </summary>
        public static readonly DependencyProperty StartPointProperty =
            DependencyProperty.Register("StartPoint", typeof(Point), typeof(ArrowTextControl), new PropertyMetadata(new Point(0, 0), PointValueChanged));

        public static readonly DependencyProperty EndPointProperty =
            DependencyProperty.Register("EndPoint", typeof(Point), typeof(ArrowTextControl), new PropertyMetadata(new Point(0, 0), PointValueChanged));

        /// <summary>
        /// Overwritten on every SetArrowTextPath run by the highlight branch, so this default only
        /// shows before the first redraw.
        /// </summary>
        public static readonly DependencyProperty BackInnerColorProperty =
            DependencyProperty.Register("BackInnerColor", typeof(SolidColorBrush), typeof(ArrowTextControl), new PropertyMetadata(new SolidColorBrush(Colors.White)));

        /// <summary>
        /// Fill geometry for the frame behind the text, produced by GenerateInner or
        /// GenerateInnerCloud.
        /// </summary>
        public static readonly DependencyProperty PathDataInnerProperty =
            DependencyProperty.Register("PathDataInner", typeof(Geometry), typeof(ArrowTextControl), null);

        public static readonly DependencyProperty isHighlightProperty =
            DependencyProperty.Register("isHighlight", typeof(bool), typeof(ArrowTextControl), new PropertyMetadata(false, PointValueChanged));

        /// <summary>
        /// The bend between the two connector legs. SetArrowTextPath assigns it in the isTrans
        /// branch, and because this property has PointValueChanged, that assignment starts another
        /// redraw pass whenever the value differs.
        /// </summary>
        public static readonly DependencyProperty MidPointProperty =
            DependencyProperty.Register("MidPoint", typeof(Point), typeof(ArrowTextControl), new PropertyMetadata(new Point(0, 0), PointValueChanged));

        /// <summary>
        /// Registered as "isTrans"; selects which branch of SetArrowTextPath builds the connector.
        /// </summary>
        public static readonly DependencyProperty TransformerProperty =
            DependencyProperty.Register("isTrans", typeof(bool), typeof(ArrowTextControl), new PropertyMetadata(false, PointValueChanged));

        /// <summary>
        /// Chosen by ArrowTextStyle in SetArrowTextPath: zero for Normal and Cloud, LineSize for
        /// any other style.
        /// </summary>
        public static readonly DependencyProperty BorderSizeProperty =
            DependencyProperty.Register("BorderSize", typeof(Thickness), typeof(ArrowTextControl), new PropertyMetadata(new Thickness(0), PointValueChanged));

        /// <summary>
        /// The committed text. No callback: it reaches the text box only in OnApplyTemplate, and
        /// editing copies the text box back here.
        /// </summary>
        public static readonly DependencyProperty ArrowTextProperty =
            DependencyProperty.Register("ArrowText", typeof(string), typeof(ArrowTextControl), new PropertyMetadata(null));

        /// <summary>
        /// Scalloped cloud outline from Generate; written only when the Cloud style is drawn.
        /// </summary>
        public static readonly DependencyProperty SubPathDataProperty =
            DependencyProperty.Register("SubPathData", typeof(Geometry), typeof(ArrowTextControl), null);

        public static readonly DependencyProperty SubPathFillProperty =
            DependencyProperty.Register("SubPathFill", typeof(Brush), typeof(ArrowTextControl), new PropertyMetadata(null));

        public static readonly DependencyProperty TextBoxBackgroundProperty =
            DependencyProperty.Register("TextBoxBackground", typeof(Brush), typeof(ArrowTextControl), new PropertyMetadata(Brushes.White));

        /// <summary>
        /// The OverView properties are snapshots refreshed at the end of SetArrowTextPath and in
        /// ApplyOverViewData.
        /// </summary>
        public static readonly DependencyProperty OverViewArrowTextProperty =
            DependencyProperty.Register("OverViewArrowText", typeof(string), typeof(ArrowTextControl), new PropertyMetadata(null, TextChanged));

        public static readonly DependencyProperty OverViewPathDataProperty =
            DependencyProperty.Register("OverViewPathData", typeof(Geometry), typeof(ArrowTextControl), null);

        public static readonly DependencyProperty OverViewStartPointProperty =
            DependencyProperty.Register("OverViewStartPoint", typeof(Point), typeof(ArrowTextControl), new PropertyMetadata(new Point(0, 0)));

        public static readonly DependencyProperty OverViewEndPointProperty =
            DependencyProperty.Register("OverViewEndPoint", typeof(Point), typeof(ArrowTextControl), new PropertyMetadata(new Point(0, 0)));

        /// <summary>
        /// Text box and text block visibilities start as opposites, visible box and collapsed
        /// block, and EditingMode and UnEditingMode keep them opposite.
        /// </summary>
        public static readonly DependencyProperty TextBoxVisibilityProperty =
            DependencyProperty.Register("TextBoxVisibility", typeof(Visibility), typeof(ArrowTextControl), new PropertyMetadata(Visibility.Visible, OnTextBoxVisibilityChanged));

        public static readonly DependencyProperty TextBlockVisibilityProperty =
            DependencyProperty.Register("TextBlockVisibility", typeof(Visibility), typeof(ArrowTextControl), new PropertyMetadata(Visibility.Collapsed, OnTextBlockVisibilityChanged));
        
        /// <summary>
        /// Defaults to true. Changing it switches between EditingMode and UnEditingMode, but only
        /// when Base_TextBlock is set, since both methods may use it.
        /// </summary>
        public static readonly DependencyProperty EnableEditingProperty =
            DependencyProperty.Register("EnableEditing", typeof(bool), typeof(ArrowTextControl), new PropertyMetadata(true, OnIsEditingChanged));

        static ArrowTextControl()
        {
            // Tells WPF to look up the default style and template keyed by this type, which
            // supplies the named parts OnApplyTemplate fetches.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ArrowTextControl), new FrameworkPropertyMetadata(typeof(ArrowTextControl)));
        }

        #endregion

        #region Properties

        /// <summary>
        /// Plain field, not a dependency property; it raises PropertyChanged on every set, even
        /// when the value does not change.
        /// </summary>
        public bool IsEditingMode
        {
            get { return _IsEditingMode; }
            set
            {
                _IsEditingMode = value;

                OnPropertyChanged("IsEditingMode");
            }
        }

        /// <summary>
        /// Setters of this kind compare with the current value first, so SetValue and
        /// PropertyChanged run only on an actual change.
        /// </summary>
        public Visibility TextBoxVisibility
        {
            get { return (Visibility)GetValue(TextBoxVisibilityProperty); }
            set
            {
                if (TextBoxVisibility != value)
                {
                    SetValue(TextBoxVisibilityProperty, value);
                    OnPropertyChanged("TextBoxVisibility");
                }
            }
        }

        public Visibility TextBlockVisibility
        {
            get { return (Visibility)GetValue(TextBlockVisibilityProperty); }
            set
            {
                if (TextBlockVisibility != value)
                {
                    SetValue(TextBlockVisibilityProperty, value);
                    OnPropertyChanged("TextBlockVisibility");
                }
            }
        }

        /// <summary>
        /// The comparison here is by brush reference, so a new brush with the same color still
        /// counts as a change.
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

        /// <summary>
        /// The getter casts to PathGeometry, so only PathGeometry values may be stored here even
        /// though the property is registered as Geometry; Generate returns PathGeometry.
        /// </summary>
        public PathGeometry SubPathData
        {
            get { return (PathGeometry)GetValue(SubPathDataProperty); }
            set
            {
                if (SubPathData != value)
                {
                    SetValue(SubPathDataProperty, value);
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

        /// <summary>
        /// No equality check: any assignment replaces the list, and PointValueChanged redraws when
        /// the instance differs.
        /// </summary>
        public List<Point> PointSet
        {
            get { return (List<Point>)GetValue(PointSetProperty); }
            set { SetValue(PointSetProperty, value); }
        }

        public override bool IsSelected
        {
            get { return (bool)GetValue(IsSelectedProperty); }
            set
            {
                SetValue(IsSelectedProperty, value);
                OnPropertyChanged("IsSelected");
            }
        }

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
        /// Point setters raise no PropertyChanged; their dependency property callbacks handle the
        /// redraw.
        /// </summary>
        public Point StartPoint
        {
            get { return (Point)GetValue(StartPointProperty); }
            set
            {
                SetValue(StartPointProperty, value);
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

        /// <summary>
        /// OverView points carry no callback, so setting them never redraws; they only record the
        /// last drawn or committed geometry.
        /// </summary>
        public Point OverViewStartPoint
        {
            get { return (Point)GetValue(OverViewStartPointProperty); }
            set
            {
                SetValue(OverViewStartPointProperty, value);
            }
        }

        public Point OverViewEndPoint
        {
            get { return (Point)GetValue(OverViewEndPointProperty); }
            set
            {
                SetValue(OverViewEndPointProperty, value);
            }
        }

        public Thickness BorderSize
        {
            get { return (Thickness)GetValue(BorderSizeProperty); }
            set
            {
                if (BorderSize != value)
                {
                    SetValue(BorderSizeProperty, value);
                }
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
        /// <summary>
        /// Plain wrapper with no change check; the registered callback redraws when the flag flips
        /// after the template is applied.
        /// </summary>
        public bool isFixed
        {
            get { return (bool)GetValue(IsFixedProperty); }
            set { SetValue(IsFixedProperty, value); }

        }

        public bool isTrans
        {
            get { return (bool)GetValue(TransformerProperty); }
            set { SetValue(TransformerProperty, value); }
        }

        /// <summary>
        /// PropertyChanged uses the name "isHighLight", matching this wrapper rather than the
        /// registered "isHighlight".
        /// </summary>
        public bool isHighLight
        {
            get { return (bool)GetValue(isHighlightProperty); }
            set
            {
                if (isHighLight != value)
                {
                    SetValue(isHighlightProperty, value);
                    OnPropertyChanged("isHighLight");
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
                    OnPropertyChanged("TextWeight");
                }
            }
        }

        /// <summary>
        /// Equality check uses exact double comparison; any difference, however small, triggers the
        /// redraw callback.
        /// </summary>
        public double LineSize
        {
            get { return (double)GetValue(LineSizeProperty); }
            set
            {
                if (LineSize != value)
                {
                    SetValue(LineSizeProperty, value);
                }
            }
        }

        /// <summary>
        /// Set from the text box's new size in Base_TextBox_SizeChanged; see the note on the
        /// registration for why a direct change does not redraw.
        /// </summary>
        public double BoxWidth
        {
            get { return (double)GetValue(BoxWidthProperty); }
            set
            {
                if (BoxWidth != value)
                {
                    SetValue(BoxWidthProperty, value);
                }
            }
        }

        public double BoxHeight
        {
            get { return (double)GetValue(BoxHeightProperty); }
            set
            {
                if (BoxHeight != value)
                {
                    SetValue(BoxHeightProperty, value);
                }
            }
        }

        public ArrowTextStyleSet ArrowTextStyle
        {
            get { return (ArrowTextStyleSet)GetValue(ArrowTextStyleProperty); }
            set
            {
                if (ArrowTextStyle != value)
                {
                    SetValue(ArrowTextStyleProperty, value);
                }
            }
        }

        /// <summary>
        /// Always raises PropertyChanged, even when the same group instance is assigned again,
        /// which is what SetArrowTextPath does on each redraw.
        /// </summary>
        public Geometry PathData
        {
            get { return (Geometry)GetValue(PathDataProperty); }
            set
            {
                SetValue(PathDataProperty, value);

                OnPropertyChanged("PathData");
            }
        }

        public SolidColorBrush BackInnerColor
        {
            get { return (SolidColorBrush)GetValue(BackInnerColorProperty); }
            set
            {
                if (BackInnerColor != value)
                {
                    SetValue(BackInnerColorProperty, value);

                    OnPropertyChanged("BackInnerColor");
                }
            }
        }

        public Geometry PathDataInner
        {
            get { return (Geometry)GetValue(PathDataInnerProperty); }
            set
            {
                SetValue(PathDataInnerProperty, value);

                OnPropertyChanged("PathDataInner");
            }
        }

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
        /// Compares by reference, so assigning a new FontFamily with the same name still sets the
        /// value and raises PropertyChanged.
        /// </summary>
        public FontFamily TextFamily
        {
            get { return (FontFamily)GetValue(TextFamilyProperty); }
            set
            {
                if (!ReferenceEquals(TextFamily, value))
                {
                    SetValue(TextFamilyProperty, value);

                    OnPropertyChanged("TextFamily");
                }
            }
        }

        /// <summary>
        /// Strings compare by value here, so re-assigning identical text is a no-op.
        /// </summary>
        public string ArrowText
        {
            get { return (string)GetValue(ArrowTextProperty); }
            set
            {
                if (ArrowText != value)
                {
                    SetValue(ArrowTextProperty, value);
                    OnPropertyChanged("ArrowText");
                }
            }
        }

        /// <summary>
        /// Setting this also goes through TextChanged, which re-applies the new value.
        /// </summary>
        public string OverViewArrowText
        {
            get { return (string)GetValue(OverViewArrowTextProperty); }
            set
            {
                if (OverViewArrowText != value)
                {
                    SetValue(OverViewArrowTextProperty, value);
                    OnPropertyChanged("OverViewArrowText");
                }
            }
        }

        public double TextSize
        {
            get { return (double)GetValue(TextSizeProperty); }
            set
            {
                if (TextSize != value)
                {
                    SetValue(TextSizeProperty, value);
                    OnPropertyChanged("TextSize");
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
                    OnPropertyChanged("TextStyle");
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
                    OnPropertyChanged("UnderLine");
                }

            }
        }

        /// <summary>
        /// Only the value is re-applied through OnSetCansvasChanged; canvas position changes do not
        /// rebuild the geometry.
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
        /// No change check: every set re-applies the value and raises PropertyChanged; the callback
        /// redraws only when the value differs.
        /// </summary>
        public double CenterX
        {
            get { return (double)GetValue(CenterXProperty); }
            set
            {
                SetValue(CenterXProperty, value);
                OnPropertyChanged("CenterX");
            }
        }

        public double CenterY
        {
            get { return (double)GetValue(CenterYProperty); }
            set
            {
                SetValue(CenterYProperty, value);

                OnPropertyChanged("CenterY");
            }
        }

        /// <summary>
        /// These fill brushes are replaced with new instances on every SetArrowTextPath run, so
        /// values set from outside last only until the next redraw.
        /// </summary>
        public Brush SubPathFill
        {
            get { return (Brush)GetValue(SubPathFillProperty); }
            set
            {
                SetValue(SubPathFillProperty, value);

                OnPropertyChanged("SubPathFill");
            }
        }

        public Brush TextBoxBackground
        {
            get { return (Brush)GetValue(TextBoxBackgroundProperty); }
            set
            {
                SetValue(TextBoxBackgroundProperty, value);

                OnPropertyChanged("TextBoxBackground");
            }
        }

        /// <summary>
        /// The callback, not this setter, performs the mode switch.
        /// </summary>
        public bool EnableEditing
        {
            get { return (bool)GetValue(EnableEditingProperty); }
            set
            {
                if (EnableEditing != value)
                {
                    SetValue(EnableEditingProperty, value);

                    OnPropertyChanged("EnableEditing");
                }
            }
        }

        /// <summary>
        /// Normal draws an unbordered rectangle fill, Cloud draws a scalloped outline plus fill,
        /// and Rect draws a rectangle with a border LineSize thick.
        /// </summary>
        public enum ArrowTextStyleSet
        {
            Normal,
            Cloud,
            Rect
        }

        /// <summary>
        /// Runs only once Base_TextBlock exists. It re-applies the new value and then switches the
        /// visibility pair through EditingMode or UnEditingMode according to the current
        /// EnableEditing.
        /// </summary>
        public static void OnIsEditingChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            ArrowTextControl control = (ArrowTextControl)sender;
            if (e.OldValue != e.NewValue && control.Base_TextBlock != null)
            {
                control.SetValue(e.Property, e.NewValue);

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

        /// <summary>
        /// Re-applies the new visibility once the template exists; the callback does no other work.
        /// </summary>
        public static void OnTextBoxVisibilityChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            ArrowTextControl control = (ArrowTextControl)sender;
            if (e.OldValue != e.NewValue && control.Base_ArrowPath != null)
            {
                control.SetValue(e.Property, e.NewValue);
            }
        }

        public static void OnTextBlockVisibilityChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            ArrowTextControl control = (ArrowTextControl)sender;
            if (e.OldValue != e.NewValue && control.Base_ArrowPath != null)
            {
                control.SetValue(e.Property, e.NewValue);
            }
        }

        /// <summary>
        /// The != compares boxed objects by reference, so for value types it does not filter
        /// anything; WPF only invokes the callback when the effective value changed. The
        /// Base_ArrowPath test keeps redraws from running before OnApplyTemplate, which draws once
        /// itself.
        /// </summary>
        public static void PointValueChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            ArrowTextControl control = (ArrowTextControl)sender;
            if (e.OldValue != e.NewValue && control.Base_ArrowPath != null)
            {
                control.SetArrowTextPath();
            }
        }

        /// <summary>
        /// Unlike the other callbacks this one has no template check, because it only re-applies
        /// the value and draws nothing.
        /// </summary>
        public static void TextChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            ArrowTextControl control = (ArrowTextControl)sender;
            if (e.OldValue != e.NewValue)
            {
                control.SetValue(e.Property, e.NewValue);
            }
        }

        /// <summary>
        /// Both center coordinates share this callback; a change re-applies the value and redraws
        /// so the text box and caret rotate around the new pivot.
        /// </summary>
        public static void OnCenterXYChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            ArrowTextControl control = (ArrowTextControl)sender;
            if (e.OldValue != e.NewValue && control.Base_ArrowPath != null)
            {
                control.SetValue(e.Property, e.NewValue);
                control.SetArrowTextPath();
            }
        }

        public static void OnSetCansvasChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            ArrowTextControl control = (ArrowTextControl)sender;
            if (e.OldValue != e.NewValue && control != null)
            {
                control.SetValue(e.Property, e.NewValue);
            }
        }

        public static void IsSelectedChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {

        }
        #endregion Properties

        #region Methods
        /// <summary>
        /// No setup here; template parts and the first drawing come from OnApplyTemplate.
        /// </summary>
        public ArrowTextControl()
        {

        }

        /// <summary>
        /// Order matters: parts are fetched, the text box gets ArrowText with the caret at its end,
        /// the text box's template is applied so character positions can be measured for the custom
        /// caret, events are hooked, and only then is the first full drawing made.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            Base_ArrowPath = this.GetTemplateChild(PART_ArrowPath) as Path;
            Base_ArrowSubPath = this.GetTemplateChild(PART_ArrowSubPath) as Path;
            Base_TextBox = this.GetTemplateChild(PART_TextBox) as TextBox;

            BaseTextbox_Caret = this.GetTemplateChild(PART_BaseTextbox_Caret) as Border;

            Base_TextBox.Text = ArrowText;
            // Places the caret after the last character so typing continues the existing text.
            Base_TextBox.CaretIndex = Base_TextBox.Text.Length;
            // Hides the built-in caret; the separate Border caret is drawn instead and positioned
            // by MoveCustomCaret so it can follow the page rotation.
            Base_TextBox.CaretBrush = new SolidColorBrush(Colors.Transparent);
            Base_TextBox.ApplyTemplate();


            // If layout has not happened yet, the character rectangle is Rect.Empty with infinite
            // coordinates, and MoveCustomCaret's IsInfinity checks then leave the caret where it
            // is.
            MoveCustomCaret();

            Base_TextBox.SizeChanged += Base_TextBox_SizeChanged;
            Base_TextBox.GotFocus += Base_TextBox_GotFocus;
            Base_TextBox.LostFocus += Base_TextBox_LostFocus;
            // Every selection or caret movement re-places the custom caret.
            Base_TextBox.SelectionChanged += (sender, e) => MoveCustomCaret();
            this.KeyDown += ArrowTextControl_KeyDown;

            // Property callbacks fired before this point skipped drawing because Base_ArrowPath
            // was null, so this call produces the first geometry.
            SetArrowTextPath();
            Base_TextBox.IsTabStop = true;
        }

        /// <summary>
        /// Escape with empty text hides the whole control before committing, so an empty callout
        /// does not stay visible; in both cases EditEnd then commits.
        /// </summary>
        private void ArrowTextControl_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                if (string.IsNullOrEmpty(Base_TextBox.Text))
                {
                    Visibility = Visibility.Hidden;
                }

                EditEnd();
            }
        }

        public void SetFontFamily(FontFamily fontFamily)
        {
            // Sets both the control's inherited FontFamily and TextFamily, which is the value
            // Serialize stores.
            FontFamily = fontFamily;
            TextFamily = fontFamily;
        }

        /// <summary>
        /// Positions the Border caret on the canvas from EndPoint plus the caret's offset inside
        /// the text box, mapped by the absolute page angle. For EndPoint (100,50) and caret offset
        /// (12,3): at 0 the caret lands at (112,53), at 90 at (103,38), at 270 at (97,62). Angles
        /// other than exactly 90, 180 or 270 use the unrotated case.
        /// </summary>
        public void MoveCustomCaret()
        {
            Point point = Base_TextBox.GetRectFromCharacterIndex(Base_TextBox.CaretIndex).Location;
            double angle = Math.Abs(PageAngle);
            System.Diagnostics.Debug.WriteLine("Page Angle : " + PageAngle);
            // An infinite X means the character rectangle could not be measured, so the left
            // position is left unchanged.
            if (!double.IsInfinity(point.X))
            {
                if (angle == 90)
                {
                    Canvas.SetLeft(BaseTextbox_Caret, EndPoint.X + point.Y);
                }
                else if (angle == 180)
                {
                    Canvas.SetLeft(BaseTextbox_Caret, EndPoint.X + Base_TextBox.ActualWidth - point.X);
                    System.Diagnostics.Debug.WriteLine("Caret X : " + (EndPoint.X + Base_TextBox.ActualWidth - point.X));
                }
                else if (angle == 270)
                {
                    Canvas.SetLeft(BaseTextbox_Caret, EndPoint.X - point.Y);
                }
                else
                {
                    System.Diagnostics.Debug.WriteLine("Caret X : " + (EndPoint.X - point.X));
                    Canvas.SetLeft(BaseTextbox_Caret, EndPoint.X + point.X);
                }
            }
            if (!double.IsInfinity(point.Y))
            {
                if (angle == 90)
                {
                    Canvas.SetTop(BaseTextbox_Caret, EndPoint.Y - point.X);
                }
                else if (angle == 180)
                {
                    // At 180 the offset is measured from the far corner of the box: the text box's
                    // actual size minus the caret offset, with an extra upward shift of 40.
                    Canvas.SetTop(BaseTextbox_Caret, EndPoint.Y - 40 + Base_TextBox.ActualHeight - point.Y);
                    System.Diagnostics.Debug.WriteLine("Caret Y : " + (EndPoint.Y - 40 + Base_TextBox.ActualHeight - point.Y));
                }
                else if (angle == 270)
                {
                    Canvas.SetTop(BaseTextbox_Caret, EndPoint.Y + point.X);
                }
                else
                {
                    Canvas.SetTop(BaseTextbox_Caret, EndPoint.Y + point.Y);
                    System.Diagnostics.Debug.WriteLine("Caret Y : " + (EndPoint.Y + point.Y - BaseTextbox_Caret.ActualHeight));
                }
            }
        }

        /// <summary>
        /// Same mapping as the parameterless overload but relative to the given origin instead of
        /// EndPoint; here the 180 case has no extra vertical shift.
        /// </summary>
        public void MoveCustomCaret(Point point)
        {
            Point caretOffset = Base_TextBox.GetRectFromCharacterIndex(Base_TextBox.CaretIndex).Location;
            if (!double.IsInfinity(caretOffset.X))
            {
                if (Math.Abs(PageAngle) == 90)
                {
                    Canvas.SetLeft(BaseTextbox_Caret, point.X + caretOffset.Y);
                }
                else if (Math.Abs(PageAngle) == 180)
                {
                    Canvas.SetLeft(BaseTextbox_Caret, point.X + Base_TextBox.ActualWidth - caretOffset.X);
                }
                else if (Math.Abs(PageAngle) == 270)
                {
                    Canvas.SetLeft(BaseTextbox_Caret, point.X - caretOffset.Y);
                }
                else
                {
                    Canvas.SetLeft(BaseTextbox_Caret, point.X + caretOffset.X);
                }
            }
            if (!double.IsInfinity(caretOffset.Y))
            {
                if (Math.Abs(PageAngle) == 90)
                {
                    Canvas.SetTop(BaseTextbox_Caret, point.Y - caretOffset.X);
                }
                else if (Math.Abs(PageAngle) == 180)
                {
                    Canvas.SetTop(BaseTextbox_Caret, point.Y + Base_TextBox.ActualHeight - caretOffset.Y);
                }
                else if (Math.Abs(PageAngle) == 270)
                {
                    Canvas.SetTop(BaseTextbox_Caret, point.Y + caretOffset.X);
                }
                else
                {
                    Canvas.SetTop(BaseTextbox_Caret, point.Y + caretOffset.Y);
                }
            }
        }

        /// <summary>
        /// Losing focus commits the text the same way Escape does.
        /// </summary>
        private void Base_TextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            EditEnd();
        }

        /// <summary>
        /// ArrowText is copied from the text box before ApplyOverViewData, which reads it. Making
        /// the text box unfocusable keeps it from regaining focus until other code re-enables it.
        /// If the committed text is empty, ApplyOverViewData puts the previous OverViewArrowText
        /// back into ArrowText, while the text box itself stays empty.
        /// </summary>
        private void EditEnd()
        {
            ArrowText = Base_TextBox.Text;
            Base_TextBox.Focusable = false;
            BaseTextbox_Caret.Visibility = Visibility.Hidden;
            IsEditingMode = false;

            ApplyOverViewData();
        }

        /// <summary>
        /// Shows the custom caret and places it before marking the control as editing.
        /// </summary>
        private void Base_TextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            BaseTextbox_Caret.Visibility = Visibility.Visible;
            MoveCustomCaret();
            IsEditingMode = true;
        }

        /// <summary>
        /// The text box grows with its content, so each size change refreshes BoxWidth and
        /// BoxHeight and redraws; for example, growing from 20x20 to 120x40 moves the top-center
        /// anchor from EndPoint.X + 10 to EndPoint.X + 60.
        /// </summary>
        private void Base_TextBox_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (IsEditingMode)
            {
                // Text containing this marker string is replaced by the committed ArrowText
                // instead of being kept.
                if (Base_TextBox.Text.Contains("|OR||DZ|"))
                {
                    Base_TextBox.Text = ArrowText;
                }
                ArrowText = Base_TextBox.Text;
            }

            BoxWidth = e.NewSize.Width;
            BoxHeight = e.NewSize.Height;

            SetArrowTextPath();
        }
        #endregion

        #region 업데이트
        /// <summary>
        /// Requires PointSet to have at least three entries in the order start, bend, end; fewer
        /// throws ArgumentOutOfRangeException. Each assignment that changes a value redraws, so one
        /// call can rebuild the geometry up to three times.
        /// </summary>
        public override void UpdateControl()
        {
            StartPoint = new Point(PointSet[0].X, PointSet[0].Y);
            MidPoint = new Point(PointSet[1].X, PointSet[1].Y);
            EndPoint = new Point(PointSet[2].X, PointSet[2].Y);

        }
        /// <summary>
        /// Empty ArrowText is restored from the overview copy; any other value, null included,
        /// overwrites the overview copy. The overview points take the raw StartPoint and EndPoint,
        /// unlike SetArrowTextPath, which records the connector's box anchor as the end.
        /// </summary>
        public override void ApplyOverViewData()
        {
            OverViewPathData = PathData;
            if (ArrowText == "")
                ArrowText = OverViewArrowText;
            else
                OverViewArrowText = ArrowText;

            OverViewStartPoint = StartPoint;
            OverViewEndPoint = EndPoint;
        }
        #endregion Methods

        #region Draw Methods

        /// <summary>
        /// Shows the editable text box and hides the text block. When UnderLine is set,
        /// Base_TextBlock must not be null here.
        /// </summary>
        public void EditingMode()
        {
            TextBoxVisibility = Visibility.Visible;
            TextBlockVisibility = Visibility.Collapsed;

            if (UnderLine != null)
                Base_TextBlock.TextDecorations = UnderLine;
        }

        /// <summary>
        /// The text block is inset 4 units more than the text box on each side; a text box margin
        /// of (2,2,2,2) gives the block (6,6,6,6). Needs both Base_TextBlock and Base_TextBox.
        /// </summary>
        public void UnEditingMode()
        {
            TextBoxVisibility = Visibility.Collapsed;
            TextBlockVisibility = Visibility.Visible;

            if (UnderLine != null)
                Base_TextBlock.TextDecorations = UnderLine;

            Base_TextBlock.Margin = new Thickness(Base_TextBox.Margin.Left + 4, Base_TextBox.Margin.Top + 4, Base_TextBox.Margin.Right + 4, Base_TextBox.Margin.Bottom + 4);
        }


        /// <summary>
        /// Rebuilds everything visual: connector legs and arrow, frame geometry, fill brushes,
        /// overview snapshots and rotations. It dereferences the text box, both arrow paths and the
        /// caret, so it may only run after OnApplyTemplate has found them.
        /// </summary>
        private void SetArrowTextPath()
        {

            instanceGroup.Children.Clear();

            // Swaps 90 and 270 for the visual rotation and keeps other angles as they are, sign
            // included. PageAngle -90 becomes VisualPageAngle 270, while -180 stays -180.
            if (Math.Abs(PageAngle).ToString() == "90")
                VisualPageAngle = 270;
            else if (Math.Abs(PageAngle).ToString() == "270")
                VisualPageAngle = 90;
            else
                VisualPageAngle = PageAngle;


            // The first leg runs from StartPoint to the current bend; the second leg's end is set
            // below once the anchor on the box is known.
            connectorSMGeometry.StartPoint = StartPoint;
            connectorSMGeometry.EndPoint = MidPoint;
            connectorMEGeometry.StartPoint = MidPoint;

            // The text box's top-left corner is pinned to EndPoint, so the Canvas.GetLeft and
            // GetTop reads below return EndPoint's coordinates.
            Canvas.SetLeft(Base_TextBox, EndPoint.X);
            Canvas.SetTop(Base_TextBox, EndPoint.Y);
            // Candidate anchors in order top-center, bottom-center, left-middle, right-middle. For
            // EndPoint (100,50) and a 120x40 box they are (160,50), (160,90), (100,70) and
            // (220,70).
            List<Point> Points = new List<Point>();
            Points.Add(new Point(Canvas.GetLeft(Base_TextBox) + BoxWidth / 2, Canvas.GetTop(Base_TextBox)));
            Points.Add(new Point(Canvas.GetLeft(Base_TextBox) + BoxWidth / 2, Canvas.GetTop(Base_TextBox) + BoxHeight));
            Points.Add(new Point(Canvas.GetLeft(Base_TextBox), Canvas.GetTop(Base_TextBox) + BoxHeight / 2));
            Points.Add(new Point(Canvas.GetLeft(Base_TextBox) + BoxWidth, Canvas.GetTop(Base_TextBox) + BoxHeight / 2));

            if (isTrans)
            {
                // At 90 and 270 the box is laid out rotated, so eight points along its rotated
                // edges replace the four. At 90 with EndPoint (100,50) and 120x40 they are
                // (100,50), (100,-10), (100,-70), (120,50), (140,50), (140,-10), (140,-70) and
                // (120,-70). In these lists, indices 0 to 3 are a corner and edge points, not the
                // four midpoints of the unrotated list.
                switch (Math.Abs(PageAngle).ToString())
                {
                    case "90":

                        Points.Clear();
                        Points.Add(new Point(Canvas.GetLeft(Base_TextBox), Canvas.GetTop(Base_TextBox)));
                        Points.Add(new Point(Canvas.GetLeft(Base_TextBox), Canvas.GetTop(Base_TextBox) - BoxWidth / 2));
                        Points.Add(new Point(Canvas.GetLeft(Base_TextBox), Canvas.GetTop(Base_TextBox) - BoxWidth));
                        Points.Add(new Point(Canvas.GetLeft(Base_TextBox) + BoxHeight / 2, Canvas.GetTop(Base_TextBox)));
                        Points.Add(new Point(Canvas.GetLeft(Base_TextBox) + BoxHeight, Canvas.GetTop(Base_TextBox)));
                        Points.Add(new Point(Canvas.GetLeft(Base_TextBox) + BoxHeight, Canvas.GetTop(Base_TextBox) - BoxWidth / 2));
                        Points.Add(new Point(Canvas.GetLeft(Base_TextBox) + BoxHeight, Canvas.GetTop(Base_TextBox) - BoxWidth));
                        Points.Add(new Point(Canvas.GetLeft(Base_TextBox) + BoxHeight / 2, Canvas.GetTop(Base_TextBox) - BoxWidth));
                        break;
                    case "270":
                        Points.Clear();
                        Points.Add(new Point(Canvas.GetLeft(Base_TextBox), Canvas.GetTop(Base_TextBox)));
                        Points.Add(new Point(Canvas.GetLeft(Base_TextBox), Canvas.GetTop(Base_TextBox) + BoxWidth / 2));
                        Points.Add(new Point(Canvas.GetLeft(Base_TextBox), Canvas.GetTop(Base_TextBox) + BoxWidth));
                        Points.Add(new Point(Canvas.GetLeft(Base_TextBox) - BoxHeight / 2, Canvas.GetTop(Base_TextBox)));
                        Points.Add(new Point(Canvas.GetLeft(Base_TextBox) - BoxHeight, Canvas.GetTop(Base_TextBox)));
                        Points.Add(new Point(Canvas.GetLeft(Base_TextBox) - BoxHeight, Canvas.GetTop(Base_TextBox) + BoxWidth / 2));
                        Points.Add(new Point(Canvas.GetLeft(Base_TextBox) - BoxHeight, Canvas.GetTop(Base_TextBox) + BoxWidth));
                        Points.Add(new Point(Canvas.GetLeft(Base_TextBox) - BoxHeight / 2, Canvas.GetTop(Base_TextBox) + BoxWidth));
                        break;
                }

                // anchor is the point on the box nearest the current bend. NewMidPoint
                // starts there and is then offset by 50 so the last connector leg keeps a visible
                // length.
                Point anchor = MathSet.getNearPoint(Points, MidPoint);
                // For the rotated trans cases the bend starts 50 units to the side of the anchor;
                // other angles start with the bend on the anchor itself.
                Point NewMidPoint = anchor;
                switch (Math.Abs(PageAngle).ToString())
                {

                    case "90":
                        NewMidPoint = new Point(anchor.X + 50, anchor.Y);
                        break;
                    case "270":
                        NewMidPoint = new Point(anchor.X - 50, anchor.Y);
                        break;
                }
                // With isFixed the bend is pushed 50 units away from the box according to which
                // list entry the anchor equals, matched by exact Point equality. In the unrotated
                // case a top anchor (160,50) gives a bend at (160,0), a right anchor (220,70)
                // gives (270,70). No match leaves the bend from the previous step.
                switch (Math.Abs(PageAngle).ToString())
                {
                    case "90":
                        if (isFixed)
                        {
                            if (Points[0] == anchor)
                                NewMidPoint = new Point(anchor.X, anchor.Y + 50);
                            else
                            {
                                if (Points[1] == anchor)
                                    NewMidPoint = new Point(anchor.X, anchor.Y - 50);
                                else if (Points[2] == anchor)
                                    NewMidPoint = new Point(anchor.X - 50, anchor.Y);
                                else if (Points[3] == anchor)
                                    NewMidPoint = new Point(anchor.X + 50, anchor.Y);
                            }
                        }

                        break;

                    case "270":
                        if (isFixed)
                        {
                            if (Points[0] == anchor)
                            {
                                NewMidPoint = new Point(anchor.X, anchor.Y - 50);
                            }
                            else
                            {
                                if (Points[1] == anchor)
                                    NewMidPoint = new Point(anchor.X, anchor.Y + 50);
                                else if (Points[2] == anchor)
                                    NewMidPoint = new Point(anchor.X + 50, anchor.Y);
                                else if (Points[3] == anchor)
                                    NewMidPoint = new Point(anchor.X - 50, anchor.Y);

                            }
                        }
                        break;
                    default:
                        if (isFixed)
                        {
                            if (Points[0] == anchor)
                            {
                                NewMidPoint = new Point(anchor.X, anchor.Y - 50);
                            }
                            else
                            {
                                if (Points[1] == anchor)
                                    NewMidPoint = new Point(anchor.X, anchor.Y + 50);
                                else if (Points[2] == anchor)
                                    NewMidPoint = new Point(anchor.X - 50, anchor.Y);
                                else if (Points[3] == anchor)
                                    NewMidPoint = new Point(anchor.X + 50, anchor.Y);
                            }
                        }
                        break;
                }
                // Both legs now meet at NewMidPoint and end at the anchor. Writing MidPoint stores
                // the computed bend, which triggers another redraw pass when it differs.
                connectorMEGeometry.EndPoint = anchor;
                connectorSMGeometry.EndPoint = NewMidPoint;
                connectorMEGeometry.StartPoint = NewMidPoint;
                MidPoint = NewMidPoint;
                // The arrow piece is built from the bend toward StartPoint with LineSize, so it
                // lies along the first leg; both arrow paths are filled with the stroke color.
                instanceGroup.Children.Add(DrawSet.DrawArrow(NewMidPoint, StartPoint, LineSize));
                instanceGroup.FillRule = FillRule.Nonzero;
                Base_ArrowPath.Fill = StrokeColor;
                Base_ArrowSubPath.Fill = StrokeColor;
            }
            else
            {
                // Same anchor choice as the trans branch, but with isFixed the rotated cases shift
                // the bend only along X, and MidPoint itself is not overwritten, so the drawn bend
                // can differ from the stored MidPoint.
                switch (Math.Abs(PageAngle).ToString())
                {
                    case "90":
                        Points.Clear();
                        Points.Add(new Point(Canvas.GetLeft(Base_TextBox), Canvas.GetTop(Base_TextBox)));
                        Points.Add(new Point(Canvas.GetLeft(Base_TextBox), Canvas.GetTop(Base_TextBox) - BoxWidth / 2));
                        Points.Add(new Point(Canvas.GetLeft(Base_TextBox), Canvas.GetTop(Base_TextBox) - BoxWidth));
                        Points.Add(new Point(Canvas.GetLeft(Base_TextBox) + BoxHeight / 2, Canvas.GetTop(Base_TextBox)));
                        Points.Add(new Point(Canvas.GetLeft(Base_TextBox) + BoxHeight, Canvas.GetTop(Base_TextBox)));
                        Points.Add(new Point(Canvas.GetLeft(Base_TextBox) + BoxHeight, Canvas.GetTop(Base_TextBox) - BoxWidth / 2));
                        Points.Add(new Point(Canvas.GetLeft(Base_TextBox) + BoxHeight, Canvas.GetTop(Base_TextBox) - BoxWidth));
                        Points.Add(new Point(Canvas.GetLeft(Base_TextBox) + BoxHeight / 2, Canvas.GetTop(Base_TextBox) - BoxWidth));
                        break;
                    case "270":
                        Points.Clear();
                        Points.Add(new Point(Canvas.GetLeft(Base_TextBox), Canvas.GetTop(Base_TextBox)));
                        Points.Add(new Point(Canvas.GetLeft(Base_TextBox), Canvas.GetTop(Base_TextBox) + BoxWidth / 2));
                        Points.Add(new Point(Canvas.GetLeft(Base_TextBox), Canvas.GetTop(Base_TextBox) + BoxWidth));
                        Points.Add(new Point(Canvas.GetLeft(Base_TextBox) - BoxHeight / 2, Canvas.GetTop(Base_TextBox)));
                        Points.Add(new Point(Canvas.GetLeft(Base_TextBox) - BoxHeight, Canvas.GetTop(Base_TextBox)));
                        Points.Add(new Point(Canvas.GetLeft(Base_TextBox) - BoxHeight, Canvas.GetTop(Base_TextBox) + BoxWidth / 2));
                        Points.Add(new Point(Canvas.GetLeft(Base_TextBox) - BoxHeight, Canvas.GetTop(Base_TextBox) + BoxWidth));
                        Points.Add(new Point(Canvas.GetLeft(Base_TextBox) - BoxHeight / 2, Canvas.GetTop(Base_TextBox) + BoxWidth));
                        break;
                }
                // The anchor is fixed as the second leg's end before the bend is chosen; the bend
                // defaults to the anchor when isFixed is false.
                Point anchor = MathSet.getNearPoint(Points, MidPoint);
                connectorMEGeometry.EndPoint = anchor;
                Point NewMidPoint = anchor;
                switch (Math.Abs(PageAngle).ToString())
                {

                    case "90":
                        if (isFixed)
                        {
                            if (Points[0] == anchor)
                            {
                                NewMidPoint = new Point(anchor.X - 50, anchor.Y);
                            }
                            else
                            {
                                if (Points[1] == anchor)
                                    NewMidPoint = new Point(anchor.X + 50, anchor.Y);
                                else if (Points[2] == anchor)
                                    NewMidPoint = new Point(anchor.X - 50, anchor.Y);
                                else if (Points[3] == anchor)
                                    NewMidPoint = new Point(anchor.X + 50, anchor.Y);
                            }
                        }

                        break;

                    case "270":
                        if (isFixed)
                        {
                            if (Points[0] == anchor)
                            {
                                NewMidPoint = new Point(anchor.X + 50, anchor.Y);
                            }
                            else
                            {
                                if (Points[1] == anchor)
                                    NewMidPoint = new Point(anchor.X - 50, anchor.Y);
                                else if (Points[2] == anchor)
                                    NewMidPoint = new Point(anchor.X + 50, anchor.Y);
                                else if (Points[3] == anchor)
                                    NewMidPoint = new Point(anchor.X - 50, anchor.Y);

                            }
                        }
                        break;
                    default:
                        if (isFixed)
                        {
                            if (Points[0] == anchor)
                            {

                                NewMidPoint = new Point(anchor.X, anchor.Y - 50);
                            }
                            else
                            {
                                if (Points[1] == anchor)
                                    NewMidPoint = new Point(anchor.X, anchor.Y + 50);
                                else if (Points[2] == anchor)
                                    NewMidPoint = new Point(anchor.X - 50, anchor.Y);
                                else if (Points[3] == anchor)
                                    NewMidPoint = new Point(anchor.X + 50, anchor.Y);
                            }
                        }
                        break;
                }
                connectorSMGeometry.EndPoint = NewMidPoint;
                connectorMEGeometry.StartPoint = NewMidPoint;
                instanceGroup.Children.Add(DrawSet.DrawArrow(NewMidPoint, StartPoint, LineSize));
                instanceGroup.FillRule = FillRule.Nonzero;
                Base_ArrowPath.Fill = StrokeColor;
                Base_ArrowSubPath.Fill = StrokeColor;
            }

            // The style chooses the frame: Normal and Cloud have no border, any other value gets a
            // border as thick as LineSize, for example Thickness(3) at the default size.
            switch (ArrowTextStyle)
            {
                case ArrowTextStyleSet.Normal:
                    BorderSize = new Thickness(0);
                    DrawingRect();
                    break;
                case ArrowTextStyleSet.Cloud:
                    BorderSize = new Thickness(0);
                    DrawingCloud();
                    break;
                default:
                    BorderSize = new Thickness(LineSize);
                    DrawingRect();
                    break;
            }

            // Alpha 153 of 255 is 60% opacity. When not highlighted, Convert.ToByte rounds 25.5 to
            // the even value 26, roughly 10% opacity for the text box background.
            if (isHighLight)
            {
                //153
                SubPathFill = new SolidColorBrush(System.Windows.Media.Color.FromArgb(153, Colors.Yellow.R, Colors.Yellow.G, Colors.Yellow.B));
                BackInnerColor = new SolidColorBrush(System.Windows.Media.Color.FromArgb(153, Colors.Yellow.R, Colors.Yellow.G, Colors.Yellow.B));
                TextBoxBackground = new SolidColorBrush(System.Windows.Media.Color.FromArgb(153, Colors.Yellow.R, Colors.Yellow.G, Colors.Yellow.B));
            }
            else
            {
                //153 , 25.5
                BackInnerColor = new SolidColorBrush(System.Windows.Media.Color.FromArgb(153, Colors.White.R, Colors.White.G, Colors.White.B));
                SubPathFill = new SolidColorBrush(System.Windows.Media.Color.FromArgb(153, Colors.White.R, Colors.White.G, Colors.White.B));
                TextBoxBackground = new SolidColorBrush(System.Windows.Media.Color.FromArgb(Convert.ToByte(25.5), Colors.White.R, Colors.White.G, Colors.White.B));
            }

            // The connector legs go in after the arrow piece, so the group holds arrow, first leg
            // and second leg in that order.
            instanceGroup.Children.Add(connectorSMGeometry);
            instanceGroup.Children.Add(connectorMEGeometry);

            PathData = instanceGroup;

            // The overview end is the anchor on the box edge, not EndPoint, and the overview start
            // equals StartPoint.
            OverViewPathData = PathData;
            OverViewArrowText = ArrowText;
            OverViewEndPoint = connectorMEGeometry.EndPoint;
            OverViewStartPoint = connectorSMGeometry.StartPoint;

            // Only at 90 and 270 the control pivots at its center while the parts pivot at their
            // own origin, so the explicit RotateTransform centers below decide where they turn.
            // Other angles leave these origins as they were.
            var pageAngle = Math.Abs(PageAngle);
            if (pageAngle == 90 || pageAngle == 270)
            {
                RenderTransformOrigin = new Point(0.5, 0.5);
                Base_ArrowPath.RenderTransformOrigin = new Point(0, 0);
                Base_ArrowSubPath.RenderTransformOrigin = new Point(0, 0);
                Base_TextBox.RenderTransformOrigin = new Point(0, 0);
                BaseTextbox_Caret.RenderTransformOrigin = new Point(0, 0);
            }

            // The text box turns around (CenterX, CenterY) and the sub path around EndPoint, both
            // by the swapped visual angle.
            Base_TextBox.RenderTransform = new RotateTransform()
            {
                Angle = VisualPageAngle,
                CenterX = CenterX,
                CenterY = CenterY
            };
            System.Diagnostics.Debug.WriteLine(String.Format("base TextBox center X : {0} Y : {1} ", CenterX, CenterY));

            Base_ArrowSubPath.RenderTransform = new RotateTransform()
            {
                Angle = VisualPageAngle,
                CenterX = EndPoint.X,
                CenterY = EndPoint.Y
            };



            // The caret is only re-rotated and re-placed while visible, that is while the text box
            // has focus.
            if (BaseTextbox_Caret.Visibility == Visibility.Visible)
            {
                BaseTextbox_Caret.RenderTransform = new RotateTransform()
                {
                    Angle = VisualPageAngle,
                    CenterX = CenterX,
                    CenterY = CenterY
                };

                MoveCustomCaret();
            }
        }

        /// <summary>
        /// Builds a closed five-point rectangle at the box, the first point repeated. At 180 it
        /// extends left and up from EndPoint: with (100,50) and 120x40 the corners are (100,50),
        /// (100,10), (-20,10), (-20,50). Other angles use the unrotated rectangle, and
        /// GenerateInnerCloud rotates only the fill.
        /// </summary>
        private void DrawingCloud()
        {
            string sAngle = Math.Abs(PageAngle).ToString();
            if (sAngle == "180")
            {
                List<Point> Points = new List<Point>
                {
                    new Point(Canvas.GetLeft(Base_TextBox), Canvas.GetTop(Base_TextBox)),
                    new Point(Canvas.GetLeft(Base_TextBox), Canvas.GetTop(Base_TextBox) - BoxHeight),
                    new Point(Canvas.GetLeft(Base_TextBox) - BoxWidth, Canvas.GetTop(Base_TextBox) - BoxHeight),
                    new Point(Canvas.GetLeft(Base_TextBox) - BoxWidth, Canvas.GetTop(Base_TextBox)),
                    new Point(Canvas.GetLeft(Base_TextBox), Canvas.GetTop(Base_TextBox))
                };
                SubPathData = Generate(Points);
                PathDataInner = GenerateInnerCloud(Points, sAngle);
            }
            else
            {
                List<Point> Points = new List<Point>
                {
                    new Point(Canvas.GetLeft(Base_TextBox), Canvas.GetTop(Base_TextBox)),
                    new Point(Canvas.GetLeft(Base_TextBox), Canvas.GetTop(Base_TextBox) + BoxHeight),
                    new Point(Canvas.GetLeft(Base_TextBox) + BoxWidth, Canvas.GetTop(Base_TextBox) + BoxHeight),
                    new Point(Canvas.GetLeft(Base_TextBox) + BoxWidth, Canvas.GetTop(Base_TextBox)),
                    new Point(Canvas.GetLeft(Base_TextBox), Canvas.GetTop(Base_TextBox))
                };
                SubPathData = Generate(Points);
                PathDataInner = GenerateInnerCloud(Points, sAngle);
            }
        }

        /// <summary>
        /// Normal style gets a transparent text box border. The rectangle follows the rotated
        /// layout: at 90 it extends up by BoxWidth and right by BoxHeight, at 270 down and left,
        /// otherwise right by BoxWidth and down by BoxHeight.
        /// </summary>
        private void DrawingRect()
        {
            if (ArrowTextStyle == ArrowTextStyleSet.Normal)
            {
                Base_TextBox.BorderBrush = Brushes.Transparent;
            }
            if (Math.Abs(PageAngle).ToString() == "90")
            {

                List<Point> Points = new List<Point>
                {
                    new Point(Canvas.GetLeft(Base_TextBox), Canvas.GetTop(Base_TextBox)),
                    new Point(Canvas.GetLeft(Base_TextBox), Canvas.GetTop(Base_TextBox) - BoxWidth),
                    new Point(Canvas.GetLeft(Base_TextBox) + BoxHeight, Canvas.GetTop(Base_TextBox) - BoxWidth),
                    new Point(Canvas.GetLeft(Base_TextBox) + BoxHeight, Canvas.GetTop(Base_TextBox)),
                    new Point(Canvas.GetLeft(Base_TextBox), Canvas.GetTop(Base_TextBox))
                };
                PathDataInner = GenerateInner(Points);
            }
            else if (Math.Abs(PageAngle).ToString() == "270")
            {
                List<Point> Points = new List<Point>
                {
                    new Point(Canvas.GetLeft(Base_TextBox), Canvas.GetTop(Base_TextBox)),
                    new Point(Canvas.GetLeft(Base_TextBox), Canvas.GetTop(Base_TextBox) + BoxWidth),
                    new Point(Canvas.GetLeft(Base_TextBox) - BoxHeight, Canvas.GetTop(Base_TextBox) + BoxWidth),
                    new Point(Canvas.GetLeft(Base_TextBox) - BoxHeight, Canvas.GetTop(Base_TextBox)),
                    new Point(Canvas.GetLeft(Base_TextBox), Canvas.GetTop(Base_TextBox))
                };
                PathDataInner = GenerateInner(Points);

            }
            else
            {
                List<Point> Points = new List<Point>
                {
                    new Point(Canvas.GetLeft(Base_TextBox), Canvas.GetTop(Base_TextBox)),
                    new Point(Canvas.GetLeft(Base_TextBox), Canvas.GetTop(Base_TextBox) + BoxHeight),
                    new Point(Canvas.GetLeft(Base_TextBox) + BoxWidth, Canvas.GetTop(Base_TextBox) + BoxHeight),
                    new Point(Canvas.GetLeft(Base_TextBox) + BoxWidth, Canvas.GetTop(Base_TextBox)),
                    new Point(Canvas.GetLeft(Base_TextBox), Canvas.GetTop(Base_TextBox))
                };
                PathDataInner = GenerateInner(Points);
            }
        }
        /// <summary>
        /// Splits the segment into arcs of about arcLength each, all with radii of 0.8 times their
        /// chord. For (0,0) to (100,0) with length 20: lenByArc is 5, the loop adds arcs ending at
        /// x = 20, 40 and 60, and the final arc spans the remaining 40 to (100,0) with radii 32.
        /// </summary>
        public static PathFigure GenerateLineWithCloud(Point p1, Point p2, double arcLength_, bool reverse)
        {
            PathFigure pf = new PathFigure();
            pf.StartPoint = p1;

            double arcLength = arcLength_;
            double x = p2.X - p1.X;
            double y = p2.Y - p1.Y;
            double len = MathSet.DistanceTo(p1, p2);
            // Built from absolute components, so the angle is always between 0 and 90 degrees
            // whatever the segment's direction.
            double ang = Math.Atan2(Math.Abs(y), Math.Abs(x)) * 180 / Math.PI;
            Point lastPoint = new Point(p1.X, p1.Y);

            double lenByArc = len / arcLength;
            // Unit direction of the segment; for a zero-length segment this is NaN, but then
            // lenByArc is 0 and no segment uses it.
            x = x / len;
            y = y / len;
            double i = 1;
            for (i = 1; i < lenByArc - 1; ++i)
            {
                ArcSegment arc = new ArcSegment();
                arc.Size = new Size(arcLength * _CloudArcDepth, arcLength * _CloudArcDepth);
                arc.Point = new Point(p1.X + (i * x * arcLength), p1.Y + (i * y * arcLength));
                lastPoint = arc.Point;
                arc.RotationAngle = ang + 90;
                // reverse flips the bulge to clockwise; otherwise the arcs keep the ArcSegment
                // default of counterclockwise.
                if (reverse) arc.SweepDirection = SweepDirection.Clockwise;
                pf.Segments.Add(arc);
            }

            // True whenever the segment has length, so a final arc always reaches p2; a
            // zero-length segment returns a figure without segments.
            if (lenByArc > i || lenByArc > 0)
            {
                arcLength = MathSet.DistanceTo(lastPoint, p2);
                ArcSegment arcLast = new ArcSegment();
                arcLast.Size = new Size(arcLength * _CloudArcDepth, arcLength * _CloudArcDepth);
                arcLast.Point = new Point(p2.X, p2.Y);
                arcLast.RotationAngle = ang;
                if (reverse) arcLast.SweepDirection = SweepDirection.Clockwise;
                pf.Segments.Add(arcLast);
            }
            return pf;
        }
        /// <summary>
        /// Each consecutive point pair becomes its own open, filled figure with arcs of length 20,
        /// so a closed five-point rectangle gives four figures. The sweep direction for all of them
        /// depends on whether MathSet.AreaOf returns a positive value.
        /// </summary>
        public static PathGeometry Generate(List<Point> pData)
        {
            PathGeometry pGeom = new PathGeometry();

            double area = MathSet.AreaOf(pData);
            bool reverse = area > 0 ? true : false;

            int iCount = pData.Count;
            for (int i = 0; i < iCount - 1; ++i)
            {
                PathFigure pf = GenerateLineWithCloud(pData[i], pData[i + 1], 20, reverse);
                pf.IsClosed = false;
                pf.IsFilled = true;
                pGeom.Figures.Add(pf);
            }

            return pGeom;
        }

        /// <summary>
        /// One closed, filled figure through the first four points; a fifth closing point is
        /// ignored because IsClosed joins back to the start. Fewer than four points throws. The
        /// first line segment has zero length, as it goes to the start point.
        /// </summary>
        public static PathGeometry GenerateInner(List<Point> pData)
        {
            PathGeometry pGeom = new PathGeometry();
            double area = MathSet.AreaOf(pData);
            bool reverse = area > 0 ? true : false;

            int iCount = pData.Count;

            PathFigure pf = new PathFigure();
            pf.StartPoint = pData[0];

            LineSegment ls1 = new LineSegment();
            ls1.Point = pData[0];
            pf.Segments.Add(ls1);

            LineSegment ls2 = new LineSegment();
            ls2.Point = pData[1];
            pf.Segments.Add(ls2);

            LineSegment ls3 = new LineSegment();
            ls3.Point = pData[2];
            pf.Segments.Add(ls3);

            LineSegment ls4 = new LineSegment();
            ls4.Point = pData[3];
            pf.Segments.Add(ls4);

            pf.IsClosed = true;
            pf.IsFilled = true;
            pGeom.Figures.Add(pf);



            return pGeom;
        }

        /// <summary>
        /// Same four-point fill as GenerateInner, then the whole geometry is rotated by the
        /// negative page angle around the first point; "90" gives -90, and any angle string other
        /// than 90, 180 or 270 leaves the rotation at 0.
        /// </summary>
        public static PathGeometry GenerateInnerCloud(List<Point> pData, string angle)
        {
            PathGeometry pGeom = new PathGeometry();
            double area = MathSet.AreaOf(pData);
            bool reverse = area > 0 ? true : false;

            int iCount = pData.Count;
            PathFigure pf = new PathFigure();
            pf.StartPoint = pData[0];

            LineSegment ls1 = new LineSegment();
            ls1.Point = pData[0];
            pf.Segments.Add(ls1);

            LineSegment ls2 = new LineSegment();
            ls2.Point = pData[1];
            pf.Segments.Add(ls2);

            LineSegment ls3 = new LineSegment();
            ls3.Point = pData[2];
            pf.Segments.Add(ls3);

            LineSegment ls4 = new LineSegment();
            ls4.Point = pData[3];
            pf.Segments.Add(ls4);

            RotateTransform rt = new RotateTransform();
            switch (angle)
            {
                case "90":
                    rt.Angle = -90;
                    break;
                case "180":
                    rt.Angle = -180;
                    break;
                case "270":
                    rt.Angle = -270;
                    break;
            }
            rt.CenterX = pData[0].X;
            rt.CenterY = pData[0].Y;

            pGeom.Transform = rt;
            pf.IsClosed = true;
            pf.IsFilled = true;
            pGeom.Figures.Add(pf);
            return pGeom;
        }
        #endregion

        #region 공통
        /// <summary>
        /// Called while the creation drag moves. EndPoint follows the pointer, and the snapped end
        /// from MathSet.returnAngle is used only with axis lock or Shift. The bend is reset from
        /// MathSet.getMiddlePoint of start and end, and the trans control types turn isFixed on.
        /// </summary>
        public override void OnCreatingMouseMove(Point pt, bool bAxisLocked, bool bShiftKeyPressed)
        {
            EndPoint = pt;

            //각도 구하기
            Point snappedEnd = EndPoint;
            CommentAngle = MathSet.returnAngle(StartPoint, ref snappedEnd, bShiftKeyPressed);




            if (bAxisLocked || bShiftKeyPressed)
            {
                EndPoint = snappedEnd;

            }

            MidPoint = MathSet.getMiddlePoint(StartPoint, EndPoint);

            if (ControlType == ControlType.ArrowTransTextControl || ControlType == ControlType.ArrowTransTextBorderControl || ControlType == ControlType.ArrowTransTextCloudControl)
                isFixed = true;
            else
                isFixed = false;

            // Rebuilt in start, bend, end order, which UpdateControl and OnMoveCtrlPoint index
            // into.
            PointSet = new List<Point>() { StartPoint, MidPoint, EndPoint };
        }

        #endregion


        #region IPath


        /// <summary>
        /// The point of PointSet chosen by MathSet.getNearPoint for pt is moved by the drag. Any
        /// entry other than index 0 gets the delta rotated by CommentAngle: at 90 degrees, dx 10
        /// and dy 0 become about (0,10). Index 0 moves by the raw delta.
        /// </summary>
        public override void OnMoveCtrlPoint(Point pt, double dx, double dy)
        {
            IPath ip = this;
            Point nearPoint = MathSet.getNearPoint(ip.PointSet, pt);

            if (ip.PointSet.IndexOf(nearPoint) != 0)
            {
                double radians = (CommentAngle * Math.PI) / 180.0;	// Convert degrees to radians
                double cos = Math.Cos(radians);
                double sin = Math.Sin(radians);

                double newX = (dx * cos) - (dy * sin);
                double newY = (dx * sin) + (dy * cos);

                // nearPoint is a struct copy, so these changes reach the list only through the
                // write-back below.
                nearPoint.X = nearPoint.X + newX;
                nearPoint.Y = nearPoint.Y + newY;
            }
            else
            {
                nearPoint.X += dx;
                nearPoint.Y += dy;
            }

            // Looks for the entry exactly equal to pt; when none matches, ni ends at Count and the
            // write-back is skipped.
            int ni;
            for (ni = 0; ni < ip.PointSet.Count; ++ni)
            {
                if (pt.Equals(ip.PointSet[ni])) break;
            }

            // pl is the same list as ip.PointSet. The bend moves by dx or dy only when the drag is
            // toward the start point's side: with start X 200 and bend X 100, dx +5 gives bend X
            // 105, while dx -5 leaves it.
            List<Point> pl = ip.PointSet;
            {
                if ((pl[0].X > pl[1].X && dx > 0) || ((pl[0].X < pl[1].X) && dx < 0))
                {
                    pl[1] = new Point(pl[1].X + dx, pl[1].Y);
                }

                if ((pl[0].Y > pl[1].Y && dy > 0) || ((pl[0].Y < pl[1].Y) && dy < 0))
                {
                    pl[1] = new Point(pl[1].X, pl[1].Y + dy);
                }

                ip.PointSet[1] = pl[1];
            }

            if (ip.PointSet.Count > ni)
            {
                ip.PointSet[ni] = nearPoint;
            }

            // Pushes the edited list into StartPoint, MidPoint and EndPoint, which is what
            // triggers the redraw.
            UpdateControl();
        }
        #endregion

        #region Properties

        /// <summary>
        /// Bounds only StartPoint and EndPoint, without the bend or the box size. Start (300,40)
        /// and end (100,200) give a rectangle at (100,40) that is 200 wide and 160 tall.
        /// </summary>
        public override Rect ItemRect
        {
            get
            {
                double x1 = Math.Min(StartPoint.X, EndPoint.X);
                double y1 = Math.Min(StartPoint.Y, EndPoint.Y);
                double x2 = Math.Max(StartPoint.X, EndPoint.X);
                double y2 = Math.Max(StartPoint.Y, EndPoint.Y);

                return new Rect(new Point(x1, y1), new Point(x2, y2));
            }
        }

        /// <summary>
        /// Text is read from the text box, not ArrowText, so the template must be applied first.
        /// The font config lists family, style, weight and size, plus "true" only when underlined,
        /// which is how FromString detects an underline by a count of five. The JSON is compressed
        /// and prefixed with "|DZ|".
        /// </summary>
        public override string Serialize()
        {

            using (S_ArrowTextControl sControl = new S_ArrowTextControl())
            {
                sControl.TransformPoint = "0|0";
                sControl.PointSet = PointSet;
                sControl.SizeSet = String.Format("{0}", LineSize);
                sControl.StrokeColor = StrokeColor.Color.ToString();
                sControl.StartPoint = StartPoint;
                sControl.ArrowStyle = ArrowTextStyle;
                sControl.UserID = UserID;
                sControl.ArrowText = Base_TextBox.Text;
                sControl.BorderSize = BorderSize;
                sControl.isHighLight = isHighLight;
                sControl.BoxHeight = BoxHeight;
                sControl.BoxWidth = BoxWidth;
                sControl.Opac = Opacity;
                sControl.EndPoint = EndPoint;
                sControl.isFixed = isFixed;
                // Records the runtime type name, so a derived control serializes under its own
                // name.
                sControl.Name = this.GetType().Name;
                sControl.isTrans = isTrans;
                sControl.MidPoint = MidPoint;
                sControl.Angle = PageAngle;
                sControl.fontConfig = new List<string>();
                sControl.fontConfig.Add(TextFamily.ToString());
                sControl.fontConfig.Add(TextStyle.ToString());
                sControl.fontConfig.Add(TextWeight.ToString());
                sControl.fontConfig.Add(TextSize.ToString());
                if (UnderLine != null)
                {
                    sControl.fontConfig.Add("true");
                }
                sControl.Memo = Memo;
                sControl.BorderSize = BorderSize;
                string resultText = JsonSerializerHelper.JsonSerialize(sControl);
                string msg = JsonSerializerHelper.CompressString(resultText);

                return "|DZ|" + msg;
            }
        }

        /// <summary>
        /// Restores a control from the JSON text of an S_ArrowTextControl, replacing the stored
        /// color with the given brush. No template exists yet, so none of these assignments draw;
        /// the first drawing happens in OnApplyTemplate, which also moves ArrowText into the text
        /// box.
        /// </summary>
        static public ArrowTextControl FromString(string str, SolidColorBrush brush, string sProjectNo)
        {
            ArrowTextControl tempControl = null;
            using (S_ArrowTextControl sControl = JsonSerializerHelper.JsonDeserialize<S_ArrowTextControl>(str))
            {

                // Only the first entry of the split SizeSet is used, parsed as LineSize.
                string[] sizes = sControl.SizeSet.Split(delimiterChars2, StringSplitOptions.RemoveEmptyEntries);

                tempControl = new ArrowTextControl();

                tempControl.LineSize = Convert.ToDouble(sizes.First());
                tempControl.PointSet = sControl.PointSet;
                tempControl.StartPoint = sControl.StartPoint;
                tempControl.EndPoint = sControl.EndPoint;
                tempControl.StrokeColor = brush;
                tempControl.ArrowTextStyle = sControl.ArrowStyle;
                tempControl.isHighLight = sControl.isHighLight;
                tempControl.ArrowText = sControl.ArrowText;
                tempControl.Opacity = sControl.Opac;
                tempControl.BorderSize = sControl.BorderSize;
                tempControl.BoxWidth = sControl.BoxWidth;
                tempControl.BoxHeight = sControl.BoxHeight;
                tempControl.isFixed = sControl.isFixed;
                tempControl.PageAngle = sControl.Angle;
                tempControl.UserID = sControl.UserID;
                tempControl.isTrans = sControl.isTrans;
                tempControl.MidPoint = sControl.MidPoint;
                tempControl.Memo = sControl.Memo;
                // Without stored font settings, these defaults match the registered defaults:
                // Arial, normal style and weight, size 30.
                if (sControl.fontConfig == null || sControl.fontConfig.Count == 0)
                {
                    sControl.fontConfig = new List<string>();
                    sControl.fontConfig.Add("Arial");
                    sControl.fontConfig.Add("Normal");
                    sControl.fontConfig.Add("Normal");
                    sControl.fontConfig.Add("30");
                }
                tempControl.TextFamily = new FontFamily(sControl.fontConfig[0]);
                tempControl.TextStyle = StringToFont.ConFontStyle(sControl.fontConfig[1]);
                tempControl.TextWeight = StringToFont.ConFontWeight(sControl.fontConfig[2]);
                tempControl.TextSize = Convert.ToDouble(sControl.fontConfig[3]);
                // A fifth entry means Serialize saw an underline; its value is not read.
                if (sControl.fontConfig.Count() == 5)
                {
                    tempControl.UnderLine = TextDecorations.Underline;
                }
            }

            return tempControl;
        }
        #endregion

        #region IDisposable 구현 관련

        /// <summary>
        /// Drops the template part references; afterwards the callbacks that test Base_ArrowPath
        /// skip drawing.
        /// </summary>
        public void Dispose( )
        {

            BaseTextbox_Caret = null;

            Base_ArrowPath = null;
            Base_ArrowSubPath = null;
            Base_TextBlock = null;
            Base_TextBox = null;
        }

        #endregion

        #region INotifyPropertyChnaged 구현 관련

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises PropertyChanged only when a handler is attached; the names passed in must match
        /// the wrapper property names for bindings to pick them up.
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
}
