/*
 * Turns a string, a (string, FontWeight) or (string, TextDecorationCollection) pair, or a
 * StyleableString into a StyleableString. It also turns a StyleableString back into its plain text
 * or into a WPF Run that carries its weight and decorations.
 */
using ValleTra.Dialogs;
using System;
using System.ComponentModel;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Documents;

namespace ValleTra.Utils
{
    internal class StyleableStringConverter : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext? context, Type? sourceType)
        {
            // Types are compared exactly, so a pair is accepted only as ValueTuple<string,
            // FontWeight> or ValueTuple<string, TextDecorationCollection>; other types go to the
            // base TypeConverter.
            if (sourceType == typeof(string) ||
                sourceType == typeof((string, FontWeight)) ||
                sourceType == typeof((string, TextDecorationCollection)) ||
                sourceType == typeof(StyleableString))
            {
                return true;
            }

            return base.CanConvertFrom(context, sourceType);
        }

        public override object? ConvertFrom(ITypeDescriptorContext? context, CultureInfo? culture, object value)
        {
            if (value is string str)
            {
                return new StyleableString(str);
            }

            // Tuples are read by position through ITuple. For example, ("Total", FontWeights.Bold)
            // has Length 2, a string at 0 and a FontWeight at 1, and gives a bold StyleableString.
            if (value is ITuple t1 && t1.Length == 2)
            {

                if (t1[0] is string text && t1[1] is FontWeight fontWeight)
                {
                    return new StyleableString(text, fontWeight);
                }
            }

            // A pair whose second item is not a FontWeight reaches this check instead.
            if (value is ITuple t2 && t2.Length == 2)
            {
                if (t2[0] is string text && t2[1] is TextDecorationCollection decorations)
                {
                    return new StyleableString(text, decorations);
                }
            }

            // An existing StyleableString is returned as it is.
            if (value is StyleableString ss)
            {
                return ss;
            }

            // Anything else goes to the base implementation, which throws NotSupportedException
            // for types it cannot handle.
            return base.ConvertFrom(context, culture, value);
        }

        public override bool CanConvertTo(ITypeDescriptorContext? context, Type? destinationType)
        {
            if (destinationType == typeof(string) || destinationType == typeof(Run))
            {
                return true;
            }
            
            return base.CanConvertTo(context, destinationType);
        }

        public override object? ConvertTo(ITypeDescriptorContext? context, CultureInfo? culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string))
            {
                // For a string target, a value that is not a StyleableString falls through to the
                // base implementation.
                if (value is StyleableString ss)
                {
                    return ss.Text;
                }

            }
            
            if (destinationType == typeof(Run))
            {
                if (value is StyleableString ss)
                {
                    // A new Run is created on every call, with text, decorations and weight taken
                    // from the StyleableString.
                    return new Run(ss.Text)
                    {
                        TextDecorations = ss.Decorations,
                        FontWeight = ss.FontWeight
                    };
                }
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
