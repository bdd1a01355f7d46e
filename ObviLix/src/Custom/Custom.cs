/*
 * Holds one Custom entry as the create, update and delete calls return it, with every field kept
 * as text. FromJObject builds it from a response object, and CustomUpdate sends one as the Data of
 * an UpdatingCustom.
 */
using ObviLix.Fields;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace ObviLix.Custom
{
    [JsonObject]
    public class Custom
    {
        public Key Key { get; set; }

        public string ApplicationId { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public string Text1 { get; set; }

        public string Text2 { get; set; }

        public string Text3 { get; set; }

        public string Text4 { get; set; }

        public string DateTime1 { get; set; }

        public string DateTime2 { get; set; }

        /// <summary>
        /// Each value goes through string.Format, so an absent or null property becomes an empty
        /// string, not null. Numbers and dates become their text. The input must contain a Key
        /// object, or the nested lookup fails.
        /// </summary>
        public static Custom FromJObject(JObject jobj)
        {
            Custom returningCustom = new Custom()
            {
                Key = new Key
                {
                    ID = string.Format("{0}", jobj["Key"]["ID"]),
                    Number = string.Format("{0}", jobj["Key"]["Number"]),
                    Value = string.Format("{0}", jobj["Key"]["Value"])
                },
                ApplicationId = string.Format("{0}", jobj["ApplicationId"]),
                Name = string.Format("{0}", jobj["Name"]),
                Description = string.Format("{0}", jobj["Description"]),
                Text1 = string.Format("{0}", jobj["Text1"]),
                Text2 = string.Format("{0}", jobj["Text2"]),
                Text3 = string.Format("{0}", jobj["Text3"]),
                Text4 = string.Format("{0}", jobj["Text4"]),
                DateTime1 = string.Format("{0}", jobj["DateTime1"]),
                DateTime2 = string.Format("{0}", jobj["DateTime2"])
            };
            // Only the three key parts are turned back from empty to null, so an absent key reads
            // as null while other absent fields stay empty.
            if (string.IsNullOrEmpty(returningCustom.Key.ID)) returningCustom.Key.ID = null;
            if (string.IsNullOrEmpty(returningCustom.Key.Number)) returningCustom.Key.Number = null;
            if (string.IsNullOrEmpty(returningCustom.Key.Value)) returningCustom.Key.Value = null;
            return returningCustom;
        }
    }
}
