using ObviLix.Fields;
using ObviLix.Json;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace ObviLix.AbEntry.Read
{
    /// <summary>
    /// One address book entry as a read returns it; fields the scope did not ask for stay null.
    /// </summary>
    public class ReadingAbEntry : MaxEntity
    {
        public string Type { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string FullName { get; set; }
        public string CompanyName { get; set; }
        public Email Email { get; set; }
        public Phone Phone { get; set; }
        public Address Address { get; set; }
        public KeyValue[] Category { get; set; }

        /// <summary>
        /// User-defined fields and any other field the reply holds.
        /// </summary>
        [JsonExtensionData]
        public Dictionary<string, object> Udfs = new Dictionary<string, object>();
    }
}
