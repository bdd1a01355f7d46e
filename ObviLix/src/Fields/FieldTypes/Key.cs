/*
 * Same four JSON names as ObviLix.Fields.Key; code in this namespace naming Key resolves here, not
 * to that class.
 */
using Newtonsoft.Json;

namespace ObviLix.Fields.FieldTypes
{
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
