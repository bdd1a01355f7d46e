/*
 * Read scope for documents. Its only constructor takes the Fields, so a Scope always starts with a
 * field list.
 */
using Newtonsoft.Json;

namespace ObviLix.Document.Read
{
    [JsonObject]
    public class Scope : Json.Request.Scope
    {
        public Fields Fields { get; set; }

        public Scope(Fields fields)
        {
            Fields = fields;
        }
    }
}
