// Stand-in for the ModernWpfUI package's ToggleSwitch: a toggle button whose IsOn follows its
// checked state, showing OnContent or OffContent, and raising Toggled when IsOn changes.
using System.Windows;
using System.Windows.Controls.Primitives;

namespace ModernWpf.Controls
{
    /// <summary>
    /// ModernWpf's ToggleSwitch is a Control, not a ToggleButton, and its OnContent and OffContent
    /// are dependency properties, unlike these plain ones.
    /// </summary>
    public class ToggleSwitch : ToggleButton
    {
        public static readonly DependencyProperty IsOnProperty = DependencyProperty.Register("IsOn",
            typeof(bool), typeof(ToggleSwitch), new PropertyMetadata(false, OnIsOnChanged));

        public event RoutedEventHandler Toggled;

        public bool IsOn
        {
            get => (bool)GetValue(IsOnProperty);
            set => SetValue(IsOnProperty, value);
        }

        public object OnContent { get; set; }

        public object OffContent { get; set; }

        protected override void OnChecked(RoutedEventArgs e)
        {
            base.OnChecked(e);
            IsOn = true;
        }

        protected override void OnUnchecked(RoutedEventArgs e)
        {
            base.OnUnchecked(e);
            IsOn = false;
        }

        private static void OnIsOnChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var toggleSwitch = (ToggleSwitch)d;
            toggleSwitch.IsChecked = (bool)e.NewValue;
            toggleSwitch.Content = (bool)e.NewValue ? toggleSwitch.OnContent : toggleSwitch.OffContent;
            toggleSwitch.Toggled?.Invoke(toggleSwitch, new RoutedEventArgs());
        }
    }
}
