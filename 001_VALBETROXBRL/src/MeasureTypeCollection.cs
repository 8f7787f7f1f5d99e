/*
 * A list of MeasureType built from the instance-namespace measure elements that XmlHelper selects
 * from a given element. They are kept in the order returned, and each one is parsed by
 * MeasureType.FromXml.
 */
using System.Collections.Generic;
using System.Xml.Linq;

namespace VALBETRO.XBRL
{
    public class MeasureTypeCollection : List<MeasureType>
    {
        internal static MeasureTypeCollection FromXml(XbrlTaxonomyManager mgr, XElement p_xml)
        {
            MeasureTypeCollection v_measures = new MeasureTypeCollection();
            foreach (XElement v_measure in XmlHelper.SelectElementsByNamespaceAndName(p_xml, XNamespace.Get("http://www.xbrl.org/2003/instance"), "measure"))
            {
                v_measures.Add(MeasureType.FromXml(mgr, v_measure));
            }
            return v_measures;
        }
    }
}
