/*
 * LeadGetFieldOptions deserializes this shape and returns Lead.Data, the lead options.
 */
using ObviLix.Json;

namespace ObviLix.Lead.FieldOptions.Read
{
    /// <summary>
    /// LeadFieldOptions.
    /// </summary>
    public class LeadFieldOptions : Response
    {
        public LeadData Lead { get; set; }
    }
}
