using ObviLix.Json.Request;
using Newtonsoft.Json;

namespace ObviLix.AbEntry.FieldOptions.Read
{
    /// <summary>
    /// Which options of `AbEntry` are returned.
    /// </summary>
    [JsonObject]
    public class Options
    {
        public RequestKeyValue Category { get; set; }
        public RequestKeyValue DoNotSolicitBy { get; set; }
    }
}
