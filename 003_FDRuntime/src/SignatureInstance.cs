/*
 * Common base for the signing variants: it resolves the signing certificate from the personal
 * certificate store and runs the load, sign and save cycle on a mapping instance's output.
 * Subclasses do the actual signing in OnSign. SetSignatureCertificate must be called before Sign,
 * because OnSign implementations read SignatureCertificate, which stays null until then.
 */
using System;
using System.Runtime.InteropServices;
using System.Xml;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

namespace FD.Runtime
{
    [Guid("E19403D6-33AC-4A77-9BF2-113FED6FD4FE")]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("FD.Runtime.SignatureInstance.1")]
    public abstract class SignatureInstance : ISignatureInstance
    {
        private X509Certificate2 signCert = null;

        public X509Certificate2 SignatureCertificate
        {
            get
            {
                return signCert;
            }
        }

        [ComVisible(true)]
        public void SetSignatureCertificate(string certHash, bool currentUser) { OnSetSignatureCertificate(certHash, currentUser); }

        [ComVisible(true)]
        public void Sign(MappingInstance instance)
        {
            var xmlDoc = new XmlDocument();
            // Whitespace-only nodes are dropped on load, so subclasses sign the compacted
            // document.
            xmlDoc.PreserveWhitespace = false;
            xmlDoc.Load(instance.Output.XmlContent);

            xmlDoc = OnSign(xmlDoc);

            // The output is replaced by a fresh stream holding the signed document rather than
            // written over the stream it was read from.
            instance.Output.XmlContent = new System.IO.MemoryStream();
            xmlDoc.Save(instance.Output.XmlContent);
            instance.Output.BinaryOutput = true;
        }

        protected abstract XmlDocument OnSign(XmlDocument xmlDoc);

        protected virtual void OnSetSignatureCertificate(string certHash, bool currentUser = true)
        {
            // Always searches the My store; the flag only chooses between the current user's and
            // the machine's store.
            signCert = GetCertificate(StoreName.My, currentUser ? StoreLocation.CurrentUser : StoreLocation.LocalMachine, certHash);
        }

        protected X509Certificate2 GetCertificate(StoreName storeName, StoreLocation storeLocation, string certHash)
        {
            X509Store store = new X509Store(storeName, storeLocation);
            store.Open(OpenFlags.ReadOnly);

            // validOnly is false, so expired or untrusted certificates also match. Only the first
            // match is used.
            var certs = store.Certificates.Find(X509FindType.FindByThumbprint, certHash, false);

            store.Close();

            if (certs.Count == 0)
                throw new CertificateNotFoundException(certHash, storeName, storeLocation);
            if (!certs[0].HasPrivateKey)
                throw new CertificateWithoutPKException(certHash, storeName, storeLocation);

            return certs[0];
        }
    }
}
