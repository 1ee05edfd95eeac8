/*
 * Queues snack bars and shows them one at a time in a window's root Grid, using a single shared
 * SnackBarBase. Each Show and Queue method builds a SnackBarSettings entry and enqueues it. If
 * nothing is showing, ShowSnackBar takes the entry, moves the bar into the target window's last
 * grid row and starts it. When the bar later raises SnackBarDisappear, ShowSnackBar runs again and
 * pulls the next entry, so the queue drains through that event rather than through a loop.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace ValleTra.CustomControls;

public class SnackBarManager
{
    /// <summary>
    /// The one bar instance reused for every entry. It is moved between windows rather than
    /// recreated.
    /// </summary>
    private static SnackBarBase _snackBar;
    /// <summary>
    /// Pending entries only. The entry on screen has already been dequeued.
    /// </summary>
    private static Queue<SnackBarSettings> _snackBarQueue;
    public static SnackBarSettings Settings { get; }

    static SnackBarManager()
    {
        _snackBarQueue = new Queue<SnackBarSettings>();
        // The bar's look, SnackBar_Background and SnackBar_RadioButton live in its own resources, so
        // they resolve in whichever window it is shown.
        var resources = (ResourceDictionary)Application.LoadComponent(
            new Uri("/ValleTra;component/CustomControls/SnackBarResources.xaml", UriKind.Relative));
        _snackBar = new SnackBarBase { Resources = resources, Style = (Style)resources["SnackBarBaseStyle"] };
    }

    public static void ShowSnackBarInMainWindow(UIElement content, double duration, Brush backgroundColor = null)
    {
        // Uses Application.Current.MainWindow. If that is null, the entry is queued with a null
        // Parent, and ShowSnackBar later skips it.
        var window = Application.Current.MainWindow;

        QueueSnackBar(window, content, duration, backgroundColor);
    }

    public static void ShowSnackBarInMainWindow(string message, string actionText, Action actionButtonAction,
        double duration, Brush backgroundColor = null)
    {
        var window = Application.Current.MainWindow;

        // An empty or null actionText picks OnlyText; otherwise TextAndAction is used.
        QueueSnackBarWithBasicContent(window, message, actionText, actionButtonAction, duration, backgroundColor,
            string.IsNullOrEmpty(actionText)
                ? SnackBarBasicContentTypes.OnlyText
                : SnackBarBasicContentTypes.TextAndAction);
    }

    public static void ShowSnackBarWithCrossInMainWindow(string message, double duration, Brush backgroundColor = null)
    {
        var window = Application.Current.MainWindow;

        // The cross variant passes an empty action text and a null action, so its button only
        // closes the bar.
        QueueSnackBarWithBasicContent(window, message, "", null, duration, backgroundColor,
            SnackBarBasicContentTypes.TextAndClose);
    }

    public static void ShowSnackBarInActiveWindow(UIElement content, double duration, Brush backgroundColor = null)
    {
        // Takes the first window that reports IsActive. When no window is active, nothing is
        // queued.
        var window = Application.Current.Windows.Cast<Window>().FirstOrDefault(w => w.IsActive);
        if (window == null)
        {
            return;
        }

        QueueSnackBar(window, content, duration, backgroundColor);
    }

    public static void ShowSnackBarInActiveWindow(string message, string actionText, Action actionButtonAction,
        double duration, Brush backgroundColor = null)
    {
        var window = Application.Current.Windows.Cast<Window>().FirstOrDefault(w => w.IsActive);
        if (window == null)
        {
            return;
        }

        QueueSnackBarWithBasicContent(window, message, actionText, actionButtonAction, duration, backgroundColor,
            string.IsNullOrEmpty(actionText)
                ? SnackBarBasicContentTypes.OnlyText
                : SnackBarBasicContentTypes.TextAndAction);
    }

    public static void ShowSnackBarWithCrossInActiveWindow(string message, double duration,
        Brush backgroundColor = null)
    {
        var window = Application.Current.Windows.Cast<Window>().FirstOrDefault(w => w.IsActive);
        if (window == null)
        {
            return;
        }

        QueueSnackBarWithBasicContent(window, message, "", null, duration, backgroundColor,
            SnackBarBasicContentTypes.TextAndClose);
    }

    public static void QueueSnackBar(Window window, UIElement content, double duration, Brush backgroundColor)
    {
        var settings = GetDefaultSettings();

        settings.Parent = window;
        settings.Content = content;
        settings.Duration = duration;
        settings.Background = backgroundColor;
        _snackBarQueue.Enqueue(settings);

        // Shows the entry immediately only when it is the sole pending entry and the bar is idle.
        // Example: on an empty queue with nothing displayed, Count is 1 and ShowSnackBar dequeues
        // it. A second call while the first bar is displayed leaves its entry queued until
        // SnackBarDisappear pulls it.
        if (_snackBarQueue.Count < 2 && !_snackBar.IsDisplayed)
        {
            ShowSnackBar();
        }
    }

    public static void QueueSnackBarWithAction(Window window, string message, string actionText,
        Action actionButtonAction, double duration, Brush backgroundColor)
    {
        QueueSnackBarWithBasicContent(window, message, actionText, actionButtonAction, duration, backgroundColor,
            SnackBarBasicContentTypes.TextAndAction);
    }

    public static void QueueSnackBarWithCross(Window window, string message, double duration, Brush backgroundColor)
    {
        QueueSnackBarWithBasicContent(window, message, "", null, duration, backgroundColor,
            SnackBarBasicContentTypes.TextAndClose);
    }

    public static void QueueSnackBarWithOnlyText(Window window, string message, double duration, Brush backgroundColor)
    {
        QueueSnackBarWithBasicContent(window, message, "", null, duration, backgroundColor,
            SnackBarBasicContentTypes.OnlyText);
    }

    public static void QueueSnackBarWithBasicContent(Window window, string message, string actionText,
        Action actionButtonAction, double duration, Brush backgroundColor, SnackBarBasicContentTypes contentType)
    {
        var settings = GetDefaultSettings();
        // Each entry gets its own content instance, built now, so later entries do not share
        // controls with the one on screen.
        var content = new SnackBarBasicContent(message) { Text = message, ContentType = contentType };
        content.ActionButtonContent = actionText;
        content.ActionCommand = actionButtonAction;
        settings.Parent = window;
        settings.Content = content;
        settings.Duration = duration;
        settings.Background = backgroundColor;
        _snackBarQueue.Enqueue(settings);

        if (_snackBarQueue.Count < 2 && !_snackBar.IsDisplayed)
        {
            ShowSnackBar();
        }
    }

    /// <summary>
    /// Also runs as a SnackBarDisappear handler, so each finished bar pulls the next entry. An
    /// empty queue does nothing. An entry with a null Parent is dropped and the one after it is
    /// shown.
    /// </summary>
    public static void ShowSnackBar()
    {
        if (_snackBarQueue.Count < 1)
        {
            return;
        }

        // The entry is dequeued before the window checks. If CheckRootElement or
        // GetLastRowFromMainGrid throws, that entry is lost and the rest stay queued.
        var currentDisplaySettings = _snackBarQueue.Dequeue();

        if (currentDisplaySettings.Parent == null)
        {
            ShowSnackBar();
            return;
        }

        // The bar can have only one parent panel, so it is taken out of its previous grid before
        // being added to the new one.
        ResetSnackBar();
        CheckRootElement(currentDisplaySettings.Parent);
        var rootElement = currentDisplaySettings.Parent.Content as Grid;
        var lastRow = GetLastRowFromMainGrid(currentDisplaySettings.Parent, rootElement);
        SetSnackBar(currentDisplaySettings);
        // The bar goes in the last row, bottom-centred by SetSnackBar, and overlays whatever
        // already occupies that row.
        Grid.SetRow(_snackBar, lastRow);
        ((Panel)currentDisplaySettings.Parent.Content).Children.Add(_snackBar);
        _snackBar.DisplaySnackBar();
    }

    public static void HideSnackBar()
    {
        // Only clears IsDisplayed. The next queued entry appears when the bar raises
        // SnackBarDisappear, not here.
        _snackBar.IsDisplayed = false;
    }

    private static int GetLastRowFromMainGrid(Window window, Grid rootGrid)
    {
        // Example: three row definitions give row 2, while a grid with none gives -1 and throws.
        var lastRow = rootGrid.RowDefinitions.Count - 1;

        if (lastRow < 0)
        {
            throw new InvalidOperationException(
                "Parent grid does not have any rows wehere the snack bar could be shown.");
        }

        return lastRow;
    }


    private static void ResetSnackBar()
    {
        // On the first show the bar has no parent yet, so there is nothing to remove.
        if (_snackBar.Parent is not Grid)
        {
            return;
        }

        (_snackBar.Parent as Grid)!.Children.Remove(_snackBar);
    }

    private static void CheckRootElement(Window window)
    {
        // Only a Grid root is supported, because the bar is positioned by grid row.
        if (window.Content is not Grid)
        {
            throw new InvalidOperationException(
                "Cannot use snack bar in window with root element different from Grid");
        }
    }

    private static SnackBarSettings GetDefaultSettings()
    {
        // SnackBarDisappear is left null here, and adding a null delegate in SetSnackBar does
        // nothing.
        return new SnackBarSettings { BorderThickness = new Thickness(1), CornerRadius = new CornerRadius(8) };
    }

    private static void SetSnackBar(SnackBarSettings settings)
    {
        _snackBar.HorizontalAlignment = HorizontalAlignment.Center;
        _snackBar.VerticalAlignment = VerticalAlignment.Bottom;
        _snackBar.Content = settings.Content;
        _snackBar.Background = settings.Background;
        // A null brush falls back to a dynamic reference to SnackBar_Background. That resource
        // resolves from the bar's own resources and follows later changes to it.
        if (settings.Background == null)
        {
            _snackBar.SetResourceReference(Control.BackgroundProperty, "SnackBar_Background");
        }

        _snackBar.Duration = settings.Duration;
        // The caller's callback is added before ShowSnackBar, so it runs before the next entry is
        // shown. Both are cleared when the finish notification fires.
        _snackBar.SnackBarDisappear += settings.SnackBarDisappear;
        _snackBar.SnackBarDisappear += ShowSnackBar;
        _snackBar.BorderThickness = settings.BorderThickness;
        _snackBar.CornerRadius = settings.CornerRadius;
    }
}
