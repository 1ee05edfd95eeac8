/*
 * Fills a checkbox dialog view hosted in a ModernWpf ContentDialog with a title, checkbox label,
 * button text and styled message runs. Its button closes the host dialog, and the caller then
 * reads IsCheckBoxChecked, which is false when the box is unchecked or indeterminate.
 */
using ModernWpf.Controls;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace ValleTra.Dialogs
{
    /// <summary>
    /// Interaction logic for DialogWithCheckBox.xaml
    /// </summary>
    public partial class DialogWithCheckBox : UserControl
    {
        private ContentDialog _cd;

        /// <summary>
        ///     Returns true if CheckBox is checked
        /// </summary>
        public bool IsCheckBoxChecked => checkBox.IsChecked.GetValueOrDefault();

        /// <summary>
        /// Overload for a single plain message, wrapped into a one-element array. Note that its
        /// order puts message before checkBoxMessage.
        /// </summary>
        public DialogWithCheckBox(ContentDialog contentDialog, string title, string message, string checkBoxMessage, string hideBtnContent)
            : this(contentDialog, title, checkBoxMessage, hideBtnContent, new StyleableString[] { (StyleableString)message })
        {
        }

        public DialogWithCheckBox(ContentDialog cd, string title, string checkBoxMessage, string hideBtnContent, params StyleableString[] message)
        {
            InitializeComponent();
            _cd = cd;
            tbTitle.Text = title;
            checkBox.Content = checkBoxMessage;
            btnHide.Content = hideBtnContent;

            // Each StyleableString becomes one Run, appended in order, so plain and styled parts
            // can mix in one TextBlock.
            tbMessage.Inlines.AddRange(message.Select(x => (Run)x));
        }

        /// <summary>
        ///     Hides the <see cref="ContentDialog"/>
        /// </summary>
        public void btnHide_Click(object sender, RoutedEventArgs e)
        {
            // Closing the host completes its ShowAsync, and only then does the awaiting caller
            // read IsCheckBoxChecked.
            _cd.Hide();
        }
    }
}
