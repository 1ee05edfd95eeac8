/*
 * Builds a view whose data context is a CaCertsVM created with the showRoots flag, binds the
 * refresher's button to that view model's RefreshCommand, and passes mouse-wheel input from an
 * inner control up to that control's parent Grid.
 */
using BRARATIX.ViewModels;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace BRARATIX.Views
{
    /// <summary>
    /// Interaction logic for CaCertsView.xaml
    /// </summary>
    public partial class CaCertsView : UserControl
    {
        public CaCertsView(bool showRoots = true)
        {
            InitializeComponent();
            CaCertsVM caCertsVM = new CaCertsVM(showRoots);
            DataContext = caCertsVM;
            refresher.refreshButton.Command = caCertsVM.RefreshCommand;
        }

        private void onPreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            if (!e.Handled)
            {
                // Marking the wheel event handled and raising a fresh copy on the parent Grid lets
                // the enclosing area scroll; when the parent is not a Grid, nothing is raised.
                e.Handled = true;
                var _sendevent = new MouseWheelEventArgs(e.MouseDevice, e.Timestamp, e.Delta);
                _sendevent.RoutedEvent = MouseWheelEvent;
                _sendevent.Source = sender;
                var _parent = (sender as Control).Parent as Grid;
                _parent?.RaiseEvent(_sendevent);
            }
        }
    }
}
