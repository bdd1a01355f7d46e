/*
 * Create request that sends a session Token and the AbEntry payload from GetFieldOptions.
 */
namespace PortalAPI.Models.API
{
    public class AbEntryCreateRequest : Request
    {
        public string Token { get; set; }

        public PortalAPI.Models.API.AbEntry.GetFieldOptions.AbEntry AbEntry { get; set; }
    }
}
