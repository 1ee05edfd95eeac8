/*
 * A yes/no question view hosted inside a ContentDialog, plus StyleableString, a small immutable
 * text piece with a weight and decorations. Either button records the answer in IsAccepted and
 * hides the dialog; the caller reads IsAccepted once it has closed. The second constructor builds
 * the message from StyleableString pieces, each turned into its own Run.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using ModernWpf.Controls;
using ValleTra.Utils;

namespace ValleTra.Dialogs
{
    /// <summary>
    /// Interaction logic for QuestionDialogView.xaml
    /// </summary>
    public partial class QuestionDialogView : UserControl
    {
        private readonly ContentDialog _cd;

        public QuestionDialogView(ContentDialog cd, string title, string message, string positiveBtnText, string negativeBtnText)
        {
            InitializeComponent();
            _cd = cd;
            tbTitle.Text = title;
            tbMessage.Text = message;
            btnAccept.Content = positiveBtnText;
            // The decline label is a named TextBlock, so its Text is set rather than a button
            // Content.
            tbDecline.Text = negativeBtnText;
        }

        /// <summary>
        /// The message comes last so it can be a params list. Thanks to the implicit conversions,
        /// callers may mix plain strings with (text, weight) and (text, decorations) tuples. For
        /// example, "Delete ", ("report", FontWeights.Bold), "?" gives three Runs, the middle one
        /// bold.
        /// </summary>
        public QuestionDialogView(ContentDialog cd, string title, string positiveBtnText, string negativeBtnText, params StyleableString[] message)
        {
            InitializeComponent();
            _cd = cd;
            tbTitle.Text = title;
            btnAccept.Content = positiveBtnText;
            tbDecline.Text = negativeBtnText;
            tbMessage.Inlines.AddRange(message.Select(x => (Run)x));
        }

        /// <summary>
        /// Stays false unless the accept button was pressed, so a dialog closed any other way reads
        /// as declined.
        /// </summary>
        public bool IsAccepted { get; private set; }

        private void btnAccept_Click(object sender, RoutedEventArgs e)
        {
            IsAccepted = true;
            _cd?.Hide();
        }

        private void btnDecline_Click(object sender, RoutedEventArgs e)
        {
            IsAccepted = false;
            _cd?.Hide();
        }
    }

    /// <summary>
    /// Every value is set once in the full constructor; the shorter ones call it with Normal weight
    /// or an empty decoration collection.
    /// </summary>
    [TypeConverter(typeof(StyleableStringConverter))]
    public class StyleableString
    {
        public string Text { get; }
        public FontWeight FontWeight { get; }
        public TextDecorationCollection Decorations { get; }

        public StyleableString(string text) : this(text, FontWeights.Normal, new TextDecorationCollection()) { }

        public StyleableString(string text, FontWeight fontWeight) : this(text, fontWeight, new TextDecorationCollection()) { }

        public StyleableString(string text, TextDecorationCollection textDecorations) : this(text, FontWeights.Normal, textDecorations) { }

        public StyleableString(string text, FontWeight fontWeight, TextDecorationCollection textDecorations)
        {
            Text = text;
            FontWeight = fontWeight;
            Decorations = textDecorations;
        }

        public static implicit operator StyleableString(string s)
        {
            return new StyleableString(s);
        }

        public static implicit operator StyleableString((string text, FontWeight weight) ss)
        {
            return new StyleableString(ss.text, ss.weight);
        }

        public static implicit operator StyleableString((string text, TextDecorationCollection decorations) ss)
        {
            return new StyleableString(ss.text, ss.decorations);
        }

        public static implicit operator string(StyleableString ss)
        {
            return ss.Text;
        }

        /// <summary>
        /// Each conversion creates a new Run carrying this piece's text, weight and decorations.
        /// </summary>
        public static explicit operator Run(StyleableString ss)
        {
            return new Run(ss.Text) { TextDecorations = ss.Decorations, FontWeight = ss.FontWeight };
        }

    }


}
