/*
 * Holds one string under JSON name Value, like StringField does.
 */
using Newtonsoft.Json;

namespace ObviLix.Fields
{
    [JsonObject]
    public class Parent
    {
        [JsonProperty("Value")]
        public string Value { get; set; }
    }
}
