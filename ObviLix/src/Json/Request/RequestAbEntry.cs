namespace ObviLix.Json.Request
{
    /// <summary>
    /// <code>RequestAbEntry</code> is the body of the JSON string that is sent to `AbEntry` in the
    /// various methods. This class has only only sub-class for AbEntry specific these 
    /// are the supporting classes for the RequestAbEntry class and are helpers to ensure
    /// the appropriate names and types are sent to the server, these are used when calling 
    /// <code>AbEntryGetFieldOptions()</code>
    /// </summary>
    internal class RequestAbEntry
    {
        /// <summary>
        /// Same convention as RequestLead: 1 asks for the option lists.
        /// </summary>
        public int Options  { get; set; }

        public static RequestAbEntry DefaultFields()
        {
            return new RequestAbEntry
            {
                Options = 1
            };
        }

    }
}
