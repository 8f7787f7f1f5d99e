/*
 * Describes one namespace declaration as a prefix, a URI and an owning object.
 */
using System;

namespace VALBETRO.XBRL
{
    public class XbrlNamespaceAttribute
    {
        private string m_prefix = "";
        public XbrlNamespaceAttribute() { }
        public string Prefix
        {
            get { return m_prefix; }
            // Normalizes declaration names: "xmlns" becomes the empty default prefix, "xmlns:ix"
            // becomes "ix", and anything else is kept as given.
            set
            {
                if (value == "xmlns")
                {
                    m_prefix = "";
                }
                else if (value.StartsWith("xmlns:"))
                {
                    m_prefix = value.Substring(6);
                }
                else
                {
                    m_prefix = value;
                }
            }
        }
        public string URI { get; set; }
        public Object Holder { get; set; }

        public override string ToString()
        {
            // Gives ix="urn:a", or ="urn:a" for the default prefix.
            return string.Format("{0}=\"{1}\"", Prefix, URI);
        }
    }
}
