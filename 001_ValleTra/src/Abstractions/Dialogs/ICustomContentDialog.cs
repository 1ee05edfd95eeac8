using System.Threading.Tasks;

namespace ValleTra.Abstractions.Dialogs
{
    /// <summary>
    ///     A dialog of the library's caller, shown through <see cref="IDialogManager.ShowCustomDialogAsync"/>
    /// </summary>
    public interface ICustomContentDialog
    {
        Task ShowAsync();
    }

    /// <summary>
    ///     A dialog of the library's caller that stays open until <see cref="Hide"/>
    /// </summary>
    public interface ICustomLongRunningContentDialog
    {
        Task ShowAsync();
        void Hide();
    }

    /// <summary>
    ///     A dialog of the library's caller that gives back a value when it closes
    /// </summary>
    public interface ICustomContentDialogWithOutput<T>
    {
        Task<T> ShowAsync();
    }
}
