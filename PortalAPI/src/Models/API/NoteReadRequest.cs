/*
 * Read request that sends NoteCriteria as Criteria and NoteScope as Scope. Unlike in Note, both
 * stay null until they are assigned.
 */
namespace PortalAPI.Models.API
{
    public class NoteReadRequest : Request
    {
        [Newtonsoft.Json.JsonProperty(PropertyName = "Criteria")]
        public NoteCriteria NoteCriteria { get; set; }
        [Newtonsoft.Json.JsonProperty(PropertyName = "Scope")]
        public NoteScope NoteScope { get; set; } 
    }
}
