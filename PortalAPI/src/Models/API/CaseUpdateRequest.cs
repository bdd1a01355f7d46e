/*
 * Case update request that carries no fields, either its own or inherited.
 */
namespace PortalAPI.Models.API
{
    public class CaseUpdateRequest : Request
    {
    }
}
