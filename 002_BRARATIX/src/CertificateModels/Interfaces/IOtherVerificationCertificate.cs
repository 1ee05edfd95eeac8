/*
 * Extends the base certificate with a file-save operation returning a bool and a SavedTo path
 * string.
 */
namespace BRARATIX.CertificateModels.Interfaces
{
    public interface IOtherVerificationCertificate : ICertificate
    {
        bool SaveToFile();
        string SavedTo { get; set; }
    }
}
