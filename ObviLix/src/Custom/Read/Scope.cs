/*
 * Read scope carrying the Fields selection passed to client.Read.
 */
using Newtonsoft.Json;

namespace ObviLix.Custom.Read
{
    [JsonObject]
    public class Scope : ObviLix.Json.Request.Scope
    {
        public Fields Fields { get; set; }
    }
}
