/*
 * Lead field-options request that pairs a Token with the Lead payload.
 */
namespace PortalAPI.Models.API
{
    public class LeadFieldOptionsRequest : Request
    {
        public string Token { get; set; }
        
        public PortalAPI.Models.API.Lead.GetFieldOptions.Lead Lead { get; set; }
    }
}
