/*
 * Wraps an intermediate CA certificate for display and for installing, uninstalling or exporting
 * it. The constructor copies the simple subject name, full subject and expiry once, so they don't
 * follow later changes to Certificate. Install and uninstall go through X509Utils with the
 * caller's store location, and export goes through CertificateSaver.
 */
using BRARATIX.CertificateModels.Interfaces;
using System;
using System.Security.Cryptography.X509Certificates;

namespace BRARATIX.CertificateModels
{
    public class IntermediateCertificateModel : DorteLorCertificate
    {
        public IntermediateCertificateModel(X509Certificate2 certificate)
        {
            Certificate = certificate;
            Name = certificate.GetNameInfo(X509NameType.SimpleName, false);
            Subject = certificate.Subject;
            ValidTo = certificate.NotAfter;
        }

        public X509Certificate2 Certificate { get; set; }

        public string Name { get; set; }

        public string Subject { get; set; }

        public bool? IsInstalled { get; set; }

        public string SavedTo { get; set; }

        public DateTime ValidTo { get; set; }

        public void InstallCert(StoreLocation storeLocation)
        {
            // Install refuses to run until a caller has set IsInstalled to true or false.
            if (IsInstalled == null)
            {
                throw new Exception("Certificate install state is not set");
            }
            X509Utils.InstallIntermediate(Certificate, storeLocation);
        }

        public bool SaveToFile()
        {
            bool result = CertificateSaver.SaveCertificate(Certificate, out string path);
            SavedTo = path;
            return result;
        }

        public void UninstallCert(StoreLocation storeLocation)
        {
            X509Utils.UninstallCert(Certificate, StoreName.CertificateAuthority, storeLocation);
        }
    }
}
