/*
 * Read scope for notes. Its only constructor takes the Fields to request.
 */
using Newtonsoft.Json;

namespace ObviLix.Note.Read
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
