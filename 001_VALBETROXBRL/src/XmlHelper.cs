/*
 * Collects XML helpers used across the library. LINQ to XML extensions select child elements and
 * attributes by namespace and wrap attributes as XbrlAttribute. Other helpers convert between
 * qualified names and a "namespace:local" full-name string, build System.Xml DOM nodes, print an
 * XPath-like node path, and check characters and strings against XML name rules. The name checks
 * build on one another: IsNameChar extends IsNameStartChar, and IsXmlName and IsXmlNCName apply
 * both across a string.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using System.Xml;

namespace VALBETRO.XBRL
{
    public static class XmlHelper
    {
        /// <summary>
        /// A null or empty namespace selects attributes that have no namespace; any other value
        /// selects only attributes in that namespace. The query is lazy, so each enumeration wraps
        /// the attributes anew.
        /// </summary>
        public static IEnumerable<XbrlAttribute> GetXbrlAttributes(this System.Xml.Linq.XElement p_xmlEle, System.Xml.Linq.XNamespace p_namespaceURI)
        {
            if (null == p_namespaceURI || String.IsNullOrEmpty(p_namespaceURI.NamespaceName))
            {
                return from x in p_xmlEle.Attributes() where String.IsNullOrEmpty(x.Name.NamespaceName) select new XbrlAttribute(x);
            }
            else
            {
                return from x in p_xmlEle.Attributes() where x.Name.NamespaceName == p_namespaceURI select new XbrlAttribute(x);
            }
        }


        /// <summary>
        /// Covers both the default xmlns declaration and prefixed xmlns:p declarations.
        /// </summary>
        public static IEnumerable<System.Xml.Linq.XAttribute> GetNamespaces(this System.Xml.Linq.XElement p_xml)
        {
            return from x in p_xml.Attributes() where x.IsNamespaceDeclaration == true select x;
        }

        /// <summary>
        /// Matches by local name in any namespace and returns the first match in document order.
        /// When nothing matches, a placeholder with Value null is returned instead of null, so
        /// callers can read .Value without a null check.
        /// </summary>
        public static XbrlAttribute GetXbrlAttribute(this System.Xml.Linq.XElement p_xmlEle, string p_localName)
        {
            var v_selected = from x in p_xmlEle.Attributes()
                             where x.Name.LocalName == p_localName
                             select new XbrlAttribute(x);

            if (v_selected.Count() <= 0)
            {
                return new XbrlAttribute()
                {
                    LocalName = p_localName,
                    Value = null,
                };
            }

            return v_selected.First();
        }

        /// <summary>
        /// Works like the overload above but filters through GetXbrlAttributes, so a null or empty
        /// namespace means no-namespace attributes. The placeholder keeps the requested namespace
        /// name.
        /// </summary>
        public static XbrlAttribute GetXbrlAttribute(this System.Xml.Linq.XElement p_xmlEle, System.Xml.Linq.XNamespace p_namespaceURI, string p_localName)
        {
            var v_selected = from x in p_xmlEle.GetXbrlAttributes(p_namespaceURI) where x.LocalName == p_localName   select x;

            if (v_selected.Count() <= 0)
            {
                return new XbrlAttribute()
                {
                    LocalName = p_localName,
                    Namespace = p_namespaceURI == null ? null : p_namespaceURI.NamespaceName,
                    Value = null,
                };
            }
            return v_selected.First();
        }

        /// <summary>
        /// Searches direct children only, not descendants.
        /// </summary>
        public static IEnumerable<System.Xml.Linq.XElement> SelectElementsByNamespaceAndName(this System.Xml.Linq.XElement p_parent, System.Xml.Linq.XNamespace p_strNamespace, string p_localName)
        {
            return (from x in p_parent.Elements() where x.Name.NamespaceName == p_strNamespace && x.Name.LocalName == p_localName select x);
        }

        public static IEnumerable<System.Xml.Linq.XElement> SelectElementsByNamespace(this System.Xml.Linq.XElement p_parent, System.Xml.Linq.XNamespace p_strNamespace)
        {
            return (from x in p_parent.Elements() where x.Name.NamespaceName == p_strNamespace select x);
        }


        /// <summary>
        /// A null namespace means attributes with no namespace. XNamespace.None reaches the same
        /// result through the second query, since its name is empty.
        /// </summary>
        public static bool HasAttribute(this System.Xml.Linq.XElement p_xml, System.Xml.Linq.XNamespace p_nm, string localName)
        {
            if (p_nm == null)
            {
                return (from x in p_xml.Attributes() where String.IsNullOrEmpty(x.Name.NamespaceName) && localName == x.Name.LocalName select x).Count() > 0;

            }
            return (from x in p_xml.Attributes() where x.Name.NamespaceName == p_nm.NamespaceName && localName == x.Name.LocalName select x).Count() > 0;
        }

        public static String GetFullName(this System.Xml.Linq.XName p_xName)
        {
            return GetFullName(p_xName.NamespaceName, p_xName.LocalName);
        }

        /// <summary>
        /// Joins the parts with a colon, e.g. ("urn:a", "b") gives "urn:a:b". An empty or null
        /// namespace gives the local name alone.
        /// </summary>
        public static string GetFullName(String p_namespace, String p_localName)
        {
            if (String.IsNullOrEmpty(p_namespace)) return p_localName;
            return p_namespace + ":" + p_localName;
        }

        public static String GetFullName(System.Xml.XmlQualifiedName xmlQualifiedName)
        {
            if (String.IsNullOrEmpty(xmlQualifiedName.Namespace)) return xmlQualifiedName.Name;
            return xmlQualifiedName.Namespace + ":" + xmlQualifiedName.Name;
        }


        /// <summary>
        /// Reverses GetFullName by splitting at the last colon, because namespace URIs contain
        /// colons themselves: "urn:a:b" yields namespace "urn:a" and local name "b". A string with
        /// no colon becomes a local name with no namespace, and a blank string becomes an empty
        /// name.
        /// </summary>
        public static System.Xml.XmlQualifiedName GetQualifiedNameFromFullName(string p_strFullName)
        {
            string v_strNs = null;
            string v_strLocalName = null;

            if (String.IsNullOrWhiteSpace(p_strFullName)) return new XmlQualifiedName();

            int iPos = p_strFullName.LastIndexOf(':');
            if (iPos < 0)
            {
                return new XmlQualifiedName(p_strFullName);
            }
            v_strNs = p_strFullName.Substring(0, iPos);
            v_strLocalName = p_strFullName.Substring(iPos + 1);
            return new XmlQualifiedName(v_strLocalName, v_strNs);

        }

        /// <summary>
        /// Creates the element with a plain name and no namespace through the parent's document, or
        /// through the parent itself when it is a document. The element is appended as the parent's
        /// last child, and a non-null value is added as a text node from its ToString.
        /// </summary>
        public static System.Xml.XmlElement NewElement(System.Xml.XmlNode parent, String name, Object value = null)
        {
            System.Xml.XmlDocument xdoc = null;
            if (parent is System.Xml.XmlDocument)
            {
                xdoc = (System.Xml.XmlDocument)parent;
            }
            else
            {
                xdoc = parent.OwnerDocument;
            }
            System.Xml.XmlElement ele = xdoc.CreateElement(name);
            if (parent == null)
            {
                xdoc.AppendChild(ele);
            }
            else
            {
                parent.AppendChild(ele);
            }

            if (value != null)
            {
                NewText(ele, value.ToString());
            }
            return ele;
        }

        /// <summary>
        /// The section is appended after any existing children, so the parent must belong to a
        /// document.
        /// </summary>
        public static System.Xml.XmlCDataSection NewCData(System.Xml.XmlElement parent, String data)
        {
            System.Xml.XmlDocument xdoc = parent.OwnerDocument;
            System.Xml.XmlCDataSection cdata = xdoc.CreateCDataSection(data);
            parent.AppendChild(cdata);
            return cdata;
        }

        public static System.Xml.XmlText NewText(System.Xml.XmlElement parent, String data)
        {
            System.Xml.XmlDocument xdoc = parent.OwnerDocument;
            System.Xml.XmlText txt = xdoc.CreateTextNode(data);
            parent.AppendChild(txt);
            return txt;
        }

        public static void NewComment(System.Xml.XmlElement parent, String comment)
        {
            parent.AppendChild(parent.OwnerDocument.CreateComment(comment));
        }

        public static void NewComment(System.Xml.XmlElement parent, String commentFormat, params object[] commentArgs)
        {
            // Formats with String.Format, so literal braces in the format must be doubled.
            String comment = String.Format(commentFormat, commentArgs);
            NewComment(parent, comment);
        }

        /// <summary>
        /// Reuses an attribute of the same name when present, so repeated calls overwrite rather
        /// than duplicate. A null value stores an empty string, e.g. SetAttrib(e, "id", null)
        /// leaves id="".
        /// </summary>
        public static System.Xml.XmlAttribute SetAttrib(System.Xml.XmlElement ele, String name, Object p_value)
        {
            System.Xml.XmlDocument xdoc = ele.OwnerDocument;
            System.Xml.XmlAttribute attrib = ele.Attributes[name];
            if (attrib == null)
            {
                attrib = xdoc.CreateAttribute(name);
                ele.Attributes.Append(attrib);
            }
            if (p_value != null)
            {
                attrib.Value = p_value.ToString();
            }
            else
            {
                attrib.Value = "";
            }
            return attrib;
        }

        /// <summary>
        /// Writes indented XML without the XML declaration. The writer is flushed and disposed
        /// before the builder is read, and a null document returns null.
        /// </summary>
        public static String XmlDoc2String(System.Xml.XmlDocument doc)
        {
            if (doc != null)
            {
                StringBuilder sb = new StringBuilder();
                XmlWriterSettings setting = new XmlWriterSettings();
                setting.OmitXmlDeclaration = true;
                setting.Indent = true;
                using (XmlWriter xw = XmlWriter.Create(sb, setting))
                {
                    doc.WriteTo(xw);
                    xw.Flush();
                }
                return sb.ToString();
            }
            return null;
        }

        public static String getXmlNodePath(System.Xml.XmlNode xnode)
        {
            if (xnode == null) return null;
            System.Xml.XmlNode parent = xnode.ParentNode;
            String path = "";
            if (parent != null)
            {
                path = getXmlNodePath(parent);
                path += "/";
            }
            if (xnode is System.Xml.XmlElement)
            {
                path = path + xnode.Name;
                // The prefix is registered so that parent.SelectNodes can resolve a prefixed name
                // such as p:item.
                XmlNamespaceManager nsmgr = new XmlNamespaceManager(xnode.OwnerDocument.NameTable);
                if (xnode.Prefix != null && (xnode.Prefix != "")) nsmgr.AddNamespace(xnode.Prefix, xnode.NamespaceURI);
                System.Xml.XmlNodeList lst = parent.SelectNodes(xnode.Name, nsmgr);
                if (lst.Count > 1)
                {
                    int id = 0;
                    for (id = 0; id < lst.Count; id++)
                    {
                        if (lst[id].Equals(xnode)) break;
                    }
                    // A node not found among the matches gets -1; otherwise the 0-based loop index
                    // becomes 1-based.
                    if (id >= lst.Count) id = -1;
                    else id++;
                    path = path + "[" + id + "]";
                }
                if (xnode.Attributes.Count > 0)
                {
                    String attribstr = "";
                    attribstr += "[";
                    int count = 0;
                    for (int i = 0; i < xnode.Attributes.Count; i++)
                    {
                        if (!xnode.Attributes[i].Name.StartsWith("xmlns:"))
                        {
                            if (count > 0) attribstr += " and ";
                            attribstr = attribstr + "@" + xnode.Attributes[i].Name + "='" + xnode.Attributes[i].Value + "'";
                            count++;
                        }
                    }
                    attribstr += "]";
                    if (count > 0) path += attribstr;
                }
            }
            else if (xnode is System.Xml.XmlAttribute)
            {
                path = path + "@" + xnode.Name;
            }
            else if (xnode is System.Xml.XmlDocument)
            {
                path = path + "";
            }
            else if (xnode is System.Xml.XmlComment)
            {
                path += "comment()";
            }
            else if (xnode is System.Xml.XmlText)
            {
                path += "text()";
            }
            else if (xnode is System.Xml.XmlCDataSection)
            {
                path += "cdata()";
            }
            else if (xnode is System.Xml.XmlProcessingInstruction)
            {
                path += "processing-instruction()";
            }
            else if (xnode is System.Xml.XmlDeclaration)
            {
                path += "declaration()";
            }
            else
            {
                // Any other node type, such as whitespace or a document-type node, is shown as its
                // raw markup between literal double braces.
                path = path + "{{" + xnode.OuterXml+"}}";
            }
            return path;
        }

        #region name validate methods

        /// <summary>
        /// Tests a single UTF-16 unit against the XML name-start ranges, so supplementary
        /// characters written as surrogate pairs always fail. The check against 0xFF is a shortcut:
        /// every Latin-1 letter was accepted above, so any other value up to 0xFF, such as a digit
        /// or 0xD7, is rejected before the higher ranges are checked.
        /// </summary>
        public static bool IsNameStartChar(char c)
        {
            if (c == ':' || c == '_')
                return true;
            if (c >= 'A' && c <= 'Z')
                return true;
            if (c >= 'a' && c <= 'z')
                return true;

            if (c >= 0xC0 && c <= 0xD6)
                return true;
            if (c >= 0xD8 && c <= 0xF6)
                return true;
            if (c >= 0xF8 && c <= 0x02FF)
                return true;

            if (c <= 0x00FF)
                return false;

            if (c >= 0x0370 && c <= 0x037D)
                return true;
            if (c >= 0x037F && c <= 0x1FFF)
                return true;

            if (c >= 0x200C && c <= 0x200D)
                return true;
            if (c >= 0x2070 && c <= 0x218F)
                return true;
            if (c >= 0x2C00 && c <= 0x2FEF)
                return true;

            if (c >= 0x3001 && c <= 0xD7FF)
                return true;
            if (c >= 0xF900 && c <= 0xFDCF)
                return true;
            if (c >= 0xFDF0 && c <= 0xFFFD)
                return true;

            return false;
        }


        /// <summary>
        /// Adds to the start characters the hyphen, the period, the middle dot 0xB7, ASCII digits,
        /// combining marks 0x0300–0x036F and 0x203F–0x2040.
        /// </summary>
        public static bool IsNameChar(char c)
        {
            if (IsNameStartChar(c))
                return true;

            if (c == '-' || c == '.' || c == 0xB7)
                return true;
         
            if (c >= '0' && c <= '9')
                return true;
            if (c >= 0x0300 && c <= 0x036F)
                return true;
            if (c >= 0x203F && c <= 0x2040)
                return true;

            return false;
        }


        /// <summary>
        /// firstInvalidIndex is only meaningful when the result is false. It stays -1 for null or
        /// empty input, is 0 for a bad first character, and otherwise is the failing position, e.g.
        /// 1 for "a b". On success it is left at the last index, not -1.
        /// </summary>
        public static bool IsXmlName(String name, out int firstInvalidIndex)
        {
            firstInvalidIndex = -1;
            if (String.IsNullOrEmpty(name))
                return false;

            if (!IsNameStartChar(name[0]))
            {
                firstInvalidIndex = 0;
                return false;
            }

            for (int i = 1; i < name.Length; i++)
            {
                firstInvalidIndex = i;
                if (!IsNameChar(name[i]))
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Works like IsXmlName but rejects a colon at any position, e.g. "p:item" fails with index
        /// 1.
        /// </summary>
        public static bool IsXmlNCName(String name, out int firstInvalidIndex)
        {
            firstInvalidIndex = -1;
            if (String.IsNullOrEmpty(name))
                return false;

            if (!IsNameStartChar(name[0]) || name[0]==':')
            {
                firstInvalidIndex = 0;
                return false;
            }

            for (int i = 1; i < name.Length; i++)
            {
                firstInvalidIndex = i;
                if (!IsNameChar(name[i]) || name[i]==':')
                    return false;
            }
            return true;
        }

        #endregion
    }
}
