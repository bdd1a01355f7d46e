using ObviLix.WebDataAPI;

namespace ObviLix.Opportunity.Create
{
    /// <summary>
    /// Create payload. Its namespace is Opportunity.Create even though it sits in the Case folder.
    /// </summary>
    public class CreatingOpportunity: Entry
    {
        public Opportunity Data { get; set; }
    }
}
