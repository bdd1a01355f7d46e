using Newtonsoft.Json;

namespace ObviLix.Json.Request
{
    /// <summary>
    /// Object that contains both the `Key` and `Value` fields of AbEntry.
    /// </summary>
    [JsonObject]
    public class RequestKeyValue
    {
        /// <summary>
        /// Value of the `Key` field to be returned.
        /// </summary>
        [JsonProperty(PropertyName="Key")]
        public int Key { get; set; }

        /// <summary>
        /// Value of the `Value` field to be returned.
        /// </summary>
        [JsonProperty(PropertyName="Value")]
        public int Value { get; set; }

        /// <summary>
        /// Helper function to create an object representing the default KeyValue creation request
        /// </summary>
        public static RequestKeyValue DefaultRequestKeyValue()
        {
            // Both flags set to 1 ask for key and value of each option.
            return new RequestKeyValue
            {
                Key = 1,
                Value = 1
            };
        }

        /// <summary>
        /// Value stays 0 but is still serialized, since ints are never omitted.
        /// </summary>
        public static RequestKeyValue DefaultRequestKey()
        {
            return new RequestKeyValue
            {
                Key = 1
            };
        }

        /// <summary>
        /// Key stays 0 but is still serialized.
        /// </summary>
        public static RequestKeyValue DefaultRequestValue()
        {
            return new RequestKeyValue
            {
                Value = 1
            };
        }
    }
}
