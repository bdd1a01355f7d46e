namespace ObviLix.Json
{
    /// <summary>
    /// Generic class for handling any field options.
    /// </summary>
    public class FieldOptions
    {
        /// <summary>
        /// A list of Key-Value pairs of options for a given fields.
        /// </summary>
        public KeyValue[] Items { get; set; }
    }
}
