/*
 * Update request that holds a Token and the AbEntry payload under the lowercase name abentry.
 */
namespace PortalAPI.Models.API
{
    public class AbEntryUpdateRequest : Request
    {
        public string Token { get; set; }

        public PortalAPI.Models.API.AbEntry.GetFieldOptions.AbEntry abentry { get; set; }

    }
}
