/*
 * Field-info request that sends a Token and a CustomerAlias string, with no AbEntry payload.
 */
namespace PortalAPI.Models.API
{
    public class AbEntryGetFieldInfoRequest : Request
    {
        public string Token { get; set; }
        public string CustomerAlias { get; set; }
    }
}
