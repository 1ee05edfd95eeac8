/*
 * Base contract extended by the other certificate interfaces, exposing the wrapped
 * X509Certificate2.
 */
using System.Security.Cryptography.X509Certificates;

namespace BRARATIX.CertificateModels.Interfaces
{
    public interface ICertificate
    {
        X509Certificate2 Certificate { get; set; }
    }
}
