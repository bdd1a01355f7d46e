/*
 * Empty base class for the *Request types; NoteCreateRequest extends Note instead.
 */
namespace PortalAPI.Models.API
{
    public class Request
    {
    }
}
