/*
 * Exception raised when a thumbprint search of a certificate store finds no match. Its message
 * names the store, the location and the searched hash.
 */
using System;
using System.Security.Cryptography.X509Certificates;

namespace FD.Runtime
{
    public class CertificateNotFoundException : Exception
    {
        public CertificateNotFoundException(string keyHash, StoreName storeName, StoreLocation storeLocation)
            : base(String.Format("Certificate not found! StoreName: {1}, StoreLocation: {2}, Hash: {0}", keyHash, storeName.ToString(), storeLocation.ToString())) { }
    }
}
