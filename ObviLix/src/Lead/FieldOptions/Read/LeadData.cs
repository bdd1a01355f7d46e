/*
 * Wraps the lead Options under a Data property, as in the response.
 */
namespace ObviLix.Lead.FieldOptions.Read
{
    /// <summary>
    /// LeadData.
    /// </summary>
    public class LeadData
    {
        public ObviLix.Lead.FieldOptions.Options Data { get; set; }
    }
}
