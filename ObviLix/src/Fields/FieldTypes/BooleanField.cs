/*
 * Pairs a bool Value with its DisplayValue text; a missing JSON Value leaves false.
 */
using Newtonsoft.Json;

namespace ObviLix.Fields.FieldTypes
{
    public class BooleanField
    {

        [JsonProperty("Value")]
        public bool Value { get; set; }

        [JsonProperty("DisplayValue")]
        public string DisplayValue { get; set; }

    }
}
