/*
 * Lead update request with a Token and the Lead payload.
 */
namespace PortalAPI.Models.API
{
    public class LeadUpdateRequest : Request
    {
        public string Token { get; set; }

        public PortalAPI.Models.API.Lead.GetFieldOptions.Lead Lead { get; set; }
    }
}
