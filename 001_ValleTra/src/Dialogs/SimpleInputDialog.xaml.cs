/*
 * A single-line input view for a ContentDialog, with a title, a message, a labelled text box and
 * OK/Cancel buttons. OK copies the box text into InputText and Cancel sets it to null before
 * hiding the dialog. The caller therefore tells a cancel from empty input by null versus an empty
 * string. Typed input passes through an optional callback that decides whether OK is enabled.
 */
using ValleTra.Abstractions.Dialogs;
using ModernWpf.Controls;
using ModernWpf.Controls.Primitives;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;

namespace ValleTra.Dialogs
{
    /// <summary>
    /// Interaction logic for SimpleInputDialog.xaml
    /// </summary>
    public partial class SimpleInputDialog : UserControl
    {
        private readonly ContentDialog _cd;
        private readonly Func<TextBox, TextCompositionEventArgs, bool> _inputTextChangedCallback;

        public SimpleInputDialog(ContentDialog cd, string header, string text, string inputName, string inputPlaceholder, string buttonOkText, string buttonCancelText, Func<TextBox, TextCompositionEventArgs, bool> inputTextChangedCallback = null)
        {
            _cd = cd;
            InitializeComponent();
            _inputTextChangedCallback = inputTextChangedCallback;
            Title.Text = header;
            Text.Text = text;
            TextBoxControlNameText.Text = inputName;
            ControlHelper.SetPlaceholderText(InputTextBox, inputPlaceholder);
            ButtonOK.Content = buttonOkText;
            ButtonCancel.Content = buttonCancelText;
            // Focus waits for Loaded so that the text box is already in the visual tree.
            this.Loaded += SimpleInputDialog_Loaded;
        }

        /// <summary>
        /// The message is built from styled pieces, each one its own Run.
        /// </summary>
        public SimpleInputDialog(ContentDialog cd, string header, string inputName, string inputPlaceholder, string buttonOkText, string buttonCancelText, IDialogManager.OnInputTextChanged onInputTextChanged, params StyleableString[] message)
            : this(cd, header, "", inputName, inputPlaceholder, buttonOkText, buttonCancelText,
                  onInputTextChanged is null ? null : new Func<TextBox, TextCompositionEventArgs, bool>(onInputTextChanged))
        {
            // The chained constructor gets an empty message, and the styled pieces are appended
            // here as Runs. A null handler stays null, so the default rule for enabling OK
            // applies.
            Text.Inlines.AddRange(message.Select(x => (Run)x));
        }

        private void SimpleInputDialog_Loaded(object sender, RoutedEventArgs e)
        {
            InputTextBox.Focus();
        }

        private void ButtonOK_Click(object sender, RoutedEventArgs e)
        {
            InputText = InputTextBox.Text;
            _cd?.Hide();
        }

        private void ButtonCancel_Click(object sender, RoutedEventArgs e)
        {
            InputText = null;
            _cd?.Hide();
        }

        public string InputText { get; set; }

        /// <summary>
        /// Runs before the typed text reaches the box, so InputTextBox.Text holds the old value and
        /// e.Text the new characters. For example, with "ab" already typed, typing "c" shows the
        /// callback "ab" and "c". Without a callback, OK is only ever enabled here, never disabled.
        /// </summary>
        private void Input_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            if (_inputTextChangedCallback == null)
            {
                if (e.Text.Length > 0)
                    ButtonOK.IsEnabled = true;
            }
            else
                ButtonOK.IsEnabled = _inputTextChangedCallback(InputTextBox, e);
        }


    }
}
