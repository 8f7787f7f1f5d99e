/*
 * xUnit tests that parse XBRL contexts, entities, periods and divide units from small XML strings
 * and check the parsed values. They also check that ToXml writes an element deep-equal to its
 * input once namespace declarations are removed. Further tests pin the XbrlException messages for
 * bad dates and unknown child elements.
 */
using System.Linq;
using System.Xml.Linq;
using VALBETRO.XBRL;
using Xunit;

namespace VALBETROXBRL.Tests
{
    public class ContextTests
    {
        const string Ns = "xmlns:xbrli='http://www.xbrl.org/2003/instance' xmlns:d='urn:dim'";

        static XElement Parse(string xml)
        {
            // Each "NS" in the test XML becomes the xbrli and d namespace declarations, so a test
            // names the token once instead of repeating both URIs.
            return XElement.Parse(xml.Replace("NS", Ns));
        }

        static XElement WithoutNamespaceDeclarations(XElement e)
        {
            // Works on a copy so the element under test keeps its declarations. ToXml output
            // declares namespaces differently, so only names, values and other attributes are
            // compared.
            XElement copy = new XElement(e);
            foreach (XElement x in copy.DescendantsAndSelf())
                x.Attributes().Where(a => a.IsNamespaceDeclaration).Remove();
            return copy;
        }

        [Fact]
        public void FromXml_ReadsContext_AndToXmlWritesItBack()
        {
            // XElement.Parse drops the indentation whitespace between elements, so the line breaks
            // here don't have to match the ToXml output.
            XElement xml = Parse(@"<xbrli:context NS id='c1'>
                <xbrli:entity><xbrli:identifier scheme='http://www.example.com/id'>ACME</xbrli:identifier>
                    <xbrli:segment><d:region>North</d:region></xbrli:segment></xbrli:entity>
                <xbrli:period><xbrli:startDate>2024-01-01</xbrli:startDate><xbrli:endDate>2024-12-31T23:59:59</xbrli:endDate></xbrli:period>
                <xbrli:scenario><d:kind>Actual</d:kind></xbrli:scenario></xbrli:context>");

            ContextType context = ContextType.FromXml(new XbrlTaxonomyManager(), xml);

            Assert.Equal("c1", context.Id);
            Assert.Equal("http://www.example.com/id", context.Entity.IdentifierScheme);
            Assert.Equal("ACME", context.Entity.Identifier);
            Assert.Equal("North", context.Entity.Segment.Single().Value);
            Assert.Equal("2024-01-01", context.Period.StartDate);
            Assert.Equal("2024-12-31T23:59:59", context.Period.EndDate);
            Assert.Equal("Actual", context.Scenario.Items.Single().Value);
            XElement written = context.ToXml(new XElement("xbrl"));
            // The written context is passed as the failure message, so a mismatch shows what ToXml
            // produced.
            Assert.True(XNode.DeepEquals(WithoutNamespaceDeclarations(xml), WithoutNamespaceDeclarations(written)), written.ToString());
        }

        [Fact]
        public void Period_WritesInstantAndForeverBack_AndContextWithoutScenarioHasNone()
        {
            // Covers both remaining period forms. The dated instant carries a Z time zone, which
            // xs:dateTime accepts.
            foreach (string period in new[] { "<xbrli:instant>2024-06-30T12:00:00Z</xbrli:instant>", "<xbrli:forever/>" })
            {
                XElement xml = Parse("<xbrli:context NS id='c2'><xbrli:entity><xbrli:identifier scheme='s'>X</xbrli:identifier></xbrli:entity><xbrli:period>"
                    + period + "</xbrli:period></xbrli:context>");

                ContextType context = ContextType.FromXml(new XbrlTaxonomyManager(), xml);

                Assert.Null(context.Scenario);
                Assert.Null(context.Entity.Segment);
                // ToXml is given null here, so the context must be written without a parent
                // element.
                Assert.True(XNode.DeepEquals(WithoutNamespaceDeclarations(xml), WithoutNamespaceDeclarations(context.ToXml(null))));
            }
        }

        [Fact]
        public void FromXml_RaisesXbrlException_ForPeriodValueThatIsNoDate()
        {
            // Month 13 makes the value neither an xs:date nor an xs:dateTime, so ReadDate throws.
            XElement period = Parse("<xbrli:period NS><xbrli:instant>2024-13-01</xbrli:instant></xbrli:period>");

            XbrlException e = Assert.Throws<XbrlException>(() => ContextPeriodType.FromXml(null, period));

            Assert.Equal("Invalid DateTime format: 2024-13-01", e.Message);
        }

        [Fact]
        public void FromXml_RaisesXbrlException_ForUnknownChildElement()
        {
            XElement entity = Parse("<xbrli:entity NS><xbrli:identifier scheme='s'>X</xbrli:identifier><d:other/></xbrli:entity>");
            XElement period = Parse("<xbrli:period NS><xbrli:duration>P1Y</xbrli:duration></xbrli:period>");
            // A unit element is not a child of a context, so for ContextType only the exception
            // type is checked.
            XElement context = Parse("<xbrli:context NS id='c3'><xbrli:unit/></xbrli:context>");

            // The expected text has no space before the quote because the resource text reads
            // "element'{0}'".
            Assert.Equal("Invalid XML element'other' for ContextEntityType",
                Assert.Throws<XbrlException>(() => ContextEntityType.FromXml(null, entity)).Message);
            Assert.Equal("Invalid XML element'duration' for ContextPeriodType",
                Assert.Throws<XbrlException>(() => ContextPeriodType.FromXml(null, period)).Message);
            Assert.Throws<XbrlException>(() => ContextType.FromXml(null, context));
        }

        [Fact]
        public void DivideType_ReadsNumeratorAndDenominatorMeasures()
        {
            XElement divide = Parse(@"<xbrli:divide NS>
                <xbrli:unitNumerator><xbrli:measure>iso4217:EUR</xbrli:measure></xbrli:unitNumerator>
                <xbrli:unitDenominator><xbrli:measure>xbrli:shares</xbrli:measure><xbrli:measure>d:year</xbrli:measure></xbrli:unitDenominator></xbrli:divide>");

            DivideType unit = DivideType.FromXml(new XbrlTaxonomyManager(), divide);

            // Measures come back in document order with their prefixed text as written, even
            // iso4217, which isn't declared here.
            Assert.Equal(new[] { "iso4217:EUR" }, unit.UnitNumerator.Select(m => m.Value));
            Assert.Equal(new[] { "xbrli:shares", "d:year" }, unit.UnitDenominator.Select(m => m.Value));
        }
    }
}
