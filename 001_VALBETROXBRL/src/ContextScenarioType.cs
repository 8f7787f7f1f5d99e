/*
 * Holds copies of a scenario element's children, detached from the source document, and wraps them
 * back into a new scenario element in the XBRL instance namespace. Children of any name are
 * accepted.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace VALBETRO.XBRL
{
    public class ContextScenarioType
    {
        public List<XElement> Items { get; set; }

        public static ContextScenarioType FromXml(XbrlTaxonomyManager mgr, XElement p_xml)
        {
            return new ContextScenarioType() { Items = p_xml.Elements().Select(x => new XElement(x)).ToList() };
        }

        public XElement ToXml(XElement p_parent)
        {
            return new XElement(XNamespace.Get("http://www.xbrl.org/2003/instance") + "scenario", Items);
        }
    }
}
