using ObviLix.Fields;
using ObviLix.Json;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace ObviLix.Lead.Read
{
    /// <summary>
    /// If Scope doesn't specify which fields to return, all fields are returned by the Lead() method
    /// Unfortunately this means all UDFs (fields made by the end user) are also returned and contains 
    /// all the fields that are of interest to a specific company, these might be of interest to the user.
    /// If the scope returns LeadScope a custom list (LeadScopeFields which extends scope) of fields 
    /// is returned based on specified fields.
    /// </summary>
    public class ReadingLead: MaxEntity
    {
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string FullName { get; set; }
        public string Type { get; set; }
        public string CompanyName { get; set; }
        /// <summary>
        /// A partners who's are linked to the entry.
        /// </summary>
        public string Partner { get; set; }
        /// <summary>
        /// A partners who's are linked to the entry.
        /// </summary>
        public string Partners { get; set; }
        public Address Address { get; set; }
        public Email Email { get; set; }
        /// <summary>
        /// Primary Phone Number
        /// </summary>
        public Phone Phone { get; set; }
        /// <summary>
        /// An array of all Phone Numbers
        /// </summary>
        public Phone[] Phones { get; set; }

        public DateTime LastModifyDate { get; set; }

        public DateTime CreationDate { get; set; }
        public User.Read.User Creator { get; set; }
        public User.Read.User ModifiedBy { get; set; }

        /// <summary>
        /// Category comes back as key-value pairs, matching the Category items returned by
        /// AbEntryGetFieldOptions.
        /// </summary>
        public KeyValue[] Category {get; set;}
        /// <summary>
        /// User defined Fields. Since the fields are custom built by the user the response could contain any number different variable names
        /// Most of the found Udfs will have a value property which is itself a KeyValue object, but this is not always the case depending 
        /// on the type of Udf. You need to get the serialized value of each Udfs and convert them manually into you custom object after
        /// checking the name of the field (key).
        /// </summary>
        [JsonExtensionData]
        public Dictionary<string, object> Udfs = new Dictionary<string, object>();
    }
}
