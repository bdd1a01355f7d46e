/*
 * Holds Key as a plain string, not a Key object, plus DisplayName; JSON names are pinned.
 */
using Newtonsoft.Json;

namespace ObviLix.Fields
{
    public class Creator
    {
        [JsonProperty("Key")]
        public string Key { get; set; }

        [JsonProperty("DisplayName")]
        public string DisplayName { get; set; }
    }
}
