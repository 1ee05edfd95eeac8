/*
 * A ContentDialog whose ShowAsync completes once the dialog has loaded rather than when it closes,
 * so callers can await it being on screen and later close it with Hide. MsgDialogs is told of the
 * opening before the show, and of the closing on Hide or when showing fails.
 */
using ModernWpf.Controls;
using System.Threading.Tasks;

namespace ValleTra.Dialogs
{
    public class WaitingContentDialog : ContentDialog
    {
        /// <summary>
        /// Recreated on each ShowAsync call. It is completed with None by the Loaded handler, or
        /// with the exception if showing fails.
        /// </summary>
        private TaskCompletionSource<ContentDialogResult> _loadTask;
        private bool disposedValue;

        public WaitingContentDialog() : base()
        {
            Loaded += WaitingContentDialog_Loaded;
        }
        private void WaitingContentDialog_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            // TrySetResult keeps a repeated Loaded or an earlier fault from throwing.
            _loadTask.TrySetResult(ContentDialogResult.None);
        }


        public bool IsCompleted { get; set; }

        public new Task<ContentDialogResult> ShowAsync()
        {
            try
            {
                // Awaiting callers' continuations are kept from running inline inside the Loaded
                // handler.
                _loadTask = new TaskCompletionSource<ContentDialogResult>(TaskCreationOptions.RunContinuationsAsynchronously);
                MsgDialogs.SetOpen(this);
                // Not awaited: the close result is dropped, and only the load signal is returned. A
                // fault of the show ends the load task with it and unregisters the dialog.
                var loadTask = _loadTask;
                base.ShowAsync().ContinueWith(t =>
                {
                    MsgDialogs.SetClose();
                    loadTask.TrySetException(t.Exception.InnerExceptions);
                }, TaskContinuationOptions.OnlyOnFaulted | TaskContinuationOptions.ExecuteSynchronously);
            }
            catch (System.Exception ex)
            {
                MsgDialogs.SetClose();
                _loadTask.TrySetException(ex);
            }

            return _loadTask.Task;
        }
        /// <summary>
        /// Because this hides the base method with new, a call through a plain ContentDialog
        /// reference bypasses it and skips SetClose.
        /// </summary>
        public new void Hide()
        {
            base.Hide();
            MsgDialogs.SetClose();
        }
    }
}
