using System.Windows;
using System.Windows.Controls;

namespace BRARATIX.UserControls
{
    /// <summary>
    /// Interaction logic for RefreshButton.xaml
    /// </summary>
    public partial class RefreshButton : UserControl
    {
        /// <summary>
        /// Button shell; behaviour comes from whatever binds to the button.
        /// </summary>
        public RefreshButton()
        {
            InitializeComponent();
        }
    }
}
