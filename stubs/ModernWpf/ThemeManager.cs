// Stand-in for the ModernWpfUI package's ThemeManager: keeps the chosen theme and gives the
// application's windows a dark or light background and text through the system colour keys.
using System.Windows;
using System.Windows.Media;

namespace ModernWpf
{
    public enum ApplicationTheme
    {
        Light,
        Dark
    }

    public class ThemeManager
    {
        private ApplicationTheme applicationTheme;

        public static ThemeManager Current { get; } = new ThemeManager();

        public ApplicationTheme ApplicationTheme
        {
            get => applicationTheme;
            set
            {
                applicationTheme = value;
                var dark = value == ApplicationTheme.Dark;
                var resources = Application.Current.Resources;
                resources[SystemColors.WindowBrushKey] = dark ? new SolidColorBrush(Color.FromRgb(0x20, 0x20, 0x20)) : SystemColors.WindowBrush;
                resources[SystemColors.WindowTextBrushKey] = dark ? Brushes.White : SystemColors.WindowTextBrush;
            }
        }

        public ApplicationTheme ActualApplicationTheme => ApplicationTheme;
    }
}
