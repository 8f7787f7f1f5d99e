/*
 * Produces an XAdES-style enveloped signature for the FACTURAE method. The document is cloned, and
 * an object describing signing time, certificate and signature policy is built. Three references
 * (the SignedProperties, the KeyInfo and the whole document) are then signed through Signature.
 * The signature element, with the object appended after signing, becomes the last child of the
 * clone's root. The clone is returned in place of the input, and every digest and the signature
 * use SHA-1.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Numerics;
using System.Security;
using System.Security.Cryptography;
using System.Security.Cryptography.Xml;
using System.Xml;

namespace FD.Runtime
{
    public class SignatureInstanceES : SignatureInstance
    {
        protected override XmlDocument OnSign(XmlDocument xmlDoc)
        {
            var rnd = new Random();
            // Eight-digit random suffix, for example 'Signature48213377'; every Id in the
            // signature derives from it.
            var signID = "Signature" + rnd.Next(12345678, 99999999);

            Signature signature = new Signature(signID);
            SignatureReference signRef = null;

            XmlDocument xDocClone = new XmlDocument();
            // Whitespace is preserved from here on, so what is digested matches what is saved. The
            // input document itself is left unchanged.
            xDocClone.PreserveWhitespace = true;
            xDocClone.LoadXml(xmlDoc.OuterXml);
            // Declaring ds on the root puts it in scope for every reference copy, since GetXml
            // imports the root's declarations before digesting.
            Signature.SetNSPrefix(xDocClone.DocumentElement, "ds", "http://www.w3.org/2000/09/xmldsig#");

            var serialNumberDec = "00000000";
            // Serial numbers arrive as hex. The leading '0' stops a high first digit from making
            // the value negative: 'FF' alone parses as -1, but '0FF' parses as 255. If parsing
            // throws, the placeholder above is kept.
            try { BigInteger n = BigInteger.Parse("0" + SignatureCertificate.SerialNumber, NumberStyles.HexNumber); serialNumberDec = n.ToString("D"); } catch (Exception) { }
            // Created by the clone so it can later be appended there. It carries its own ds and
            // etsi declarations so its inner XML parses while still detached.
            var elObject = xDocClone.CreateElement("ds", "Object", "http://www.w3.org/2000/09/xmldsig#");
            Signature.SetAttribute(elObject, "Id", signID + "-Object");
            Signature.SetNSPrefix(elObject, "ds", "http://www.w3.org/2000/09/xmldsig#");
            Signature.SetNSPrefix(elObject, "etsi", "http://uri.etsi.org/01903/v1.3.2#");
            // Format slots are {0} the Id base, {1} local signing time with offset, {2} the
            // certificate's SHA-1 thumbprint as base64, {3} the escaped issuer name and {4} the
            // decimal serial number. ObjectReference must match the document reference Id set
            // below.
            elObject.InnerXml = String.Format(
                    "<etsi:QualifyingProperties Target=\"#{0}\">" +
                        "<etsi:SignedProperties Id=\"{0}-SignedProperties\">" +
                            "<etsi:SignedSignatureProperties>" +
                                "<etsi:SigningTime>{1}</etsi:SigningTime>" +
                                "<etsi:SigningCertificate>" +
                                    "<etsi:Cert>" +
                                        "<etsi:CertDigest>" +
                                            "<ds:DigestMethod Algorithm=\"http://www.w3.org/2000/09/xmldsig#sha1\"></ds:DigestMethod>" +
                                            "<ds:DigestValue>{2}</ds:DigestValue>" +
                                        "</etsi:CertDigest>" +
                                        "<etsi:IssuerSerial>" +
                                            "<ds:X509IssuerName>{3}</ds:X509IssuerName>" +
                                            "<ds:X509SerialNumber>{4}</ds:X509SerialNumber>" +
                                        "</etsi:IssuerSerial>" +
                                    "</etsi:Cert>" +
                                "</etsi:SigningCertificate>" +
                                "<etsi:SignaturePolicyIdentifier>" +
                                    "<etsi:SignaturePolicyId>" +
                                        "<etsi:SigPolicyId>" +
                                            "<etsi:Identifier>http://www.facturae.es/politica_de_firma_formato_facturae/politica_de_firma_formato_facturae_v3_1.pdf</etsi:Identifier>" +
                                            "<etsi:Description>Política de Firma FacturaE v3.1</etsi:Description>" +
                                        "</etsi:SigPolicyId>" +
                                    "<etsi:SigPolicyHash>" +
                                        "<ds:DigestMethod Algorithm=\"http://www.w3.org/2000/09/xmldsig#sha1\"></ds:DigestMethod>" +
                                        "<ds:DigestValue>Ohixl6upD6av8N7pEvDABhEL6hM=</ds:DigestValue>" +
                                    "</etsi:SigPolicyHash>" +
                                    "</etsi:SignaturePolicyId>" +
                                "</etsi:SignaturePolicyIdentifier>" +
                                "<etsi:SignerRole>" +
                                    "<etsi:ClaimedRoles>" +
                                        "<etsi:ClaimedRole>emisor</etsi:ClaimedRole>" +
                                    "</etsi:ClaimedRoles>" +
                                "</etsi:SignerRole>" +
                            "</etsi:SignedSignatureProperties>" +
                            "<etsi:SignedDataObjectProperties>" +
                                "<etsi:DataObjectFormat ObjectReference=\"#{0}-DocumentReference\">" +
                                    "<etsi:Description>Factura electrónica</etsi:Description>" +
                                    "<etsi:MimeType>text/xml</etsi:MimeType>" +
                                "</etsi:DataObjectFormat>" +
                            "</etsi:SignedDataObjectProperties>" +
                        "</etsi:SignedProperties>" +
                    "</etsi:QualifyingProperties>",
                    signID,
                    DateTime.Now.ToString("yyyy-MM-ddTHH:mm:sszzz", CultureInfo.InvariantCulture),
                    Convert.ToBase64String(HexStringToByteArray(SignatureCertificate.Thumbprint)),
                    SecurityElement.Escape(SignatureCertificate.IssuerName.Name),
                    serialNumberDec);

            // Searching works on the detached object; the first SignedProperties found is the one
            // just written.
            var signProps = elObject.GetElementsByTagName("SignedProperties", "http://uri.etsi.org/01903/v1.3.2#");
            // Uses the element's Id as the reference id, giving URI
            // '#Signature…-SignedProperties'. The ID assigned next changes only the Reference's
            // own Id attribute, not its URI.
            signRef = signature.AddDocument(signProps[0] as XmlElement, signProps[0].Attributes["Id"].Value);
            signRef.DigestMethod = new SHA1CryptoServiceProvider();
            signRef.ID = signID + "-SignedPropertiesReference";
            signRef.Type = "http://uri.etsi.org/01903#SignedProperties";
            signRef.AddNamespace("ds", "http://www.w3.org/2000/09/xmldsig#");
            signRef.AddNamespace("etsi", "http://uri.etsi.org/01903/v1.3.2#");
            signRef.AddNamespace("fe", "http://www.facturae.es/Facturae/2009/v3.2/Facturae");

            signRef = signature.AddKeyInfoReference();
            // C14N is added unpublished, so this Reference lists no Transforms but is still
            // digested over canonical bytes.
            signRef.AddTransform(new XmlDsigC14NTransform(), false);
            signRef.DigestMethod = new SHA1CryptoServiceProvider();
            signRef.ID = signID + "-KeyInfoReference";
            signRef.AddNamespace("ds", "http://www.w3.org/2000/09/xmldsig#");
            signRef.AddNamespace("etsi", "http://uri.etsi.org/01903/v1.3.2#");
            signRef.AddNamespace("fe", "http://www.facturae.es/Facturae/2009/v3.2/Facturae");

            // A null id gives an empty URI, meaning the whole document. The enveloped transform is
            // published, and GetXml then appends an unpublished C14N. The digest is therefore over
            // canonical bytes of the root with any Signature element removed.
            signRef = signature.AddDocument(xDocClone.DocumentElement, null);
            signRef.AddTransform(new XmlDsigEnvelopedSignatureTransform(), true);
            signRef.DigestMethod = new SHA1CryptoServiceProvider();
            signRef.ID = signID + "-DocumentReference";
            signRef.AddNamespace("ds", "http://www.w3.org/2000/09/xmldsig#");
            signRef.AddNamespace("fe", "http://www.facturae.es/Facturae/2009/v3.2/Facturae");

            // These prefixes are declared on the canonicalized SignedInfo copy when the clone's
            // root lacks them.
            signature.AddNamespace("ds", "http://www.w3.org/2000/09/xmldsig#");
            signature.AddNamespace("etsi", "http://uri.etsi.org/01903/v1.3.2#");
            signature.AddNamespace("fe", "http://www.facturae.es/Facturae/2009/v3.2/Facturae");
            var signData = signature.Sign(xDocClone, new XmlDsigC14NTransform(), SignatureCertificate);
            // Declaring etsi on Signature gives the SignedProperties, once placed inside it, the
            // in-scope namespaces they had when their copy was digested.
            Signature.SetNSPrefix(signData, "etsi", "http://uri.etsi.org/01903/v1.3.2#");
            // The object is appended only after signing; it is covered through the
            // SignedProperties reference.
            signData.AppendChild(elObject);
            xDocClone.DocumentElement.AppendChild(signData);

            return xDocClone;
        }

        /// <summary>
        /// Reads two hex digits per byte, so 'A0FF' gives {0xA0, 0xFF}. An odd-length string throws
        /// on the last pair.
        /// </summary>
        private byte[] HexStringToByteArray(string hex)
        {
            return Enumerable.Range(0, hex.Length)
                     .Where(x => x % 2 == 0)
                     .Select(x => Convert.ToByte(hex.Substring(x, 2), 16))
                     .ToArray();
        }

        private string HexStringToString(string hex)
        {
            return new string(
                Enumerable.Range(0, hex.Length)
                    .Where(x => x % 2 == 0)
                    .Select(x => Convert.ToChar(Convert.ToByte(hex.Substring(x, 2), 16) >= 0x20 ? Convert.ToByte(hex.Substring(x, 2), 16) : 0x20))
                    .ToArray()
            );
        }
    }
}
