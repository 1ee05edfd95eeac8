/*
 * Enumerations choosing a certificate environment (production, test or development) and a category
 * of other certificates.
 */
namespace BRARATIX
{
    public enum CertsEnviromentType
    {
        ProdCerts,
        TestCerts,
        DevCerts,
    }

    public enum OtherCertsType
    {
        TsaServerCertificates,
        TsaVerificationCertificates,
        OtherVerificationCertificates,
    }
}
