/*
 * Category and DoNotSolicitBy option lists, each holding KeyValue Items.
 */
using Newtonsoft.Json;

namespace ObviLix.Lead.FieldOptions.Read
{
    /// <summary>
    /// ReadingFieldOptions.
    /// </summary>
    [JsonObject]
    public class ReadingFieldOptions
    {
        /// <summary>
        /// Qualified as Json.FieldOptions because here FieldOptions names the enclosing namespace.
        /// </summary>
        public Json.FieldOptions Category { get; set; }
        public Json.FieldOptions DoNotSolicitBy { get; set; }
    }
}
