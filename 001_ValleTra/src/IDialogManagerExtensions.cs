using ValleTra.Abstractions.Dialogs;
using ValleTra.Dialogs;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Media;

namespace ValleTra
{
    /// <summary>
    ///     Extension class for <see cref="IDialogManager"/> containing all methods that used <see cref="string"/> as parameters
    /// </summary>
    public static class IDialogManagerExtensions
    {
        /// <inheritdoc cref="IDialogManager.ShowDialogWithCheckBoxAsync(string, string, string, object[])" />
        public static Task<bool> ShowDialogWithCheckBoxAsync(this IDialogManager m, string title, string checkBoxMessage, string confirmButtonContent, params StyleableString[] message)
            => m.ShowDialogWithCheckBoxAsync(title, checkBoxMessage, confirmButtonContent, message);

        /// <inheritdoc cref="IDialogManager.ShowErrorDialogAsync(string, string, object[])" />
        public static Task ShowErrorDialogAsync(this IDialogManager m, string title, string confirmButtonContent, params StyleableString[] message)
            => m.ShowErrorDialogAsync(title, confirmButtonContent, message);

        /// <inheritdoc cref="IDialogManager.ShowInfoDialogAsync(string, string, object[])" />
        public static Task ShowInfoDialogAsync(this IDialogManager m, string title, string confirmButtonContent, params StyleableString[] message)
            => m.ShowInfoDialogAsync(title, confirmButtonContent, message);

        /// <inheritdoc cref="IDialogManager.ShowPasswordDialogAsync(string, string, string, string, string, object[])" />
        public static Task<string> ShowPasswordDialogAsync(this IDialogManager m, string title, string passwordBoxHeader, string passwordBoxPlaceholder, string confirmButtonText, string declineButtonText, params StyleableString[] message)
            => m.ShowPasswordDialogAsync(title, passwordBoxHeader, passwordBoxPlaceholder, confirmButtonText, declineButtonText, message);

        /// <inheritdoc cref="IDialogManager.ShowQuestionDialogAsync(string, string, string, object[])" />
        public static Task<bool> ShowQuestionDialogAsync(this IDialogManager m, string title, string acceptButtonContent, string declineButtonContent, params StyleableString[] message)
            => m.ShowQuestionDialogAsync(title, acceptButtonContent, declineButtonContent, message);

        /// <inheritdoc cref="IDialogManager.ShowSimpleInputDialogAsync(string, string, string, string, string, object[])" />
        public static Task<string> ShowSimpleInputDialogAsync(this IDialogManager m, string title, string inputName, string inputPlaceholder, string confirmButtonText, string declineButtonText, params StyleableString[] message)
            => m.ShowSimpleInputDialogAsync(title, inputName, inputPlaceholder, confirmButtonText, declineButtonText, message);

        /// <inheritdoc cref="IDialogManager.ShowSimpleInputDialogAsync(string, string, string, string, string, IDialogManager.OnInputTextChanged, object[])" />
        public static Task<string> ShowSimpleInputDialogAsync(this IDialogManager m, string title, string inputName, string inputPlaceholder, string confirmButtonText, string declineButtonText, IDialogManager.OnInputTextChanged onInputTextChanged = null, params StyleableString[] message)
            => m.ShowSimpleInputDialogAsync(title, inputName, inputPlaceholder, confirmButtonText, declineButtonText, onInputTextChanged, message);

        /// <inheritdoc cref="IDialogManager.ShowProgressDialogAsync(string, double, double, object, string, System.Action)"/>
        public static Task<IDialogManager.UpdateProgress> ShowProgressDialogAsync(this IDialogManager m, string title, double minVal, double maxVal, ImageSource icon, string message, System.Action onLoaded = null)
                => m.ShowProgressDialogAsync(title, minVal, maxVal, icon, message, onLoaded);

        /// <inheritdoc cref="IDialogManager.ShowInfiniteProgressDialogAsync(string, object, string, System.Action)"/>
        public static Task ShowInfiniteProgressDialogAsync(this IDialogManager m, string title, ImageSource icon, string message, System.Action onLoaded = null)
                    => m.ShowInfiniteProgressDialogAsync(title, icon, message, onLoaded);
    }
}
