/*
 * Builds a unit ratio from an XBRL divide element by parsing its unitNumerator and unitDenominator
 * children, each into a collection of measures.
 */
using System.Linq;
using System.Xml.Linq;

namespace VALBETRO.XBRL
{
    public class DivideType
    {
        public MeasureTypeCollection UnitNumerator { get; set; }
        public MeasureTypeCollection UnitDenominator { get; set; }

        internal static DivideType FromXml(XbrlTaxonomyManager mgr, System.Xml.Linq.XElement ele)
        {
            // Takes the first matching direct child of each kind. First throws
            // InvalidOperationException when either child is absent.
            return
                new DivideType()
                    {
                        UnitNumerator = MeasureTypeCollection.FromXml(mgr, XmlHelper.SelectElementsByNamespaceAndName(ele, XNamespace.Get("http://www.xbrl.org/2003/instance"), "unitNumerator").First()),
                        UnitDenominator = MeasureTypeCollection.FromXml(mgr, XmlHelper.SelectElementsByNamespaceAndName(ele, XNamespace.Get("http://www.xbrl.org/2003/instance"), "unitDenominator").First())
                    };
        }
    }
}
