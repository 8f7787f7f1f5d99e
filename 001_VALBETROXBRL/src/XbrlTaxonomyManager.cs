/*
 * Declares XbrlTaxonomyManager with no members; the context parsers take an instance of it.
 */
namespace VALBETRO.XBRL
{
    public class XbrlTaxonomyManager
    {
    }
}
