/*
 * Kinds of basic snack bar body: with an action, with a close button, or text only.
 */
namespace ValleTra.CustomControls;

public enum SnackBarBasicContentTypes
{
    TextAndAction,
    TextAndClose,
    OnlyText
}
