// Stands in for Telerik UI for WPF's Telerik.Windows.Controls.TabNavigationExtensions (a vendor
// library that can't be had here): only the IsTabStop attached property, which takes an element
// in or out of keyboard tab navigation.
using System.Windows;
using System.Windows.Input;

namespace Telerik.Windows.Controls
{
    public static class TabNavigationExtensions
    {
        public static readonly DependencyProperty IsTabStopProperty = DependencyProperty.RegisterAttached("IsTabStop",
            typeof(bool), typeof(TabNavigationExtensions),
            new PropertyMetadata(true, (d, e) => KeyboardNavigation.SetIsTabStop(d, (bool)e.NewValue)));
    }
}
