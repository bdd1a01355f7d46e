/*
 * Read request with no members of its own; its Request base is empty too.
 */
namespace PortalAPI.Models.API
{
    public class AbEntryReadRequest : Request
    {
    }
}
