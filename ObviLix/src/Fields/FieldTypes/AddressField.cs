/*
 * Same six address parts as ObviLix.Fields.Address, but each property carries an explicit
 * JsonProperty name, so renaming a C# property leaves the JSON key unchanged.
 */
using Newtonsoft.Json;

namespace ObviLix.Fields.FieldTypes
{
    public class AddressField
    {

        [JsonProperty("AddressLine1")]
        public string AddressLine1 { get; set; }

        [JsonProperty("AddressLine2")]
        public string AddressLine2 { get; set; }

        [JsonProperty("City")]
        public string City { get; set; }

        [JsonProperty("StateProvince")]
        public string StateProvince { get; set; }

        [JsonProperty("ZipCode")]
        public string ZipCode { get; set; }

        [JsonProperty("Country")]
        public string Country { get; set; }
    }
}
