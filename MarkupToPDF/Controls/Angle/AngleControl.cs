/*
 * Places a templated angle label beside the end of a line. Once the template has supplied its
 * PART_AngleText block, each change of StartPoint or EndPoint moves the label's margin 30 units to
 * the right or to the left of EndPoint. The side depends on whether the line runs more
 * horizontally or more vertically. The control then takes the text block's Width and Height.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace MarkupToPDF.Controls.Angle
{
    [TemplatePart(Name = PART_AngleText, Type = typeof(TextBlock))]
    public class AngleControl : Control
    {
        #region 각주 컨트롤 변수 선언

        private const string PART_AngleText = "PART_AngleText";

        public static readonly DependencyProperty AngleValueProperty = DependencyProperty.Register("AngleValue", typeof(string), typeof(AngleControl), new PropertyMetadata(null));

        public static readonly DependencyProperty MarginValueProperty = DependencyProperty.Register("instanceMargin", typeof(Thickness), typeof(AngleControl), new PropertyMetadata(new Thickness(0)));
        public static readonly DependencyProperty StartPointProperty = DependencyProperty.Register("StartPoint", typeof(Point), typeof(AngleControl), new PropertyMetadata(new Point(0, 0), new PropertyChangedCallback(PointValueChanged)));
        public static readonly DependencyProperty EndPointProperty = DependencyProperty.Register("EndPoint", typeof(Point), typeof(AngleControl), new PropertyMetadata(new Point(100, 100), new PropertyChangedCallback(PointValueChanged)));

        public TextBlock Base_AngleText = null;
        #endregion


     


        #region 생성자


        public AngleControl()
        {

        }

        /// <summary>
        /// Point callbacks do nothing until OnApplyTemplate has found the text block, so points set
        /// before the template loads never move the label.
        /// </summary>
        public static void PointValueChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            AngleControl control = (AngleControl)sender;

            if (e.OldValue != e.NewValue && control.Base_AngleText != null)
            {
                control.SetValue(e.Property, e.NewValue);
                control.SetAngleText();
            }
        }

        public string AngleValue
        {
            get { return (string)GetValue(AngleValueProperty); }
            set { SetValue(AngleValueProperty, value); }
        }

        public Thickness instanceMargin
        {
            get { return (Thickness)GetValue(MarginValueProperty); }
            set { SetValue(MarginValueProperty, value); }
        }


        public Point EndPoint
        {
            get { return (Point)GetValue(EndPointProperty); }
            set { SetValue(EndPointProperty, value); }
        }

        public Point StartPoint
        {
            get { return (Point)GetValue(StartPointProperty); }
            set { SetValue(StartPointProperty, value); }
        }


        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            Base_AngleText = GetTemplateChild(PART_AngleText) as TextBlock;
        }


        private void SetAngleText()
        {
            // Compares the spread of the absolute coordinates: for Start (0,0) and End (100,20),
            // diffX is 100 and diffY is 20, so the first branch gives a margin of left 130, top
            // 20. A tie goes to the second branch.
            double startEndDiffX = Math.Abs(Math.Abs(StartPoint.X) - Math.Abs(EndPoint.X));
            double startEndDiffY = Math.Abs(Math.Abs(StartPoint.Y) - Math.Abs(EndPoint.Y));


            if (startEndDiffX > startEndDiffY)
            {
                instanceMargin = new Thickness(EndPoint.X + 30, EndPoint.Y, 0, 0);
            }
            else
            {
                instanceMargin = new Thickness(EndPoint.X - 30, EndPoint.Y, 0, 0);
            }

            // Copies the text block's declared Width and Height, not its measured ActualWidth and
            // ActualHeight.
            Width = Base_AngleText.Width;
            Height = Base_AngleText.Height;
        }
        #endregion
    }
}
