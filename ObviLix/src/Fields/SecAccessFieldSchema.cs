/*
 * Items holds Fields.UidObject entries, whose DisplayName is a plain string, plus DisplayValue
 * text.
 */
using Newtonsoft.Json;

namespace ObviLix.Fields
{
    public class SecAccessFieldSchema
    {
        [JsonProperty("Items")]
        public UidObject[] Items { get; set; }

        [JsonProperty("DisplayValue")]
        public string DisplayValue { get; set; }
    }
}
