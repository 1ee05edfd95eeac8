/*
 * Shows ModernWpf content dialogs and uses one IsDialogOpen flag to track whether any of them is
 * up. Long-running dialogs (wait, infinite or ranged progress, custom) are kept in fields so a
 * later Hide call can close them. Every Show method first calls HideLongRunningDialog, so after it
 * returns at most one of those fields is set. Short dialogs wrap a view around a fresh
 * ContentDialog, set the flag, await the dialog's closing, clear the flag and return what the view
 * collected. Message arguments pass through ToStyleableStringArray before they reach a view.
 */
using ValleTra.Abstractions.Dialogs;
using ValleTra.Dialogs;
using ValleTra.Utils;
using ModernWpf.Controls;
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Media;

namespace ValleTra
{
    /// <inheritdoc />
    public partial class DialogManager : IDialogManager
    {
        #region Fields

        /// <summary>
        ///     Stores <see cref="ModernWpf.Controls.ContentDialog"/> representing the opened wait dialog
        /// </summary>
        protected WaitingContentDialog _waitDialog;

        /// <summary>
        ///     Stores <see cref="ModernWpf.Controls.ContentDialog"/> representing the opened progress dialog 
        /// </summary>
        protected ProgressContentDialog _progressDialog;

        /// <summary>
        ///     Stores <see cref="ModernWpf.Controls.ContentDialog"/> representing the opened custom progress dialog 
        /// </summary>
        protected ICustomLongRunningContentDialog _customLongRunningDialog;

        #endregion Fields

        #region Methods

        /// <summary>
        ///     Creates a <see cref="ContentDialog"/> with a transparent border
        /// </summary>
        protected ContentDialog CreateDialog()
            => new ContentDialog() { BorderBrush = Brushes.Transparent };

        /// <summary>
        ///     Hides all long running dialogs (<see cref="_progressDialog"/>, <see cref="_waitDialog"/> and <see cref="_customLongRunningDialog"/>)
        /// </summary>
        protected void HideLongRunningDialog()
        {
            // Each Hide call does nothing when its field is null, so all three can be called when
            // only one dialog or none is open. Any call that does close a dialog resets
            // IsDialogOpen.
            HideWaitDialog();
            HideProgressDialog();
            HideCustomLongRunningDialog();
        }

        #endregion Methods
    }

    public partial class DialogManager
    {
        #region Properties

        /// <summary>
        ///     Returns true, if currently an dialog will be shown.
        /// </summary>
        public bool IsDialogOpen { get; private set; }

        #endregion Properties

        #region Methods for long running dialogs

        /// <inheritdoc />
        public Task ShowInfiniteProgressDialogAsync(string title, object icon, string message, Action onLoaded = null)
        {
            // The previous long-running dialog is closed before its field can be overwritten, so
            // it never stays on screen without a reference.
            HideLongRunningDialog();

            // This overload passes no range to the dialog. The icon is cast to ImageSource, so a
            // non-null icon of any other type throws InvalidCastException.
            var pd = new ProgressContentDialog(title, (ImageSource)icon, message)
            {
                BorderBrush = Brushes.Transparent,
                DefaultButton = ContentDialogButton.None,
                IsPrimaryButtonEnabled = false,
                IsSecondaryButtonEnabled = false
            };
            // Stored so that HideProgressDialog can close it later.
            _progressDialog = pd;
            // onLoaded runs on every Loaded event of the dialog, which lets the caller start its
            // work once the dialog is on screen.
            if (onLoaded is not null) pd.Loaded += (s, e) => onLoaded();
            IsDialogOpen = true;
            // The returned task is ShowAsync's own task, so it completes only when the dialog
            // closes. This method never resets IsDialogOpen; only HideProgressDialog or another
            // Hide call does.
            return pd.ShowAsync();
        }

        /// <inheritdoc />
        public Task<IDialogManager.UpdateProgress> ShowProgressDialogAsync(string title, double minVal, double maxVal, object icon, string message, Action onLoaded = null)
        {
            HideLongRunningDialog();

            // minVal and maxVal are passed to the dialog as its range, and buttons stay enabled
            // here, unlike the infinite form.
            var pd = new ProgressContentDialog(title, minVal, maxVal, (ImageSource)icon, message)
            {
                BorderBrush = Brushes.Transparent,
                DefaultButton = ContentDialogButton.None,
            };
            _progressDialog = pd;

            if (onLoaded is not null) pd.Loaded += (s, e) => onLoaded();
            IsDialogOpen = true;

            // The dialog is shown without waiting for it to close, so the update delegate comes back
            // while it is open.
            _ = pd.ShowAsync();

            // The delegate captures the local pd, not _progressDialog, so updates still reach this
            // dialog after the field is cleared or replaced.
            return Task.FromResult<IDialogManager.UpdateProgress>((v) => pd.UpdateProgress(v));
        }

