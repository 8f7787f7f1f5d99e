/*
 * Reads an XBRL period into an instant, a start and end date, or a forever flag, and writes it
 * back. Each date is checked against the XML Schema date and dateTime types. The text of a valid
 * date is kept exactly as written, so the output matches the input. ToXml writes only one form:
 * forever wins over instant, and the start and end dates are the fallback.
 */
using System.Xml.Linq;
using System.Xml.Schema;

namespace VALBETRO.XBRL
{
    public class ContextPeriodType
    {
        public string Instant { get; set; }
        public string StartDate { get; set; }
        public string EndDate { get; set; }
        public bool Forever { get; set; }

        public static ContextPeriodType FromXml(XbrlTaxonomyManager mgr, XElement p_xml)
        {
            XNamespace v_nsInstance = XNamespace.Get("http://www.xbrl.org/2003/instance");
            ContextPeriodType v_period = new ContextPeriodType();
            foreach (XElement v_child in p_xml.Elements())
            {
                if (v_child.Name == v_nsInstance + "instant")
                    v_period.Instant = ReadDate(v_child.Value);
                else if (v_child.Name == v_nsInstance + "startDate")
                    v_period.StartDate = ReadDate(v_child.Value);
                else if (v_child.Name == v_nsInstance + "endDate")
                    v_period.EndDate = ReadDate(v_child.Value);
                else if (v_child.Name == v_nsInstance + "forever")
                    v_period.Forever = true;
                else
                    throw XbrlException.InvalidXmlElement(typeof(ContextPeriodType), v_child.Name.LocalName);
            }
            return v_period;
        }

        /// <summary>Returns the value when it is an xs:date or an xs:dateTime.</summary>
        static string ReadDate(string p_value)
        {
            // Tries xs:date first and then xs:dateTime. A value with a time part fails as a date
            // and passes as a dateTime, while a value with month 13 fails both and reaches the
            // throw.
            foreach (XmlTypeCode v_type in new[] { XmlTypeCode.Date, XmlTypeCode.DateTime })
            {
                try
                {
                    XmlSchemaType.GetBuiltInSimpleType(v_type).Datatype.ParseValue(p_value, null, null);
                    return p_value;
                }
                catch (XmlSchemaException)
                {
                }
            }
            throw XbrlException.InvalidDateTimeFormat(p_value);
        }

        public XElement ToXml(XElement p_parent)
        {
            XNamespace v_nsInstance = XNamespace.Get("http://www.xbrl.org/2003/instance");
            XElement v_period = new XElement(v_nsInstance + "period");
            // When neither forever nor instant is set, both startDate and endDate elements are
            // written, and they are empty if their values are null.
            if (Forever)
                v_period.Add(new XElement(v_nsInstance + "forever"));
            else if (Instant != null)
                v_period.Add(new XElement(v_nsInstance + "instant", Instant));
            else
                v_period.Add(new XElement(v_nsInstance + "startDate", StartDate), new XElement(v_nsInstance + "endDate", EndDate));
            return v_period;
        }
    }
}
