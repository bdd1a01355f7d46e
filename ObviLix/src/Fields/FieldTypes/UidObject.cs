/*
 * Key resolves to FieldTypes.Key; DisplayName is a StringField, nesting its text under Value.
 */
using Newtonsoft.Json;

namespace ObviLix.Fields.FieldTypes
{
    public class UidObject
    {

        [JsonProperty("Key")]
        public Key Key { get; set; }

        [JsonProperty("DisplayName")]
        public StringField DisplayName { get; set; }

    }
}
