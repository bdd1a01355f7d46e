/*
 * Field-object request: a Token and the shared AbEntry payload, the same as field options.
 */
namespace PortalAPI.Models.API
{
    public class AbEntryGetFieldObjectRequest : Request
    {

        public string Token { get; set; }

        public PortalAPI.Models.API.AbEntry.GetFieldOptions.AbEntry AbEntry { get; set; }

    }

    

}