        /// <inheritdoc />
        public void HideProgressDialog()
        {
            // The null check makes a repeated or unmatched call do nothing and leaves IsDialogOpen
            // as it was.
            if (_progressDialog != null)
            {
                _progressDialog.Hide();
                _progressDialog = null;
                IsDialogOpen = false;
            }
        }

        /// <inheritdoc />
        public Task ShowWaitDialogAsync(string title, string message, Action onLoaded = null)
        {
            HideLongRunningDialog();

            var cd = new WaitingContentDialog();
            cd.BorderBrush = Brushes.Transparent;

            // The view receives the dialog instance as well as both texts, and is then set as the
            // dialog's content.
            var wcd = new WaitingDialogView(cd, title, message);
            cd.Content = wcd;
            _waitDialog = cd;

            if (onLoaded is not null) cd.Loaded += (s, e) => onLoaded();
            IsDialogOpen = true;
            // As with the infinite progress dialog, the task ends on close and the flag is reset
            // only by HideWaitDialog or another Hide call.
            return cd.ShowAsync();
        }

        /// <inheritdoc />
        public void HideWaitDialog()
        {
            if (_waitDialog != null)
            {
                _waitDialog.Hide();
                _waitDialog = null;
                IsDialogOpen = false;
            }
        }

        #endregion Methods for long running dialogs

        #region Methods for short running dialogs

        /// <inheritdoc />
        public Task<bool> ShowDialogWithCheckBoxAsync(string title, string message, string checkBoxMessage, string confirmButtonContent)
            => ShowDialogWithCheckBoxAsync(title, checkBoxMessage, confirmButtonContent, new object[] { message });

        /// <inheritdoc />
        public async Task<bool> ShowDialogWithCheckBoxAsync(string title, string checkBoxMessage, string confirmButtonContent, params object[] message)
        {
            // The ContentDialog is created before the view because the view's constructor takes
            // it, and the view's hide button closes it.
            var cd = CreateDialog();

            var dialog = new DialogWithCheckBox(
                    cd, title, checkBoxMessage, confirmButtonContent, message.ToStyleableStringArray()
                );

            cd.Content = dialog;
            // Long-running dialogs are hidden only after the view is built, immediately before
            // this dialog opens.
            HideLongRunningDialog();
            IsDialogOpen = true;
            await cd.ShowAsync();
            IsDialogOpen = false;
            // Read after the dialog has closed, so it reflects the checkbox's final state.
            return dialog.IsCheckBoxChecked;
        }

        /// <inheritdoc />
        public Task ShowErrorDialogAsync(string title, string message, string confirmButtonContent)
            => ShowErrorDialogAsync(title, confirmButtonContent, new object[] { message });

        /// <inheritdoc />
        public async Task ShowErrorDialogAsync(string title, string confirmButtonContent, params object[] message)
        {
            // Same sequence as the checkbox dialog, but the task carries no result.
            var cd = CreateDialog();

            var dialog = new ErrorDialogView(
                    cd, title, confirmButtonContent, message.ToStyleableStringArray()
                );

            cd.Content = dialog;
            HideLongRunningDialog();
            IsDialogOpen = true;
            await cd.ShowAsync();
            IsDialogOpen = false;
        }

        /// <inheritdoc />
        public Task ShowInfoDialogAsync(string title, string message, string confirmButtonContent)
            => ShowInfoDialogAsync(title, confirmButtonContent, new object[] { message });

        /// <inheritdoc />
        public async Task ShowInfoDialogAsync(string title, string confirmButtonContent, params object[] message)
        {
            var cd = CreateDialog();

            var dialog = new InfoDialogView(
                    cd, title, confirmButtonContent, message.ToStyleableStringArray()
                );

            cd.Content = dialog;
            HideLongRunningDialog();
            IsDialogOpen = true;
            await cd.ShowAsync();
            IsDialogOpen = false;
        }

        /// <inheritdoc />
        public Task<string> ShowPasswordDialogAsync(string title, string message, string passwordBoxHeader, string passwordBoxPlaceholder, string confirmButtonText, string declineButtonText)
            => ShowPasswordDialogAsync(title, passwordBoxHeader, passwordBoxPlaceholder, confirmButtonText, declineButtonText, new object[] { message });

        /// <inheritdoc />
        public async Task<string> ShowPasswordDialogAsync(string title, string passwordBoxHeader, string passwordBoxPlaceholder, string confirmButtonText, string declineButtonText, params object[] message)
        {
            // Follows the same build, hide, flag and await order as the other short dialogs.
            var cd = CreateDialog();

            var dialogView = new PasswordDialogView(
                    cd, title, passwordBoxHeader, passwordBoxPlaceholder, confirmButtonText,
                    declineButtonText, message.ToStyleableStringArray()
                );

            cd.Content = dialogView;
            HideLongRunningDialog();
            IsDialogOpen = true;
            await cd.ShowAsync();
            IsDialogOpen = false;

            // The result is whatever the view's Password holds after closing; what that is after a
            // decline is up to PasswordDialogView.
            return dialogView.Password;
        }

