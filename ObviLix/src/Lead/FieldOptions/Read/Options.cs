using ObviLix.Json.Request;
using Newtonsoft.Json;

namespace ObviLix.Lead.FieldOptions.Read
{
    /// <summary>
    /// Specify which fields of `AbEntry` you want returned by AbEntryGetFieldOptions()
    /// </summary>
    [JsonObject]
    public class Options
    {
        /// <summary>
        /// AbEntry Categories
        /// </summary>
        public RequestKeyValue Category { get; set; }
        /// <summary>
        /// AbEntry Do not solicite by types.
        /// </summary>
        public RequestKeyValue DoNotSolicitBy { get; set; }

    }
}
