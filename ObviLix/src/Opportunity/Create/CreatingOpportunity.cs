/*
 * Create request payload that carries Entry's members plus the Opportunity to send as Data.
 */
using ObviLix.WebDataAPI;

namespace ObviLix.Opportunity.Create
{
    /// <summary>
    /// Create payload.
    /// </summary>
    public class CreatingOpportunity: Entry
    {
        public Opportunity Data { get; set; }
    }
}
