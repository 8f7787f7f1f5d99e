/*
 * Runs the signature manager end to end against the CurrentUser personal certificate store. Each
 * test adds a new self-signed certificate, has the signer find it by thumbprint, and checks the
 * result with the platform's own crypto APIs. The Sign helper follows the host's call order:
 * manager, GetInstance, SetSignatureCertificate, then Sign on a MappingInstance. Afterwards it
 * expects XmlContent to be a MemoryStream holding the signed document, with BinaryOutput set. The
 * Facturae test rebuilds the canonical SignedInfo and verifies its RSA-SHA1 value. The Costa Rica
 * test decodes the CMS in firma and compares its content with the document once firma and
 * x509Certificado are blanked.
 */
using System;
using System.Globalization;
using System.IO;
using System.Numerics;
using System.Security.Cryptography;
using System.Security.Cryptography.Pkcs;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography.Xml;
using System.Text;
using System.Xml;
using FD.Runtime;
using Xunit;

namespace FDRuntime.Tests
{
    public class SignatureManagerTests
    {
        /// <summary>A self-signed RSA 2048 certificate in CurrentUser\My for the test's length.</summary>
        sealed class StoredCertificate : IDisposable
        {
            /// <summary>
            /// This is the instance that was added to the store, and Dispose removes this same
            /// certificate. The using declarations in the tests are what keep leftover entries out
            /// of the user's store.
            /// </summary>
            public readonly X509Certificate2 Certificate;

            /// <summary>
            /// When withPrivateKey is false, only the public DER bytes are loaded, so the stored
            /// certificate has no key; this is used to trigger CertificateWithoutPKException.
            /// </summary>
            public StoredCertificate(bool withPrivateKey)
            {
                using RSA rsa = RSA.Create(2048);
                // A GUID in the subject name makes each test certificate distinguishable from the
                // others in the store.
                var request = new CertificateRequest("CN=FDRuntime test " + Guid.NewGuid(), rsa, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
                using X509Certificate2 made = request.CreateSelfSigned(DateTimeOffset.Now.AddDays(-1), DateTimeOffset.Now.AddDays(1));
                // The certificate is round-tripped through a PFX export so that it carries its
                // private key; made is disposed when the constructor ends.
                Certificate = withPrivateKey
                    ? X509CertificateLoader.LoadPkcs12(made.Export(X509ContentType.Pfx), null, X509KeyStorageFlags.Exportable)
                    : X509CertificateLoader.LoadCertificate(made.RawData);
                // The certificate goes into the user's personal store because every call here
                // passes currentUser as true.
                using var store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
                store.Open(OpenFlags.ReadWrite);
                store.Add(Certificate);
            }

            public void Dispose()
            {
                using var store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
                store.Open(OpenFlags.ReadWrite);
                store.Remove(Certificate);
            }
        }

        /// <summary>Signs the XML the way the host does: manager, signer, certificate by thumbprint, mapping output.</summary>
        static XmlDocument Sign(SignatureMethod method, string thumbprint, string xml, bool preserveWhitespace)
        {
            // The calls go through the interfaces, which are the COM-visible surface a host uses,
            // and the certificate is set before Sign is called.
            ISignatureManager manager = new SignatureManager();
            ISignatureInstance signer = manager.GetInstance(method);
            signer.SetSignatureCertificate(thumbprint, true);
            var mapping = new MappingInstance();
            // The signer reads its input as UTF-8 bytes from Output.XmlContent.
            mapping.Output.XmlContent = new MemoryStream(Encoding.UTF8.GetBytes(xml));

            signer.Sign(mapping);

            Assert.True(mapping.Output.BinaryOutput);
            // Facturae passes true so the loaded document keeps exactly the whitespace its digests
            // cover.
            var signed = new XmlDocument { PreserveWhitespace = preserveWhitespace };
            // ToArray copies the whole buffer whatever the Position is, so the signer does not
            // need to rewind the stream.
            signed.Load(new MemoryStream(((MemoryStream)mapping.Output.XmlContent).ToArray()));
            return signed;
        }

