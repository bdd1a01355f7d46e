/*
 * Lead delete request: a Token and the Lead payload, the same shape as create.
 */
namespace PortalAPI.Models.API
{
    public class LeadDeleteRequest : Request
    {
        public string Token { get; set; }

        public PortalAPI.Models.API.Lead.GetFieldOptions.Lead Lead { get; set; }
    }
}
