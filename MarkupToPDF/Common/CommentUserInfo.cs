/*
 * Base WPF control for markup annotations, holding identity and angle fields and giving subclasses
 * default behaviour. Mouse enter and leave swap StrokeColor to a hover brush and back:
 * OnMouseHover saves the current brush before replacing it, and MouseLeave restores that saved
 * brush. OnTranslate shifts the IPath point set and then calls UpdateControl to redraw.
 * GetMarkupData turns the control into a MARKUP_DATA record through MarkupParser.
 * GetSquareEndPoint constrains a dragged end point to an equal-sided shape.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Input;
using KCOMDataModel.DataModel;
using MarkupToPDF.Controls.Common;
using MarkupToPDF.Controls.Common.ValueConverter;
using MarkupToPDF.Controls.Parsing;
using System.Diagnostics;

namespace MarkupToPDF.Common
{
    public class CommentUserInfo : Control, ICommentUserInfo
    {
        /// <summary>
        /// Both are exposed as string arrays, the form that String.Split takes for separators.
        /// </summary>
        public static readonly string[] delimiterChars = { "|DZ|" };
        public static readonly string[] delimiterChars2 = { "|" };

        private double _CommentAngle;
        private double _PageAngle;
        private double _VisualPageAngle;

        public string Memo { get; set; }

        public string MarkupInfoID { get; set; }
        public bool IsMouseOver { get; set; }

        public bool IsNew { get; set; }
        public string CommentID { get; set; }

        public string SymbolID { get; set; }

        public long GroupID { get; set; }

        /// <summary>
        /// Holds the stroke brush saved by OnMouseHover and is null until the first hover.
        /// </summary>
        private SolidColorBrush _TempBorderBrush { get; set; }

        private SolidColorBrush _HoverBorderBrush = new SolidColorBrush(Color.FromRgb(0xFF, 0x00, 0xFF));

        public static readonly SolidColorBrush DefaultColor = new SolidColorBrush(StringToColorConverter.Parse(MarkupColors.DefaultColor));

        public CommentUserInfo()
        {
            // Sets the Telerik tab-stop extension to false, which keeps this control out of
            // keyboard tab navigation.
            this.SetValue(Telerik.Windows.Controls.TabNavigationExtensions.IsTabStopProperty, false);

            this.BorderThickness = new Thickness(20);

            MouseEnter += CommentUserInfo_MouseEnter;
            MouseLeave += CommentUserInfo_MouseLeave;
        }

        protected override System.Windows.Media.GeometryHitTestResult HitTestCore(System.Windows.Media.GeometryHitTestParameters hitTestParameters)
        {
            return base.HitTestCore(hitTestParameters);
        }

        void CommentUserInfo_MouseLeave(object sender, MouseEventArgs e)
        {
            IsMouseOver = false;
            // Restores the brush only if it differs by reference, so an unchanged stroke causes no
            // extra layout pass.
            if (StrokeColor != _TempBorderBrush)
            {
                this.StrokeColor = _TempBorderBrush;

                this.UpdateLayout();
            }
        }

        void CommentUserInfo_MouseEnter(object sender, MouseEventArgs e)
        {
            IsMouseOver = true;
            OnMouseHover();
        }

        public void OnMouseHover()
        {
            // This is a reference comparison against the shared hover brush. A second hover while
            // already highlighted is skipped, so _TempBorderBrush keeps the original brush instead
            // of being overwritten with the hover brush.
            if (StrokeColor != _HoverBorderBrush)
            {
                this._TempBorderBrush = StrokeColor;
                this.StrokeColor = _HoverBorderBrush;

                this.UpdateLayout();
            }
        }

        public virtual void OnCreatingMouseMove(Point pt, bool bAxisLocked, bool bShiftKeyPressed)
        {
        }

        public virtual void OnMoveCtrlPoint(Point pt, double dx, double dy)
        {
        }

        /// <summary>
        /// The instance must implement IPath, or path is null. Each point moves by the same offset;
        /// for example, (10,5) with dx=3 and dy=-2 becomes (13,3).
        /// </summary>
        public virtual void OnTranslate(double dx, double dy)
        {
            IPath path = this as IPath;
            for (int n = 0; n < path.PointSet.Count; n++)
                path.PointSet[n] = new Point(path.PointSet[n].X + dx, path.PointSet[n].Y + dy);

            // Subclasses override UpdateControl to rebuild their geometry from the moved points;
            // the base version does nothing.
            UpdateControl();
        }

        public virtual void UpdateControl()
        {

        }

        public virtual bool IsSelected { get; set; }

        public virtual ControlType ControlType { get; set; }

        public virtual double CommentAngle
        {
            get { return _CommentAngle; }
            set
            {

                _CommentAngle = value;
                Debug.WriteLine(String.Format("CommentInfo CommentAngle {0}", value));
            }
        }

        public virtual double PageAngle
        {
            get { return _PageAngle; }
            set
            {
                _PageAngle = value;
                Debug.WriteLine(String.Format("CommentInfo PageAngle {0}", value));
            }
        }

        public virtual double VisualPageAngle
        {
            get { return _VisualPageAngle; }
            set
            {
                _VisualPageAngle = value;
            }
        }

        public virtual SolidColorBrush StrokeColor { get; set; }

        public virtual void ApplyOverViewData()
        {

        }

        /// <summary>
        /// The base version returns an empty string, so subclasses that need their own text
        /// override it.
        /// </summary>
        public virtual string Serialize()
        {
            return string.Empty;
        }

        public virtual MARKUP_DATA GetMarkupData(string sUserID, int iPageNo, string sMarkupVersionID)
        {
            // MarkupParser supplies the serialized data and its type. The ID comes from CommentID,
            // while the page and version come from the caller.
            MarkupParser.MarkupReturn markup = MarkupParser.MarkupToString(this, sUserID);
            MARKUP_DATA item = new MARKUP_DATA();
            item.ID = this.CommentID;
            item.DATA = markup.ConvertData;
            item.DATA_TYPE = markup.DATA_TYPE;
            item.PAGENUMBER = iPageNo;
            item.MARKUPINFO_VERSION_ID = sMarkupVersionID;
            item.SYMBOL_ID = this.SymbolID;
            return item;
        }

        public virtual Rect ItemRect { get; }

        /// <summary>
        /// By default the result moves by the larger of |dx| and |dy| along each axis, keeping the
        /// drag's signs. For example, a start of (0,0) and an end of (3,-5) give (5,-5). A zero
        /// width or height counts as negative.
        /// </summary>
        public Point GetSquareEndPoint(Point StartP, Point EndP)
        {
            Point? retPoint = null;

            double width = EndP.X - StartP.X;
            double height = EndP.Y - StartP.Y;
            double max;
            switch (ControlType)
            {
                case ControlType.Triangle:
                    // For a triangle, the width is doubled before it is compared with the height.
                    // For example, (0,0) to (4,3) gives max=8 and the result (4,8). X always moves
                    // right by max/2, and Y moves up only when height is negative.
                    max = Math.Max(Math.Abs(width) * 2, Math.Abs(height));

                    retPoint = height < 0 ? new Point(StartP.X + max/2, StartP.Y - max) : new Point(StartP.X + max / 2, StartP.Y + max);
                    
                    break;
                default:
                    max = Math.Max(Math.Abs(width), Math.Abs(height));

                    retPoint = new Point((width > 0) ? StartP.X + max : StartP.X - max, (height > 0) ? StartP.Y + max : StartP.Y - max);
                    break;
            } 

            return retPoint.Value;
        }
    }
}
