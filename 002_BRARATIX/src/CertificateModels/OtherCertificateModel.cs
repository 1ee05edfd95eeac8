/*
 * Wraps a non-user verification certificate for listing and export: the constructor snapshots its
 * simple subject name and validity window, and SaveToFile hands the certificate to
 * CertificateSaver.
 */
using BRARATIX.CertificateModels.Interfaces;
using System;
using System.Security.Cryptography.X509Certificates;

namespace BRARATIX.CertificateModels
{
    public class OtherCertificateModel : IOtherVerificationCertificate
    {
        public OtherCertificateModel(X509Certificate2 certificate)
        {
            Certificate = certificate;
            Name = certificate.GetNameInfo(X509NameType.SimpleName, false);
            ValidTo = certificate.NotAfter;
            ValidFrom = certificate.NotBefore;
        }

        public X509Certificate2 Certificate { get; set; }

        public string Name { get; set; }

        public string SavedTo { get; set; }

        public DateTime ValidTo { get; set; }

        public DateTime ValidFrom { get; set; }

        public bool SaveToFile()
        {
            bool result = CertificateSaver.SaveCertificate(Certificate, out string path);
            // SavedTo is overwritten with the reported path whether or not the save succeeded;
            // SaveCertButton reads it only after a true result.
            SavedTo = path;
            return result;
        }
    }
}
