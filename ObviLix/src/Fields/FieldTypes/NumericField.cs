/*
 * Decimal Value with its DisplayValue text; identical in shape to IntegerField in this namespace.
 */
using Newtonsoft.Json;

namespace ObviLix.Fields.FieldTypes
{
    public class NumericField
    {

        [JsonProperty("Value")]
        public decimal Value { get; set; }

        [JsonProperty("DisplayValue")]
        public string DisplayValue { get; set; }
        
    }
}
