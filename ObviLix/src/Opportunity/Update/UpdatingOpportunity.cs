/*
 * Update payload: an Entry carrying the changed Opportunity in Data.
 */
using ObviLix.WebDataAPI;
using Newtonsoft.Json;

namespace ObviLix.Opportunity.Update
{
    [JsonObject]
    public class UpdatingOpportunity: Entry
    {
        public Opportunity Data { get; set; }
    }
}