        [Fact]
        public void GetInstance_GivesTheSignerOfEachMethod_AndRefusesAnyOther()
        {
            var manager = new SignatureManager();

            // FACTURAE must give SignatureInstanceES, and the Costa Rica signer is checked only by
            // its type name. An undefined value such as 99 must raise SignatureMethodNotFound.
            Assert.IsType<SignatureInstanceES>(manager.GetInstance(SignatureMethod.FACTURAE));
            Assert.Equal("SignatureInstanceCR", manager.GetInstance(SignatureMethod.COSTA_RICA_ELECTRONIC_INVOICE).GetType().Name);
            Assert.Throws<SignatureMethodNotFound>(() => manager.GetInstance((SignatureMethod)99));
        }

        [Fact]
        public void SetSignatureCertificate_TakesTheCertificateFromCurrentUserStore()
        {
            using var stored = new StoredCertificate(true);
            SignatureInstance signer = new SignatureManager().GetInstance(SignatureMethod.FACTURAE);

            signer.SetSignatureCertificate(stored.Certificate.Thumbprint, true);

            // The signer exposes the certificate it chose, and that certificate must come back
            // holding its private key.
            Assert.Equal(stored.Certificate.Thumbprint, signer.SignatureCertificate.Thumbprint);
            Assert.True(signer.SignatureCertificate.HasPrivateKey);
        }

        [Fact]
        public void SetSignatureCertificate_RaisesForMissingCertificateOrPrivateKey()
        {
            using var withoutKey = new StoredCertificate(false);
            SignatureInstance signer = new SignatureManager().GetInstance(SignatureMethod.FACTURAE);

            // A thumbprint that is absent from the store raises CertificateNotFoundException,
            // while a stored certificate without a key raises CertificateWithoutPKException.
            Assert.Throws<CertificateNotFoundException>(() => signer.SetSignatureCertificate("00112233445566778899AABBCCDDEEFF00112233", true));
            Assert.Throws<CertificateWithoutPKException>(() => signer.SetSignatureCertificate(withoutKey.Certificate.Thumbprint, true));
        }

