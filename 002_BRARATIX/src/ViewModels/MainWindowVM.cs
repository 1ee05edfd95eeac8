/*
 * Manages the main window's size, position and state, and checks CA certificates on first
 * activation. The constructor hooks the view's static Events for state changes, key presses,
 * loading, activation and drag, and creates commands for maximize/restore, minimize and exit.
 * Maximizing is done by hand: WindowState stays Normal and the window is sized to its screen's
 * working area. lastWidth/lastHeight and lastTop/lastLeft hold the bounds to return to, and
 * Ctrl+Alt+P resets to the bounds captured at load. On first activation, bundled production CA
 * certificates whose subject contains "2022" are compared with the machine stores. Missing ones
 * are installed, with a relaunch under /installRoot when not elevated.
 */
using ValleTra;
using BRARATIX.Commands;
using BRARATIX.Views;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography.X509Certificates;
using System.Security.Principal;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows.Input;
using System.Windows.Media;

namespace BRARATIX.ViewModels
{
    public class MainWindowVM : BaseVM
    {
        #region Promenne
        /// <summary>
        /// The window that every handler reads and writes; it is set once, in the constructor.
        /// </summary>
        private MainWindow mw;

        /// <summary>
        /// True while maximizeWindow's layout is active. WindowState remains Normal, so this flag,
        /// not WindowState, decides between restore and maximize.
        /// </summary>
        private bool isMaximized = false;

        /// <summary>
        /// The size to go back to when leaving the maximized layout. maximizeWindow and
        /// WindowLoaded save it and normalWindow restores it. DragMove also uses lastWidth to place
        /// the cursor.
        /// </summary>
        private double lastHeight = 0;
        private double lastWidth = 0;

        /// <summary>
        /// The position to go back to. It is set at load and after every drag that ends
        /// unmaximized.
        /// </summary>
        private double lastTop = 0;
        private double lastLeft = 0;

        /// <summary>
        /// minWidth holds the window's MinWidth while maximized, because maximizeWindow sets it to
        /// 0 and normalWindow restores it. The starting values are the bounds captured at load,
        /// which the Ctrl+Alt+P reset uses.
        /// </summary>
        private double minWidth = 0.0;
        private double startingTop = 0.0;
        private double startingLeft = 0.0;
        private double startingHeight = 0.0;
        private double startingWidth = 0.0;
        #endregion

        #region Vlastnosti
        public string Version => System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.Major.ToString() + "." + System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.Minor.ToString();
        
        public ICommand LogoClick { get; set; }
        public ICommand NormalMaxWindowCommand { get; set; }
        public ICommand MinimizeWindowCommand { get; set; }
        public ICommand ExitCommand { get; set; }
        public ICommand ChangeUserControlCommand { get; set; }
        #endregion

        #region Funkce
        /// <summary>
        /// Handlers attach to static Events members, so they run against this instance whenever the
        /// view raises those events.
        /// </summary>
        public MainWindowVM(MainWindow mainWindow)
        {
            mw = mainWindow;

            //PRIPOJENI UDALOSTI
            Events.MainWindow_StateChanged += StateChangedEvent;
            Events.MainWindow_KeyDownEvent += KeyDownEvent;
            Events.MainWindow_WindowLoaded += WindowLoaded;
            Events.MainWindow_WindowActivated += WindowActivated;
            Events.DragMoveLedge_MouseLeftButtonDown += DragMove;

            //COMMANDS
            NormalMaxWindowCommand = new RelayCommand(NormalMaxWindow);
            MinimizeWindowCommand = new RelayCommand(MinimizeWindow);
            ExitCommand = new RelayCommand(Exit);
        }
        #endregion

        #region Handle window
        private void getCurrentWindowSize()
        {
            lastHeight = mw.Height;
            lastWidth = mw.Width;
        }
        private void resizeWindowToPreviousSize()
        {
            mw.Height = lastHeight;
            mw.Width = lastWidth;
        }

        private void getCurrentWindowPosition()
        {
            lastTop = mw.Top;
            lastLeft = mw.Left;
        }
        private void moveWindowPreviousWindowPosition()
        {
            mw.Top = lastTop;
            mw.Left = lastLeft;
        }

