/*
 * Exercises the bundled CA certificate lists and their helpers against the real CurrentUser
 * certificate stores. Install and uninstall tests drive the certificate models and check the
 * result with X509Utils store queries. StoreCleanup instances remove whatever a test added when it
 * ends, pass or fail. Other tests round-trip a certificate through CertificateSaver and check that
 * every bundled list is filled and matches its environment's issuers by name.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using BRARATIX.CertificateModels;
using Xunit;

namespace BRARATIX.Tests
{
    public class CaCertsTests
    {
        [Fact]
        public void RootCertificateIsInstalledAndRemovedInTheRootStore()
        {
            // Single throws if no production root, or more than one, has this text in its subject,
            // so the test also pins down the bundled list.
            var certificate = CaCerts.ProdRoots.Single(c => c.Subject.Contains("Root CA 2022"));
            // Declared before any install so the root is removed from the CurrentUser Root store
            // even when an assertion below fails.
            using var cleanup = new StoreCleanup(certificate, StoreName.Root);
            bool isInstalled() => X509Utils.IsCaCertInstalled(certificate, X509Utils.GetRootsCertificate2Collection(StoreLocation.CurrentUser));

            var model = new RootCertificateModel(certificate);
            Assert.Equal("DORTELOR Root CA 2022", model.Name);
            // Before IsInstalled has been set from the store, InstallCert is expected to throw
            // exactly System.Exception and add nothing.
            Assert.Throws<System.Exception>(() => model.InstallCert(StoreLocation.CurrentUser));
            Assert.False(isInstalled());

            // The model is given the real store state, false here, which is what lets the next
            // install go ahead.
            model.IsInstalled = isInstalled();
            model.InstallCert(StoreLocation.CurrentUser);
            Assert.True(isInstalled());

            model.UninstallCert(StoreLocation.CurrentUser);
            Assert.False(isInstalled());
        }

        [Fact]
        public void IntermediateCertificateIsInstalledAndRemovedInTheCaStoreAndFilteredByItsRoots()
        {
            var prod = CaCerts.ProdIntermediateCerts.Single(c => c.Subject.Contains("Qualified CA 2022"));
            var test = CaCerts.TestIntermediateCerts.Single();
            using var prodCleanup = new StoreCleanup(prod, StoreName.CertificateAuthority);
            using var testCleanup = new StoreCleanup(test, StoreName.CertificateAuthority);
            X509Certificate2Collection installed() => X509Utils.GetIntermediatesCertificate2Collection(StoreLocation.CurrentUser);

            // The model is built with its installed flag read from the CertificateAuthority store,
            // which must start without the certificate.
            var model = new IntermediateCertificateModel(prod) { IsInstalled = X509Utils.IsCaCertInstalled(prod, installed()) };
            Assert.False(model.IsInstalled);
            model.InstallCert(StoreLocation.CurrentUser);
            // The test intermediate is installed too, so the production filter below has a
            // certificate it must leave out.
            new IntermediateCertificateModel(test) { IsInstalled = false }.InstallCert(StoreLocation.CurrentUser);
            Assert.True(X509Utils.IsCaCertInstalled(prod, installed()));

            // Filtering the installed intermediates by the production roots must keep the
            // production intermediate and drop the test one.
            var prodInstalled = X509Utils.FilterForDORTELORCerts(installed(), CaCerts.ProdRoots);
            Assert.Contains(prod, prodInstalled.Cast<X509Certificate2>());
            Assert.DoesNotContain(test, prodInstalled.Cast<X509Certificate2>());

            model.UninstallCert(StoreLocation.CurrentUser);
            Assert.False(X509Utils.IsCaCertInstalled(prod, installed()));
        }

        [Fact]
        public void SavedCertificateLoadsBackAsTheSameCertificate()
        {
            var certificate = CaCerts.TsaServerCertificates.Single();
            // A random name in the temp folder keeps test runs from overwriting each other's
            // files.
            var path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".cer");
            try
            {
                Assert.True(CertificateSaver.SaveCertificate(path, certificate));
                // The file is read back as PEM text, so equal RawData means the saved DER bytes
                // are identical.
                var loaded = X509Certificate2.CreateFromPem(File.ReadAllText(path));
                Assert.Equal(certificate.RawData, loaded.RawData);
            }
            finally
            {
                File.Delete(path);
            }

            // The random folder is never created, so SaveCertificate is expected to report failure
            // with false rather than throw.
            var missingFolder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName(), "cert.cer");
            Assert.False(CertificateSaver.SaveCertificate(missingFolder, certificate));
        }

        [Fact]
        public void EveryBundledListHoldsCertificatesAndTheProductionOnesOf2022()
        {
            var lists = new[]
            {
                CaCerts.ProdRoots, CaCerts.ProdIntermediateCerts, CaCerts.TestRoots, CaCerts.TestIntermediateCerts,
                CaCerts.DevRoots, CaCerts.DevIntermediatesCerts, CaCerts.TsaServerCertificates,
                CaCerts.TsaVerificationCertificates, CaCerts.OtherVerificationCertificates,
                CaCerts.TestTsaServerCertificates, CaCerts.TestTsaVerificationCertificates,
                CaCerts.TestOtherVerificationCertificates,
            };
            Assert.All(lists, list => Assert.NotEmpty(list));
            // Some production root and some production intermediate must be the 2022 generation
            // that the other tests look up.
            Assert.Contains(CaCerts.ProdRoots, c => c.Subject.Contains("2022"));
            Assert.Contains(CaCerts.ProdIntermediateCerts, c => c.Subject.Contains("2022"));

            // The pages find an environment's certificates by their issuers' names.
            void issuedBy(List<X509Certificate2> certs, List<X509Certificate2> issuers) =>
                Assert.Equal(certs.Count, X509Utils.FilterForDORTELORCerts(new X509Certificate2Collection(certs.ToArray()), issuers).Count);
            // A filter that dropped even one certificate gives a smaller count: three
            // intermediates with one unmatched gives 2, not 3, and the check fails.
            issuedBy(CaCerts.ProdIntermediateCerts, CaCerts.ProdRoots);
            issuedBy(CaCerts.TestIntermediateCerts, CaCerts.TestRoots);
            issuedBy(CaCerts.DevIntermediatesCerts, CaCerts.DevRoots);
            // TSA server and verification certificates are expected to be issued by the production
            // intermediates, not directly by a root.
            issuedBy(CaCerts.TsaServerCertificates.Concat(CaCerts.TsaVerificationCertificates).Concat(CaCerts.OtherVerificationCertificates).ToList(), CaCerts.ProdIntermediateCerts);
            issuedBy(CaCerts.TestTsaServerCertificates.Concat(CaCerts.TestTsaVerificationCertificates).Concat(CaCerts.TestOtherVerificationCertificates).ToList(), CaCerts.TestIntermediateCerts);
        }
    }
}
