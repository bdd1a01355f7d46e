/*
 * Read scope for cases; its Fields value is set through the property.
 */
using Newtonsoft.Json;

namespace ObviLix.Case.Read
{
    [JsonObject]
    public class Scope : Json.Request.Scope
    {
        public Fields Fields { get; set; }

    }
}
