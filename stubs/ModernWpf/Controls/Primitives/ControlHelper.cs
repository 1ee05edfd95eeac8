// Stand-in for the ModernWpfUI package's ControlHelper: the placeholder text of a TextBox or
// PasswordBox, drawn as its background while the box is empty.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace ModernWpf.Controls.Primitives
{
    public static class ControlHelper
    {
        public static readonly DependencyProperty PlaceholderTextProperty = DependencyProperty.RegisterAttached(
            "PlaceholderText", typeof(string), typeof(ControlHelper), new PropertyMetadata(null, OnPlaceholderTextChanged));

        public static string GetPlaceholderText(Control control) => (string)control.GetValue(PlaceholderTextProperty);

        public static void SetPlaceholderText(Control control, string value) => control.SetValue(PlaceholderTextProperty, value);

        private static void OnPlaceholderTextChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is TextBox textBox)
            {
                textBox.TextChanged -= UpdatePlaceholder;
                textBox.TextChanged += UpdatePlaceholder;
            }
            else if (d is PasswordBox passwordBox)
            {
                passwordBox.PasswordChanged -= UpdatePlaceholder;
                passwordBox.PasswordChanged += UpdatePlaceholder;
            }
            UpdatePlaceholder(d, null);
        }

        private static void UpdatePlaceholder(object sender, RoutedEventArgs e)
        {
            var control = (Control)sender;
            var isEmpty = control is TextBox textBox ? textBox.Text.Length == 0 : ((PasswordBox)control).Password.Length == 0;
            var placeholder = GetPlaceholderText(control);
            if (isEmpty && !string.IsNullOrEmpty(placeholder))
            {
                var text = new TextBlock { Text = placeholder, Foreground = Brushes.Gray, Margin = new Thickness(3, 0, 0, 0) };
                // ModernWpf shows the placeholder through the box's template, but this stub swaps
                // the Background for a grey-text brush and later clears it, losing any Background
                // set on the box.
                control.Background = new VisualBrush(text) { AlignmentX = AlignmentX.Left, Stretch = Stretch.None };
            }
            else
            {
                control.ClearValue(Control.BackgroundProperty);
            }
        }
    }
}
