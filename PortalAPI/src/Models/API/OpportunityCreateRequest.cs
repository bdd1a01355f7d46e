/*
 * Opportunity create request; it has no members of its own.
 */
namespace PortalAPI.Models.API
{
    public class OpportunityCreateRequest : Request
    {
    }
}
