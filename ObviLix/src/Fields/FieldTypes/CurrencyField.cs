/*
 * Money amount as decimal Value with CurrencyCode and DisplayValue; decimal avoids the binary
 * rounding a double would add.
 */
using Newtonsoft.Json;

namespace ObviLix.Fields.FieldTypes
{
    public class CurrencyField
    {

        [JsonProperty("CurrencyCode")]
        public string CurrencyCode { get; set; }

        [JsonProperty("Value")]
        public decimal Value { get; set; }

        [JsonProperty("DisplayValue")]
        public string DisplayValue { get; set; }

    }
}
