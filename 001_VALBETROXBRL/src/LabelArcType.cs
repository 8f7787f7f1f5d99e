/*
 * Declares LabelArcType, a public class with no members.
 */
namespace VALBETRO.XBRL
{
    public class LabelArcType
    {
    }
}
