using System;
using Newtonsoft.Json.Linq;

namespace PortalAPI.Utilities
{
    /// <summary>
    /// Compares CRM keys that may come as a string, as {"Value":key,...} or as that object's JSON
    /// text.
    /// </summary>
    public static class AbEntryKeysEqualityChecker
    {
        /// <summary>
        /// True when both keys name the same entry: the same key text, or the same decoded
        /// "Type\tId" text (base64 written differently).
        /// </summary>
        public static bool EqualAbEntryKeys(JToken key1, JToken key2)
        {
            string text1 = KeyText(key1);
            string text2 = KeyText(key2);
            if (string.IsNullOrEmpty(text1) || string.IsNullOrEmpty(text2))
            {
                return false;
            }
            if (text1.Equals(text2))
            {
                return true;
            }
            try
            {
                return EncryptionHelper.Base64Decode(text1).Equals(EncryptionHelper.Base64Decode(text2));
            }
            catch (FormatException)
            {
                return false;
            }
        }

        /// <summary>
        /// The key string of a key given as a string, as {"Value":key,...} or as that object's JSON
        /// text; null when there is none.
        /// </summary>
        internal static string KeyText(JToken key)
        {
            if (key == null || key.Type == JTokenType.Null)
            {
                return null;
            }
            if (key is JObject)
            {
                return KeyText(key["Value"]);
            }
            string text = key.ToString().Trim();
            if (text.StartsWith("{"))
            {
                try
                {
                    return KeyText(JObject.Parse(text)["Value"]);
                }
                catch (Newtonsoft.Json.JsonReaderException)
                {
                    return text;
                }
            }
            return text;
        }
    }
}
