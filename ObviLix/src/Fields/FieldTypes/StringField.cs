/*
 * Wraps one string so it serializes as an object with a Value member.
 */
using Newtonsoft.Json;

namespace ObviLix.Fields.FieldTypes
{
    public class StringField
    {

        [JsonProperty("Value")]
        public string Value { get; set; }

    }
}
