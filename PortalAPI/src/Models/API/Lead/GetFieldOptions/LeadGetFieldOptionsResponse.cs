/*
 * Lead field-options reply; it has no members beyond those of Response.
 */
namespace PortalAPI.Models.API.Lead.GetFieldOptions
{
    public class LeadGetFieldOptionsResponse : Response
    {
    }
}
