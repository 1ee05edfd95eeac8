/*
 * Builds a view whose data context is an OtherCertsVM, reports its Loaded event through
 * Events.EventRaiser as OtherCertsWindowLoaded, and passes mouse-wheel input from an inner control
 * up to that control's parent Grid.
 */
using BRARATIX.ViewModels;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace BRARATIX.Views
{
    /// <summary>
    /// Interaction logic for OtherCertsView.xaml
    /// </summary>
    public partial class OtherCertsView : UserControl
    {
        public OtherCertsView()
        {
            InitializeComponent();
            DataContext = new OtherCertsVM();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            Events.EventRaiser(Events.Event.OtherCertsWindowLoaded, sender, e);
        }

        private void onPreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            if (!e.Handled)
            {
                // Marking the event handled and raising a fresh copy on the parent Grid lets the
                // enclosing area scroll; when the parent is not a Grid, nothing is raised.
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
