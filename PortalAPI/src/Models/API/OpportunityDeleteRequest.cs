/*
 * Opportunity delete request; it serializes as an empty object.
 */
namespace PortalAPI.Models.API
{
    public class OpportunityDeleteRequest : Request
    {
    }
}
