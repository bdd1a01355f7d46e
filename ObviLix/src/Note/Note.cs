/*
 * Note model plus its Creator reference. FromJObject builds a Note from a JObject, flattening
 * every value to text except Important and Type.
 */
namespace ObviLix.Note
{
    using ObviLix.Fields;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;
    using System;

    public class Note
    {
        public string Category { get; set; }
        public Creator Creator { get; set; }
        public string DateTimeField { get; set; }
        public bool Important { get; set; }
        public Key Key { get; set; }
        public Key ParentKey { get; set; }
        public bool ReadOnly { get; set; }
        public string RichText { get; set; }
        public SecAccess SecAccess { get; set; }
        public string Text { get; set; }
        public int Type { get; set; }
        /// <summary>
        /// A missing string token formats to "" instead of throwing. Convert turns a missing
        /// Important into false and a missing Type into 0; a token that is not a plain value fails
        /// that conversion. Creator and ParentKey get only a Key built from the token's text, with
        /// no DisplayName. ReadOnly and SecAccess keep their defaults.
        /// </summary>
        public static Note FromJObject(JObject jobj)
        {
            var note = new Note
            {
                Key = new Key { Value = string.Format("{0}", jobj["Key"]) },
                Text = string.Format("{0}", jobj["Text"]),
                RichText = string.Format("{0}", jobj["RichText"]),
                Category = string.Format("{0}", jobj["Category"]),
                Important = Convert.ToBoolean(jobj["Important"]),
                Type = Convert.ToInt32(jobj["Type"]),
                DateTimeField = string.Format("{0}", jobj["DateTimeField"]),
                Creator = new Creator() { Key = new Key { Value = string.Format("{0}", jobj["Creator"]) } },
                ParentKey = new Key { Value = string.Format("{0}", jobj["ParentKey"]) },
            };

            return note;
        }
    }

    public class Creator
    {
        [JsonProperty(PropertyName = "Key")]
        public Key Key { get; set; }
        [JsonProperty(PropertyName = "DisplayName")]
        public string DisplayName { get; set; }
    }
}
