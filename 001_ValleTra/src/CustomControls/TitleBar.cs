/*
 * A lookless title bar control whose appearance comes entirely from its default style. It only
 * declares bindable settings for that template to use: the title, help button, theme switch, icon
 * and extra content. The named column parts are declared for the template to provide.
 */
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace ValleTra.CustomControls;

[TemplatePart(Name = "PART_SystemOverlayLeftInset", Type = typeof(ColumnDefinition))]
[TemplatePart(Name = "PART_SystemOverlayRightInset", Type = typeof(ColumnDefinition))]
public class TitleBar : Control
{
    /// <summary>
    /// The default is the entry assembly's name. It is read once when the type is initialised and
    /// shared by every instance until Title is set.
    /// </summary>
    public static readonly DependencyProperty TitleProperty =
        DependencyProperty.Register("Title", typeof(string), typeof(TitleBar),
            new PropertyMetadata(Assembly.GetEntryAssembly().GetName().Name));

    /// <summary>
    /// Defaults to a question mark for the help button's text.
    /// </summary>
    public static readonly DependencyProperty HelpButtonContentProperty =
        DependencyProperty.Register("HelpButtonContent", typeof(string), typeof(TitleBar),
            new PropertyMetadata("?"));

    /// <summary>
    /// Hidden by default. The theme switch, help button and icon are all opt-in through their
    /// Visibility properties.
    /// </summary>
    public static readonly DependencyProperty ThemeSwitchVisibilityProperty =
        DependencyProperty.Register("ThemeSwitchVisibility", typeof(Visibility), typeof(TitleBar),
            new PropertyMetadata(Visibility.Collapsed));

    public static readonly DependencyProperty HelpButtonVisibilityProperty =
        DependencyProperty.Register("HelpButtonVisibility", typeof(Visibility), typeof(TitleBar),
            new PropertyMetadata(Visibility.Collapsed));

    /// <summary>
    /// Has no default, so the command is null until it is bound.
    /// </summary>
    public static readonly DependencyProperty HelpButtonCommandProperty =
        DependencyProperty.Register("HelpButtonCommand", typeof(ICommand), typeof(TitleBar),
            new PropertyMetadata());

    public static readonly DependencyProperty IconProperty =
        DependencyProperty.Register("Icon", typeof(ImageSource), typeof(TitleBar),
            new PropertyMetadata());

    /// <summary>
    /// The explicit double cast matters. A dependency property default must match the registered
    /// type, and an int literal would fail registration.
    /// </summary>
    public static readonly DependencyProperty IconWidthProperty =
        DependencyProperty.Register("IconWidth", typeof(double), typeof(TitleBar),
            new PropertyMetadata((double)16));

    public static readonly DependencyProperty IconHeightProperty =
        DependencyProperty.Register("IconHeight", typeof(double), typeof(TitleBar),
            new PropertyMetadata((double)16));

    public static readonly DependencyProperty IconVisibilityProperty =
        DependencyProperty.Register("IconVisibility", typeof(Visibility), typeof(TitleBar),
            new PropertyMetadata(Visibility.Collapsed));

    /// <summary>
    /// UniformToFill keeps the aspect ratio and may crop the icon to fill its box.
    /// </summary>
    public static readonly DependencyProperty IconStretchProperty =
        DependencyProperty.Register("IconStretch", typeof(Stretch), typeof(TitleBar),
            new PropertyMetadata(Stretch.UniformToFill));

    /// <summary>
    /// An arbitrary extra element for the template to host.
    /// </summary>
    public static readonly DependencyProperty OtherContentProperty =
        DependencyProperty.Register("OtherContent", typeof(UIElement), typeof(TitleBar),
            new PropertyMetadata());

    static TitleBar()
    {
        // Points DefaultStyleKey at this type, so WPF looks up the style keyed by TitleBar in the
        // theme resources instead of the Control style.
        DefaultStyleKeyProperty.OverrideMetadata(typeof(TitleBar),
            new FrameworkPropertyMetadata(typeof(TitleBar)));
    }

    public string Title
    {
        get => (string)GetValue(TitleProperty);
        set => SetValue(TitleProperty, value);
    }

    public string HelpButtonContent
    {
        get => (string)GetValue(HelpButtonContentProperty);
        set => SetValue(HelpButtonContentProperty, value);
    }

    public Visibility ThemeSwitchVisibility
    {
        get => (Visibility)GetValue(ThemeSwitchVisibilityProperty);
        set => SetValue(ThemeSwitchVisibilityProperty, value);
    }

    public Visibility HelpButtonVisibility
    {
        get => (Visibility)GetValue(HelpButtonVisibilityProperty);
        set => SetValue(HelpButtonVisibilityProperty, value);
    }

    public ICommand HelpButtonCommand
    {
        get => (ICommand)GetValue(HelpButtonCommandProperty);
        set => SetValue(HelpButtonCommandProperty, value);
    }

    public ImageSource Icon
    {
        get => (ImageSource)GetValue(IconProperty);
        set => SetValue(IconProperty, value);
    }

    public double IconWidth
    {
        get => (double)GetValue(IconWidthProperty);
        set => SetValue(IconWidthProperty, value);
    }

    public double IconHeight
    {
        get => (double)GetValue(IconHeightProperty);
        set => SetValue(IconHeightProperty, value);
    }

    public Visibility IconVisibility
    {
        get => (Visibility)GetValue(IconVisibilityProperty);
        set => SetValue(IconVisibilityProperty, value);
    }

    public Stretch IconStretch
    {
        get => (Stretch)GetValue(IconStretchProperty);
        set => SetValue(IconStretchProperty, value);
    }

    public UIElement OtherContent
    {
        get => (UIElement)GetValue(OtherContentProperty);
        set => SetValue(OtherContentProperty, value);
    }
}
