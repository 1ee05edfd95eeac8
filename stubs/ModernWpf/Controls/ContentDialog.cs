// Stand-in for the ModernWpfUI package's ContentDialog: its content is shown in a window owned by
// the main window, and ShowAsync completes when Hide closes it.
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

namespace ModernWpf.Controls
{
    public enum ContentDialogButton
    {
        None,
        Primary,
        Secondary,
        Close
    }

    public enum ContentDialogResult
    {
        None,
        Primary,
        Secondary
    }

    public class ContentDialog : ContentControl
    {
        private Window _window;

        public ContentDialogButton DefaultButton { get; set; }

        public bool IsPrimaryButtonEnabled { get; set; } = true;

        public bool IsSecondaryButtonEnabled { get; set; } = true;

        /// <summary>
        /// Unlike ModernWpf, which shows the dialog inside its window and gives back the pressed
        /// button, this stub opens a separate window and gives None whenever that window closes.
        /// </summary>
        public Task<ContentDialogResult> ShowAsync()
        {
            var result = new TaskCompletionSource<ContentDialogResult>();
            var owner = Application.Current.MainWindow;
            _window = new Window
            {
                Content = this,
                SizeToContent = SizeToContent.WidthAndHeight,
                ResizeMode = ResizeMode.NoResize,
                WindowStyle = WindowStyle.ToolWindow,
                ShowInTaskbar = false,
                MinWidth = 320,
                MaxWidth = 548,
                Padding = new Thickness(24),
            };
            if (owner != null && owner.IsVisible)
            {
                _window.Owner = owner;
                _window.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            }
            else
            {
                _window.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            }
            _window.Closed += (s, e) =>
            {
                _window.Content = null;
                result.TrySetResult(ContentDialogResult.None);
            };
            _window.Show();
            return result.Task;
        }

        public void Hide()
        {
            _window?.Close();
            _window = null;
        }
    }
}
