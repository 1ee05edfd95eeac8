/*
 * Parameterless callback that runs when a snack bar reports it has finished.
 */
namespace ValleTra.CustomControls;

public delegate void OnSnackbarDisappearCallback();
