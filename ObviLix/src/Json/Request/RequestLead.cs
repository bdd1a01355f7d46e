namespace ObviLix.Json.Request
{
    /// <summary>
    /// <code>RequestLead</code> is the body of the JSON string that is sent to `Lead` in the
    /// various methods. This class has only only sub-class for Lead specific these 
    /// are the supporting classes for the RequestLead class and are helpers to ensure
    /// the appropriate names and types are sent to the server, these are used when calling 
    /// <code>AbEntryGetFieldOptions()</code>
    /// </summary>
    internal class RequestLead
    {
        /// <summary>
        /// Options set to 1 asks the server for the option lists; ints always serialize, so 0 is
        /// still sent.
        /// </summary>
        public int Options  { get; set; }

        /// <summary>
        /// Returns a request body asking for options.
        /// </summary>
        public static RequestLead DefaultFields()
        {
            return new RequestLead
            {
                Options = 1
            };
        }

    }
}
