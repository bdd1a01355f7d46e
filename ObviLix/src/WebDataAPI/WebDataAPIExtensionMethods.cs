using ObviLix.Json.Request;
using Newtonsoft.Json.Linq;

namespace ObviLix.WebDataAPI
{
    /// <summary>
    /// Generic entry calls that the typed *ExtensionMethods classes build on.
    /// </summary>
    public static class WebDataAPIExtensionMethods
    {
        /// <summary>
        /// Creates the entry and returns the created record (the Data object of the reply).
        /// </summary>
        public static JObject Create(this MaxWebDataClient client, string entryType, Entry entry)
        {
            return (JObject)client.CRUD(JSONRequest.RequestData(entryType, entry), entryType, "Create")["Data"];
        }

        /// <summary>
        /// Returns the raw reply text of a read, for the caller to deserialize.
        /// </summary>
        public static string Read(this MaxWebDataClient client, string entryType, Criteria criteria, Scope scope)
        {
            return client.CRUDResponseText(JSONRequest.RequestData(entryType, criteria, scope), entryType, "Read");
        }

        /// <summary>
        /// Sends only the fields that are set and returns the updated record.
        /// </summary>
        public static JObject Update(this MaxWebDataClient client, string entryType, Entry entry)
        {
            return (JObject)client.CRUD(JSONRequest.RequestDataIgnoreNull(entryType, entry), entryType, "Update")["Data"];
        }

        public static JObject Delete(this MaxWebDataClient client, string entryType, string key)
        {
            return client.CRUD(JSONRequest.RequestDataDelete(entryType, key), entryType, "Delete");
        }

        public static string GetFieldOptions(this MaxWebDataClient client, string entryType, object request)
        {
            return client.CRUDResponseText(JSONRequest.RequestData(entryType, request), entryType, "GetFieldOptions");
        }
    }
}