        /// <inheritdoc />
        public Task<bool> ShowQuestionDialogAsync(string title, string message, string acceptButtonContent, string declineButtonContent)
            => ShowQuestionDialogAsync(title, acceptButtonContent, declineButtonContent, new object[] { message });

        /// <inheritdoc />
        public async Task<bool> ShowQuestionDialogAsync(string title, string acceptButtonContent, string declineButtonContent, params object[] message)
        {
            var cd = CreateDialog();

            var dialogView = new QuestionDialogView(
                    cd, title, acceptButtonContent, declineButtonContent, message.ToStyleableStringArray()
                );

            cd.Content = dialogView;
            HideLongRunningDialog();
            IsDialogOpen = true;
            await cd.ShowAsync();
            IsDialogOpen = false;

            // IsAccepted is read only after closing, so it reflects the button the user ended
            // with.
            return dialogView.IsAccepted;
        }

        /// <inheritdoc />
        public Task<string> ShowSimpleInputDialogAsync(string title, string message, string inputName, string inputPlaceholder, string confirmButtonText, string declineButtonText)
            => ShowSimpleInputDialogAsync(title, inputName, inputPlaceholder, confirmButtonText, declineButtonText, null, message);

        /// <inheritdoc />
        public Task<string> ShowSimpleInputDialogAsync(string title, string message, string inputName, string inputPlaceholder, string confirmButtonText, string declineButtonText, IDialogManager.OnInputTextChanged onInputTextChanged = null)
            => ShowSimpleInputDialogAsync(title, inputName, inputPlaceholder, confirmButtonText, declineButtonText, onInputTextChanged, message);

        /// <inheritdoc />
        public Task<string> ShowSimpleInputDialogAsync(string title, string inputName, string inputPlaceholder, string confirmButtonText, string declineButtonText, params object[] message)
            => ShowSimpleInputDialogAsync(title, inputName, inputPlaceholder, confirmButtonText, declineButtonText, null, message);

        /// <inheritdoc />
        public async Task<string> ShowSimpleInputDialogAsync(string title, string inputName, string inputPlaceholder, string confirmButtonText, string declineButtonText, IDialogManager.OnInputTextChanged onInputTextChanged = null, params object[] message)
        {
            // onInputTextChanged may be null and is handed to the view unchanged.
            var cd = CreateDialog();

            var view = new SimpleInputDialog(
                    cd, title, inputName, inputPlaceholder, confirmButtonText,
                    declineButtonText, onInputTextChanged, message.ToStyleableStringArray()
                );

            cd.Content = view;
            HideLongRunningDialog();
            IsDialogOpen = true;
            await cd.ShowAsync();
            IsDialogOpen = false;
            // The text is read after closing, as with the password dialog.
            return view.InputText;
        }

        /// <inheritdoc />
        public async Task ShowCustomDialogAsync(ICustomContentDialog customContentDialog)
        {
            // Custom dialogs bring their own ShowAsync; the manager only closes long-running
            // dialogs first and sets the flag around the await.
            HideLongRunningDialog();
            IsDialogOpen = true;
            await customContentDialog.ShowAsync();
            IsDialogOpen = false;
        }

        /// <inheritdoc />
        public async Task ShowCustomLongRunningDialogAsync(ICustomLongRunningContentDialog customContentDialog)
        {
            HideLongRunningDialog();
            IsDialogOpen = true;
            // Stored before awaiting, so HideCustomLongRunningDialog can close the dialog while
            // this task is still pending.
            _customLongRunningDialog = customContentDialog;
            // The flag is not cleared after the await; HideCustomLongRunningDialog or another Hide
            // call resets it.
            await customContentDialog.ShowAsync();
        }

        /// <inheritdoc />
        public void HideCustomLongRunningDialog()
        {
            if (_customLongRunningDialog != null)
            {
                _customLongRunningDialog.Hide();
                _customLongRunningDialog = null;
                IsDialogOpen = false;
            }
        }

        /// <inheritdoc />
        public async Task<T> ShowCustomDialogWithOutputAsync<T>(ICustomContentDialogWithOutput<T> customContentDialog)
        {
            HideLongRunningDialog();
            IsDialogOpen = true;
            // The result type T comes from the custom dialog's own ShowAsync and is returned after
            // the flag is cleared.
            var res = await customContentDialog.ShowAsync();
            IsDialogOpen = false;
            return res;
        }

        #endregion Methods for short running dialogs
    }
}
