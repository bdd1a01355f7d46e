using Newtonsoft.Json;

namespace ObviLix.WebDataAPI
{
    /// <summary>
    /// Base of the Creating*/Updating* request bodies; each subtype carries its fields under Data.
    /// </summary>
    [JsonObject]
    public class Entry
    {
    }
}
