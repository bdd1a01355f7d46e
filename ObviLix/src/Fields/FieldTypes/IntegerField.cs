/*
 * Same shape as NumericField: a decimal-typed Value plus its DisplayValue text.
 */
using Newtonsoft.Json;

namespace ObviLix.Fields.FieldTypes
{
    public class IntegerField
    {

        [JsonProperty("Value")]
        public decimal Value { get; set; }

        [JsonProperty("DisplayValue")]
        public string DisplayValue { get; set; }

    }
}
