// Stand-in for the CRM Web Data server: the in-memory store loaded from seed.json, its keys,
// sessions and the links between address book entries.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Newtonsoft.Json.Linq;

namespace WebData
{
    public class Session
    {
        public string Token;
        public string Database;
        public string Uid;
    }

    public class Store
    {
        public readonly object Sync = new object();

        /// <summary>Entity name -> records, in seed/insertion order.</summary>
        public readonly Dictionary<string, List<JObject>> Tables = new Dictionary<string, List<JObject>>(StringComparer.OrdinalIgnoreCase);
        /// <summary>Record key -> record, for the keyed entities.</summary>
        readonly Dictionary<string, JObject> byKey = new Dictionary<string, JObject>();
        /// <summary>Document key -> file bytes.</summary>
        public readonly Dictionary<string, byte[]> Files = new Dictionary<string, byte[]>();
        public readonly Dictionary<string, Session> Sessions = new Dictionary<string, Session>();
        public JArray Databases = new JArray();
        public JArray Users = new JArray();
        public JObject FieldOptions = new JObject();
        public JObject FieldInfo = new JObject();
        long nextId = 20001;

        /// <summary>Entities whose records carry a base64 "Type\tid" key.</summary>
        public static readonly string[] KeyedEntities = { "AbEntry", "Address", "Lead", "Opportunity", "Case", "Note", "Document", "Custom", "CustomChild" };
        /// <summary>Entities read with criteria but keyed by plain names.</summary>
        public static readonly string[] ListEntities = { "Schema", "FieldMapping", "$METADATA" };
        public static readonly string[] AbEntryTypes = { "Company", "Individual", "Contact" };
        static readonly string[] KeyTypes = { "Company", "Individual", "Contact", "AbEntry", "Address", "Lead", "Opportunity", "Case", "Note", "Document", "Custom", "CustomChild", "User" };

        public static Store Load(string path)
        {
            JObject seed = Program.ParseObject(File.ReadAllText(path));
            Store s = new Store();
            s.Databases = seed["Databases"] as JArray ?? new JArray();
            s.Users = seed["Users"] as JArray ?? new JArray();
            s.FieldOptions = seed["FieldOptions"] as JObject ?? new JObject();
            s.FieldInfo = seed["FieldInfo"] as JObject ?? new JObject();
            foreach (string entity in KeyedEntities.Concat(ListEntities))
            {
                s.Tables[entity] = new List<JObject>();
                foreach (JObject rec in (seed[entity] as JArray ?? new JArray()).OfType<JObject>())
                {
                    if (entity == "Document" && rec["Content"] != null)
                    {
                        s.Files[(string)rec["Key"]] = Encoding.UTF8.GetBytes((string)rec["Content"] ?? "");
                        rec.Remove("Content");
                    }
                    s.Add(entity, rec);
                }
            }
            return s;
        }

        public List<JObject> Table(string entity)
        {
            List<JObject> list;
            return Tables.TryGetValue(entity, out list) ? list : null;
        }

        public void Add(string entity, JObject rec)
        {
            Tables[entity].Add(rec);
            string key = rec.Value<string>("Key");
            if (key != null && IsKey(key))
            {
                byKey[key] = rec;
            }
        }

        public void Remove(string entity, JObject rec)
        {
            Tables[entity].Remove(rec);
            string key = rec.Value<string>("Key");
            if (key != null)
            {
                byKey.Remove(key);
                Files.Remove(key);
            }
        }

        public JObject Find(string key)
        {
            JObject rec;
            return key != null && byKey.TryGetValue(key, out rec) ? rec : null;
        }

        /// <summary>The entity whose table holds keys of this type ("Company" -> "AbEntry").</summary>
        public static string EntityOfType(string type)
        {
            if (type == null) return null;
            if (AbEntryTypes.Contains(type) || type == "AbEntry") return "AbEntry";
            return type;
        }

        public string NewKey(string type)
        {
            while (true)
            {
                string key = MakeKey(type, (nextId++).ToString());
                if (!key.Contains("+") && !key.Contains("/") && !byKey.ContainsKey(key))
                {
                    return key;
                }
            }
        }

        public static string MakeKey(string type, string id)
        {
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(type + "\t" + id));
        }

        /// <summary>"Type" and "id" of a key, or null when the text is not a key.</summary>
        public static string[] SplitKey(string key)
        {
            if (string.IsNullOrEmpty(key) || key.Length < 8 || key.Length % 4 != 0) return null;
            try
            {
                string text = Encoding.UTF8.GetString(Convert.FromBase64String(key));
                string[] parts = text.Split('\t');
                return parts.Length == 2 && KeyTypes.Contains(parts[0]) ? parts : null;
            }
            catch (FormatException)
            {
                return null;
            }
        }

        public static bool IsKey(string text)
        {
            return SplitKey(text) != null;
        }

        public static string KeyType(string key)
        {
            string[] parts = SplitKey(key);
            return parts == null ? null : parts[0];
        }

