/*
 * Field-options request that pairs a Token with the shared AbEntry payload.
 */
namespace PortalAPI.Models.API
{
    public class AbEntryFieldOptionsRequest : Request
    {
        public string Token { get; set; }
        public PortalAPI.Models.API.AbEntry.GetFieldOptions.AbEntry AbEntry { get; set; }
    }
}
