/*
 * Builds a ds:Signature element. Callers first register references and extra namespace prefixes.
 * Sign then creates the KeyInfo and a SignedInfo with one Reference per registered item. It then
 * computes an RSA-SHA1 SignatureValue over the canonicalized SignedInfo. KeyInfo is built before
 * SignedInfo because a KeyInfo reference digests that element. The returned element is owned by
 * the passed document but is not inserted; the caller places it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using System.Security.Cryptography;
using System.Security.Cryptography.Xml;
using System.Security.Cryptography.X509Certificates;

namespace FD.Runtime
{
    class Signature
    {
        /// <summary>
        /// Base for every generated Id: the Signature element itself, plus the '-KeyInfo',
        /// '-SignedInfo' and '-SignatureValue' suffixes.
        /// </summary>
        private string ID;

        /// <summary>
        /// Set by AddKeyInfoReference. GetSignedInfo recognizes this entry by object identity and
        /// points it at the generated KeyInfo.
        /// </summary>
        private SignatureReference keyInfoRef;

        private readonly string nsPrefixDS = "ds";

        /// <summary>
        /// List order is the order of the Reference elements inside SignedInfo.
        /// </summary>
        private List<SignatureReference> signRefList = new List<SignatureReference>();

        /// <summary>
        /// Prefix-to-URI declarations added to the canonicalized SignedInfo copy when not already
        /// in scope. A repeated prefix overwrites the earlier URI.
        /// </summary>
        private Dictionary<string, string> nsList = new Dictionary<string, string>();

        public Signature(string signatureID)
        {
            ID = signatureID;
        }

        public SignatureReference AddDocument(XmlElement xmlData, string referenceID = null)
        {
            var sr = new SignatureReference(xmlData, referenceID);
            signRefList.Add(sr);
            return sr;
        }

        public SignatureReference AddKeyInfoReference()
        {
            // Created with no data and an empty URI; GetSignedInfo fills both in once the KeyInfo
            // element exists. A later call makes the newer entry the KeyInfo one.
            var sr = new SignatureReference(null, null);
            signRefList.Add(sr);
            keyInfoRef = sr;
            return sr;
        }

        public void AddNamespace(string nsPrefix, string ns)
        {
            nsList[nsPrefix] = ns;
        }

        public static void SetAttribute(XmlElement e, string name, string value)
        {
            // The attribute is unqualified and is created by the element's owner document, which
            // is required before it can be appended.
            var attr = e.OwnerDocument.CreateAttribute(name);
            attr.Value = value;
            e.Attributes.Append(attr);
        }

        public static void SetNSPrefix(XmlElement e, string prefix, string ns)
        {
            // Declares xmlns:prefix as an attribute in the reserved xmlns namespace. The
            // declaration then appears in serialized and canonical output even before any element
            // uses the prefix.
            var attr = e.OwnerDocument.CreateAttribute("xmlns", prefix, "http://www.w3.org/2000/xmlns/");
            attr.Value = ns;
            e.Attributes.Append(attr);
        }

        public XmlElement Sign(XmlDocument xmlDoc, Transform canonalizationMethod, X509Certificate2 signingCert)
        {
            // KeyInfo must exist first because GetSignedInfo digests it for the KeyInfo reference.
            var elKeyInfo = GetKeyInfo(xmlDoc, signingCert, ID + "-KeyInfo");
            var elSignedInfo = GetSignedInfo(xmlDoc, canonalizationMethod, signingCert, elKeyInfo);

            // PKCS#1 v1.5 RSA signature over a separately computed SHA-1 hash, matching the
            // rsa-sha1 SignatureMethod declared in SignedInfo.
            var rsa = signingCert.GetRSAPrivateKey();
            var digest = SHA1.Create();
            var signFormatter = new RSAPKCS1SignatureFormatter(rsa);
            signFormatter.SetHashAlgorithm("SHA1");

            // SignedInfo is re-parsed into its own document so it can be canonicalized alone,
            // detached from xmlDoc.
            XmlDocument doc = new XmlDocument();
            doc.PreserveWhitespace = true;
            doc.LoadXml(elSignedInfo.OuterXml);

            // Inclusive canonicalization of an element in place includes namespace declarations
            // inherited from its ancestors. Copying the root's declarations onto the detached copy
            // reproduces that, so a verifier canonicalizing SignedInfo in context gets the same
            // bytes.
            foreach (XmlAttribute attr in xmlDoc.DocumentElement.SelectNodes("namespace::*"))
            {
                if (attr.LocalName != "xml" && attr.Prefix != doc.DocumentElement.Prefix)
                {
                    doc.DocumentElement.SetAttributeNode(doc.ImportNode(attr, true) as XmlAttribute);
                }
            }

            // Extra prefixes are declared only when the copy does not already have them in scope.
            foreach (var ns in nsList)
            {
                if (doc.DocumentElement.SelectSingleNode(string.Format("namespace::{0}", ns.Key)) == null)
                {
                    SetNSPrefix(doc.DocumentElement, ns.Key, ns.Value);
                }
            }

            canonalizationMethod.LoadInput(doc);

            // The canonical bytes are hashed as they are. Any change to SignedInfo after this
            // point invalidates the SignatureValue.
            var canonSignedInfoStream = canonalizationMethod.GetOutput(typeof(MemoryStream)) as MemoryStream;
            var dataHash = digest.ComputeHash(canonSignedInfoStream.ToArray());
            var signData = signFormatter.CreateSignature(dataHash);

            var signValue = xmlDoc.CreateElement(nsPrefixDS, "SignatureValue", "http://www.w3.org/2000/09/xmldsig#");
            signValue.InnerText = Convert.ToBase64String(signData);
            SetAttribute(signValue, "Id", ID + "-SignatureValue");

            // Children are appended in the schema order SignedInfo, SignatureValue, KeyInfo.
            var signElement = xmlDoc.CreateElement(nsPrefixDS, "Signature", "http://www.w3.org/2000/09/xmldsig#");
            SetAttribute(signElement, "Id", ID);
            signElement.AppendChild(elSignedInfo);
            signElement.AppendChild(signValue);
            signElement.AppendChild(elKeyInfo);
            return signElement;
        }
        
        /// <summary>
        /// Publishes both the DER certificate in base64 and the RSA modulus and exponent. Only the
        /// public parameters are exported, even though the key is obtained through the private-key
        /// accessor.
        /// </summary>
        private XmlElement GetKeyInfo(XmlDocument xmlDoc, X509Certificate2 signingCert, string keyInfoID)
        {
            XmlElement elKeyInfo = xmlDoc.CreateElement(nsPrefixDS, "KeyInfo", "http://www.w3.org/2000/09/xmldsig#");
            SetAttribute(elKeyInfo, "Id", keyInfoID);

            XmlElement elX509Data = xmlDoc.CreateElement(nsPrefixDS, "X509Data", "http://www.w3.org/2000/09/xmldsig#");
            XmlElement elX509Certificate = xmlDoc.CreateElement(nsPrefixDS, "X509Certificate", "http://www.w3.org/2000/09/xmldsig#");
            elX509Certificate.InnerText = Convert.ToBase64String(signingCert.RawData);
            elX509Data.AppendChild(elX509Certificate);
            elKeyInfo.AppendChild(elX509Data);

            var rsa = signingCert.GetRSAPrivateKey();
            var rsaParams = rsa.ExportParameters(false);

            XmlElement elKeyValue = xmlDoc.CreateElement(nsPrefixDS, "KeyValue", "http://www.w3.org/2000/09/xmldsig#");
            XmlElement elRSAKeyValue = xmlDoc.CreateElement(nsPrefixDS, "RSAKeyValue", "http://www.w3.org/2000/09/xmldsig#");
            XmlElement elModulus = xmlDoc.CreateElement(nsPrefixDS, "Modulus", "http://www.w3.org/2000/09/xmldsig#");
            elModulus.InnerText = Convert.ToBase64String(rsaParams.Modulus);
            XmlElement elExponent = xmlDoc.CreateElement(nsPrefixDS, "Exponent", "http://www.w3.org/2000/09/xmldsig#");
            elExponent.InnerText = Convert.ToBase64String(rsaParams.Exponent);
            elRSAKeyValue.AppendChild(elModulus);
            elRSAKeyValue.AppendChild(elExponent);
            elKeyValue.AppendChild(elRSAKeyValue);
            elKeyInfo.AppendChild(elKeyValue);
            return elKeyInfo;
        }

        /// <summary>
        /// SignatureMethod is fixed to rsa-sha1 whatever the certificate. CanonicalizationMethod
        /// records the algorithm of the same transform Sign later uses.
        /// </summary>
        private XmlElement GetSignedInfo(XmlDocument xmlDoc, Transform canonalizationMethod, X509Certificate2 signingCert, XmlElement elKeyInfo)
        {
            XmlElement elSignedInfo = xmlDoc.CreateElement(nsPrefixDS, "SignedInfo", "http://www.w3.org/2000/09/xmldsig#");
            SetAttribute(elSignedInfo, "Id", ID + "-SignedInfo");

            XmlElement elCanonAlg = xmlDoc.CreateElement(nsPrefixDS, "CanonicalizationMethod", "http://www.w3.org/2000/09/xmldsig#");
            XmlAttribute attrCanonAlg = xmlDoc.CreateAttribute("Algorithm");
            attrCanonAlg.Value = canonalizationMethod.Algorithm;
            elCanonAlg.Attributes.Append(attrCanonAlg);
            elSignedInfo.AppendChild(elCanonAlg);

            XmlElement elSignatureAlg = xmlDoc.CreateElement(nsPrefixDS, "SignatureMethod", "http://www.w3.org/2000/09/xmldsig#");
            attrCanonAlg = xmlDoc.CreateAttribute("Algorithm");
            attrCanonAlg.Value = SignedXml.XmlDsigRSASHA1Url;
            elSignatureAlg.Attributes.Append(attrCanonAlg);
            elSignedInfo.AppendChild(elSignatureAlg);

            foreach (var sr in signRefList)
            {
                // For example, ID 'Signature12345678' gives URI '#Signature12345678-KeyInfo'. Data
                // must be set before GetXml, which digests it.
                if (sr == keyInfoRef)
                {
                    keyInfoRef.URI = "#" + elKeyInfo.Attributes["Id"].Value;
                    sr.Data = elKeyInfo;
                }
                elSignedInfo.AppendChild(sr.GetXml(xmlDoc));
            }
            return elSignedInfo;
        }
    }
}
