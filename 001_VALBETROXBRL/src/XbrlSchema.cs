/*
 * Declares XbrlSchema, a public class with no members.
 */
namespace VALBETRO.XBRL
{
    public class XbrlSchema
    {
    }
}
