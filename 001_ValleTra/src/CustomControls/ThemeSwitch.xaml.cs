using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using ModernWpf;

namespace ValleTra.CustomControls;

/// <summary>
///     Interaction logic for ThemeSwitch.xaml
/// </summary>
public partial class ThemeSwitch : UserControl
{
    public ThemeSwitch()
    {
        // Bindings in the XAML resolve against this control's own properties.
        DataContext = this;
        InitializeComponent();
        Loaded += ThemeSwitch_Loaded;
        Unloaded += (s, e) => ThemeChanged -= ThemeSwitch_ThemeChanged;
        ThemeChanged += ThemeSwitch_ThemeChanged;
    }

    private void ThemeSwitch_ThemeChanged(EventArgs e)
    {
        ChangeIsOn();
    }

    private void ChangeIsOn()
    {
        Switch.IsOn = ThemeManager.Current.ActualApplicationTheme == ApplicationTheme.Dark;
    }

    /// <summary>
    /// The event is static and every loaded instance is subscribed, so toggling one switch updates
    /// all of them. Unloaded unsubscribes, so a closed window's switch is not kept alive.
    /// </summary>
    public static event OnThemeChanged ThemeChanged;

    private void ThemeSwitch_Loaded(object sender, RoutedEventArgs e)
    {
        // Subscribes again after an Unloaded; removing first keeps a single subscription.
        ThemeChanged -= ThemeSwitch_ThemeChanged;
        ThemeChanged += ThemeSwitch_ThemeChanged;

        if (DesignerProperties.GetIsInDesignMode(this))
        {
            return;
        }

        // A disabled switch does not read the current theme on load.
        if (!IsEnabled)
        {
            return;
        }

        ChangeIsOn();
    }

    private void ToggleSwitch_Toggled(object sender, RoutedEventArgs e)
    {
        if (DesignerProperties.GetIsInDesignMode(this))
        {
            return;
        }

        if (Switch.IsOn)
        {
            MoonIcon.Visibility = Visibility.Visible;
            SunIcon.Visibility = Visibility.Collapsed;
            ThemeManager.Current.ApplicationTheme = ApplicationTheme.Dark;
        }
        else
        {
            MoonIcon.Visibility = Visibility.Collapsed;
            SunIcon.Visibility = Visibility.Visible;
            ThemeManager.Current.ApplicationTheme = ApplicationTheme.Light;
        }

        NotifyThemeChanged();
    }

    /// <summary>
    /// Public so that theme changes made elsewhere can bring every switch back in sync.
    /// </summary>
    public static void NotifyThemeChanged()
    {
        ThemeChanged?.Invoke(new EventArgs());
    }

    public delegate void OnThemeChanged(EventArgs e);
}
