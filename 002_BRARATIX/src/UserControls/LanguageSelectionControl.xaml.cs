/*
 * Picks the UI language from the current culture at startup, and changes it when a flag radio
 * button is pressed. Czech and Slovak cultures map to their own codes, and any other culture falls
 * back to English. Switching means checking the button whose name matches the upper-cased code. It
 * also means replacing the application's language resource dictionaries with a common, a main and
 * a locale-specific one, loaded from pack URIs.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace BRARATIX.UserControls
{
    /// <summary>
    /// Interaction logic for LanguageSelectionControl.xaml
    /// </summary>
    public partial class LanguageSelectionControl : UserControl
    {
        public LanguageSelectionControl()
        {
            InitializeComponent();
            setLanguageOnStart();
        }

        private void selectLanguageIcon(string locale)
        {
            try
            {
                // The radio buttons are looked up by name, so each one must be named with the
                // upper-cased locale code, such as CZ.
                RadioButton radioButton = (RadioButton)this.FindName(locale.ToUpper());

                radioButton.IsChecked = true;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        private static void loadNewLanguageDictionary(string locale)
        {
            var applicationResources = Application.Current.Resources;
            var appDictionaries = applicationResources.MergedDictionaries;
            try
            {
                // Any merged dictionary holding a Language key is treated as a previous language
                // set and removed before the new ones are added.
                for (int i = 0; i < appDictionaries.Count; i++)
                {
                    if (appDictionaries[i].Contains("Language"))
                    {
                        appDictionaries.RemoveAt(i);
                    }
                }

                ResourceDictionary languageDictionary = new ResourceDictionary();
                ResourceDictionary languageCommonDictionary = new ResourceDictionary();
                ResourceDictionary languageMainDictionary = new ResourceDictionary();
                languageDictionary.Source = new Uri($"pack://application:,,,/Languages/LanguageDictionary_{locale}.xaml", UriKind.Absolute);
                languageCommonDictionary.Source = new Uri($"pack://application:,,,/Languages/LanguageDictionary_common.xaml", UriKind.Absolute);
                languageMainDictionary.Source = new Uri($"pack://application:,,,/Languages/LanguageDictionary.xaml", UriKind.Absolute);
                // The locale dictionary is added last so its entries win over same-keyed entries
                // in the common and main ones.
                appDictionaries.Add(languageCommonDictionary);
                appDictionaries.Add(languageMainDictionary);
                appDictionaries.Add(languageDictionary);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        private void setLanguageOnStart()
        {
            string locale = System.Globalization.CultureInfo.CurrentCulture.Name;
            switch (locale)
            {
                // Only exact culture names match, so cs or sk-CZ both fall back to en.
                case "cs-CZ":
                    locale = "cz";
                    break;
                case "sk-SK":
                    locale = "sk";
                    break;
                default:
                    locale = "en";
                    break;
            }
            selectLanguageIcon(locale);
            loadNewLanguageDictionary(locale);
        }

        private void radioBtn_MouseLeftButtonDown(object sender, RoutedEventArgs e)
        {
            RadioButton radioBtn = sender as RadioButton;
            loadNewLanguageDictionary(radioBtn?.Name.ToUpper());
            selectLanguageIcon(radioBtn.Name);
        }
    }
}
