/*
 * Value is typed as string, not a date type, alongside its DisplayValue text.
 */
using Newtonsoft.Json;

namespace ObviLix.Fields.FieldTypes
{
    public class DateTimeField
    {

        [JsonProperty("Value")]
        public string Value { get; set; }

        [JsonProperty("DisplayValue")]
        public string DisplayValue { get; set; }

    }
}
