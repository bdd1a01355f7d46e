using ObviLix.WebDataAPI;
using Newtonsoft.Json;

namespace ObviLix.AbEntry.FieldOptions.Read
{
    /// <summary>
    /// Field options request: names the options of `AbEntry` to return.
    /// </summary>
    [JsonObject]
    public class AbEntry : Entry
    {
        public Options Options { get; set; }
    }
}
