/*
 * Parses an XBRL instance context element into its entity, period and optional scenario parts, and
 * writes it back out as XML. FromXml hands each child in the instance namespace to the parser for
 * the matching part. ToXml rebuilds the element in the order entity, period, scenario.
 */
using System.Xml.Linq;
using VALBETRO.XBRL;

namespace VALBETRO.XBRL
{
    public class ContextType
    {
        public ContextEntityType Entity { get; set; }
        public ContextPeriodType Period { get; set; }
        public ContextScenarioType Scenario { get; set; }
        public string Id { get; set; }
        public static ContextType FromXml(XbrlTaxonomyManager mgr, System.Xml.Linq.XElement p_xml)
        {
            ContextType v_context = new ContextType();
            // The id attribute is matched by local name in any namespace. A missing id yields a
            // placeholder attribute, so Id becomes null rather than failing here.
            v_context.Id = XmlHelper.GetXbrlAttribute(p_xml, "id").Value;

            // Only direct children in the instance namespace are visited, so children in other
            // namespaces are skipped. An unknown instance-namespace child throws, and a repeated
            // child overwrites the earlier one.
            foreach (XElement v_child in XmlHelper.SelectElementsByNamespace(p_xml, XNamespace.Get("http://www.xbrl.org/2003/instance")))
            {
                if (v_child.Name.LocalName == "entity")
                {
                    v_context.Entity = ContextEntityType.FromXml(mgr, v_child);
                }
                else if (v_child.Name.LocalName == "period")
                {
                    v_context.Period = ContextPeriodType.FromXml(mgr, v_child);
                }
                else if (v_child.Name.LocalName == "scenario")
                {
                    v_context.Scenario = ContextScenarioType.FromXml(mgr, v_child);
                }
                else
                {
                    throw new XbrlException("ContextType.FromXml error");
                }
            }
            return v_context;
        }

        public System.Xml.Linq.XElement ToXml(System.Xml.Linq.XElement p_parent)
        {
            XNamespace v_nsInstance = XNamespace.Get("http://www.xbrl.org/2003/instance");
            // Returns a detached element that is not added to p_parent. Entity and Period must be
            // set before the call, while Scenario is optional.
            XElement v_context = new XElement(v_nsInstance + "context",
                new XAttribute("id", this.Id)
                );
            v_context.Add(this.Entity.ToXml(v_context));
            v_context.Add(this.Period.ToXml(v_context));
            if (Scenario != null)
                v_context.Add(this.Scenario.ToXml(v_context));
            return v_context;
        }
    } 
}
