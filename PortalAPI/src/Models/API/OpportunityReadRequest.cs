/*
 * Opportunity read request with no members, the same as its base.
 */
namespace PortalAPI.Models.API
{
    public class OpportunityReadRequest : Request
    {
    }
}
