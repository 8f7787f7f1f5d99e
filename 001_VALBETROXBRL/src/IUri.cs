/*
 * Declares IUri, an empty public interface with no members.
 */
namespace VALBETRO.XBRL
{
    public interface IUri
    {
    }
}
