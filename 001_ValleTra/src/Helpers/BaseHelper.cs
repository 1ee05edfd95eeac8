/*
 * Registers an attached bool, IsRequired, that is false unless set and can be set on any UIElement
 * through the Get and Set accessors.
 */
using System.Windows;

namespace ValleTra.Helpers
{
    public static class BaseHelper
    {
        public static readonly DependencyProperty IsRequiredProperty =
            DependencyProperty.RegisterAttached("IsRequired", typeof(bool), typeof(BaseHelper), new PropertyMetadata(false));

        public static bool GetIsRequired(UIElement control)
        {
            return (bool)control.GetValue(IsRequiredProperty);
        }

        public static void SetIsRequired(UIElement control, bool value)
        {
            control.SetValue(IsRequiredProperty, value);
        }
    }
}
