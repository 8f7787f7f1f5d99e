/*
 * Wraps the text content of an XBRL measure element as a single string value.
 */
using System.Xml.Linq;

namespace VALBETRO.XBRL
{
    public class MeasureType
    {
        public string Value { get; set; }
        internal static MeasureType FromXml(XbrlTaxonomyManager mgr, XElement p_xml)
        {
            return new MeasureType() { Value = p_xml.Value };
        }
    }
}
