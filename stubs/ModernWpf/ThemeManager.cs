// Stand-in for the ModernWpfUI package's ThemeManager: keeps the chosen theme, which the stand-in's
// plain WPF controls do not recolour for.
namespace ModernWpf
{
    public enum ApplicationTheme
    {
        Light,
        Dark
    }

    public class ThemeManager
    {
        public static ThemeManager Current { get; } = new ThemeManager();

        public ApplicationTheme ApplicationTheme { get; set; }

        public ApplicationTheme ActualApplicationTheme => ApplicationTheme;
    }
}
