/*
 * Hosts the snack bar's content and times how long it stays shown. DisplaySnackBar starts an
 * optional timer and sets IsDisplayed. When the timer elapses, the call is marshalled to the UI
 * thread, the timer is stopped and IsDisplayed is cleared. Separately, when IsFinished turns true,
 * SnackBarDisappear fires once, which is how the manager learns to show the next bar.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

namespace ValleTra.CustomControls;

[ContentProperty("Content")]
public class SnackBarBase : UserControl
{
    public static readonly DependencyProperty IsDisplayedProperty = DependencyProperty.Register("IsDisplayed",
        typeof(bool), typeof(SnackBarBase), new PropertyMetadata(false));

    public static readonly DependencyProperty CornerRadiusProperty = DependencyProperty.Register("CornerRadius",
        typeof(CornerRadius), typeof(SnackBarBase), new PropertyMetadata(new CornerRadius(8)));

    public static readonly DependencyProperty IsFinishedProperty = DependencyProperty.Register("IsFinished",
        typeof(bool), typeof(SnackBarBase), new PropertyMetadata(false, NotifySnackBarFinished));

    /// <summary>
    /// System.Timers.Timer raises Elapsed on a pool thread and repeats by default. That is why the
    /// handler hops through the Dispatcher and StoryboardCompleted calls Stop.
    /// </summary>
    private readonly System.Timers.Timer _timer = new();

    public SnackBarBase()
    {
        _timer.Elapsed += (o, e) =>
        {
            Application.Current.Dispatcher.Invoke(() => StoryboardCompleted(o, e));
        };
    }

    public bool IsDisplayed
    {
        get => (bool)GetValue(IsDisplayedProperty);
        set
        {
            // Hiding stops a running timer so it cannot elapse after the bar is already hidden.
            if (!value && _timer.Enabled)
            {
                _timer.Stop();
            }

            SetValue(IsDisplayedProperty, value);
        }
    }

    public CornerRadius CornerRadius
    {
        get => (CornerRadius)GetValue(CornerRadiusProperty);
        set => SetValue(CornerRadiusProperty, value);
    }

    public double Duration { get; set; }

    public event OnSnackbarDisappearCallback SnackBarDisappear;

    public bool IsFinished
    {
        get => (bool)GetValue(IsFinishedProperty);
        set => SetValue(IsFinishedProperty, value);
    }

    public static void NotifySnackBarFinished(DependencyObject o, DependencyPropertyChangedEventArgs e)
    {
        if (e.NewValue is not bool || o is not SnackBarBase || !(bool)e.NewValue)
        {
            return;
        }

        var snackBarBase = (SnackBarBase)o;
        if ((bool)e.NewValue)
        {
            // The handlers are detached before they are invoked, so each subscription runs once
            // per finish. SetSnackBar adds them again for every display.
            var temp = snackBarBase.SnackBarDisappear;
            snackBarBase.SnackBarDisappear = null;
            temp?.Invoke();
        }
    }

    public void DisplaySnackBar()
    {
        // Duration is in milliseconds. Zero or less starts no timer, so the bar stays up until it
        // is hidden elsewhere.
        if (Duration > 0)
        {
            _timer.Interval = Duration;
            _timer.Start();
        }

        IsDisplayed = true;
    }

    private void StoryboardCompleted(object sender, System.Timers.ElapsedEventArgs e)
    {
        if (sender is not System.Timers.Timer)
        {
            return;
        }

        (sender as System.Timers.Timer)!.Stop();
        IsDisplayed = false;
    }
}
