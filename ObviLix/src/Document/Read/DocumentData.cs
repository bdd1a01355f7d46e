/*
 * Holds the Data array of document records from a read response.
 */
using Newtonsoft.Json;

namespace ObviLix.Document.Read
{
    [JsonObject]
    public class DocumentData
    {
        [JsonProperty(PropertyName = "Data")]
        public ReadingDocument[] Data { get; set; }
    }
}
