/*
 * Mirrors a PasswordBox's text into an attached Password property so that binding can read it.
 * Setting Attach to true subscribes PasswordChanged, and each edit then copies the box's text into
 * the attached property. IsUpdating marks that copy, so the change callback does not write the
 * same text back into the box. Setting the attached property from outside assigns it to the box.
 */
using System.Windows;
using System.Windows.Controls;

namespace ValleTra.Helpers
{
    /// <summary>
    ///     PasswordBox with PasswordProperty, Can only be one-way binded
    /// </summary>
    public static class PwdHelper
    {
        public static readonly DependencyProperty PasswordProperty =
            DependencyProperty.RegisterAttached(
                "Password",
                typeof(string),
                typeof(PwdHelper),
                new FrameworkPropertyMetadata(string.Empty, OnPasswordPropertyChanged));

        public static readonly DependencyProperty AttachProperty =
            DependencyProperty.RegisterAttached(
                "Attach",
                typeof(bool),
                typeof(PwdHelper),
                new PropertyMetadata(false, Attach));

        /// <summary>
        /// A private flag for each box, true only while PasswordChanged is copying text out.
        /// </summary>
        private static readonly DependencyProperty IsUpdatingProperty =
            DependencyProperty.RegisterAttached("IsUpdating", typeof(bool), typeof(PwdHelper));

        public static void SetAttach(DependencyObject dp, bool value)
        {
            dp.SetValue(AttachProperty, value);
        }

        public static bool GetAttach(DependencyObject dp)
        {
            return (bool)dp.GetValue(AttachProperty);
        }

        public static string GetPassword(DependencyObject dp)
        {
            return (string)dp.GetValue(PasswordProperty);
        }

        public static void SetPassword(DependencyObject dp, string value)
        {
            dp.SetValue(PasswordProperty, value);
        }

        private static bool GetIsUpdating(DependencyObject dp)
        {
            return (bool)dp.GetValue(IsUpdatingProperty);
        }

        private static void SetIsUpdating(DependencyObject dp, bool value)
        {
            dp.SetValue(IsUpdatingProperty, value);
        }

        private static void OnPasswordPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            PasswordBox passwordBox = sender as PasswordBox;
            // Unsubscribed around the assignment so the PasswordChanged event raised by setting
            // Password does not re-enter this code. The following += also adds the handler when it
            // was not attached before.
            passwordBox.PasswordChanged -= PasswordChanged;

            if (!GetIsUpdating(passwordBox))
            {
                // Skipped while PasswordChanged is copying the box's own text out, so the text is
                // not written back into the box it came from.
                passwordBox.Password = (string)e.NewValue;
            }
            passwordBox.PasswordChanged += PasswordChanged;
        }

        private static void Attach(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            // Targets that are not a PasswordBox are ignored.
            if (sender is not PasswordBox passwordBox)
                return;

            // Old and new values are checked separately, so each toggle of Attach adds or removes
            // exactly one subscription.
            if ((bool)e.OldValue)
            {
                passwordBox.PasswordChanged -= PasswordChanged;
            }

            if ((bool)e.NewValue)
            {
                passwordBox.PasswordChanged += PasswordChanged;
            }
        }

        private static void PasswordChanged(object sender, RoutedEventArgs e)
        {
            PasswordBox passwordBox = sender as PasswordBox;
            // Set before SetPassword and cleared after it, because SetPassword raises
            // OnPasswordPropertyChanged synchronously while the flag is still true whenever the
            // value changes.
            SetIsUpdating(passwordBox, true);
            SetPassword(passwordBox, passwordBox.Password);
            SetIsUpdating(passwordBox, false);
        }
    }
}
