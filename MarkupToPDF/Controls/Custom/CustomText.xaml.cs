using System.Windows;
using System.Windows.Controls;

namespace MarkupToPDF.Controls.Custom
{
    /// <summary>
    /// CustomText.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class CustomText : UserControl
    {
        public CustomText()
        {
            // Loads the XAML; named elements are null before this runs.
            InitializeComponent();
        }
    }
}
