/*
 * Read-only view of a user certificate for listing: the constructor captures its names, subject
 * and validity window once, and afterwards only Certificate and Name stay settable.
 */
using BRARATIX.CertificateModels.Interfaces;
using System;
using System.Security.Cryptography.X509Certificates;

namespace BRARATIX.CertificateModels
{
    public class UserCertificateModel : IUserCertificate
    {
        public UserCertificateModel(X509Certificate2 certificate)
        {
            Certificate = certificate;
            Name = certificate.GetNameInfo(X509NameType.SimpleName, false);
            Subject = certificate.Subject;
            ValidTo = certificate.NotAfter;
            ValidFrom = certificate.NotBefore;
            // Passing true reads the issuer's simple name rather than the subject's.
            Issuer = certificate.GetNameInfo(X509NameType.SimpleName, true);
        }

        public X509Certificate2 Certificate { get; set; }

        public string Name { get; set; }

        public string Subject { get; private set; }

        public DateTime ValidTo { get; private set; }

        public DateTime ValidFrom { get; private set; }

        public string Issuer { get; private set; }
    }
}
