/*
 * Record key with entity type, value, ID and number, all strings; JsonProperty pins each JSON name
 * to the property name.
 */
using Newtonsoft.Json;


namespace ObviLix.Fields
{
    [JsonObject]
    public class Key
    {

        [JsonProperty("EntityType")]
        public string EntityType { get; set; }

        [JsonProperty("Value")]
        public string Value { get; set; }

        [JsonProperty("ID")]
        public string ID { get; set; }

        [JsonProperty("Number")]
        public string Number { get; set; }
    }
}
