/*
 * Holds an attribute's local name, namespace and value apart from the XML tree, and formats them
 * for display.
 */
using System.Xml.Linq;

namespace VALBETRO.XBRL
{
    public class XbrlAttribute
    {
        string m_namespace;
        public XbrlAttribute()
        {

        }

        public XbrlAttribute(XAttribute xmlAttrib)
        {
            this.LocalName = xmlAttrib.Name.LocalName;
            this.Namespace = xmlAttrib.Name.NamespaceName;
            this.Value = xmlAttrib.Value;
        }

        public string LocalName { get; set; }
        public string Value { get; set; }
        public string Namespace { get { if (m_namespace == null) return ""; return m_namespace; } set { m_namespace = value; } }

        public string FullName { get { return XmlHelper.GetFullName(this.Namespace, this.LocalName); } }

        public override string ToString()
        {
            return "@" + this.FullName  + "='" + this.Value + "'";
        }
    }
}
