using ObviLix.Fields;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace ObviLix.Lead
{
    /// <summary>
    /// Lead body of the create and update payloads.
    /// </summary>
    [JsonObject]
    public class Lead
    {
        public Key Key { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string CompanyName { get; set; }

        /// <summary>
        /// Fills Key, FirstName, LastName and CompanyName from a create reply; missing fields become
        /// empty strings.
        /// </summary>
        public static Lead FromJObject(JObject jobj)
        {
            return new Lead()
            {
                Key = new Key()
                {
                    Value = string.Format("{0}", jobj["Key"])
                },
                FirstName = string.Format("{0}", jobj["FirstName"]),
                LastName = string.Format("{0}", jobj["LastName"]),
                CompanyName = string.Format("{0}", jobj["CompanyName"])
            };
        }
    }
}
