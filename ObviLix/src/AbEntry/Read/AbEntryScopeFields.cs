/*
 * Builds the field scope for address book entry reads. AbEntryScopeFields holds one flag per
 * field, where 1 asks for that field, and nested objects flag the parts of a key, category or
 * parent. AbEntryScope carries those flags, DefaultFields gives the usual set, and Udfs adds
 * user-defined flags as extra top-level properties.
 */
using ObviLix.Json.Request;
using ObviLix.Lead.Read;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;

namespace ObviLix.AbEntry.Read
{
    /// <summary>
    /// Field flags of an AbEntry read, where 1 means "return this field".
    /// </summary>
    public class AbEntryScopeFields : ChildFields
    {
        public int Type { get; set; }
        public int FirstName { get; set; }
        public int LastName { get; set; }
        public int FullName { get; set; }
        public int CompanyName { get; set; }
        public int Email { get; set; }
        public int Phone { get; set; }
        public int Address { get; set; }
        public RequestKeyValue Category { get; set; }
        public Parent Parent { get; set; }

        /// <summary>
        /// User-defined field flags such as "Udf/$TAG(NAME)", written beside the fields above.
        /// </summary>
        [JsonExtensionData]
        public Dictionary<string, JToken> Udfs { get; set; }

        /// <summary>
        /// Each call returns new objects, so narrowing one default scope leaves every other as it
        /// was. Udfs stays null here, so no user-defined field is asked for until the caller adds
        /// one.
        /// </summary>
        public static AbEntryScopeFields DefaultFields()
        {
            return new AbEntryScopeFields
            {
                Key = new RequestKey { Value = 1, ID = 1 },
                ParentKey = new RequestKey { Value = 1, ID = 1 },
                Type = 1,
                FirstName = 1,
                LastName = 1,
                FullName = 1,
                CompanyName = 1,
                Email = 1,
                Phone = 1,
                Address = 1,
                Category = RequestKeyValue.DefaultRequestKeyValue(),
                Parent = new Parent { Key = new ScopeKey { Value = 1 }, Type = 1, FirstName = 1, LastName = 1, CompanyName = 1, FullName = 1 }
            };
        }
    }

    [JsonObject]
    public class AbEntryScope : Scope
    {
        public AbEntryScopeFields Fields { get; set; }

        /// <summary>
        /// Keeps the reference it is given without copying it or checking for null, so later
        /// changes to that fields object show in this scope.
        /// </summary>
        public AbEntryScope(AbEntryScopeFields fields)
        {
            Fields = fields;
        }
    }
}
