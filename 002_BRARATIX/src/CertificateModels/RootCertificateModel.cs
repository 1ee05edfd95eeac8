/*
 * Wraps an X509Certificate2 as a root certificate, copying its simple name, subject and expiry
 * into settable properties at construction. Install and uninstall delegate to X509Utils, and the
 * install state must be assigned by callers before installing.
 */
using BRARATIX.CertificateModels.Interfaces;
using System;
using System.Security.Cryptography.X509Certificates;

namespace BRARATIX.CertificateModels
{
    public class RootCertificateModel : DorteLorCertificate
    {
        public RootCertificateModel(X509Certificate2 certificate)
        {
            Certificate = certificate;
            // Passing false reads the subject's simple name rather than the issuer's.
            Name = certificate.GetNameInfo(X509NameType.SimpleName, false);
            Subject = certificate.Subject;
            ValidTo = certificate.NotAfter;
        }

        public X509Certificate2 Certificate { get; set; }
        public string Name { get; set; }
        public string Subject { get; set; }
        public bool? IsInstalled { get; set; }
        public DateTime ValidTo { get; set; }

        public void InstallCert(StoreLocation storeLocation)
        {
            // The constructor never sets IsInstalled, so it stays null until a caller assigns it.
            if (!IsInstalled.HasValue) throw new Exception("Certificate install state is not set");
            X509Utils.InstallRoot(Certificate, storeLocation);
        }

        public void UninstallCert(StoreLocation storeLocation)
        {
            // Removal targets the Root store and does not check IsInstalled.
            X509Utils.UninstallCert(Certificate, StoreName.Root, storeLocation);
        }
    }
}
