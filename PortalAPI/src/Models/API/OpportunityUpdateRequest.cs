/*
 * Opportunity update request that carries no fields of its own.
 */
namespace PortalAPI.Models.API
{
    public class OpportunityUpdateRequest : Request
    {
    }
}
