using ModernWpf.Controls;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace ValleTra.Dialogs
{
    /// <summary>
    /// A content dialog showing an icon, a title, a message and a progress bar, which is
    /// indeterminate unless a range is given.
    /// </summary>
    public class ProgressContentDialog : ContentDialog
    {
        private readonly ProgressBar _progressBar = new ProgressBar { Height = 4, Margin = new Thickness(0, 12, 0, 0) };

        public ProgressContentDialog(string title, ImageSource icon, string message)
        {
            _progressBar.IsIndeterminate = true;
            var header = new StackPanel { Orientation = Orientation.Horizontal, Margin = new Thickness(0, 0, 0, 12) };
            header.Children.Add(new Image { Source = icon, Width = 24, Height = 24, Margin = new Thickness(0, 0, 8, 0) });
            header.Children.Add(new TextBlock { Text = title, FontSize = 20, FontWeight = FontWeights.SemiBold, TextWrapping = TextWrapping.Wrap });
            var panel = new StackPanel();
            panel.Children.Add(header);
            panel.Children.Add(new TextBlock { Text = message, TextWrapping = TextWrapping.Wrap });
            panel.Children.Add(_progressBar);
            Content = panel;
        }

        public ProgressContentDialog(string title, double minVal, double maxVal, ImageSource icon, string message)
            : this(title, icon, message)
        {
            _progressBar.IsIndeterminate = false;
            _progressBar.Minimum = minVal;
            _progressBar.Maximum = maxVal;
            _progressBar.Value = minVal;
        }

        /// <summary>
        /// Callable from any thread; the bar is moved on the dialog's dispatcher.
        /// </summary>
        public void UpdateProgress(double value)
        {
            Dispatcher.Invoke(() => _progressBar.Value = value);
        }
    }
}
