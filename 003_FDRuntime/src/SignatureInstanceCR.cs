/*
 * Signs a whole document as a CMS message. The text of the firma and x509Certificado elements is
 * blanked, and the document is serialized as UTF-8 and signed. The encoded message and the signer
 * certificate are then written back into those same text nodes in base64.
 */
using System;
using System.Text;
using System.Xml;
using System.Security.Cryptography;
using System.Security.Cryptography.Pkcs;
using System.Security.Cryptography.Xml;
using System.Security.Cryptography.X509Certificates;

namespace FD.Runtime
{
    class SignatureInstanceCR : SignatureInstance
    {
        protected override XmlDocument OnSign(XmlDocument xmlDoc)
        {
            var resolver = new XmlNamespaceManager(xmlDoc.NameTable);
            resolver.AddNamespace("hd", xmlDoc.DocumentElement.NamespaceURI);

            // text() selects an existing text node. An element written empty has none, so it is
            // neither cleared nor filled.
            var firmaNode = xmlDoc.SelectSingleNode("//hd:FirmaDigital/hd:firma/text()", resolver);
            var certNode = xmlDoc.SelectSingleNode("//hd:FirmaDigital/hd:x509Certificado/text()", resolver);
            if(firmaNode != null)
                firmaNode.Value = "";

            if (certNode != null)
                certNode.Value = "";

            // These exact bytes, with both values blank, are what a verifier must reproduce.
            var data = System.Text.Encoding.UTF8.GetBytes(xmlDoc.OuterXml);
            var contentInfo = new ContentInfo(data);
            var signedCms = new SignedCms(contentInfo);
            var cmsSigner = new CmsSigner(SignatureCertificate);

            cmsSigner.Certificates.Add(SignatureCertificate);
            cmsSigner.IncludeOption = X509IncludeOption.None;

            signedCms.ComputeSignature(cmsSigner);

            if (firmaNode != null)
                firmaNode.Value = Convert.ToBase64String(signedCms.Encode());

            if (certNode != null)
                certNode.Value = Convert.ToBase64String(SignatureCertificate.GetRawCertData());

            return xmlDoc;
        }
    }
}
