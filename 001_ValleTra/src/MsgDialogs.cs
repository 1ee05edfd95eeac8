using ModernWpf.Controls;
using System;
using System.Threading.Tasks;
using System.Windows;

namespace ValleTra
{
    /// <summary>
    ///     Message dialogs for the whole application, shown through one <see cref="DialogManager"/> on the
    ///     application's dispatcher, whichever thread calls them
    /// </summary>
    public static class MsgDialogs
    {
        private static readonly DialogManager _dialogManager = new DialogManager();

        /// <summary>
        ///     The long running dialog that a <see cref="Dialogs.WaitingContentDialog"/> opened, closed before a message shows
        /// </summary>
        private static ContentDialog _openDialog;

        public static void SetOpen(ContentDialog dialog)
        {
            _openDialog = dialog;
        }

        public static void SetClose()
        {
            _openDialog = null;
        }

        public static Task MsgError(string title, string message, string buttonText)
            => OnDispatcher(() => _dialogManager.ShowErrorDialogAsync(title, message, buttonText));

        public static Task MsgInfo(string title, string message, string buttonText)
            => OnDispatcher(() => _dialogManager.ShowInfoDialogAsync(title, message, buttonText));

        /// <returns>True for yes</returns>
        public static Task<bool> MsgQuestion(string title, string message, string yesText, string noText)
            => OnDispatcher(() => _dialogManager.ShowQuestionDialogAsync(title, message, yesText, noText));

        private static Task OnDispatcher(Func<Task> show)
            => OnDispatcher(async () => { await show(); return true; });

        private static Task<T> OnDispatcher<T>(Func<Task<T>> show)
        {
            return Application.Current.Dispatcher.InvokeAsync(() =>
            {
                _openDialog?.Hide();
                _openDialog = null;
                return show();
            }).Task.Unwrap();
        }
    }
}
