/*
 * Extends Note rather than Request, adding NoteFields that is sent under the JSON key Data.
 */
namespace PortalAPI.Models.API
{
    public class NoteCreateRequest : Note
    {
        [Newtonsoft.Json.JsonProperty(PropertyName = "Data")]
        public NoteFields NoteFields { set; get; }
    }
}