        [Fact]
        public void FacturaeSign_AddsAnEnvelopedXadesSignatureThatVerifies()
        {
            using var stored = new StoredCertificate(true);
            const string invoice = "<fe:Facturae xmlns:fe=\"http://www.facturae.es/Facturae/2009/v3.2/Facturae\"><FileHeader><SchemaVersion>3.2</SchemaVersion></FileHeader></fe:Facturae>";

            // The culture is switched only around signing, so a SigningTime written in a
            // culture-dependent format fails the XmlConvert parse below. The finally block
            // restores the host culture even if signing throws.
            CultureInfo hostCulture = CultureInfo.CurrentCulture;
            CultureInfo.CurrentCulture = new CultureInfo("da-DK"); // times written as 12.30.00
            XmlDocument signed;
            try { signed = Sign(SignatureMethod.FACTURAE, stored.Certificate.Thumbprint, invoice, true); }
            finally { CultureInfo.CurrentCulture = hostCulture; }

            var ns = new XmlNamespaceManager(signed.NameTable);
            ns.AddNamespace("ds", SignedXml.XmlDsigNamespaceUrl);
            ns.AddNamespace("etsi", "http://uri.etsi.org/01903/v1.3.2#");
            // The signature must be a direct child of the root element, which makes it enveloped.
            var signature = (XmlElement)signed.SelectSingleNode("/*/ds:Signature", ns);
            // The count is fixed, so a signer that adds or drops a reference fails here.
            Assert.Equal(3, signature.SelectNodes("ds:SignedInfo/ds:Reference", ns).Count);
            Assert.NotNull(signature.SelectSingleNode("ds:KeyInfo/ds:X509Data/ds:X509Certificate", ns));
            Assert.NotNull(signature.SelectSingleNode("ds:Object/etsi:QualifyingProperties/etsi:SignedProperties", ns));
            // X509SerialNumber must be the serial in decimal, with its bytes read as unsigned
            // big-endian; for example, the bytes 01 00 give 256.
            Assert.Equal(new BigInteger(stored.Certificate.SerialNumberBytes.Span, true, true).ToString(),
                signature.SelectSingleNode("ds:Object//etsi:IssuerSerial/ds:X509SerialNumber", ns).InnerText);
            // This only parses the value, and it throws if SigningTime is not a valid xs:dateTime.
            XmlConvert.ToDateTimeOffset(signature.SelectSingleNode("ds:Object//etsi:SigningTime", ns).InnerText);
            // The declared algorithm must match the SHA-1 verification at the end.
            Assert.Equal(SignedXml.XmlDsigRSASHA1Url, signature.SelectSingleNode("ds:SignedInfo/ds:SignatureMethod/@Algorithm", ns).Value);
            // SignedInfo canonicalized with the namespaces in scope where it stands, as the signer did.
            var signedInfo = new XmlDocument { PreserveWhitespace = true };
            signedInfo.LoadXml(signature.SelectSingleNode("ds:SignedInfo", ns).OuterXml);
            // The xml prefix is skipped because it is implicit and can't be written as an
            // attribute.
            foreach (XmlAttribute inScope in signature.SelectNodes("ds:SignedInfo/namespace::*", ns))
                if (inScope.LocalName != "xml")
                    signedInfo.DocumentElement.SetAttribute(inScope.Name, inScope.Value);
            var c14n = new XmlDsigC14NTransform();
            c14n.LoadInput(signedInfo);
            // The C14N output is the exact byte sequence that was signed. SignatureValue is
            // checked against it with the certificate's public key, SHA-1 and PKCS#1 v1.5 padding.
            byte[] canonical = ((MemoryStream)c14n.GetOutput(typeof(MemoryStream))).ToArray();
            Assert.True(stored.Certificate.GetRSAPublicKey().VerifyData(canonical,
                Convert.FromBase64String(signature.SelectSingleNode("ds:SignatureValue", ns).InnerText), HashAlgorithmName.SHA1, RSASignaturePadding.Pkcs1));
        }

        [Fact]
        public void CostaRicaSign_FillsFirmaWithACmsSignatureOverTheBlankedDocument()
        {
            using var stored = new StoredCertificate(true);
            // The invoice already contains FirmaDigital with placeholder text, which the signer
            // replaces.
            const string invoice = "<FacturaElectronica xmlns=\"urn:example:factura\"><Clave>506</Clave>"
                + "<FirmaDigital><firma>-</firma><x509Certificado>-</x509Certificado></FirmaDigital></FacturaElectronica>";

            XmlDocument signed = Sign(SignatureMethod.COSTA_RICA_ELECTRONIC_INVOICE, stored.Certificate.Thumbprint, invoice, false);

            var ns = new XmlNamespaceManager(signed.NameTable);
            ns.AddNamespace("hd", "urn:example:factura");
            XmlNode firma = signed.SelectSingleNode("//hd:FirmaDigital/hd:firma", ns);
            XmlNode certificate = signed.SelectSingleNode("//hd:FirmaDigital/hd:x509Certificado", ns);
            // x509Certificado must hold the base64 DER bytes of the signing certificate.
            Assert.Equal(stored.Certificate.RawData, Convert.FromBase64String(certificate.InnerText));
            var cms = new SignedCms();
            cms.Decode(Convert.FromBase64String(firma.InnerText));
            // Passing true checks only the signature against the given certificate, without
            // building or validating a chain.
            cms.CheckSignature(new X509Certificate2Collection(stored.Certificate), true);
            // Blanking both fields gives back the document that was signed. The CMS content must
            // be the UTF-8 OuterXml of the result with firma and x509Certificado emptied.
            firma.InnerText = "";
            certificate.InnerText = "";
            Assert.Equal(signed.OuterXml, Encoding.UTF8.GetString(cms.ContentInfo.Content));
        }
    }
}
