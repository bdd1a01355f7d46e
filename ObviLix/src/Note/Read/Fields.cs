/*
 * Field selection for note reads, sent inside Scope. Unlike the document version, Creator and
 * secAccess are nested objects, built from the RequestUser, SecAccess, Read and Write classes
 * declared inside Fields. Inside Fields those names bind to the nested classes, not to the
 * top-level SecAccess or the Read namespace. Udfs takes extra named entries written as request
 * properties and is null until assigned.
 */
namespace ObviLix.Note.Read
{
    using ObviLix.Json.Request;
    using ObviLix.User.Request;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;
    using System.Collections.Generic;

    public class Fields : ChildFields
    {
        public int Category { get; set; }

        public RequestUser Creator { get; set; }

        public int DateTime { get; set; }

        public int Important { get; set; }

        public int ReadOnly { get; set; }

        public int RichText { get; set; }

        public SecAccess secAccess { get; set; }

        public int Text { get; set; }

        public int Type { get; set; }

        [JsonExtensionData]
        public IDictionary<string, JToken> Udfs
        {
            get;
            set;
        }

        /// <summary>
        /// Builds a new instance per call. Key and ParentKey come from ChildFields and get ID and
        /// Value at 1. The Creator key sets only Value, so its ID stays 0, and Creator.Role is left
        /// null.
        /// </summary>
        public static Fields DefaultFields()
        {
            var fields = new Fields();

            var key = new RequestKey { ID = 1, Value = 1 };
            fields.Key = key;
            var parentKey = new RequestKey { ID = 1, Value = 1 };
            fields.ParentKey = parentKey;
            // Read and Write each carry Displayvalue at 1 for the secAccess member.
            var read = new Read { Displayvalue = 1 };
            var write = new Write { Displayvalue = 1 };
            var secAccess = new SecAccess
            {
                Read = read,
                Write = write
            };
            fields.Category = 1;
            fields.DateTime = 1;
            fields.Important = 1;
            fields.ReadOnly = 1;
            fields.RichText = 1;
            fields.secAccess = secAccess;
            fields.Text = 1;
            fields.Type = 1;
            fields.Creator = new RequestUser { DisplayName = 1, Key = new RequestKey { Value = 1 } };
            return fields;
        }

        /// <summary>
        /// Request-side creator shape, separate from the Creator class used in results.
        /// </summary>
        public class RequestUser
        {
            public RequestKey Key { get; set; }

            public int DisplayName { get; set; }

            public RequestRole Role { get; set; }
        }

        /// <summary>
        /// Request-side SecAccess, separate from the top-level SecAccess in this namespace, which
        /// holds string values.
        /// </summary>
        public class SecAccess
        {
            public Read Read { get; set; }

            public Write Write { get; set; }
        }

        public class Read
        {
            public int Displayvalue { get; set; }
        }

        public class Write
        {
            public int Displayvalue { get; set; }
        }
    }
}
