/*
 * Builds a view whose data context is a UserCertsVM, binds the refresher's button to that view
 * model's RefreshCommand, and passes mouse-wheel input from an inner control up to that control's
 * parent Grid.
 */
using BRARATIX.ViewModels;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace BRARATIX.Views
{
    /// <summary>
    /// Interaction logic for UserCertsView.xaml
    /// </summary>
    public partial class UserCertsView : UserControl
    {
        public UserCertsView()
        {
            InitializeComponent();
            UserCertsVM userCertsVM = new UserCertsVM();
            DataContext = userCertsVM;
            // The command is set in code on the named refresher element, so the button acts on
            // this same view model instance.
            refresher.refreshButton.Command = userCertsVM.RefreshCommand;
        }

        private void onPreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            if (!e.Handled)
            {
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