        /// <summary>
        /// Horizontal device-pixel scale of the window's presentation source: 1.0 at 96 DPI and 1.5
        /// at 144 DPI. It converts WinForms screen pixels into WPF units and needs the window to
        /// have a presentation source.
        /// </summary>
        private double getDPI() => PresentationSource.FromVisual(mw).CompositionTarget.TransformToDevice.M11;

        /// <summary>
        /// Undoes maximizeWindow by restoring MinWidth, grip resizing and the saved position, then
        /// the saved size.
        /// </summary>
        private void normalWindow()
        {
            mw.MinWidth = minWidth;
            mw.ResizeMode = ResizeMode.CanResizeWithGrip;
            mw.SizeToContent = SizeToContent.Manual;
            moveWindowPreviousWindowPosition();
            resizeWindowToPreviousSize();
            isMaximized = false;
        }

        private void maximizeWindow()
        {
            // WorkingArea excludes the taskbar and is measured in physical pixels, so dividing by
            // dpi gives WPF units. For example, a working area 2880 pixels wide at scale 1.5
            // becomes 1920.
            Screen screen = Screen.FromHandle(new System.Windows.Interop.WindowInteropHelper(System.Windows.Application.Current.MainWindow).Handle);
            double dpi = getDPI();
            mw.Left = screen.WorkingArea.Left / dpi;
            mw.Top = screen.WorkingArea.Top / dpi;
            // MinWidth is cleared so a working area narrower than the minimum can still be matched
            // exactly.
            minWidth = mw.MinWidth;
            mw.MinWidth = 0;
            mw.SizeToContent = SizeToContent.Manual;

            try
            {
                // The size is saved before the window is sized to the working area so that
                // normalWindow restores the pre-maximize size. The position is not saved here;
                // DragMove and WindowLoaded keep it. WindowState stays Normal, as StateChangedEvent
                // turns Maximized back.
                getCurrentWindowSize();
                mw.Width = screen.WorkingArea.Width / dpi;
                mw.Height = screen.WorkingArea.Height / dpi;
            }
            catch (Exception) { }

            isMaximized = true;
        }
        /// <summary>
        /// Reads the cursor in screen pixels through WinForms, because Mouse.GetPosition only gives
        /// coordinates relative to a WPF element.
        /// </summary>
        private System.Windows.Point getMousePosition()
        {
            System.Drawing.Point position = System.Windows.Forms.Control.MousePosition;
            return new System.Windows.Point(position.X, position.Y);
        }

        /// <summary>
        /// ActualHeight and ActualWidth are the rendered size and are valid only after layout,
        /// which is why WindowLoaded calls this.
        /// </summary>
        private void setStartingWindowProps()
        {
            startingHeight = mw.ActualHeight;
            startingWidth = mw.ActualWidth;

            startingTop = mw.Top;
            startingLeft = mw.Left;
        }
        #endregion

        #region Eventy

        #region StateChanged, KeyDown, WindowLoaded
        /// <summary>
        /// Converts any system maximize into the manual layout. Setting Normal raises StateChanged
        /// again, but with Normal, so this branch is not re-entered.
        /// </summary>
        private void StateChangedEvent(object? sender, EventArgs e)
        {
            if (mw.WindowState == WindowState.Maximized)
            {
                mw.WindowState = WindowState.Normal;
                maximizeWindow();
            }
        }

        private void KeyDownEvent(object? sender, System.Windows.Input.KeyEventArgs e)
        {
            // Queries key states directly rather than e.Key, so the chord matches on whichever key
            // event arrives while all three keys are held.
            if (Keyboard.IsKeyDown(Key.LeftAlt) && Keyboard.IsKeyDown(Key.LeftCtrl) && Keyboard.IsKeyDown(Key.P))
            {
                // Leaves the maximized layout first, so MinWidth and isMaximized are restored
                // before the load-time bounds are applied.
                if (isMaximized)
                {
                    normalWindow();
                }
                mw.Width = startingWidth;
                mw.Height = startingHeight;
                mw.Top = startingTop;
                mw.Left = startingLeft;
            }
        }

