using System;
using System.Threading.Tasks;
using System.Windows.Controls;
using System.Windows.Input;

namespace ValleTra.Abstractions.Dialogs
{
    /// <summary>
    ///     Shows the library's dialogs. At most one long running dialog (wait, progress or custom) is open at a time,
    ///     and every other dialog closes it before it shows.
    /// </summary>
    public interface IDialogManager
    {
        /// <summary>
        ///     Moves the bar of an open progress dialog to the given value
        /// </summary>
        delegate void UpdateProgress(double value);

        /// <summary>
        ///     Called for each typed input of a simple input dialog, before the input is in the box; returns whether OK is enabled
        /// </summary>
        delegate bool OnInputTextChanged(TextBox textBox, TextCompositionEventArgs e);

        /// <summary>
        ///     Shows a progress dialog with an indeterminate bar; the task completes when the dialog is hidden
        /// </summary>
        Task ShowInfiniteProgressDialogAsync(string title, object icon, string message, Action onLoaded = null);

        /// <summary>
        ///     Shows a progress dialog going from <paramref name="minVal"/> to <paramref name="maxVal"/> and gives back the delegate that moves its bar
        /// </summary>
        Task<UpdateProgress> ShowProgressDialogAsync(string title, double minVal, double maxVal, object icon, string message, Action onLoaded = null);

        /// <summary>
        ///     Hides the open progress dialog, if any
        /// </summary>
        void HideProgressDialog();

        /// <summary>
        ///     Shows a wait dialog; the task completes once it is loaded
        /// </summary>
        Task ShowWaitDialogAsync(string title, string message, Action onLoaded = null);

        /// <summary>
        ///     Hides the open wait dialog, if any
        /// </summary>
        void HideWaitDialog();

        /// <summary>
        ///     Shows a message with a check box; returns whether the box was checked
        /// </summary>
        Task<bool> ShowDialogWithCheckBoxAsync(string title, string message, string checkBoxMessage, string confirmButtonContent);

        /// <inheritdoc cref="ShowDialogWithCheckBoxAsync(string, string, string, string)"/>
        Task<bool> ShowDialogWithCheckBoxAsync(string title, string checkBoxMessage, string confirmButtonContent, params object[] message);

        /// <summary>
        ///     Shows an error message with one button
        /// </summary>
        Task ShowErrorDialogAsync(string title, string message, string confirmButtonContent);

        /// <inheritdoc cref="ShowErrorDialogAsync(string, string, string)"/>
        Task ShowErrorDialogAsync(string title, string confirmButtonContent, params object[] message);

        /// <summary>
        ///     Shows an information with one button
        /// </summary>
        Task ShowInfoDialogAsync(string title, string message, string confirmButtonContent);

        /// <inheritdoc cref="ShowInfoDialogAsync(string, string, string)"/>
        Task ShowInfoDialogAsync(string title, string confirmButtonContent, params object[] message);

        /// <summary>
        ///     Asks for a password; returns it, or null when declined
        /// </summary>
        Task<string> ShowPasswordDialogAsync(string title, string message, string passwordBoxHeader, string passwordBoxPlaceholder, string confirmButtonText, string declineButtonText);

        /// <inheritdoc cref="ShowPasswordDialogAsync(string, string, string, string, string, string)"/>
        Task<string> ShowPasswordDialogAsync(string title, string passwordBoxHeader, string passwordBoxPlaceholder, string confirmButtonText, string declineButtonText, params object[] message);

        /// <summary>
        ///     Asks a question; returns true when accepted
        /// </summary>
        Task<bool> ShowQuestionDialogAsync(string title, string message, string acceptButtonContent, string declineButtonContent);

        /// <inheritdoc cref="ShowQuestionDialogAsync(string, string, string, string)"/>
        Task<bool> ShowQuestionDialogAsync(string title, string acceptButtonContent, string declineButtonContent, params object[] message);

        /// <summary>
        ///     Asks for a line of text; returns it, or null when declined
        /// </summary>
        Task<string> ShowSimpleInputDialogAsync(string title, string message, string inputName, string inputPlaceholder, string confirmButtonText, string declineButtonText);

        /// <inheritdoc cref="ShowSimpleInputDialogAsync(string, string, string, string, string, string)"/>
        Task<string> ShowSimpleInputDialogAsync(string title, string message, string inputName, string inputPlaceholder, string confirmButtonText, string declineButtonText, OnInputTextChanged onInputTextChanged = null);

        /// <inheritdoc cref="ShowSimpleInputDialogAsync(string, string, string, string, string, string)"/>
        Task<string> ShowSimpleInputDialogAsync(string title, string inputName, string inputPlaceholder, string confirmButtonText, string declineButtonText, params object[] message);

        /// <inheritdoc cref="ShowSimpleInputDialogAsync(string, string, string, string, string, string)"/>
        Task<string> ShowSimpleInputDialogAsync(string title, string inputName, string inputPlaceholder, string confirmButtonText, string declineButtonText, OnInputTextChanged onInputTextChanged = null, params object[] message);

        /// <summary>
        ///     Shows a dialog of the caller's; the task completes when it closes
        /// </summary>
        Task ShowCustomDialogAsync(ICustomContentDialog customContentDialog);

        /// <summary>
        ///     Shows a long running dialog of the caller's, kept open until it is hidden
        /// </summary>
        Task ShowCustomLongRunningDialogAsync(ICustomLongRunningContentDialog customContentDialog);

        /// <summary>
        ///     Hides the open custom long running dialog, if any
        /// </summary>
        void HideCustomLongRunningDialog();

        /// <summary>
        ///     Shows a dialog of the caller's and gives back what it returns
        /// </summary>
        Task<T> ShowCustomDialogWithOutputAsync<T>(ICustomContentDialogWithOutput<T> customContentDialog);
    }
}
