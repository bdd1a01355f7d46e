using ObviLix.Json;

namespace ObviLix.Lead.Read
{
    /// <summary>
    /// Response from Lead data
    /// </summary>
    public class LeadResponse : Response
    {
        /// <summary>
        /// LeadReadData is an extension of Lead.
        /// </summary>
        public LeadReadData Lead { get; set; }
    }
}
