using ObviLix.WebDataAPI;
using Newtonsoft.Json;

namespace ObviLix.Custom.Create
{
    [JsonObject]
    public class CreatingCustom : Entry
    {
        /// <summary>
        /// Holds the entry to create.
        /// </summary>
        public ObviLix.Custom.Custom Data { get; set; }
    }
}
