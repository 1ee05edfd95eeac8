/*
 * Code-behind for the standard snack bar body: a text, an optional button, and a content type that
 * decides what the button does. The constructors set Text and ActionCommand before
 * InitializeComponent. The click handler hides the shared bar for the close variant and then runs
 * any ActionCommand.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace ValleTra.CustomControls;

public partial class SnackBarBasicContent : UserControl
{
    /// <summary>
    /// Defaults to OnlyText when no type is given.
    /// </summary>
    public static readonly DependencyProperty ContentTypeProperty = DependencyProperty.Register("ContentType",
        typeof(SnackBarBasicContentTypes), typeof(SnackBarBasicContent),
        new PropertyMetadata(SnackBarBasicContentTypes.OnlyText));

    public static readonly DependencyProperty TextProperty = DependencyProperty.Register("Text", typeof(string),
        typeof(SnackBarBasicContent), new PropertyMetadata(""));

    public static readonly DependencyProperty ActionButtonContentProperty = DependencyProperty.Register(
        "ActionButtonContent", typeof(object), typeof(SnackBarBasicContent), new PropertyMetadata(null));

    public SnackBarBasicContent()
    {
        InitializeComponent();
    }

    public SnackBarBasicContent(string message)
    {
        Text = message;
        InitializeComponent();
    }

    public SnackBarBasicContent(string message, Action buttonAction)
    {
        Text = message;
        ActionCommand = buttonAction;
        InitializeComponent();
    }

    /// <summary>
    /// A plain CLR property, so it is not bindable. Null is allowed and is simply skipped on click.
    /// </summary>
    public Action ActionCommand { get; set; }

    public SnackBarBasicContentTypes ContentType
    {
        get => (SnackBarBasicContentTypes)GetValue(ContentTypeProperty);
        set => SetValue(ContentTypeProperty, value);
    }

    public string Text
    {
        get => (string)GetValue(TextProperty);
        set => SetValue(TextProperty, value);
    }

    public object ActionButtonContent
    {
        get => GetValue(ActionButtonContentProperty);
        set => SetValue(ActionButtonContentProperty, value);
    }

    private void actionButton_Click(object sender, RoutedEventArgs e)
    {
        // For TextAndClose, the manager hides the bar first. The cross variants pass a null
        // ActionCommand, so hiding is the whole effect.
        if (ContentType == SnackBarBasicContentTypes.TextAndClose)
        {
            SnackBarManager.HideSnackBar();
        }

        ActionCommand?.Invoke();
    }
}
