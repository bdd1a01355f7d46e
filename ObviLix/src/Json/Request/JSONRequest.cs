using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace ObviLix.Json.Request
{
    /// <summary>
    /// JSONRequest is used to create a JSON object to send to Valraria Web Data and is entirely dependent on the 
    /// data and scope that is requested from the server.
    /// </summary>
    [JsonObject]
    public class JSONRequest
    {
        public RequestKey Key { get; set; }

        /// <summary>
        /// Create a valid JSON object for AbEntry from an entity
        /// </summary>
        /// <param name="entryType">Specify element key</param>
        /// <param name="entry">Entity</param>
        public static JObject RequestData(string entryType, object entry)
        {
            // Wraps the serialized entry under the entry type name, giving {"Lead": {...}}.
            return new JObject(
                    new JProperty(entryType, JObject.FromObject(entry))
                );
        }

        /// <summary>
        /// Creates a valid JSON object that will read from Valraria Web Data.
        /// </summary>
        /// <param name="entryType">Specify element key</param>
        /// <param name="criteria">What to search for, ie WHERE conditions in Sql Engines</param>
        /// <param name="scope">What fields to return or options to suppliy</param>
        /// <returns>JObject serialized JSON string</returns>
        public static JObject RequestData(string entryType, Criteria criteria, Scope scope)
        {
            // JObject.FromObject throws on a null scope, so callers must always supply one.
            JObject search = new JObject
            {
                new JProperty("Criteria", Criteria.ToJObject(criteria)),
                new JProperty("Scope", JObject.FromObject(scope))
            };

            return new JObject(
                    new JProperty(entryType, search)
            );
        }

        /// <summary>
        /// Create a valid JSON object from an entity and ignores all <code>null</code> values
        /// This is used by the update method, since any field supplied will be
        /// updated on the remove server. See UpdateUser.cs
        /// </summary>
        /// <param name="entryType">Specify element key</param>
        /// <param name="entry">Entity</param>
        /// <returns>JObject serialized JSON string, without null values</returns>
        public static JObject RequestDataIgnoreNull (string entryType, object entry)
        {
            // Null properties are left out so an update touches only the fields that were set;
            // ints and other value types are still sent even when zero.
            return new JObject(
                new JProperty(entryType, JObject.FromObject(entry, new JsonSerializer { NullValueHandling = NullValueHandling.Ignore }))
                );
        }

        /// <summary>
        /// Create a valid JSON object from a key in order to delete a given entry with the specific key.
        /// </summary>
        /// <param name="entryType">Entity</param>
        /// <returns>A serialized JSON string of the Request object, ready to be sent to WebDataAPI.</returns>
        public static JObject RequestDataDelete(string entryType, string key)
        {
            // Produces {"Lead":{"Data":{"Key":"..."}}} for entryType "Lead".
            return new JObject(
                    new JProperty(entryType, new JObject(new JProperty("Data", new JObject(new JProperty("Key", key)))))
                );
        }
    }
}
