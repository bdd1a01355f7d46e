using ObviLix.Fields;
using Newtonsoft.Json;

namespace ObviLix.Lead.FieldOptions
{
    /// <summary>
    /// This object contains the return Options methods for `Lead`. The return value of 
    /// this method is not for display purpose but is normally used when applying standard 
    /// dialog boxes to display a list of options of to the user. The values chosen by the 
    /// user should be used in the appropriate Create or Update methods.
    /// 
    /// The `AbEntry` Options has only a select few fields and they are all required. 
    /// SecAccess fields are not applicable in this version as they are not commonly 
    /// used by end users.
    /// </summary>
    [JsonObject]
    public class Options
    {
        /// <summary>
        /// Filled from the field options reply; these values feed the Create and Update request
        /// bodies.
        /// </summary>
        public Category Category { get; set; }
        public DoNotSolicitBy DoNotSolicitBy { get; set; }
    }
}
