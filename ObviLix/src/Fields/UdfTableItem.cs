/*
 * Flat row form: Value, Inactive and SortValue are primitives, where FieldTypes.UdfTableItem wraps
 * each in an object.
 */
using Newtonsoft.Json;

namespace ObviLix.Fields
{
    public class UdfTableItem
    {
        [JsonProperty("Key")]
        public Key Key { get; set; }

        [JsonProperty("Value")]
        public string Value { get; set; }

        [JsonProperty("Inactive")]
        public bool Inactive { get; set; }

        [JsonProperty("SortValue")]
        public string SortValue { get; set; }
    }
}
