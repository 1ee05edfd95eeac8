/*
 * Checks that UserCertsVM lists only the user certificates in the CurrentUser personal store whose
 * issuer matches the current environment's intermediates. Three certificates are made in memory
 * and added to the store, then removed by StoreCleanup. The view model is expected to list the
 * production one first and only the test one after its environment command runs.
 */
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using BRARATIX.ViewModels;
using Xunit;

namespace BRARATIX.Tests
{
    public class UserCertsTests
    {
        /// <summary>
        /// A user certificate with the given issuer name, signed by a key of the test's own.
        /// </summary>
        private static X509Certificate2 UserCertificate(string subject, X500DistinguishedName issuer)
        {
            // The certificate is signed by its own new key, so it is linked to an intermediate
            // only by the issuer name it carries.
            using var key = ECDsa.Create(ECCurve.NamedCurves.nistP256);
            var request = new CertificateRequest("CN=" + subject, key, HashAlgorithmName.SHA256);
            // The 8 bytes of the current tick count serve as the serial number.
            var serial = BitConverter.GetBytes(DateTime.UtcNow.Ticks);
            return request.Create(issuer, X509SignatureGenerator.CreateForECDsa(key),
                DateTimeOffset.UtcNow.AddDays(-1), DateTimeOffset.UtcNow.AddDays(30), serial);
        }

        [Fact]
        public void UserCertificatesOfTheEnvironmentsIntermediatesAreListed()
        {
            var prodIssuer = CaCerts.ProdIntermediateCerts.Single(c => c.Subject.Contains("2022")).SubjectName;
            var prod = UserCertificate("Prod User", prodIssuer);
            var test = UserCertificate("Test User", CaCerts.TestIntermediateCerts.Single().SubjectName);
            var other = UserCertificate("Other User", new X500DistinguishedName("CN=Other CA, O=Other, C=CZ"));
            using var store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
            store.Open(OpenFlags.ReadWrite);
            // Cleanups are registered before AddRange, so the certificates are removed even if a
            // later step fails.
            using var prodCleanup = new StoreCleanup(prod, StoreName.My);
            using var testCleanup = new StoreCleanup(test, StoreName.My);
            using var otherCleanup = new StoreCleanup(other, StoreName.My);
            store.AddRange(new X509Certificate2Collection(new[] { prod, test, other }));

            // The view model is expected to read the store when constructed, and to list only the
            // production user certificate in the default environment.
            var vm = new UserCertsVM();
            var listed = Assert.Single(vm.Certs);
            Assert.Equal(prod, listed.Certificate);
            Assert.Equal("CN=Prod User", listed.Subject);
            // Issuer is shown as a plain name rather than as the full distinguished name.
            Assert.Equal("DORTELOR Qualified CA 2022", listed.Issuer);

            vm.ChangeEnviromentTypeCommand.Execute(null);
            // The list may be reloaded asynchronously, so it is polled for up to 5000 ms until it
            // holds only the test certificate.
            Assert.True(SpinWait.SpinUntil(() => vm.Certs.Count == 1 && vm.Certs[0].Certificate.Equals(test), 5000));
            Assert.Equal("DORTELOR Test Qualified CA 2022", vm.Certs[0].Issuer);
        }
    }
}
