namespace ObviLix.Json
{
    /// <summary>
    /// Key is a string here, not the numeric key flag used in request classes.
    /// </summary>
    public class User
    {
        /// <summary>
        /// Key ID of the user.
        /// </summary>
        public string Key { get; set; }
        /// <summary>
        /// The standard display name of the user.
        /// </summary>
        public string DisplayName { get; set; }
    }
}
