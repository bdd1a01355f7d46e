/*
 * Delete request: the session Token plus the same AbEntry payload that create uses.
 */
namespace PortalAPI.Models.API
{
    public class AbEntryDeleteRequest : Request
    {
        public string Token { get; set; }
        
        public PortalAPI.Models.API.AbEntry.GetFieldOptions.AbEntry AbEntry { get; set; }
    }
}
