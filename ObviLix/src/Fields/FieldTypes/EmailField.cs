/*
 * Unlike Fields.Email, Description and Address are StringField objects nesting a Value, plus a
 * Default flag.
 */
using Newtonsoft.Json;

namespace ObviLix.Fields.FieldTypes
{
    public class EmailField
    {

        [JsonProperty("Default")]
        public bool Default { get; set; }

        [JsonProperty("Description")]
        public StringField Description { get; set; }

        [JsonProperty("Address")]
        public StringField Address { get; set; }

    }
}
