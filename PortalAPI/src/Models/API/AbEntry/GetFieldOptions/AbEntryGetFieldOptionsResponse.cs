/*
 * Reply for the AbEntry get-field-options call; it adds no members to Response.
 */
namespace PortalAPI.Models.API.AbEntry.GetFieldOptions
{
    public class AbEntryGetFieldOptionsResponse : Response
    {
    }
}
