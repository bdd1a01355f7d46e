using ObviLix.WebDataAPI;
using Newtonsoft.Json;

namespace ObviLix.Lead.FieldOptions.Read
{
    /// <summary>
    /// AbEntryGetFieldInfo() pass in an instance which specifies which options you
    ///  want to get returned.
    /// </summary>
    [JsonObject]
    public class Lead: Entry
    {
        /// <summary>
        /// This object contains options for `Lead`. The return value of this method is
        /// not for display purposes but is normally used when presenting a dialog box 
        /// with options to the user. The values chosen by the user should be used in 
        /// the appropriate lead Create or Update methods.
        /// </summary>
        public Options Options { get; set; }
    }
}
