/*
 * Defines an abstract WPF Animatable base for transitions. Its static constructor registers twelve
 * dependency properties, each with a default value and its own change callback: eight timing
 * settings, plus Grain, Fill, OutBrush and TargetObject. The public CLR wrappers return fixed
 * values, and their setters keep nothing, so stored values live only in the dependency properties
 * and are reached through GetValue and SetValue with the static keys. Concrete subclasses supply
 * Geometry and may override Begin, End and OnOutBrushChanged.
 */
namespace Leadtools.Windows.Media.Transitions
{
    using System.Windows;
    using System.Windows.Media;
    using System.Windows.Media.Effects;
    using System.Windows.Media.Animation;
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Animatable derives from Freezable, so any concrete subclass must also override
    /// CreateInstanceCore as well as supply Geometry.
    /// </summary>
    public abstract class TransitionBase : Animatable
    {
        /// <summary>
        /// Each readonly key below is assigned exactly once, in the static constructor, before any
        /// instance or static member of the type is used.
        /// </summary>
        public static readonly DependencyProperty AccelerationRatioProperty;
        public static readonly DependencyProperty AutoReverseProperty;
        public static readonly DependencyProperty BeginTimeProperty;
        public static readonly DependencyProperty DecelerationRatioProperty;
        public static readonly DependencyProperty DurationProperty;
        public static readonly DependencyProperty FillBehaviorProperty;
        public static readonly DependencyProperty RepeatBehaviorProperty;
        public static readonly DependencyProperty SpeedRatioProperty;
        /// <summary>
        /// Grain is the only key registered with a validation callback.
        /// </summary>
        public static readonly DependencyProperty GrainProperty;
        public static readonly DependencyProperty FillProperty;
        public static readonly DependencyProperty TargetObjectProperty;
        public static readonly DependencyProperty OutBrushProperty;
        #region Events, Helpers, Properties
        /// <summary>
        /// The add and remove bodies are empty, so a handler passed here is not kept in _completed
        /// and nothing raises it from this class.
        /// </summary>
        public event EventHandler Completed
        {
            add
            {
            }
            remove
            {
            }
        }
       private EventHandler _completed;
        /// <summary>
        /// Has the EventHandler signature, so it can be attached to a Storyboard's Completed event;
        /// its body does nothing.
        /// </summary>
        private void OnStoryboardCompleted(object sender, EventArgs e)
        {
           
        }
        /// <summary>
        /// Has the PropertyChangedCallback signature, but none of the registrations in the static
        /// constructor pass it; each property gets its own callback instead.
        /// </summary>
        private static void OnTimingPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
           
        }
        #endregion
        /// <summary>
        /// The getter returns null whatever was assigned.
        /// </summary>
        protected internal List<string> RegisteredName
        {
            get
            {
               return null;
            }
           set
            {
            }
        }
        private List<string> _registeredName;
        /// <summary>
        /// Read-only, and always returns null.
        /// </summary>
        protected internal Storyboard Storyboard
        {
            get
            { 
                return null;
            }
        }
       private Storyboard _storyBoard;
        /// <summary>
        /// Always returns true; assigned values are not kept.
        /// </summary>
        internal bool IsLeadViewer
        {
            get
            {
                return true;
            }
           set
            {
            }
        }
        private bool _isLeadViewer;
        /// <summary>
        /// Protected, so only subclasses can construct an instance.
        /// </summary>
        protected TransitionBase()
        {
        }
        /// <summary>
        /// Registering the same name twice for the same owner type throws, so this must stay the
        /// only place these names are registered.
        /// </summary>
        static TransitionBase()
        {
           AccelerationRatioProperty = DependencyProperty.Register("AccelerationRatio", typeof(double), typeof(TransitionBase), new PropertyMetadata(0.0, OnAccelerationRatioChanged));
            DecelerationRatioProperty = DependencyProperty.Register("DecelerationRatio", typeof(double), typeof(TransitionBase), new PropertyMetadata(0.0, OnDecelerationRatioChanged));
            AutoReverseProperty = DependencyProperty.Register("AutoReverse", typeof(bool), typeof(TransitionBase), new PropertyMetadata(false, OnAutoReverseChanged));
            // The property type is nullable, so null is a legal value, while the default is a
            // boxed TimeSpan.Zero.
            BeginTimeProperty = DependencyProperty.Register("BeginTime", typeof(TimeSpan?), typeof(TransitionBase), new PropertyMetadata(TimeSpan.Zero, OnBeginTimeChanged));
            // One second unless a caller sets a value.
            DurationProperty = DependencyProperty.Register("Duration", typeof(Duration), typeof(TransitionBase), new PropertyMetadata(new Duration(TimeSpan.FromSeconds(1.0)), OnDurationChanged));
            FillBehaviorProperty = DependencyProperty.Register("FillBehavior", typeof(FillBehavior), typeof(TransitionBase), new PropertyMetadata(FillBehavior.HoldEnd, OnFillBehaviorChanged));
            // RepeatBehavior(1.0) means a single iteration.
            RepeatBehaviorProperty = DependencyProperty.Register("RepeatBehavior", typeof(RepeatBehavior), typeof(TransitionBase), new PropertyMetadata(new RepeatBehavior(1.0), OnRepeatBehaviorChanged));
            SpeedRatioProperty = DependencyProperty.Register("SpeedRatio", typeof(double), typeof(TransitionBase), new PropertyMetadata(1.0, OnSpeedRatioChanged));
            // IsValidGrain is the ValidateValueCallback. Because it returns true, any double,
            // including negative values and NaN, passes validation.
            GrainProperty = DependencyProperty.Register("Grain", typeof(double), typeof(TransitionBase), new PropertyMetadata(5.0, OnGrainChanged), IsValidGrain);
            FillProperty = DependencyProperty.Register("Fill", typeof(Brush), typeof(TransitionBase), new PropertyMetadata(null, OnFillChanged));
            // The single DrawingBrush created here is the default that every instance without a
            // local value reads.
            OutBrushProperty = DependencyProperty.Register("OutBrush", typeof(DrawingBrush), typeof(TransitionBase), new PropertyMetadata(new DrawingBrush(), OnOutBrushPropertyChanged));
            TargetObjectProperty = DependencyProperty.Register("TargetObject", typeof(FrameworkElement), typeof(TransitionBase), new PropertyMetadata(null, OnTargetObjectChanged));
        }
        private static void OnTargetObjectChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
          
        }
        /// <summary>
        /// Returns null even when TargetObjectProperty holds an element; call
        /// GetValue(TargetObjectProperty) to read the stored value.
        /// </summary>
        public FrameworkElement TargetObject
        {
            get
            {
               return null;
            }
            set
            {
            }
        }
        private static void OnFillChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
         
        }
        public Brush Fill
        {
            get
            {
                return null;
            }
            set
            {
            }
        }
        private static void OnOutBrushPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
           
        }
       private EventHandler _outBrushChanged;
        public event EventHandler OutBrushChanged
        {
            add
            {
            }
            remove
            {
            }
        }
       /// <summary>
       /// Virtual hook that receives the old and new brushes as typed arguments; the base body does
       /// nothing, so an override adds the behaviour.
       /// </summary>
       protected virtual void OnOutBrushChanged(RoutedPropertyChangedEventArgs<DrawingBrush> e)
        {

        }
        /// <summary>
        /// The setter is internal, so only code in this assembly can assign through the wrapper.
        /// </summary>
        public DrawingBrush OutBrush
        {
            get
            {
               return null;
            }
           internal set
            {
            }
        }
        private static void OnGrainChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
         
        }
        /// <summary>
        /// Runs before a value is stored and accepts every value, so setting Grain never throws
        /// here.
        /// </summary>
        private static bool IsValidGrain(object value)
        {
            return true;
        }
        /// <summary>
        /// Returns 0 although the registered default is 5.0.
        /// </summary>
        public double Grain
        {
            get
            {
                return 0;
            }
            set
            {
            }
        }
        /// <summary>
        /// Every concrete subclass must supply the GeometryGroup that shapes its transition.
        /// </summary>
        protected internal abstract GeometryGroup Geometry
        {
            get;
        }
        private static void OnAccelerationRatioChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
           
        }
        public double AccelerationRatio
        {
            get
            {
                return 0;
            }
            set
            {
            }
        }
        private static void OnAutoReverseChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
           
        }
        /// <summary>
        /// Returns true although the registered default is false.
        /// </summary>
        public bool AutoReverse
        {
            get
            {
                return true;
            }
            set
            {
            }
        }
        private static void OnBeginTimeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
          
        }
        /// <summary>
        /// Returns null although the registered default is TimeSpan.Zero.
        /// </summary>
        public TimeSpan? BeginTime
        {
            get
            {
               return null;
            }
            set
            {
            }
        }
        private static void OnDecelerationRatioChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
           
        }
        public double DecelerationRatio
        {
            get
            {
                return 0;
            }
            set
            {
            }
        }
        private static void OnDurationChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            
        }
        public Duration Duration
        {
            get
            {
                return default(Duration);
            }
            set
            {
            }
        }
        private static void OnFillBehaviorChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
         
        }
        public FillBehavior FillBehavior
        {
            get
            {
                return default(FillBehavior);
            }
            set
            {
            }
        }

        /// <summary>
        /// Virtual with an empty body, so a transition does nothing on Begin unless a subclass
        /// overrides it.
        /// </summary>
        public virtual void Begin()
        {
          
        }
        private static void OnRepeatBehaviorChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
           
        }
        public RepeatBehavior RepeatBehavior
        {
            get
            {
                return default(RepeatBehavior);
            }
            set
            {
            }
        }
        private static void OnSpeedRatioChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
           
        }
        /// <summary>
        /// Returns 0 although the registered default is 1.0.
        /// </summary>
        public double SpeedRatio
        {
            get
            {
                return 0;
            }
            set
            {
            }
        }
        /// <summary>
        /// Virtual with an empty body; a subclass overrides it to stop or finish the transition.
        /// </summary>
        public virtual void End()
        {
            
        }
    }
}
