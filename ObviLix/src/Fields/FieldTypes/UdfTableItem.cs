/*
 * Table row whose Value, Inactive and SortValue are wrapper objects, not primitives; Key resolves
 * to FieldTypes.Key, unlike Fields.UdfTableItem.
 */
using Newtonsoft.Json;

namespace ObviLix.Fields.FieldTypes
{
    public class UdfTableItem
    {

        [JsonProperty("Key")]
        public Key Key { get; set; }

        [JsonProperty("Value")]
        public StringField Value { get; set; }

        [JsonProperty("Inactive")]
        public BooleanField Inactive { get; set; }

        [JsonProperty("SortValue")]
        public StringField SortValue { get; set; }

    }
}
