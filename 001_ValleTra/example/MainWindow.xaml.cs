/*
 * A demo window: its constructor fills a multi-select combo box, and each button handler awaits
 * one dialog or snack bar call and then acts on what comes back.
 */
using System.Threading.Tasks;
using System.Windows;
using ValleTra.CustomControls;

namespace ValleTra.Example
{
    /// <summary>
    /// Shows what of ValleTra the program beside it does not use.
    /// </summary>
    public partial class MainWindow : Window
    {
        private readonly DialogManager dialogs = new DialogManager();

        public MainWindow()
        {
            InitializeComponent();
            // Pear starts checked, so one of the three items begins selected.
            fruits.SourceItems = new[]
            {
                new BasicMultiSelectComboBoxSourceModel { ItemName = "Apple" },
                new BasicMultiSelectComboBoxSourceModel { ItemName = "Pear", IsChecked = true },
                new BasicMultiSelectComboBoxSourceModel { ItemName = "Plum" },
            };
        }

        private async void Wait_Click(object sender, RoutedEventArgs e)
        {
            await dialogs.ShowWaitDialogAsync("Please wait", "Working for two seconds");
            // ShowWaitDialogAsync completes once the dialog is loaded, so this delay runs while
            // the dialog shows, and HideWaitDialog must close it.
            await Task.Delay(2000);
            dialogs.HideWaitDialog();
        }

        private async void Progress_Click(object sender, RoutedEventArgs e)
        {
            var update = await dialogs.ShowProgressDialogAsync("Progress", 0, 10, null, "Counting to ten");
            for (int i = 1; i <= 10; i++)
            {
                await Task.Delay(200);
                // The bar goes from 0 to 10 in steps of one, one step every 200 ms, so it fills in
                // about two seconds.
                update(i);
            }
            dialogs.HideProgressDialog();
        }

        private async void CheckBox_Click(object sender, RoutedEventArgs e)
        {
            var isChecked = await dialogs.ShowDialogWithCheckBoxAsync("Check box", "A message", "Don't show again", "OK");
            await dialogs.ShowInfoDialogAsync("Result", $"Checked: {isChecked}", "OK");
        }

        private async void Password_Click(object sender, RoutedEventArgs e)
        {
            var password = await dialogs.ShowPasswordDialogAsync("Password", "Enter a password", "Password", "at least one character", "OK", "Cancel");
            // Null means the user declined; otherwise only the length is shown.
            await dialogs.ShowInfoDialogAsync("Result", password == null ? "Declined" : $"{password.Length} characters", "OK");
        }

        private async void Input_Click(object sender, RoutedEventArgs e)
        {
            // The check looks only at the first character of each typed input, so typing "5"
            // enables OK and typing "a" disables it.
            var text = await dialogs.ShowSimpleInputDialogAsync("Input", "Type digits only", "Number", "123", "OK", "Cancel",
                (textBox, input) => char.IsDigit(input.Text, 0));
            if (text == null)
                await dialogs.ShowErrorDialogAsync("Input", "Cancelled", "OK");
        }

        private void SnackBar_Click(object sender, RoutedEventArgs e)
        {
            // The Undo action just hides the bar.
            SnackBarManager.ShowSnackBarInMainWindow("Saved", "Undo", () => SnackBarManager.HideSnackBar(), 4000);
            SnackBarManager.ShowSnackBarWithCrossInMainWindow("Second bar, shown after the first", 0);
        }
    }
}
