/*
 * Content for a waiting dialog: the constructor loads the XAML, keeps the hosting ContentDialog
 * and writes the given title and message into two text blocks.
 */
using ModernWpf.Controls;
using System.Windows;
using System.Windows.Controls;

namespace ValleTra.Dialogs
{
    /// <summary>
    /// Interaction logic for WaitingDialogView.xaml
    /// </summary>
    public partial class WaitingDialogView : UserControl
    {
        private readonly ContentDialog _cd;

        public WaitingDialogView(ContentDialog cd, string title, string message)
        {
            InitializeComponent();
            _cd = cd;
            tbTitle.Text = title;
            tbMessage.Text = message;
        }
    }
}
