/*
 * Wraps a Document as the Data payload of a document create request.
 */
using Newtonsoft.Json;

namespace ObviLix.Document.Create
{
    [JsonObject]
    public class CreatingDocument : ObviLix.WebDataAPI.Entry
    {
        [JsonProperty(PropertyName = "Data")]
        public Document Data { get; set; }
    }
}
