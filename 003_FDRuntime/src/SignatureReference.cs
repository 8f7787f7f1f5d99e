/*
 * Computes one ds:Reference element. GetXml copies Data into a detached document carrying the
 * target document's namespace declarations. It runs the transform chain, feeding each output into
 * the next, and hashes the final output with DigestMethod. It then emits the published transforms,
 * the digest method and the base64 digest. Data and DigestMethod must both be set before GetXml is
 * called.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using System.Security.Cryptography;
using System.Security.Cryptography.Xml;

namespace FD.Runtime
{
    class SignatureReference
    {
        XmlElement xml;

        string refURI;

        string refID;

        string refType;

        HashAlgorithm hashAlg;

        /// <summary>
        /// Transforms run in insertion order. Entries with publish false take part in the digest
        /// but are not listed in the output.
        /// </summary>
        List<SignatureTransform> transformList = new List<SignatureTransform>();

        /// <summary>
        /// Extra declarations added to the copy only when the target root lacks the prefix; a
        /// repeated prefix overwrites the earlier URI.
        /// </summary>
        Dictionary<string, string> nsList = new Dictionary<string, string>();

        public HashAlgorithm DigestMethod
        {
            get { return hashAlg; }
            set { hashAlg = value; }
        }

        public XmlElement Data
        {
            get { return xml; }
            set { xml = value; }
        }

        public string URI
        {
            get { return refURI; }
            set { refURI = value; }
        }

        public string ID
        {
            get { return refID; }
            set { refID = value; }
        }

        public string Type
        {
            get { return refType; }
            set { refType = value; }
        }

        public SignatureReference(XmlElement xmlData, string referenceID)
        {
            xml = xmlData;
            refID = referenceID;
            // Id 'X' gives URI '#X'; a null id gives an empty URI, which refers to the whole
            // document.
            refURI = refID != null ? "#" + refID : "";
        }

        public void AddTransform(Transform transform, bool publish = true)
        {
            transformList.Add(new SignatureTransform(transform, publish));
        }

        public void AddNamespace(string nsPrefix, string ns)
        {
            nsList[nsPrefix] = ns;
        }

        public XmlElement GetXml(XmlDocument xmlDoc)
        {
            XmlElement elRef = xmlDoc.CreateElement("ds", "Reference", "http://www.w3.org/2000/09/xmldsig#");

            // Id and Type attributes are written only when set.
            if (refID != null)
                Signature.SetAttribute(elRef, "Id", refID);
            if (refType != null)
                Signature.SetAttribute(elRef, "Type", refType);

            Signature.SetAttribute(elRef, "URI", refURI);

            XmlDocument doc = new XmlDocument();
            doc.PreserveWhitespace = true;
            MemoryStream stream = null;
            // Re-parsed so transforms work on a standalone copy and the original element stays
            // untouched.
            doc.LoadXml(xml.OuterXml);
            // Copies every in-scope namespace of the target root except xml, so canonicalizing the
            // copy reproduces the namespaces the element has in place.
            foreach (XmlAttribute attr in xmlDoc.DocumentElement.SelectNodes("namespace::*"))
            {
                if (attr.LocalName != "xml")
                {
                    doc.DocumentElement.SetAttributeNode((doc.ImportNode(attr, true) as XmlAttribute));
                }
            }

            foreach (var ns in nsList)
            {
                if (xmlDoc.DocumentElement.SelectSingleNode(string.Format("namespace::{0}", ns.Key)) == null)
                {
                    Signature.SetNSPrefix(doc.DocumentElement, ns.Key, ns.Value);
                }
            }

            byte[] dataHash = null;

            // Any of the four standard canonicalizations counts. When none is found, a C14N step
            // is appended unpublished, so it runs last and stays out of the Transforms list. The
            // list itself is changed, so a later call finds it present.
            bool canonalizationMethodPresent = false;
            foreach (var trans in transformList)
            {
                if (trans.Transform is XmlDsigC14NTransform ||
                    trans.Transform is XmlDsigC14NWithCommentsTransform ||
                    trans.Transform is XmlDsigExcC14NTransform ||
                    trans.Transform is XmlDsigExcC14NWithCommentsTransform)
                {
                    canonalizationMethodPresent = true;
                    break;
                }
            }

            if (!canonalizationMethodPresent)
                AddTransform(new XmlDsigC14NTransform(), false);
        
            XmlElement elTransforms = xmlDoc.CreateElement("ds", "Transforms", "http://www.w3.org/2000/09/xmldsig#");
            foreach (var trans in transformList)
            {
                // Once a transform has produced a stream, every later transform reads that stream
                // instead of the document.
                if (stream != null)
                    trans.Transform.LoadInput(stream);
                else
                    trans.Transform.LoadInput(doc);

                // XmlDocument is checked first, so a transform offering several output types is
                // treated as document-producing. That output is serialized as UTF-8, hashed and
                // becomes the next input.
                if(trans.Transform.OutputTypes.Contains(typeof( XmlDocument )))
                {
                    doc = trans.Transform.GetOutput(typeof(XmlDocument)) as XmlDocument;
                    dataHash = hashAlg.ComputeHash(Encoding.UTF8.GetBytes(doc.OuterXml));
                }
                else if (trans.Transform.OutputTypes.Contains(typeof(Stream)))
                {
                    stream = trans.Transform.GetOutput(typeof(MemoryStream)) as MemoryStream;
                    dataHash = hashAlg.ComputeHash(stream.ToArray());
                }
                else if(trans.Transform.OutputTypes.Contains(typeof(XmlNodeList)))
                {
                    // A node-list-only output is taken but not hashed, so the previous digest
                    // stays in effect.
                    trans.Transform.GetOutput(typeof(XmlNodeList));
                }

                if (!trans.Publish)
                    continue;

                var elTransform = xmlDoc.CreateElement("ds", "Transform", "http://www.w3.org/2000/09/xmldsig#");
                Signature.SetAttribute(elTransform, "Algorithm", trans.Transform.Algorithm);
                elTransforms.AppendChild(elTransform);
            }

            // The Transforms element is written only if at least one transform is published.
            if (elTransforms.HasChildNodes)
                elRef.AppendChild(elTransforms);

            // Only SHA1CryptoServiceProvider maps to a URI; any other algorithm leaves it null.
            var digestMethod = hashAlg is SHA1CryptoServiceProvider ? "http://www.w3.org/2000/09/xmldsig#sha1" : null;
            var elDigestMethod = xmlDoc.CreateElement("ds", "DigestMethod", "http://www.w3.org/2000/09/xmldsig#");
            Signature.SetAttribute(elDigestMethod, "Algorithm", digestMethod);
            elRef.AppendChild(elDigestMethod);

            var elDigestValue = xmlDoc.CreateElement("ds", "DigestValue", "http://www.w3.org/2000/09/xmldsig#");
            elDigestValue.InnerText = Convert.ToBase64String(dataHash);
            elRef.AppendChild(elDigestValue);

            return elRef;
        }

        /// <summary>
        /// Pairs a transform with whether it appears in the Reference's Transforms list.
        /// </summary>
        class SignatureTransform
        {
            Transform transf;

            public Transform Transform
            {
                get { return transf; }
            }

            bool pub = true;

            public bool Publish
            {
                get { return pub; }
            }

            public SignatureTransform(Transform transform, bool publish)
            {
                transf = transform;
                pub = publish;
            }
        }
    }
}
