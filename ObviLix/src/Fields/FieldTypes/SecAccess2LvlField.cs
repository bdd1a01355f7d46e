/*
 * Read and Write access lists, each a SecAccessFieldSchema resolved from this FieldTypes
 * namespace.
 */
using Newtonsoft.Json;

namespace ObviLix.Fields.FieldTypes
{
    public class SecAccess2LvlField
    {

        [JsonProperty("Read")]
        public SecAccessFieldSchema Read { get; set; }

        [JsonProperty("Write")]
        public SecAccessFieldSchema Write { get; set; }

    }
}
