/*
 * Backs the user-certificate list for the production or test environment, selecting user
 * certificates through X509Utils by the matching intermediate CA list. The constructor fills Certs
 * synchronously. Environment changes and RefreshCommand reload asynchronously into the same
 * collection, while Refresh rebuilds it synchronously as a new collection.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Security.Cryptography.X509Certificates;
using System.Threading.Tasks;
using System.Windows.Input;
using BRARATIX.CertificateModels;
using BRARATIX.CertificateModels.Interfaces;
using BRARATIX.Commands;

namespace BRARATIX.ViewModels
{
    public class UserCertsVM : BaseVM
    {
        private ObservableCollection<IUserCertificate> certs;
        private CertsEnviromentType enviromentType;

        public UserCertsVM()
        {
            ChangeEnviromentTypeCommand = new ChangeCertsEnvironmentTypeCommand(this);
            RefreshCommand = new RelayCommandAsync(getCertsAsync);
            // Runs before any environment is assigned, so it uses the field's default value; the
            // ternary in getCerts treats every value other than ProdCerts as test.
            getCerts();
        }

        public ObservableCollection<IUserCertificate> Certs
        {
            get => certs;
            set
            {
                certs = value;
                OnPropertyChanged(nameof(Certs));
            }
        }

        public CertsEnviromentType EnviromentType
        {
            get => enviromentType;
            set
            {
                enviromentType = value;
                OnPropertyChanged(nameof(EnviromentType));
                // Not awaited: the setter returns at once and the list is filled when the reload
                // completes.
                getCertsAsync();
            }
        }

        public ICommand ChangeEnviromentTypeCommand { get; set; }

        public RelayCommandAsync RefreshCommand { get; set; }

        public void ChangeEnviroment()
        {
            if(EnviromentType == CertsEnviromentType.ProdCerts)
            {
                EnviromentType = CertsEnviromentType.TestCerts;
            }
            else if(EnviromentType == CertsEnviromentType.TestCerts)
            {
                EnviromentType = CertsEnviromentType.ProdCerts;
            }
        }

        public void Refresh()
        {
            getCerts();
        }

        private void getCerts()
        {
            // A fresh collection raises the Certs change notification, so views rebind to it.
            Certs = new ObservableCollection<IUserCertificate>();

            var caCert = EnviromentType == CertsEnviromentType.ProdCerts ? CaCerts.ProdIntermediateCerts : CaCerts.TestIntermediateCerts;
            foreach (var cert in X509Utils.GetUsersCertificate2Collection(caCert))
            {
                Certs.Add(new UserCertificateModel(cert));
            }
        }

        private async Task getCertsAsync()
        {
            var getCertsTasks = new List<Task<IUserCertificate>>();

            // Captured before the awaits so a later environment change can be detected afterwards.
            var enviroment = EnviromentType;
            var caCert = EnviromentType == CertsEnviromentType.ProdCerts ? CaCerts.ProdIntermediateCerts : CaCerts.TestIntermediateCerts;
            var certs = await X509Utils.GetUsersCertificate2CollectionAsync(caCert);
            foreach (var cert in certs)
            {
                // Each model is built on the thread pool; WhenAll keeps the source order.
                getCertsTasks.Add(Task.Run(() => new UserCertificateModel(cert) as IUserCertificate));
            }

            IUserCertificate[] userCerts = await Task.WhenAll(getCertsTasks);

            // A newer environment has started its own reload, which fills the list.
            if (enviroment != EnviromentType)
            {
                return;
            }

            // Clearing and refilling keeps the instance bound by views; it runs after the awaits
            // on the caller's context.
            Certs.Clear();
            foreach (var cert in userCerts)
            {
                Certs.Add(cert);
            }
        }
    }
}
