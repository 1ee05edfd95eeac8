/*
 * Converts loose message arguments into StyleableString values using the TypeConverter that
 * TypeDescriptor reports for StyleableString, looked up once in the static constructor.
 */
using ValleTra.Dialogs;
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;

namespace ValleTra.Utils
{
    internal static class Extensions
    {
        private static Type _styleableStringType;
        private static TypeConverter _tc;

        static Extensions()
        {
            _styleableStringType = typeof(StyleableString);
            _tc = TypeDescriptor.GetConverter(_styleableStringType);
        }

        public static StyleableString[] ToStyleableStringArray(this object[] array)
        {
            var a = new StyleableString[array.Length];

            for (int i = 0; i < array.Length; i++)
            {
                // Elements whose type the converter rejects stay null in the result at the same
                // index. A null element throws at GetType.
                if (_tc.CanConvertFrom(array[i].GetType()))
                {
                    a[i] = (StyleableString)_tc.ConvertFrom(null, null, array[i]);
                }
            }

            return a;
        }
    }
}
