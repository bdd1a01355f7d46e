/*
 * Lead create request: a Token plus the Lead payload from GetFieldOptions.
 */
namespace PortalAPI.Models.API
{
    public class LeadCreateRequest : Request
    {
        public string Token { get; set; }

        public PortalAPI.Models.API.Lead.GetFieldOptions.Lead Lead { get; set; }
    }
}
