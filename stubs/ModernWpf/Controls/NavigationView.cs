// Stand-in for the ModernWpfUI package's NavigationView, NavigationViewItem and Frame: a menu of
// items beside one content element, laid out by Themes/Generic.xaml.
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;

namespace ModernWpf.Controls
{
    public class NavigationView : ContentControl
    {
        static NavigationView()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(NavigationView),
                new FrameworkPropertyMetadata(typeof(NavigationView)));
        }

        public ObservableCollection<object> MenuItems { get; } = new ObservableCollection<object>();
    }

    /// <summary>
    /// A ContentControl, not a ListBoxItem, so that a MouseLeftButtonDown handler set on it is
    /// reached.
    /// </summary>
    public class NavigationViewItem : ContentControl
    {
        public static readonly DependencyProperty IsSelectedProperty = DependencyProperty.Register("IsSelected",
            typeof(bool), typeof(NavigationViewItem), new PropertyMetadata(false, OnIsSelectedChanged));

        static NavigationViewItem()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(NavigationViewItem),
                new FrameworkPropertyMetadata(typeof(NavigationViewItem)));
        }

        public bool IsSelected
        {
            get => (bool)GetValue(IsSelectedProperty);
            set => SetValue(IsSelectedProperty, value);
        }

        /// <summary>
        /// Selecting one item clears the others of the same menu.
        /// </summary>
        private static void OnIsSelectedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (!(bool)e.NewValue || !(ItemsControl.ItemsControlFromItemContainer(d) is ItemsControl menu))
            {
                return;
            }

            foreach (var item in menu.Items)
            {
                if (item is NavigationViewItem other && other != d)
                {
                    other.IsSelected = false;
                }
            }
        }
    }

    public class Frame : System.Windows.Controls.Frame
    {
        public Frame()
        {
            NavigationUIVisibility = System.Windows.Navigation.NavigationUIVisibility.Hidden;
        }
    }
}
