/*
 * Update request whose Data is the entry CustomUpdate sends.
 */
using ObviLix.WebDataAPI;
using Newtonsoft.Json;

namespace ObviLix.Custom.Update
{
    [JsonObject]
    public class UpdatingCustom : Entry
    {
        public ObviLix.Custom.Custom Data { get; set; }
    }
}
