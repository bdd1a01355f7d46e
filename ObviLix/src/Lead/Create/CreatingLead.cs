using ObviLix.WebDataAPI;
using Newtonsoft.Json;

namespace ObviLix.Lead.Create
{
    /// <summary>
    /// Object used to create new lead. 
    /// </summary>
    [JsonObject]
    public class CreatingLead: Entry
    {
        /// <summary>
        /// lead specific Fields to be Created
        /// </summary>
        public Lead Data { get; set; }
    }
}
