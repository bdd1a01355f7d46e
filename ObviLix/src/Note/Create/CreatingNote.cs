/*
 * Wraps a Note as the Data payload of a create request.
 */
using Newtonsoft.Json;

namespace ObviLix.Note.Create
{
    [JsonObject]
    public class CreatingNote : ObviLix.WebDataAPI.Entry
    {
        [JsonProperty(PropertyName = "Data")]
        public Note Data { get; set; }
    }
}
