/*
 * Lead field-info request that sends a Token and a CustomerAlias string.
 */
namespace PortalAPI.Models.API
{
    public class LeadGetFieldInfoRequest : Request
    {
        public string Token { get; set; }
        public string CustomerAlias { get; set; }
    }
}
