/*
 * Provides a static hub of events so that user controls can signal window-level activity without
 * holding a reference to their parent window. This covers keys, state and size changes, loading,
 * activation and drag moves. A caller passes an Event value plus sender and arguments to
 * EventRaiser, which picks the matching static event and invokes it with the arguments cast to
 * that event's type. Subscribers attach directly to the static events. Because the events are
 * static, they keep their handlers referenced until those handlers unsubscribe.
 */
using System;
using System.Linq;
using System.Windows.Input;

namespace BRARATIX
{
    public static class Events
    {
        #region Events
        public static event EventHandler<KeyEventArgs> MainWindow_KeyDownEvent;
        public static event EventHandler<KeyEventArgs> MainWindow_KeyUpEvent;
        public static event EventHandler MainWindow_StateChanged;
        public static event EventHandler<System.Windows.SizeChangedEventArgs> MainWindow_SizeChanged;
        public static event EventHandler<System.Windows.RoutedEventArgs> MainWindow_WindowLoaded;
        public static event EventHandler MainWindow_WindowActivated;
        public static event EventHandler<System.Windows.RoutedEventArgs> OtherCerts_WindowLoaded;
        public static event EventHandler<MouseButtonEventArgs> DragMoveLedge_MouseLeftButtonDown;
        #endregion

        #region EventRaising
        /// <summary>
        /// Raises various custom events on the parent window
        /// </summary>
        public static void EventRaiser(Event _event, object sender, object eventArgs)
        {
            // The argument cast must match the case: passing MouseButtonEventArgs with
            // KeyDownEvent throws InvalidCastException, while null passes the cast and reaches
            // handlers as null. ?.Invoke does nothing when no handler is subscribed.
            switch (_event)
            {
                case Event.KeyDownEvent:
                    MainWindow_KeyDownEvent?.Invoke(sender, (KeyEventArgs)eventArgs);
                    break;
                case Event.KeyUpEvent:
                    MainWindow_KeyUpEvent?.Invoke(sender, (KeyEventArgs)eventArgs);
                    break;
                case Event.StateChanged:
                    MainWindow_StateChanged?.Invoke(sender, (EventArgs)eventArgs);
                    break;
                case Event.SizeChanged:
                    MainWindow_SizeChanged?.Invoke(sender, (System.Windows.SizeChangedEventArgs)eventArgs);
                    break;
                case Event.MainWindowLoaded:
                    MainWindow_WindowLoaded?.Invoke(sender, (System.Windows.RoutedEventArgs)eventArgs);
                    break;
                case Event.MainWindowActivated:
                    MainWindow_WindowActivated?.Invoke(sender, (EventArgs)eventArgs);
                    break;
                case Event.DragMoveLedge_MouseLeftButtonDown:
                    DragMoveLedge_MouseLeftButtonDown?.Invoke(sender, (MouseButtonEventArgs)eventArgs);
                    break;
                case Event.OtherCertsWindowLoaded:
                    OtherCerts_WindowLoaded?.Invoke(sender, (System.Windows.RoutedEventArgs)eventArgs);
                    break;
                // Values outside the defined enum members, such as a cast integer, are ignored
                // without error.
                default:
                    break;
            }
        }
        #endregion

        #region Enums
        /// <summary>
        /// Available events that it's easier to raise from a user control rather than reference the parent window or cast it from a DependencyObject
        /// </summary>
        public enum Event
        {
            KeyDownEvent,
            KeyUpEvent,
            StateChanged,
            SizeChanged,
            MainWindowLoaded,
            MainWindowActivated,
            OtherCertsWindowLoaded,
            DragMoveLedge_MouseLeftButtonDown
        }
        #endregion
    }
}
