/*
 * One queued snack bar request, holding the target window, content, timing and look.
 * SnackBarManager copies it onto the shared bar when its turn comes.
 */
using System.Windows;
using System.Windows.Media;

namespace ValleTra.CustomControls;

public class SnackBarSettings
{
    public CornerRadius CornerRadius { get; set; }

    public Thickness BorderThickness { get; set; }

    public OnSnackbarDisappearCallback SnackBarDisappear { get; set; }

    public UIElement Content { get; set; }

    public Brush Background { get; set; }

    public Window Parent { get; set; }

    public double Duration { get; set; }
}
