/*
 * Exception raised when the certificate matching a thumbprint exists but has no private key, so it
 * cannot sign. Its message names the store, the location and the hash.
 */
using System;
using System.Security.Cryptography.X509Certificates;

namespace FD.Runtime
{
    public class CertificateWithoutPKException : Exception
    {
        public CertificateWithoutPKException(string keyHash, StoreName storeName, StoreLocation storeLocation)
            : base(String.Format("Certificate has no Private Key! StoreName: {1}, StoreLocation: {2}, Hash: {0}",
                keyHash, storeName.ToString(), storeLocation.ToString())) { }
    }
}
