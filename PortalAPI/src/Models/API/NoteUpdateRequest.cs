/*
 * Note update request; it is empty, like its Request base.
 */
namespace PortalAPI.Models.API
{
    public class NoteUpdateRequest : Request
    {

    }
}
