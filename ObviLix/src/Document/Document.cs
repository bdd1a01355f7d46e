/*
 * Holds the key, name and parent key of a document; FromJObject fills these from a create
 * response.
 */
namespace ObviLix.Document
{
    using ObviLix.Fields;
    using Newtonsoft.Json.Linq;

    public class Document
    {
        public Key Key { get; set; }

        public string Name { get; set; }

        public string ParentKey { get; set; }

        /// <summary>
        /// A missing "Key" or "Name" formats to an empty string rather than throwing. ParentKey is
        /// left null.
        /// </summary>
        public static Document FromJObject(JObject jobj)
        {
            var document = new Document
            {
                Key = new Key { Value = string.Format("{0}", jobj["Key"]) },
                Name = string.Format("{0}", jobj["Name"])
            };
            return document;
        }
    }
}
