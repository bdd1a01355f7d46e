/*
 * Field selection for document reads. DefaultFields sets the inherited Key and ParentKey to
 * RequestKey objects with ID and Value at 1, and sets each int member here to 1. Udfs lets a
 * caller add more named entries that Newtonsoft.Json writes as extra properties of the request; it
 * stays null unless someone assigns it.
 */
using ObviLix.Json.Request;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;

namespace ObviLix.Document.Read
{
    public class Fields : ChildFields
    {
        public int Creator { get; set; }
        public int Name { get; set; }
        public int Category { get; set; }
        public int Description { get; set; }
        public int Ext { get; set; }
        public int Type { get; set; }
        public int DownloadUrl { get; set; }
        public int DateTime { get; set; }

        [JsonExtensionData()]
        public IDictionary<string, JToken> Udfs
        {
            get;
            set;
        }

        /// <summary>
        /// Returns a new instance on every call, so changing one result does not affect later
        /// defaults.
        /// </summary>
        public static Fields DefaultFields()
        {
            var fields = new Fields();

            var key = new RequestKey { ID = 1, Value = 1 };
            fields.Key = key;
            var parentKey = new RequestKey { ID = 1, Value = 1 };
            fields.ParentKey = parentKey;
            fields.Creator = 1;
            fields.Name = 1;
            fields.Category = 1;
            fields.Description = 1;
            fields.Ext = 1;
            fields.Type = 1;
            fields.DownloadUrl = 1;
            fields.DateTime = 1;
            return fields;
        }
    }
}
