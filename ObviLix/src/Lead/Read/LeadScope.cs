using ObviLix.Json.Request;
using Newtonsoft.Json;

namespace ObviLix.Lead.Read
{
    /// <summary>
    /// Specify which fields of `Lead` are returned. This object with all fields supplied will  
    /// return the same fields as a simple read, the full option will supply all the fields
    /// available and can be quite a large list.
    /// </summary>
    [JsonObject]
    public class LeadScope : Scope
    {
        /// <summary>
        /// Specify which fields of the Lead are returned. This object with all fields supplied will  
        /// return the same fields as a simple read, the full option will supply all the fields
        /// available and can be quite a large list.
        /// </summary>
        public LeadScopeFields Fields { get; set; }
        /// <summary>
        /// Constructor for creating a Lead Scope
        /// </summary>
        /// <param name="fields">Fields of the Lead to scope</param>
        public LeadScope(LeadScopeFields fields)
        {
            // Fields is serialized under the name "Fields" inside the Scope JSON; a null value
            // asks the server for no specific field list.
            Fields = fields;
        }
    }
}
