/*
 * Fills the info dialog's title, button and message, turning each styleable piece of the message
 * into a Run, and closes the hosting ContentDialog when the button is clicked.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using ModernWpf.Controls;

namespace ValleTra.Dialogs
{
    /// <summary>
    /// Interaction logic for InfoDialogView.xaml
    /// </summary>
    public partial class InfoDialogView : UserControl
    {
        private readonly ContentDialog _cd;

        public InfoDialogView(ContentDialog cd, string title, string confirmButtonContent, params StyleableString[] message)
        {
            InitializeComponent();
            _cd = cd;
            tbTitle.Text = title;
            btnConfirm.Content = confirmButtonContent;
            tbMessage.Inlines.AddRange(message.Select(x => (Run)x));
        }

        private void btnConfirm_Click(object sender, RoutedEventArgs e)
        {
            // When no host dialog was given, the click does nothing.
            _cd?.Hide();
        }
    }
}
