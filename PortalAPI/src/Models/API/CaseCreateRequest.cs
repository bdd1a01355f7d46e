/*
 * Case create request; like its Request base, it has no members.
 */
namespace PortalAPI.Models.API
{
    public class CaseCreateRequest : Request
    {
    }
}
