/*
 * Fills the password dialog from its arguments and records the outcome in Password before it hides
 * the hosting ContentDialog, so that Password can be read once the dialog has closed. After
 * confirm it holds the typed text, and after decline it holds null.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using ModernWpf.Controls;
using ModernWpf.Controls.Primitives;

namespace ValleTra.Dialogs
{
    /// <summary>
    /// Interaction logic for PasswordDialogView.xaml
    /// </summary>
    public partial class PasswordDialogView : UserControl
    {
        private readonly ContentDialog _cd;

        public PasswordDialogView(ContentDialog cd, string title, string passwordBoxHeader, string passwordBoxPlaceholder, string confirmButtonText, string declineButtonText, params StyleableString[] message)
        {
            InitializeComponent();
            _cd = cd;
            tbTitle.Text = title;
            tbHeader.Text = passwordBoxHeader;
            ControlHelper.SetPlaceholderText(pwdBox, passwordBoxPlaceholder);
            btnConfirm.Content = confirmButtonText;
            btnDecline.Content = declineButtonText;
            tbMessage.Inlines.AddRange(message.Select(x => (Run)x));
            // Focus waits for Loaded because the box can't take focus before it is in the visual
            // tree; once it has focus, typing can start at once.
            Loaded += (s, e) => pwdBox.Focus();
        }

        /// <summary>
        /// What was typed, after confirm; null after decline or when the dialog is closed otherwise.
        /// </summary>
        public string Password { get; private set; }

        private void btnConfirm_Click(object sender, RoutedEventArgs e)
        {
            Password = pwdBox.Password;
            _cd?.Hide();
        }

        private void btnDecline_Click(object sender, RoutedEventArgs e)
        {
            Password = null;
            _cd?.Hide();
        }
    }
}
