/*
 * Backs the screen listing TSA server, TSA verification and other verification certificates for
 * the production or test environment. Changing either OtherCertsType or EnviromentType first
 * points LastCerts at the matching CaCerts list. It then starts an unawaited reload that wraps
 * each certificate in an OtherCertificateModel and refills Certs. ChangeEnviroment toggles between
 * the two environments, and window size and load events from Events recompute the menu button
 * width.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Security.Cryptography.X509Certificates;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using BRARATIX.CertificateModels;
using BRARATIX.CertificateModels.Interfaces;
using BRARATIX.Commands;

namespace BRARATIX.ViewModels
{
    public class OtherCertsVM : BaseVM
    {
        private OtherCertsType otherCertsType;
        private CertsEnviromentType enviromentType;
        private ObservableCollection<IOtherVerificationCertificate> _certs = new ObservableCollection<IOtherVerificationCertificate>();
        /// <summary>
        /// Default width until a size or load event recomputes it.
        /// </summary>
        private double menuButtonWidth = 200;

        public OtherCertsVM()
        {
            ChangeEnviromentCommand = new ChangeCertsEnvironmentTypeCommand(this);
            ShowTsaServerCertsCommand = new ShowTsaServerCertsCommand(this);
            ShowTsaVerificationCertsCommand = new ShowTsaVerificationCertsCommand(this);
            ShowOtherVecificationCertsCommand = new ShowOtherVerificationCertsCommand(this);
            Events.MainWindow_SizeChanged += SizeChanged;
            Events.OtherCerts_WindowLoaded += WindowLoaded;

            // Setting the property, not the field, runs the first lookup and reload with the
            // default OtherCertsType.
            EnviromentType = CertsEnviromentType.ProdCerts;
        }

        /// <summary>
        /// Current source list; getCertsAsync also uses its reference to detect that a newer
        /// selection replaced it.
        /// </summary>
        public List<X509Certificate2> LastCerts { get; set; }

        public ICommand ChangeEnviromentCommand { get; set; }

        public ICommand ShowTsaServerCertsCommand { get; set; }

        public ICommand ShowTsaVerificationCertsCommand { get; set; }

        public ICommand ShowOtherVecificationCertsCommand { get; set; }

        public ObservableCollection<IOtherVerificationCertificate> Certs
        {
            get => _certs;
            set
            {
                _certs = value;
                OnPropertyChanged(nameof(Certs));
            }
        }

        public OtherCertsType OtherCertsType
        {
            get => otherCertsType;
            set
            {
                otherCertsType = value;
                OnPropertyChanged(nameof(OtherCertsType));
                // Order matters: LastCerts must point at the new list before the reload reads it.
                // The returned task is not awaited, so the setter returns before Certs changes.
                setLastCerts();
                getCertsAsync();
            }
        }

        public CertsEnviromentType EnviromentType
        {
            get => enviromentType;
            set
            {
                enviromentType = value;
                OnPropertyChanged(nameof(EnviromentType));
                // Same sequence as OtherCertsType: select the list, then start the reload without
                // waiting.
                setLastCerts();
                getCertsAsync();
            }
        }

        public double MenuButtonWidth
        {
            get => menuButtonWidth;
            set
            {
                menuButtonWidth = value;
                OnPropertyChanged(nameof(MenuButtonWidth));
            }
        }

        private void getCerts()
        {
            Certs = new ObservableCollection<IOtherVerificationCertificate>();
            foreach (var cert in LastCerts)
            {
                Certs.Add(new OtherCertificateModel(cert));
            }
        }

        private async Task getCertsAsync()
        {
            var getCertsTasks = new List<Task<IOtherVerificationCertificate>>();
            // Snapshot of the list this reload was started for, compared after the await.
            var lastCerts = LastCerts;

            foreach (var cert in LastCerts)
            {
                // Models are built on thread-pool threads; Task.WhenAll keeps their results in the
                // source list's order.
                getCertsTasks.Add(Task.Run(() => new OtherCertificateModel(cert) as IOtherVerificationCertificate));
            }

            IOtherVerificationCertificate[] results = await Task.WhenAll(getCertsTasks);

            // A newer selection has started its own reload, which fills the list.
            if (lastCerts != LastCerts)
            {
                return;
            }

            // The existing collection is cleared and refilled rather than replaced, so bindings to
            // Certs keep the same instance; this runs after the await on the caller's context.
            Certs.Clear();

            foreach (var result in results)
            {
                Certs.Add(result);
            }
        }

        private void setLastCerts()
        {
            if (EnviromentType == CertsEnviromentType.ProdCerts)
            {
                // An OtherCertsType outside the three cases leaves LastCerts unchanged.
                switch (OtherCertsType)
                {
                    case OtherCertsType.TsaServerCertificates:
                        LastCerts = CaCerts.TsaServerCertificates;
                        break;
                    case OtherCertsType.TsaVerificationCertificates:
                        LastCerts = CaCerts.TsaVerificationCertificates;
                        break;
                    case OtherCertsType.OtherVerificationCertificates:
                        LastCerts = CaCerts.OtherVerificationCertificates;
                        break;
                }
            }
            else if (EnviromentType == CertsEnviromentType.TestCerts)
            {
                switch (OtherCertsType)
                {
                    case OtherCertsType.TsaServerCertificates:
                        LastCerts = CaCerts.TestTsaServerCertificates;
                        break;
                    case OtherCertsType.TsaVerificationCertificates:
                        LastCerts = CaCerts.TestTsaVerificationCertificates;
                        break;
                    case OtherCertsType.OtherVerificationCertificates:
                        LastCerts = CaCerts.TestOtherVerificationCertificates;
                        break;
                }
            }
        }

        private void setMenuButtonWidth(object sender)
        {
            // Fallback width used when the sender is neither a Window nor a UserControl.
            double windowWidth = 1100;
            if (sender is Window window)
            {
                windowWidth = window.ActualWidth;
            }
            else if (sender is System.Windows.Controls.UserControl userControl)
            {
                windowWidth = userControl.ActualWidth;
            }

            // Widths above 1500 scale with the window; for example 1725 / 5.75 gives 300.
            if (windowWidth > 1800 || windowWidth > 1500)
            {
                MenuButtonWidth = windowWidth / 5.75;
            }
            else
            {
                // Narrower windows pick a fixed width from the screen's work area: 150 below 1200,
                // else 200. A failure reading it is ignored and keeps the previous width.
                try
                {
                    if (SystemParameters.WorkArea.Width < 1200)
                    {
                        MenuButtonWidth = 150;
                    }
                    else
                    {
                        MenuButtonWidth = 200;
                    }
                }
                catch { }
            }
        }

        public void ChangeEnviroment()
        {
            // Only the two known environments toggle; any other value is left as is.
            if (EnviromentType == CertsEnviromentType.ProdCerts)
            {
                EnviromentType = CertsEnviromentType.TestCerts;
            }
            else if (EnviromentType == CertsEnviromentType.TestCerts)
            {
                EnviromentType = CertsEnviromentType.ProdCerts;
            }
        }

        public void ChangeOtherCertsType(OtherCertsType type)
        {
            OtherCertsType = type;
        }

        private void SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Both handlers pass the event sender, so the width follows the control that raised
            // the event.
            setMenuButtonWidth(sender);
        }

        private void WindowLoaded(object sedner, RoutedEventArgs e)
        {
            setMenuButtonWidth(sedner);
        }
    }
}
