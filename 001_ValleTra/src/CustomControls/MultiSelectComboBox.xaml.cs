/*
 * A user control that lists checkable items in a combo box, joins the names of the checked ones
 * into a summary text, and shows a watermark when nothing is checked. Items arrive through the
 * SourceItems dependency property and are handed to the inner combo box. FindCheckedItems then
 * rebuilds the summary, stores it in SelectedItems and the text block, and toggles the watermark.
 * Each check change reruns that rebuild before raising SelectionChanged.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;

namespace ValleTra.CustomControls
{
    public class BasicMultiSelectComboBoxSourceModel : IMultiSelectComboboxSourceModel
    {
        public bool IsChecked { get; set; }
        public string ItemName { get; set; }

    }

    /// <summary>
    /// Interaction logic for MultiSelectComboBox.xaml
    /// </summary>
    public partial class MultiSelectComboBox : UserControl
    {
        /// <summary>
        /// Copies the current property values into the named elements; at construction these are
        /// the defaults: a null source, an empty summary and a null watermark.
        /// </summary>
        public MultiSelectComboBox()
        {
            InitializeComponent();
            cb.ItemsSource = SourceItems;
            tbSelectedItems.Text = SelectedItems;
            tbWatermark.Text = Watermark;
        }

        #region SourceItems property
        public static readonly DependencyProperty SourceItemsProperty = DependencyProperty.Register(
                "SourceItems", typeof(IEnumerable<IMultiSelectComboboxSourceModel>), typeof(MultiSelectComboBox),
                new PropertyMetadata(null, new PropertyChangedCallback(OnSourceItemsChanged)));

        /// <summary>
        /// Only direct code assignment goes through this setter; bindings and styles set the
        /// dependency property without it, so OnSourceItemsChanged also calls FindCheckedItems.
        /// </summary>
        public IEnumerable<IMultiSelectComboboxSourceModel> SourceItems
        {
            get => (IEnumerable<IMultiSelectComboboxSourceModel>)GetValue(SourceItemsProperty);
            set
            {
                SetValue(SourceItemsProperty, value);
                FindCheckedItems();
            }
        }
        #pragma warning disable IDE0060 // Remove unused parameter
        /// <summary>
        /// A null new value is ignored, so clearing SourceItems leaves the old items in the combo
        /// box and the old summary text.
        /// </summary>
        private static void OnSourceItemsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is MultiSelectComboBox)
            {
                var editor = d as MultiSelectComboBox;
                if (e.NewValue != null)
                {
                    editor.cb.ItemsSource = e.NewValue as IEnumerable<IMultiSelectComboboxSourceModel>;
                    editor.FindCheckedItems();
                }
            }
        } 
        #pragma warning restore IDE0060 // Remove unused parameter
        #endregion

        #region SelectedItems property
        public static readonly DependencyProperty SelectedItemsProperty = DependencyProperty.Register(
                "SelectedItems", typeof(string), typeof(MultiSelectComboBox),
                new PropertyMetadata(string.Empty, new PropertyChangedCallback(OnSelectedItemsChanged)));

        public string SelectedItems
        {
            get => (string)GetValue(SelectedItemsProperty);
            set => SetValue(SelectedItemsProperty, value);
        }
        #pragma warning disable IDE0060 // Remove unused parameter
        /// <summary>
        /// Null is ignored, so setting SelectedItems to null keeps the previous text.
        /// </summary>
        private static void OnSelectedItemsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is MultiSelectComboBox)
            {
                var editor = d as MultiSelectComboBox;
                if (e.NewValue != null)
                {
                    editor.tbSelectedItems.Text = e.NewValue as string;
                }
            }
        }
        #pragma warning restore IDE0060 // Remove unused parameter
        #endregion

        #region Watermark property
        public static readonly DependencyProperty WatermarkProperty = DependencyProperty.Register(
                "Watermark", typeof(string), typeof(MultiSelectComboBox),
                new PropertyMetadata(null, new PropertyChangedCallback(OnWatermarkChanged)));

        public string Watermark
        {
            get => (string)GetValue(WatermarkProperty);
            set => SetValue(WatermarkProperty, value);
        }
        #pragma warning disable IDE0060 // Remove unused parameter
        /// <summary>
        /// Unlike the other callbacks, this one writes null through, which clears the watermark
        /// text.
        /// </summary>
        private static void OnWatermarkChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is MultiSelectComboBox)
            {
                var editor = d as MultiSelectComboBox;
                editor.tbWatermark.Text = e.NewValue as string;
            }
        }
        #pragma warning restore IDE0060 // Remove unused parameter
        #endregion

        /// <summary>
        /// Raised after each check change, once the summary has been rebuilt; the sender is the
        /// check box, not this control.
        /// </summary>
        public event RoutedEventHandler SelectionChanged;

        #pragma warning disable IDE0060 // Remove unused parameter
        private void checkBox_Checked(object sender, RoutedEventArgs e)
        {
            FindCheckedItems();
            SelectionChanged?.Invoke(sender, e);
        }

        /// <summary>
        /// Clears the selection whenever it changes, so picking a row never leaves it selected and
        /// only the items' check state matters.
        /// </summary>
        private void cb_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            cb.SelectedItem = null;
        }

        /// <summary>
        /// Joins checked names in source order with ", ". For example, A checked, B unchecked and C
        /// checked gives "A, C". State is read from each item's IsChecked. A null SourceItems
        /// leaves the text and watermark untouched.
        /// </summary>
        public void FindCheckedItems()
        {
            if (SourceItems != null)
            {
                var sb = new StringBuilder();
                foreach (var sourceItem in SourceItems)
                {
                    if (sourceItem.IsChecked && sb.Length == 0)
                    {
                        sb.Append(sourceItem.ItemName);
                    }
                    else if (sourceItem.IsChecked)
                    {
                        sb.Append(", " + sourceItem.ItemName);
                    }
                }
                // The SelectedItems callback updates the text block only when the value actually
                // changes, so the direct write also covers an unchanged string.
                SelectedItems = sb.ToString();
                tbSelectedItems.Text = sb.ToString();

                // Hidden, not Collapsed, keeps the watermark's layout space while the summary
                // shows.
                if(sb.Length == 0)
                {
                    tbWatermark.Visibility = Visibility.Visible;
                }
                else
                {
                    tbWatermark.Visibility = Visibility.Hidden;
                }
            }
        }
        #pragma warning restore IDE0060 // Remove unused parameter
    }
}
