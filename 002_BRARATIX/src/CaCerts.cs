/*
 * Builds fixed groups of X.509 certificates for production, test and development use once, when
 * the class is first touched, and exposes them as public static lists. The static constructor
 * turns each PEM string into a certificate through create and wraps it in a one- or two-element
 * list, which callers then read directly.
 */
using System.Collections.Generic;
using System.Text;
using System.Security.Cryptography.X509Certificates;

namespace BRARATIX
{
    public static partial class CaCerts
    {
        /// <summary>
        /// Every list starts null and is assigned by the static constructor from the bundled PEM
        /// text in CaCerts.Pem.cs.
        /// </summary>
        public static List<X509Certificate2> ProdRoots = null;
        /// <summary>
        /// These fields are public and writable, so reassigning or editing a list changes it for
        /// every other user in the process.
        /// </summary>
        public static List<X509Certificate2> ProdIntermediateCerts = null;
        public static List<X509Certificate2> TestRoots = null;
        public static List<X509Certificate2> TestIntermediateCerts = null;
        public static List<X509Certificate2> DevRoots = null;
        public static List<X509Certificate2> DevIntermediatesCerts = null;
        public static List<X509Certificate2> TsaServerCertificates = null;
        public static List<X509Certificate2> TsaVerificationCertificates = null;
        public static List<X509Certificate2> OtherVerificationCertificates = null;
        public static List<X509Certificate2> TestTsaServerCertificates = null;
        public static List<X509Certificate2> TestTsaVerificationCertificates = null;
        public static List<X509Certificate2> TestOtherVerificationCertificates = null;

        /// <summary>
        /// Runs once, before any static member is first read, so callers never see the null
        /// initializers; a PEM that fails to parse surfaces as a TypeInitializationException and
        /// leaves the class unusable.
        /// </summary>
        static CaCerts()
        {
            // Only the production lists hold two certificates, paired in the same order as roots
            // and intermediates; every other list holds one.
            ProdRoots = new List<X509Certificate2> { create(RootCa2016), create(RootCa2022) };
            ProdIntermediateCerts = new List<X509Certificate2> { create(QualifiedCa2016), create(QualifiedCa2022) };
            TestRoots = new List<X509Certificate2> { create(TestRootCa2022) };
            TestIntermediateCerts = new List<X509Certificate2> { create(TestQualifiedCa2022) };
            DevRoots = new List<X509Certificate2> { create(DevRootCa) };
            DevIntermediatesCerts = new List<X509Certificate2> { create(DevCa) };
            TsaServerCertificates = new List<X509Certificate2> { create(Tsa2022) };
            TsaVerificationCertificates = new List<X509Certificate2> { create(TsaVerification2022) };
            OtherVerificationCertificates = new List<X509Certificate2> { create(OcspResponder2022) };
            TestTsaServerCertificates = new List<X509Certificate2> { create(TestTsa2022) };
            TestTsaVerificationCertificates = new List<X509Certificate2> { create(TestTsaVerification2022) };
            TestOtherVerificationCertificates = new List<X509Certificate2> { create(TestOcspResponder2022) };
        }

        /// <summary>
        /// PEM text is ASCII, so the default encoding yields the same bytes whether it is UTF-8 or
        /// an ANSI code page.
        /// </summary>
        private static X509Certificate2 create(string pem)
        {
            // X509Certificate2 有自行識別PEM格式的功能，因此不用做特別設定
            return new X509Certificate2(System.Text.Encoding.Default.GetBytes(pem));
        }
    }
}
