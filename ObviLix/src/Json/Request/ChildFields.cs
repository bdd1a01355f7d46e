namespace ObviLix.Json.Request
{
    /// <summary>
    /// <code>ChildFields</code> is a request that refers to an entry by its parent key.
    /// </summary>
    public class ChildFields : JSONRequest
    {
        /// <summary>
        /// Serialized as "ParentKey" alongside the inherited Key.
        /// </summary>
        public RequestKey ParentKey { get; set; }
    }
}