        /// <summary>{"EntityType","Value","ID","Number"} of a key.</summary>
        public static JObject KeyObject(string key)
        {
            string[] parts = SplitKey(key);
            return new JObject(
                new JProperty("EntityType", parts == null ? null : parts[0]),
                new JProperty("Value", key),
                new JProperty("ID", parts == null ? null : parts[1]),
                new JProperty("Number", parts == null ? null : parts[1]));
        }

        /// <summary>The key string of a key given as text or as {"Value":k}/{"Key":k}.</summary>
        public static string KeyText(JToken token)
        {
            if (token == null || token.Type == JTokenType.Null) return null;
            if (token is JObject)
            {
                return KeyText(token["Value"] ?? token["Key"]);
            }
            if (token is JArray) return null;
            string text = token.ToString().Trim();
            return text.Length == 0 ? null : text;
        }

        // ---- users and sessions

        public JObject UserByUid(string uid)
        {
            return Users.OfType<JObject>().FirstOrDefault(u => string.Equals((string)u["UID"], uid, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>A user as the CRM returns it: {"Key":{"UID","Value"},"DisplayName"}.</summary>
        public static JObject UserView(JObject user)
        {
            return new JObject(
                new JProperty("Key", new JObject(new JProperty("UID", user["UID"]), new JProperty("Value", user["Key"]))),
                new JProperty("DisplayName", user["DisplayName"]));
        }

        public Session SessionOf(JToken token)
        {
            Session s;
            string t = token == null || token.Type != JTokenType.String ? null : (string)token;
            return t != null && Sessions.TryGetValue(t, out s) ? s : null;
        }

        // ---- relations between address book entries

        public string ParentOf(string key)
        {
            JObject rec = Find(key);
            return rec == null ? null : KeyText(rec["ParentKey"]);
        }

        IEnumerable<JObject> AbEntries
        {
            get { return Tables["AbEntry"]; }
        }

        /// <summary>
        /// A key and what the CRM calls its related entries: for an address book entry its parent
        /// (company), its children (contacts) and its siblings (co-workers). Other keys stand alone.
        /// </summary>
        public HashSet<string> Related(string key)
        {
            HashSet<string> set = new HashSet<string>(StringComparer.OrdinalIgnoreCase) { key };
            JObject rec = Find(key);
            if (rec == null || EntityOfType(KeyType(key)) != "AbEntry") return set;
            string parent = KeyText(rec["ParentKey"]);
            foreach (JObject other in AbEntries)
            {
                string otherKey = (string)other["Key"];
                string otherParent = KeyText(other["ParentKey"]);
                if (otherParent != null && (otherParent == key || (parent != null && otherParent == parent)))
                {
                    set.Add(otherKey);
                }
            }
            if (parent != null) set.Add(parent);
            return set;
        }

        /// <summary>
        /// Keys linked to an address book entry by links of this type (null: any type), both ways.
        /// A PartnerKey counts as a type-23 (partner) link.
        /// </summary>
        public HashSet<string> Linked(string key, int? type)
        {
            HashSet<string> set = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            foreach (JObject rec in AbEntries)
            {
                string recKey = (string)rec["Key"];
                foreach (string target in LinksOf(rec, type))
                {
                    if (string.Equals(recKey, key, StringComparison.OrdinalIgnoreCase)) set.Add(target);
                    else if (string.Equals(target, key, StringComparison.OrdinalIgnoreCase)) set.Add(recKey);
                }
            }
            return set;
        }

        static IEnumerable<string> LinksOf(JObject rec, int? type)
        {
            JArray links = rec["Links"] as JArray;
            if (links != null)
            {
                foreach (JObject link in links.OfType<JObject>())
                {
                    int linkType = link.Value<int?>("Type") ?? 0;
                    string target = KeyText(link["Key"]);
                    if (target != null && (type == null || type == linkType)) yield return target;
                }
            }
            string partner = KeyText(rec["PartnerKey"]);
            if (partner != null && (type == null || type == 23)) yield return partner;
        }

        /// <summary>Default address of an entry (its own, else its parent's), or null.</summary>
        public JObject DefaultAddress(string key)
        {
            List<JObject> own = Tables["Address"].Where(a => KeyText(a["ParentKey"]) == key).ToList();
            JObject found = own.FirstOrDefault(a => a.Value<bool?>("Default") == true) ?? own.FirstOrDefault();
            if (found == null)
            {
                string parent = ParentOf(key);
                if (parent != null && parent != key)
                {
                    return Tables["Address"].Where(a => KeyText(a["ParentKey"]) == parent)
                        .OrderByDescending(a => a.Value<bool?>("Default") == true).FirstOrDefault();
                }
            }
            return found;
        }

        public List<JObject> AddressesOf(string key)
        {
            return Tables["Address"].Where(a => KeyText(a["ParentKey"]) == key).ToList();
        }

        public static string Now()
        {
            return DateTime.UtcNow.ToString("yyyy-MM-dd'T'HH:mm:ss'Z'");
        }
    }
}
