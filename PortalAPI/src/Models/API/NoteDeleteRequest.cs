/*
 * Note delete request; it declares no members.
 */
namespace PortalAPI.Models.API
{
    public class NoteDeleteRequest : Request
    {
    }
}
