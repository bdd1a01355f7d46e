/*
 * Phone entry with a Default flag and Description, Number and Extension each as a StringField;
 * Number stays text, keeping leading zeros.
 */
using Newtonsoft.Json;

namespace ObviLix.Fields.FieldTypes
{
    public class PhoneField
    {

        [JsonProperty("Default")]
        public bool Default { get; set; }

        [JsonProperty("Description")]
        public StringField Description { get; set; }

        [JsonProperty("Number")]
        public StringField Number { get; set; }

        [JsonProperty("Extension")]
        public StringField Extension { get; set; }

    }
}
