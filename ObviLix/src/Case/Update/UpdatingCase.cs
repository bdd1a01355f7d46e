/*
 * Update payload: an Entry carrying the changed Case in Data.
 */
using ObviLix.WebDataAPI;
using Newtonsoft.Json;

namespace ObviLix.Case.Update
{
    [JsonObject]
    public class UpdatingCase: Entry
    {
        public Case Data { get; set; }
    }
}
