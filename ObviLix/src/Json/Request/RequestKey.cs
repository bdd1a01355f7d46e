using Newtonsoft.Json;

namespace ObviLix.Json.Request
{
    /// <summary>
    /// Object that contains fields of `Key`.
    /// </summary>
    [JsonObject]
    public class RequestKey
    {
        /// <summary>
        /// Value of `Key` to be returned.
        /// </summary>
        [JsonProperty(PropertyName = "Value")]
        public int Value { get; set; }

        /// <summary>
        /// ID of `Key` to be returned.
        /// </summary>
        [JsonProperty(PropertyName = "ID")]
        public int ID { get; set; }
    }
}