        /// <summary>
        /// The order matters: load-time bounds are stored for the reset chord and as the restore
        /// target before a possible auto-maximize changes the window.
        /// </summary>
        private void WindowLoaded(object? sender, RoutedEventArgs e)
        {
            setStartingWindowProps();
            getCurrentWindowSize();
            getCurrentWindowPosition();
            mw.SizeToContent = SizeToContent.Manual;
            // SystemParameters.WorkArea is the primary screen's work area in WPF units; narrower
            // than 1300 starts the window maximized.
            if (SystemParameters.WorkArea.Width < 1300)
            {
                maximizeWindow();
            }
        }
        #endregion

        #region WindowActivated
        /// <summary>
        /// Limits the certificate check to the first activation. The flag is set before the first
        /// await, so re-activation while a dialog is open does not start a second check.
        /// </summary>
        private bool _shown;
        private async void WindowActivated(object? sender, EventArgs e)
        {
            if (_shown)
                return;
            _shown = true;

            // Each entry pairs a missing certificate with true for a root or false for an
            // intermediate; the install loop uses this flag to choose the store.
            List<Tuple<X509Certificate2, bool>> notInstalledCerts = new();
            // If reading the stores throws, the catch below keeps whatever was collected up to
            // that point, possibly nothing, and the prompt depends on that list.
            try
            {

                X509Certificate2Collection installedRootCerts;
                X509Certificate2Collection installedIntermediateCerts;

                installedRootCerts = X509Utils.GetRootsCertificate2Collection(StoreLocation.LocalMachine);
                installedIntermediateCerts = X509Utils.GetIntermediatesCertificate2Collection(StoreLocation.LocalMachine);

                foreach (X509Certificate2 certificate in CaCerts.ProdRoots)
                {
                    if (certificate.Subject.Contains("2022"))
                    {
                        if (!X509Utils.IsCaCertInstalled(certificate, installedRootCerts))
                            notInstalledCerts.Add(new(certificate, true));
                    }
                }
                foreach (X509Certificate2 certificate in CaCerts.ProdIntermediateCerts)
                {
                    if (certificate.Subject.Contains("2022"))
                    {
                        if (!X509Utils.IsCaCertInstalled(certificate, installedIntermediateCerts))
                            notInstalledCerts.Add(new(certificate, false));
                    }
                }
            }
            catch { }

            if (notInstalledCerts.Count > 0)
            {
                bool install = false;


                // An elevated relaunch receives /installRoot as its first argument and installs
                // without asking. Any other first argument means no install and no question.
                if (Environment.GetCommandLineArgs().Length > 1)
                {
                    if (Environment.GetCommandLineArgs()[1] == ("/installRoot")) install = true;
                }
                else
                {
                    install = await MsgDialogs.MsgQuestion(Helpers.FindResource("MissingCACertsTitle") ?? "", Helpers.FindResource("MissingCACertsMsg") ?? "", Helpers.FindResource("YesBtn") ?? "", Helpers.FindResource("NoBtn") ?? "");
                }
                

                if (install)
                {
                    // Writing to LocalMachine stores needs elevation, so only an administrator
                    // process installs directly.
                    if (IsAdministrator())
                    {
                        try
                        {
                            foreach (Tuple<X509Certificate2, bool> cert in notInstalledCerts)
                            {
                                if (cert.Item2)
                                    X509Utils.InstallRoot(cert.Item1, StoreLocation.LocalMachine);
                                else
                                    X509Utils.InstallIntermediate(cert.Item1, StoreLocation.LocalMachine);
                            }
                            await MsgDialogs.MsgInfo(Helpers.FindResource("ConfirmationTitle") ?? "", Helpers.FindResource("InstallSuccessMsg") ?? "", "OK");
                            // After success, runs the command of every button named refreshButton
                            // in the window's visual tree. Errors here are ignored so they cannot
                            // trigger the install-failed message.
                            try
                            {
                                foreach (System.Windows.Controls.Button item in FindVisualChilds<System.Windows.Controls.Button>(mw))
                                {
                                    if (item.Name == "refreshButton")
                                    {
                                        item.Command.Execute(null);
                                    }
                                }
                            }
                            catch { }
                        }
                        catch
                        {
                            await MsgDialogs.MsgError(Helpers.FindResource("ErrorTitle") ?? "", Helpers.FindResource("InstallFailedMsg") ?? "", "OK");
                        }
                    }
                    else
                    {
                        try
                        {
                            //Restartujeme aktualní aplikaci s právy adminitrátora
                            Process proc = new Process();
                            // Relaunches the same executable through the shell "runas" verb, which
                            // requests elevation. If that is declined, Start throws and the error
                            // message is shown; otherwise the current window closes.
                            proc.StartInfo = new(Assembly.GetExecutingAssembly().Location);
                            proc.StartInfo.UseShellExecute = true;
                            proc.StartInfo.Verb = "runas";
                            proc.StartInfo.Arguments = "/installRoot";
                            proc.Start();
                            System.Windows.Application.Current.MainWindow.Close();
                        }
                        catch
                        {
                            await MsgDialogs.MsgError(Helpers.FindResource("ErrorTitle") ?? "", "Instalace certifikátů CA se nezdařila", "OK");
                        }
                    }
                }

            }
        }

