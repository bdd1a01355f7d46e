using ObviLix.WebDataAPI;
using Newtonsoft.Json;

namespace ObviLix.Lead.Update
{
    /// <summary>
    /// Update Lead fields
    /// </summary>
    [JsonObject]
    public class UpdatingLead: Entry
    {
        /// <summary>
        /// Lead specific Fields to be updated
        /// </summary>
        public Lead Data { get; set; }
    }
}
