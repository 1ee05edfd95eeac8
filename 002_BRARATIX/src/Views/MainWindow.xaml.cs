/*
 * Main window that uses a MainWindowVM, given the window itself, as its data context and shows one
 * of four views in RootFrame. A click on a navigation item creates that item's view on first use
 * and stores it in a fixed slot of UserControlViewObjects. It then navigates RootFrame to the view
 * and marks the item selected. The window's state, load, activation, key, size and drag-ledge
 * mouse events are not handled here; each is passed to Events.EventRaiser with its own
 * Events.Event value.
 */
using BRARATIX.ViewModels;
using ModernWpf.Controls;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using SWControls = System.Windows.Controls;

namespace BRARATIX.Views
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Views by slot: 0 is CaCertsView with showRoots true, 1 is CaCertsView with showRoots
        /// false, 2 is OtherCertsView and 3 is UserCertsView. A null slot means that view has not
        /// been created yet. Holding the instances keeps each view and its view model alive across
        /// navigation.
        /// </summary>
        UserControl[] UserControlViewObjects = new UserControl[4];

        public MainWindow()
        {
            // Only the width follows the content; the height does not.
            SizeToContent = SizeToContent.Width;
            InitializeComponent();
            DataContext = new MainWindowVM(this);
            // Slot 0 is filled here, so a later click on RootCertsView reuses this instance
            // instead of building a second one.
            RootFrame.Navigate(UserControlViewObjects[0] = new CaCertsView(showRoots: true));
            RootCertsView.IsSelected = true;
        }

        private void Window_StateChanged(object sender, EventArgs e)
        {
            // Each window handler forwards its sender and arguments unchanged, so any reaction to
            // these events lives with Events.EventRaiser's listeners.
            Events.EventRaiser(Events.Event.StateChanged, sender, e);
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            Events.EventRaiser(Events.Event.MainWindowLoaded, sender, e);
        }

        private void Window_Activated(object sender, EventArgs e)
        {
            Events.EventRaiser(Events.Event.MainWindowActivated, sender, e);
        }

        private void Window_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            Events.EventRaiser(Events.Event.KeyDownEvent, sender, e);
        }

        private void Window_KeyUp(object sender, System.Windows.Input.KeyEventArgs e)
        {
            Events.EventRaiser(Events.Event.KeyUpEvent, sender, e);
        }

        private void Window_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            Events.EventRaiser(Events.Event.SizeChanged, sender, e);
        }

        private void DragMoveLedge_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            Events.EventRaiser(Events.Event.DragMoveLedge_MouseLeftButtonDown, sender, e);
        }


        /// <summary>
        /// The sender is matched by reference against the four navigation items, and a sender
        /// matching none of them leaves the frame unchanged.
        /// </summary>
        private void navigation_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            
            if (sender == RootCertsView)
            {
                if(UserControlViewObjects[0] == null)
                {
                    UserControlViewObjects[0] = new CaCertsView(showRoots: true);
                }
                RootFrame.Navigate(UserControlViewObjects[0]);
                RootCertsView.IsSelected = true;
            }
            // Slot 1 holds a separate CaCertsView with showRoots false, so it keeps its own view
            // model apart from slot 0.
            if (sender == IntermediateCertsView)
            {
                if (UserControlViewObjects[1] == null)
                {
                    UserControlViewObjects[1] = new CaCertsView(showRoots: false);
                }
                RootFrame.Navigate(UserControlViewObjects[1]);
                IntermediateCertsView.IsSelected = true;
            }
            if (sender == OtherCertsView)
            {
                if (UserControlViewObjects[2] == null)
                {
                    UserControlViewObjects[2] = new OtherCertsView();
                }
                RootFrame.Navigate(UserControlViewObjects[2]);
                OtherCertsView.IsSelected = true;
            }
            if (sender == UserCertsView)
            {
                if (UserControlViewObjects[3] == null)
                {
                    UserControlViewObjects[3] = new UserCertsView();
                }
                RootFrame.Navigate(UserControlViewObjects[3]);
                UserCertsView.IsSelected = true;
            }
        }
    }
}
