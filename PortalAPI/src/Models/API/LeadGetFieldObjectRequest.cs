/*
 * Lead field-object request that carries a Token and the Lead payload.
 */
namespace PortalAPI.Models.API
{
    public class LeadGetFieldObjectRequest : Request
    {

        public string Token { get; set; }

        public PortalAPI.Models.API.Lead.GetFieldOptions.Lead Lead { get; set; }

    }
}
