/*
 * Schema read request with no members.
 */
namespace PortalAPI.Models.API
{
    public class SchemaReadRequest : Request
    {
    }
}
