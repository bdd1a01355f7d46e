/*
 * Lead read request with no members, so it serializes as an empty object.
 */
namespace PortalAPI.Models.API
{
    public class LeadReadRequest : Request
    {
    }
}
