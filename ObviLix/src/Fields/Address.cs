/*
 * Postal address shape; [JsonObject] with no member attributes means Newtonsoft serializes each
 * public property under its own name.
 */
using Newtonsoft.Json;

namespace ObviLix.Fields
{
    [JsonObject]
    public class Address
    {
        public string AddressLine1 { get; set; }

        public string AddressLine2 { get; set; }

        public string City { get; set; }

        public string StateProvince { get; set; }

        public string ZipCode { get; set; }

        public string Country { get; set; }
    }
}
