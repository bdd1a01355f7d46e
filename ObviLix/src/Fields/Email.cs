/*
 * Email description and address as plain strings, serialized by property name.
 */
using Newtonsoft.Json;

namespace ObviLix.Fields
{
    [JsonObject]
    public class Email
    {
        public string Description { get; set; }

        public string Address { get; set; }
    }
}