        /// <summary>
        /// Checks the current token for the built-in Administrators role; a non-elevated token
        /// under UAC reports false.
        /// </summary>
        private static bool IsAdministrator()
        {
            return new WindowsPrincipal(WindowsIdentity.GetCurrent())
                      .IsInRole(WindowsBuiltInRole.Administrator);
        }
        /// <summary>
        /// Lazily yields every visual descendant of type T in depth-first pre-order. A null root
        /// yields nothing.
        /// </summary>
        public static IEnumerable<T> FindVisualChilds<T>(DependencyObject depObj) where T : DependencyObject
        {
            if (depObj == null) yield break;
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(depObj); i++)
            {
                DependencyObject ithChild = VisualTreeHelper.GetChild(depObj, i);
                if (ithChild == null) continue;
                if (ithChild is T castedProp) yield return castedProp;
                foreach (T childOfChild in FindVisualChilds<T>(ithChild)) yield return childOfChild;
            }
        }
        #endregion 

        #region DragMove
        /// <summary>
        /// When maximized, the window is restored under the cursor before dragging by applying the
        /// click's fraction of the width to lastWidth. For example, a click at X 960 in a 1920-wide
        /// window is 50%; with lastWidth 1000, Left becomes cursor X minus 500 and Top becomes 0.
        /// </summary>
        private void DragMove(object? sender, MouseButtonEventArgs e)
        {
            
            try
            {
                if (isMaximized)
                {
                    var source = PresentationSource.FromVisual(mw);
                    Matrix matrix = source.CompositionTarget.TransformFromDevice;
                    var mouse = matrix.Transform(getMousePosition());
                    var mousePosition = Mouse.GetPosition(mw);
                    double percentage = mousePosition.X / (mw.ActualWidth / 100);
                    double realWidth = lastWidth * (percentage / 100);
                    double position = mouse.X - realWidth;
                    normalWindow();
                    mw.Left = position;
                    mw.Top = 0;
                    isMaximized = false;
                }

                // DragMove blocks until the mouse button is released, and it throws if the left
                // button is not pressed.
                mw.DragMove();
            }
            finally
            {   
                // Stores the post-drag position as the restore target even when DragMove throws.
                if (!isMaximized)
                {
                    lastTop = mw.Top;
                    lastLeft = mw.Left;
                }
            }
        }
        #endregion

        #endregion

        #region Commands

        #region NormalMaxWindow
        /// <summary>
        /// Toggles by the isMaximized flag rather than WindowState, matching the manual maximize.
        /// </summary>
        public void NormalMaxWindow()
        {
            if (isMaximized)
            {
                normalWindow();
            }
            else
            {
                maximizeWindow();
            }
        }
        #endregion

        #region MinimizeWindow
        public void MinimizeWindow()
        {
            mw.WindowState = WindowState.Minimized;
        }
        #endregion

        #region Exit
        public void Exit()
        {
            mw.Close();
        }
        #endregion

        #endregion
    }
}
