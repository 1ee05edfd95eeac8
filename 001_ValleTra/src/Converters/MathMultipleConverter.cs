/*
 * Combines two bound values with the arithmetic Operation for a WPF multi-binding, and works in
 * one direction only.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace ValleTra.Converters;

public class MathMultipleConverter : IMultiValueConverter
{
    public MathOperation Operation { get; set; }

    public object Convert(object[] value, Type targetType, object parameter, CultureInfo culture)
    {
        // Fewer than two values, or a null in either slot, returns Binding.DoNothing, which leaves
        // the target's current value unchanged.
        if (value == null || value.Length < 2 || value[0] == null || value[1] == null)
        {
            return Binding.DoNothing;
        }

        // Each value is parsed from its ToString text using the current culture. If either parse
        // fails, the result is a boxed int 0 rather than a double.
        if (!double.TryParse(value[0]?.ToString(), out var valueOne) ||
            !double.TryParse(value[1]?.ToString(), out var valueTwo))
        {
            return 0;
        }

        switch (Operation)
        {
            case MathOperation.Divide:
                // Double arithmetic never throws here. For example, 10 / 4 gives 2.5, and a zero
                // divisor yields infinity or NaN.
                return valueOne / valueTwo;
            case MathOperation.Multiply:
                return valueOne * valueTwo;
            case MathOperation.Subtract:
                return valueOne - valueTwo;
            case MathOperation.Pow:
                return Math.Pow(valueOne, valueTwo);
            case MathOperation.Add:
            default:
                return valueOne + valueTwo;
        }
    }

    public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
    {
        throw new NotSupportedException();
    }
}
