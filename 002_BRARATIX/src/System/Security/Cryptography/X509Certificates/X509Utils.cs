/*
 * Reads, filters, installs, removes and displays certificates in the Windows certificate stores.
 * Every read goes through getCertificate2Collection, which opens a store read-only and returns its
 * certificates. The issuer overloads then pass that collection to FilterForDORTELORCerts, which
 * keeps certificates whose issuer simple name equals the subject simple name of a given issuer.
 * Install and uninstall open a store for writing and add or remove one certificate. The try/catch
 * blocks rethrow with a bare throw, so exceptions such as denied access reach the caller with
 * their original stack.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Threading.Tasks;

namespace System.Security.Cryptography.X509Certificates
{
    public class X509Utils
    {
        private static X509Certificate2Collection getCertificate2Collection(StoreName storeName, StoreLocation storeLocation)
        {
            // The store is opened read-only, so reading needs no write rights. The collection is
            // taken before Close and returned afterwards.
            X509Store store = new X509Store(storeName, storeLocation);
            store.Open(OpenFlags.ReadOnly);
            X509Certificate2Collection certCollection = store.Certificates;
            store.Close();
            return certCollection;
        }

        /// <summary>
        /// Gets all Root Certificates in the specified StoreLocation
        /// </summary>
        /// <param name="storeLocation">The location of the certificate store. LocalMachine or CurrentUser</param>
        public static X509Certificate2Collection GetRootsCertificate2Collection(StoreLocation storeLocation)
        {
            // Root is the trusted root certification authorities store of the chosen location.
            try
            {
                return getCertificate2Collection(StoreName.Root, storeLocation);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Gets all Root Certificates that match the supplied issuer
        /// </summary>
        public static X509Certificate2Collection GetRootsCertificate2Collection(StoreLocation storeLocation, X509Certificate2 issuer)
        {
            try
            {
                return FilterForDORTELORCerts(GetRootsCertificate2Collection(storeLocation), issuer);
            }
            catch (Exception)
            {
                throw;
            }
            
        }

        /// <summary>
        /// Gets all Intermediate Certificates in the specified StoreLocation
        /// </summary>
        public static X509Certificate2Collection GetIntermediatesCertificate2Collection(StoreLocation storeLocation)
        {
            try
            {
                // CertificateAuthority is the intermediate certification authorities store.
                return getCertificate2Collection(StoreName.CertificateAuthority, storeLocation);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Gets all Intermediate Certificates that match the supplied issuer
        /// </summary>
        public static X509Certificate2Collection GetIntermediatesCertificate2Collection(StoreLocation storeLocation, X509Certificate2 issuer)
        {
            try
            {
                return FilterForDORTELORCerts(GetIntermediatesCertificate2Collection(storeLocation), issuer);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Gets all Certificates for the current user
        /// </summary>
        public static X509Certificate2Collection GetUsersCertificate2Collection()
        {
            // My is the personal store, and this overload reads only the current user's one, never
            // the machine's.
            return getCertificate2Collection(StoreName.My, StoreLocation.CurrentUser);
        }

        /// <summary>
        /// Gets all Certificates for the current user that match the supplied issuer
        /// </summary>
        public static X509Certificate2Collection GetUsersCertificate2Collection(X509Certificate2 issuer)
        {
            return FilterForDORTELORCerts(GetUsersCertificate2Collection(), issuer);
        }

        public static X509Certificate2Collection GetUsersCertificate2Collection(IEnumerable<X509Certificate2> issuers)
        {
            return FilterForDORTELORCerts(GetUsersCertificate2Collection(), issuers);
            
        }

        public static async Task<X509Certificate2Collection> GetUsersCertificate2CollectionAsync(IEnumerable<X509Certificate2> issuers)
        {
            // Reading the store and filtering run on a thread-pool thread, so a UI caller is not
            // blocked. The issuers sequence is enumerated on that thread.
            return await Task.Run(() =>
            {
                return FilterForDORTELORCerts(GetUsersCertificate2Collection(), issuers);
            });
        }

        public static X509Certificate2Collection GetUsersCertificate2Collection(X509Certificate2Collection issuers)
        {
            return FilterForDORTELORCerts(GetUsersCertificate2Collection(), issuers);
        }
        
        public static X509Certificate2Collection FilterForDORTELORCerts(X509Certificate2Collection collection, X509Certificate2 issuer)
        {
            try
            {
                X509Certificate2Collection certificates = new X509Certificate2Collection();
                // The issuer's own subject name (forIssuer false) is compared with each
                // candidate's issuer name (forIssuer true). The result is the certificates issued
                // under that name, plus the issuer itself if it is self-signed and present in the
                // collection.
                string searchIssuerName = issuer.GetNameInfo(X509NameType.SimpleName, false);
                foreach (var item in collection)
                {
                    string iteratedIssuerName = item.GetNameInfo(X509NameType.SimpleName, true);
                    // Matching is by the simple-name string alone, so a certificate from any other
                    // CA with the same simple name also matches.
                    if (searchIssuerName == iteratedIssuerName)
                    {
                        // Contains keeps a certificate that is already in the result from being
                        // added again, so duplicates in the source appear once.
                        if (!certificates.Contains(item))
                            certificates.Add(item);
                    }
                }
                return certificates;
            }
            catch (Exception)
            {
                throw;
            }
        }

        public static X509Certificate2Collection FilterForDORTELORCerts(X509Certificate2Collection collection, IEnumerable<X509Certificate2> issuers)
        {
            try
            {
                X509Certificate2Collection certificates = new X509Certificate2Collection();
                // The issuers are materialized and their names computed once up front rather than
                // per candidate. An empty issuers sequence yields an empty result.
                var issuerList = issuers.ToList();
                var searchStr = new string[issuerList.Count];
                for (int i = 0; i < issuerList.Count; i++)
                {
                    searchStr[i] = issuerList[i].GetNameInfo(X509NameType.SimpleName, false);
                }
                foreach (var item in collection)
                {
                    string iteratedIssuerName = item.GetNameInfo(X509NameType.SimpleName, true);
                    // A candidate is kept if its issuer name equals any of the precomputed issuer
                    // names.
                    if (searchStr.Any(x => x == iteratedIssuerName))
                    {
                        if (!certificates.Contains(item))
                            certificates.Add(item);
                    }
                }
                return certificates;
            }
            catch (Exception)
            {
                throw;
            }
        }

        public static X509Certificate2Collection FilterForDORTELORCerts(X509Certificate2Collection collection, X509Certificate2Collection issuers)
        { 
                try
                {
                    // The collection is copied into a List so the IEnumerable overload does the
                    // actual filtering.
                    List<X509Certificate2> ls = new List<X509Certificate2>();
                    foreach (var item in issuers)
                    {
                        ls.Add(item);
                    }
                    return FilterForDORTELORCerts(collection, ls);
                }
                catch (Exception)
                {
                    throw;
                }
            
            
        }

        public static bool IsCaCertInstalled(X509Certificate2 CaCert, X509Certificate2Collection CaCertsColleciton)
        {
            // A null collection counts as not installed; otherwise the collection's Contains
            // decides.
            if (CaCertsColleciton != null)
                if (CaCertsColleciton.Contains(CaCert)) return true;
            return false;
        }

        private static void installCert(X509Certificate2 cert, StoreName storeName, StoreLocation storeLocation)
        {
            
            X509Store store = new X509Store(storeName, storeLocation);
            // ReadWrite is required for Add, and writing to LocalMachine stores needs
            // administrator rights.
            store.Open(OpenFlags.ReadWrite);
            store.Add(cert);
            store.Close();
        }

        /// <summary>
        /// Uninstalls the supplied cert from a storeLocation
        /// </summary>
        public static void UninstallCert(X509Certificate2 cert, StoreName storeName, StoreLocation storeLocation)
        {
            try
            {
                X509Store store = new X509Store(storeName, storeLocation);
                // MaxAllowed opens the store with the highest access the caller has, so a caller
                // lacking write access fails at Remove rather than at Open.
                store.Open(OpenFlags.MaxAllowed);
                store.Remove(cert);
                store.Close();
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Installs the supplied root cert in the selected store location
        /// </summary>
        public static void InstallRoot(X509Certificate2 root, StoreLocation storeLocation)
        {
            try
            {
                installCert(root, StoreName.Root, storeLocation);
            }
            catch (Exception)
            {
                throw;
            }
            
        }

        /// <summary>
        /// Installs the supplied intermediate cert in the selected store location
        /// </summary>
        public static void InstallIntermediate(X509Certificate2 cert, StoreLocation storeLocation)
        {
            try
            {
                // Intermediates go to the CertificateAuthority store of the chosen location,
                // matching where GetIntermediatesCertificate2Collection reads from.
                installCert(cert, StoreName.CertificateAuthority, storeLocation);
            }
            catch (Exception)
            {
                throw;
            }
            
        }
        
        public static void ShowCertificate(X509Certificate2 cert, IntPtr hwndHandle)
        {
            try
            {
                // DisplayCertificate shows the Windows certificate dialog, owned by the window
                // behind hwndHandle.
                X509Certificate2UI.DisplayCertificate(cert, hwndHandle);
            }
            catch (Exception)
            {
                throw;
            }
            
        }
    }
}
