using ObviLix.Fields;
using Newtonsoft.Json;

namespace ObviLix.Json
{
    /// <summary>
    /// Base type for entities that carry both their own key and their parent's key.
    /// </summary>
    [JsonObject]
    public class MaxEntity
    {
        /// <summary>
        /// Parent Key
        /// </summary>
        public Key ParentKey { get; set; }

        /// <summary>
        /// Entry Key
        /// </summary>
        public Key Key { get; set; }
    }
}
