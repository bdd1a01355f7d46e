namespace ObviLix.Json
{
    /// <summary>
    /// Container for the inner (AddressBook) and outer (User) JSON object value pairs
    /// </summary>
    public class AddressBookData
    {
        /// <summary>
        /// Specific address book field unique to the user's Valraria Configuration
        /// </summary>
        public AddressBook AddressBook { get; set; }
        /// <summary>
        /// The user tied to the address book, in the outer level of the reply.
        /// </summary>
        public User User { get; set; }
    }
}
