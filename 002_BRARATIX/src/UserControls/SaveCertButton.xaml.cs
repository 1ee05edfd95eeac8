/*
 * Exports a verification certificate to a file and reports the saved path in an info dialog; it
 * works from a button click or from code via SaveWithoutClick.
 */
using ValleTra;
using BRARATIX.CertificateModels.Interfaces;
using System.Windows;
using System.Windows.Controls;

namespace BRARATIX.UserControls
{
    /// <summary>
    /// Interaction logic for SaveCertButton.xaml
    /// </summary>
    public partial class SaveCertButton : UserControl
    {
        public SaveCertButton()
        {
            InitializeComponent();
        }

        private async void SaveCertButton_Click(object sender, RoutedEventArgs e)
        {
            // A click supplies the Button, whose DataContext holds the model; SaveWithoutClick
            // passes the model itself as sender.
            IOtherVerificationCertificate model = (sender is Button button) ? button.DataContext as IOtherVerificationCertificate : sender as IOtherVerificationCertificate;

            if (model.SaveToFile())
            {
                await MsgDialogs.MsgInfo("Info", Helpers.FindResource("SavedMessage") + " " + model.SavedTo, "OK");
            }
        }

        public void SaveWithoutClick(IOtherVerificationCertificate cert)
        {
            SaveCertButton_Click(cert, null);
        }
    }
}
