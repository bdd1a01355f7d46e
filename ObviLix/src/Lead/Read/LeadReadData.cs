using Newtonsoft.Json;

namespace ObviLix.Lead.Read
{
    /// <summary>
    /// LeadReadData is an extension of Lead.
    /// </summary>
    [JsonObject]
    public class LeadReadData
    {
        /// <summary>
        /// An array of lead with all the fields that was requested using the Scope() Method
        /// </summary>
        public ReadingLead[] Data { get; set; }
    }
}
