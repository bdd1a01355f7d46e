/*
 * Case read request; an empty subclass of the empty Request class.
 */
namespace PortalAPI.Models.API
{
    public class CaseReadRequest : Request
    {
    }
}
