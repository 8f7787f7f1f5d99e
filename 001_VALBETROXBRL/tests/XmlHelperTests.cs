/*
 * xUnit tests for XmlHelper and the attribute types. They cover namespace-aware attribute lookup
 * and element selection, and "namespace:local" full names and their parsing back. They also cover
 * the XmlDocument builders and serialization, XPath-like node paths, XML name checks that report
 * the first bad character, and how attributes print.
 */
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using VALBETRO.XBRL;
using Xunit;

namespace VALBETROXBRL.Tests
{
    public class XmlHelperTests
    {
        [Fact]
        public void AttributeLookupAndSelection_FollowNamespaces()
        {
            XElement xml = XElement.Parse("<r xmlns:a='urn:a' id='1' a:id='2'><a:x/><y/><a:x/></r>");

            Assert.Equal("1", xml.GetXbrlAttribute(XNamespace.None, "id").Value);
            // Both attributes share a local name, so the unprefixed id and a:id are told apart
            // only by the namespace passed.
            Assert.Equal("2", xml.GetXbrlAttribute(XNamespace.Get("urn:a"), "id").Value);
            XbrlAttribute missing = xml.GetXbrlAttribute(XNamespace.Get("urn:a"), "none");
            // A missing attribute still yields an object, with a null Value but the requested
            // namespace kept.
            Assert.Null(missing.Value);
            Assert.Equal("urn:a", missing.Namespace);
            // A null namespace matches the same unprefixed attribute as XNamespace.None.
            Assert.True(xml.HasAttribute(null, "id"));
            Assert.False(xml.HasAttribute(XNamespace.Get("urn:b"), "id"));
            Assert.Equal(2, xml.SelectElementsByNamespace(XNamespace.Get("urn:a")).Count());
            Assert.Single(xml.SelectElementsByNamespaceAndName(XNamespace.None, "y"));
            Assert.Single(xml.GetNamespaces());
        }

        [Fact]
        public void FullNames_AndQualifiedNames_RoundTrip()
        {
            Assert.Equal("http://x/ns:item", XmlHelper.GetFullName(XName.Get("item", "http://x/ns")));
            Assert.Equal("item", XmlHelper.GetFullName("", "item"));
            // The split is at the last colon, since the namespace URI itself contains one after
            // "http".
            Assert.Equal(new XmlQualifiedName("item", "http://x/ns"), XmlHelper.GetQualifiedNameFromFullName("http://x/ns:item"));
            Assert.Equal(new XmlQualifiedName("item"), XmlHelper.GetQualifiedNameFromFullName("item"));
            Assert.True(XmlHelper.GetQualifiedNameFromFullName(" ").IsEmpty);
            Assert.Equal("item", XmlHelper.GetFullName(new XmlQualifiedName("item")));
        }

        [Fact]
        public void DocumentBuilders_WriteElementsTextCDataCommentsAndAttributes()
        {
            XmlDocument doc = new XmlDocument();
            XmlElement root = XmlHelper.NewElement(doc, "root");
            XmlElement item = XmlHelper.NewElement(root, "item", 5);
            XmlHelper.SetAttrib(item, "a", "x");
            // Setting null leaves the attribute with an empty value rather than removing it.
            XmlHelper.SetAttrib(item, "a", null);
            XmlHelper.NewCData(root, "<raw>");
            XmlHelper.NewComment(root, "made {0} of {1}", 1, 2);

            // The expected text puts only the item on an indented line, with the CDATA and the
            // comment directly after it. Line breaks are made platform-specific before comparing.
            Assert.Equal("<root>\r\n  <item a=\"\">5</item><![CDATA[<raw>]]><!--made 1 of 2--></root>".Replace("\r\n", System.Environment.NewLine),
                XmlHelper.XmlDoc2String(doc));
            Assert.Null(XmlHelper.XmlDoc2String(null));
        }

        [Fact]
        public void GetXmlNodePath_NamesPositionAndAttributes()
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml("<r><c/><c k='v'>t<!--n--></c></r>");
            XmlNode second = doc.DocumentElement.ChildNodes[1];

            // The second c is numbered [2] among same-named siblings, and its attributes are
            // appended as [@name='value'] predicates.
            Assert.Equal("/r/c[2][@k='v']", XmlHelper.getXmlNodePath(second));
            // An attribute node's path is only "@k", without its owner element.
            Assert.Equal("@k", XmlHelper.getXmlNodePath(second.Attributes[0]));
            Assert.Equal("/r/c[2][@k='v']/text()", XmlHelper.getXmlNodePath(second.FirstChild));
            Assert.Equal("/r/c[2][@k='v']/comment()", XmlHelper.getXmlNodePath(second.LastChild));
        }

        [Fact]
        public void NameChecks_FindTheFirstInvalidCharacter()
        {
            int index;
            Assert.True(XmlHelper.IsXmlName("xbrli:context", out index));
            Assert.True(XmlHelper.IsXmlName("\u00C0-name.\u00B7", out index));
            Assert.False(XmlHelper.IsXmlName("1abc", out index));
            // A digit can't start a name, so the first bad character is at index 0. In "ab c" the
            // space is at index 2.
            Assert.Equal(0, index);
            Assert.False(XmlHelper.IsXmlName("ab c", out index));
            Assert.Equal(2, index);
            Assert.False(XmlHelper.IsXmlNCName("xbrli:context", out index));
            // NCName forbids the colon, which sits at index 5 after "xbrli".
            Assert.Equal(5, index);
            Assert.False(XmlHelper.IsXmlNCName(":a", out index));
            Assert.Equal(0, index);
            Assert.False(XmlHelper.IsXmlName("", out index));
            // U+00D7, the multiplication sign, is excluded from XML name characters.
            Assert.False(XmlHelper.IsXmlName("a\u00D7", out index));
        }

        [Fact]
        public void Attributes_PrintFullNameAndNamespacePrefix()
        {
            XbrlAttribute attribute = new XbrlAttribute(new XAttribute(XName.Get("lang", "urn:x"), "en"));
            XbrlNamespaceAttribute defaultNs = new XbrlNamespaceAttribute() { Prefix = "xmlns", URI = "urn:d" };
            XbrlNamespaceAttribute prefixed = new XbrlNamespaceAttribute() { Prefix = "xmlns:link", URI = "urn:l" };

            Assert.Equal("urn:x:lang", attribute.FullName);
            Assert.Equal("@urn:x:lang='en'", attribute.ToString());
            // A plain "xmlns" gives an empty prefix, so only ="uri" is printed, while "xmlns:link"
            // is stored as "link".
            Assert.Equal("=\"urn:d\"", defaultNs.ToString());
            Assert.Equal("link", prefixed.Prefix);
            Assert.Equal("link=\"urn:l\"", prefixed.ToString());
        }
    }
}
