/*
 * Holds the Data array of read entries inside a read response's Custom object.
 */
using Newtonsoft.Json;

namespace ObviLix.Custom.Read
{
    [JsonObject]
    public class CustomData
    {
        [JsonProperty(PropertyName = @"Data")]
        public ReadingCustom[] Data { get; set; }
    }
}
