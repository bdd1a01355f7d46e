/*
 * Reads the user signed in with the client's token through the generic CRUD call, asking only for
 * the key's UID and Value and the display name, and maps the reply's Data array onto Read.User
 * objects.
 */
using Newtonsoft.Json.Linq;

namespace ObviLix.User
{
    public static class UserExtensionMethods
    {
        /// <summary>
        /// Reads the user signed in with the client's token.
        /// </summary>
        public static Read.User[] GetCurrentUser(this MaxWebDataClient client)
        {
            JObject request = new JObject(new JProperty("User", new JObject(new JProperty("Criteria", null),
                new JProperty("Scope", new JObject(new JProperty("Fields", new JObject(
                    new JProperty("Key", new JObject(new JProperty("UID", 1), new JProperty("Value", 1))),
                    new JProperty("DisplayName", 1))))))));
            return client.CRUD(request, "User", "Read")["Data"].ToObject<Read.User[]>();
        }
    }
}
