using ModernWpf.Controls;

namespace ValleTra.Dialogs
{
    /// <summary>
    /// The info dialog's view, shown for errors.
    /// </summary>
    public class ErrorDialogView : InfoDialogView
    {
        public ErrorDialogView(ContentDialog cd, string title, string confirmButtonContent, params StyleableString[] message)
            : base(cd, title, confirmButtonContent, message)
        {
        }
    }
}
