/*
 * Items array of UidObject from this namespace, each with nested Key and StringField, plus
 * DisplayValue.
 */
using Newtonsoft.Json;

namespace ObviLix.Fields.FieldTypes
{
    public class SecAccessFieldSchema
    {

        [JsonProperty("Items")]
        public UidObject[] Items { get; set; }

        [JsonProperty("DisplayValue")]
        public string DisplayValue { get; set; }

    }
}
