/*
 * Case delete request with no members, so it serializes as an empty object.
 */
namespace PortalAPI.Models.API
{
    public class CaseDeleteRequest : Request
    {
    }
}
