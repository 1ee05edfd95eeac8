/*
 * Contract for each multi-select combo box item: check state and display name.
 */
namespace ValleTra.CustomControls
{
    public interface IMultiSelectComboboxSourceModel
    {
        bool IsChecked { get; set; }
        string ItemName { get; set; }
    }
}
