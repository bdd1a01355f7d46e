using ObviLix.Json;

namespace ObviLix.Lead.FieldOptions.Read
{
    /// <summary>
    /// Response from AbEntryGetFieldOptions()
    /// </summary>
    public class LeadGetFieldOptionsResponse : Response
    {
        /// <summary>
        /// Options the from the specific call to AbEntryGetFieldOptions.
        /// </summary>
        public Lead Lead { get; set;  }
    }
}
