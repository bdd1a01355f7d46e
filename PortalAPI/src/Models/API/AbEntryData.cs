/*
 * An empty class with no members and no base type.
 */
namespace PortalAPI.Models.API
{
    public class AbEntryData
    {
    }
}
