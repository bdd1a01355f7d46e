/*
 * Read and Write lists typed as Fields.SecAccessFieldSchema, mirroring
 * FieldTypes.SecAccess2LvlField.
 */
using Newtonsoft.Json;

namespace ObviLix.Fields
{
    public class SecAccess
    {
        [JsonProperty("Read")]
        public SecAccessFieldSchema Read { get; set; }

        [JsonProperty("Write")]
        public SecAccessFieldSchema Write { get; set; }
    }
}
