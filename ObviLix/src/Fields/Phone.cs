/*
 * Phone description, number and extension as plain strings, serialized by property name.
 */
using Newtonsoft.Json;

namespace ObviLix.Fields
{
    [JsonObject]
    public class Phone
    {
        public string Description { get; set; }

        public string Number { get; set; }
        
        public string Extension { get; set; }
    }
}
