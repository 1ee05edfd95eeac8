using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace ValleTra.Converters;

/// <summary>
/// Visible where the bound value equals the ConverterParameter, compared as text so that an enum
/// value matches its name; Collapsed otherwise.
/// </summary>
public class ValueEqualityToVisibilityConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        return value?.ToString() == parameter?.ToString() ? Visibility.Visible : Visibility.Collapsed;
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        throw new NotSupportedException();
    }
}
