/*
 * Reads an XBRL entity element into a scheme, an identifier and an optional list of segment
 * children, and writes the same shape back. FromXml accepts only identifier and segment children
 * in the instance namespace and throws XbrlException for any other child. ToXml adds a segment
 * only when one was read, so an entity without a segment is written back without one.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace VALBETRO.XBRL
{
    public class ContextEntityType
    {
        public string IdentifierScheme { get; set; }
        public string Identifier { get; set; }
        /// <summary>The segment's child elements; null when the entity has no segment.</summary>
        public List<XElement> Segment { get; set; }

        public static ContextEntityType FromXml(XbrlTaxonomyManager mgr, XElement p_xml)
        {
            XNamespace v_nsInstance = XNamespace.Get("http://www.xbrl.org/2003/instance");
            ContextEntityType v_entity = new ContextEntityType();
            foreach (XElement v_child in p_xml.Elements())
            {
                if (v_child.Name == v_nsInstance + "identifier")
                {
                    v_entity.IdentifierScheme = XmlHelper.GetXbrlAttribute(v_child, "scheme").Value;
                    v_entity.Identifier = v_child.Value;
                }
                else if (v_child.Name == v_nsInstance + "segment")
                {
                    // Copies each child so the list no longer belongs to the source document and
                    // can be added under a new segment element.
                    v_entity.Segment = v_child.Elements().Select(x => new XElement(x)).ToList();
                }
                else
                {
                    throw XbrlException.InvalidXmlElement(typeof(ContextEntityType), v_child.Name.LocalName);
                }
            }
            return v_entity;
        }

        public XElement ToXml(XElement p_parent)
        {
            XNamespace v_nsInstance = XNamespace.Get("http://www.xbrl.org/2003/instance");
            XElement v_entity = new XElement(v_nsInstance + "entity",
                new XElement(v_nsInstance + "identifier", new XAttribute("scheme", this.IdentifierScheme), this.Identifier));
            if (Segment != null)
                v_entity.Add(new XElement(v_nsInstance + "segment", Segment));
            return v_entity;
        }
    }
}
