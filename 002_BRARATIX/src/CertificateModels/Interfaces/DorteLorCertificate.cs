/*
 * Contract for a certificate with a subject and expiry that can be installed into or removed from
 * a store location.
 */
using System;
using System.Security.Cryptography.X509Certificates;

namespace BRARATIX.CertificateModels.Interfaces
{
    public interface DorteLorCertificate:ICertificate
    {
        string Subject { get; set; }
        /// <summary>
        /// Null means the install state is unknown; RootCertificateModel.InstallCert throws while
        /// it is null.
        /// </summary>
        bool? IsInstalled { get; set; }
        void InstallCert(StoreLocation storeLocation);
        void UninstallCert(StoreLocation storeLocation);
        DateTime ValidTo { get; set; }
    }
}
