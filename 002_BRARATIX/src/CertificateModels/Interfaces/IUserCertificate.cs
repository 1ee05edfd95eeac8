/*
 * Read-only view of a certificate's subject, issuer and validity window on top of the base
 * certificate.
 */
using System;

namespace BRARATIX.CertificateModels.Interfaces
{
    public interface IUserCertificate:ICertificate
    {
        string Subject { get;}
        DateTime ValidTo { get;}
        DateTime ValidFrom { get; }
        string Issuer { get; }
    }
}
