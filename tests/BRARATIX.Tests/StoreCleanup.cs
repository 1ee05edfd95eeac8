using System;
using System.Security.Cryptography.X509Certificates;
using Xunit;

// The certificate tests share the CurrentUser stores, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BRARATIX.Tests
{
    /// <summary>
    /// Removes a certificate from a CurrentUser store when disposed, whatever the test did.
    /// </summary>
    internal sealed class StoreCleanup : IDisposable
    {
        private readonly X509Certificate2 certificate;
        private readonly StoreName storeName;

        public StoreCleanup(X509Certificate2 certificate, StoreName storeName)
        {
            this.certificate = certificate;
            this.storeName = storeName;
        }

        public void Dispose()
        {
            using var store = new X509Store(storeName, StoreLocation.CurrentUser);
            store.Open(OpenFlags.ReadWrite);
            store.Remove(certificate);
        }
    }
}
