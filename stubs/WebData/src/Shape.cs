// Stand-in for the CRM Web Data server: shapes stored records by a read Scope
// (1 = the field, 0/null = leave out, object = sub-fields, [template] = per item).
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace WebData
{
    public class Shape
    {
        readonly Store store;

        public Shape(Store store)
        {
            this.store = store;
        }

        static readonly string[] UserFields = { "Creator", "ModifiedBy", "Owner", "AssignedTo", "Leader", "ResolvedBy", "AccountManager" };
        /// <summary>Fields that name another record by a key field: Parent -> ParentKey, ...</summary>
        static readonly Dictionary<string, string> References = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { "Parent", "ParentKey" }, { "AbEntry", "AbEntryKey" }, { "Contact", "ContactKey" }, { "Partner", "PartnerKey" }
        };

        enum Kind { Plain, KeyRef, Reference, User }

        public static bool Truthy(JToken scope)
        {
            if (scope == null) return false;
            switch (scope.Type)
            {
                case JTokenType.Null:
                case JTokenType.Undefined:
                    return false;
                case JTokenType.Integer:
                    return (long)scope != 0;
                case JTokenType.Float:
                    return (double)scope != 0;
                case JTokenType.Boolean:
                    return (bool)scope;
                case JTokenType.String:
                    string s = ((string)scope).Trim();
                    return s.Length > 0 && s != "0" && !s.Equals("false", StringComparison.OrdinalIgnoreCase);
                default:
                    return true;
            }
        }

        /// <summary>A record with the fields the scope asks for.</summary>
        public JObject Record(string entity, JObject rec, JObject fields, int depth = 0)
        {
            if (fields == null) return Full(entity, rec);
            JObject result = new JObject();
            foreach (JProperty p in fields.Properties())
            {
                if (!Truthy(p.Value)) continue;
                string name = p.Name;
                JProperty stored = rec.Property(name) ?? rec.Properties().FirstOrDefault(x => x.Name.Equals(name, StringComparison.OrdinalIgnoreCase));
                JToken value;
                Kind kind;
                string outName;
                if (stored != null && stored.Value.Type != JTokenType.Null)
                {
                    outName = stored.Name;
                    value = stored.Value;
                    kind = KindOf(outName, value);
                }
                else
                {
                    outName = stored != null ? stored.Name : name;
                    value = Virtual(entity, rec, name, out kind, ref outName);
                }
                if (result.Property(outName) != null) continue;
                result[outName] = Value(outName, value, p.Value, kind, depth);
            }
            return result;
        }

        /// <summary>A record without a scope: the stored fields, users as objects.</summary>
        public JObject Full(string entity, JObject rec)
        {
            JObject result = (JObject)rec.DeepClone();
            foreach (JProperty p in result.Properties().ToList())
            {
                if (KindOf(p.Name, p.Value) == Kind.User) p.Value = UserObject((string)p.Value);
            }
            return result;
        }

        /// <summary>Fields computed from other records: Parent/AbEntry/Contact, Address(es).</summary>
        JToken Virtual(string entity, JObject rec, string name, out Kind kind, ref string outName)
        {
            kind = Kind.Plain;
            string key = (string)rec["Key"];
            string keyField;
            if (References.TryGetValue(name, out keyField))
            {
                kind = Kind.Reference;
                outName = References.Keys.First(k => k.Equals(name, StringComparison.OrdinalIgnoreCase));
                return Query.Field(rec, keyField);
            }
            if (name.Equals("AbEntryKey", StringComparison.OrdinalIgnoreCase) || name.Equals("ParentKey", StringComparison.OrdinalIgnoreCase))
            {
                JToken v = Query.Field(rec, name);
                kind = KindOf(name, v);
                return v;
            }
            if (entity == "AbEntry" && name.Equals("Address", StringComparison.OrdinalIgnoreCase))
            {
                outName = "Address";
                return store.DefaultAddress(key);
            }
            if (entity == "AbEntry" && name.Equals("Addresses", StringComparison.OrdinalIgnoreCase))
            {
                outName = "Addresses";
                return new JArray(store.AddressesOf(key));
            }
            return JValue.CreateNull();
        }

        Kind KindOf(string name, JToken value)
        {
            if (value == null || value.Type != JTokenType.String) return Kind.Plain;
            string text = (string)value;
            if ((name.Equals("Key", StringComparison.OrdinalIgnoreCase) || name.EndsWith("Key", StringComparison.OrdinalIgnoreCase) ||
                 name.EndsWith("Keys", StringComparison.OrdinalIgnoreCase)) && Store.IsKey(text))
            {
                return Kind.KeyRef;
            }
            if (UserFields.Any(u => u.Equals(name, StringComparison.OrdinalIgnoreCase)) && store.UserByUid(text) != null)
            {
                return Kind.User;
            }
            return Kind.Plain;
        }

        JToken Value(string name, JToken value, JToken scope, Kind kind, int depth)
        {
            if (value == null || value.Type == JTokenType.Null) return JValue.CreateNull();
            JArray template = scope as JArray;
            if (template != null)
            {
                JToken itemScope = template.Count > 0 ? template[0] : new JValue(1);
                IEnumerable<JToken> items = value is JArray ? value.Children() : new[] { value };
                return new JArray(items.Select(i => Value(name, i, itemScope, ItemKind(name, i, kind), depth)));
            }
            JObject sub = scope as JObject;
            switch (kind)
            {
                case Kind.KeyRef:
                    return sub == null ? value.DeepClone() : Pick(Store.KeyObject((string)value), sub);
                case Kind.User:
                    JObject user = UserObject((string)value);
                    return sub == null ? user["DisplayName"].DeepClone() : Object(user, sub, depth);
                case Kind.Reference:
                    string key = Store.KeyText(value);
                    if (sub == null) return key;
                    JObject target = store.Find(key);
                    JObject shaped = target == null || depth > 2
                        ? Pick(Store.KeyObject(key), sub)
                        : Record(Store.EntityOfType(Store.KeyType(key)), target, sub, depth + 1);
                    if (Query.Prop(sub, "Value") != null && Truthy(Query.Prop(sub, "Value")) && shaped["Value"] == null) shaped["Value"] = key;
                    return shaped;
            }
            if (sub == null)
            {
                return value.DeepClone();
            }
            if (value is JObject) return Object((JObject)value, sub, depth);
            if (value is JArray) return new JArray(value.Children().Select(i => Value(name, i, sub, ItemKind(name, i, kind), depth)));
            if (value.Type == JTokenType.String && Store.IsKey((string)value)) return Pick(Store.KeyObject((string)value), sub);
            return value.DeepClone();
        }

        Kind ItemKind(string name, JToken item, Kind outer)
        {
            if (outer == Kind.Reference && item.Type == JTokenType.String) return Kind.Reference;
            return KindOf(name, item);
        }

        /// <summary>Sub-fields of a stored object; a {"Value":key} object also offers ID, Number, EntityType.</summary>
        JObject Object(JObject obj, JObject sub, int depth)
        {
            JObject source = obj;
            string valueKey = obj["Value"] != null && obj["Value"].Type == JTokenType.String ? (string)obj["Value"] : null;
            if (valueKey != null && Store.IsKey(valueKey))
            {
                source = Store.KeyObject(valueKey);
                source.Merge(obj);
            }
            JObject result = new JObject();
            foreach (JProperty p in sub.Properties())
            {
                if (!Truthy(p.Value)) continue;
                JProperty stored = source.Property(p.Name) ?? source.Properties().FirstOrDefault(x => x.Name.Equals(p.Name, StringComparison.OrdinalIgnoreCase));
                string outName = stored != null ? stored.Name : p.Name;
                if (result.Property(outName) != null) continue;
                JToken value = stored == null ? null : stored.Value;
                result[outName] = Value(outName, value, p.Value, KindOf(outName, value), depth);
            }
            return result;
        }

        static JObject Pick(JObject keyObject, JObject sub)
        {
            JObject result = new JObject();
            foreach (JProperty p in sub.Properties())
            {
                if (!Truthy(p.Value)) continue;
                JProperty stored = keyObject.Properties().FirstOrDefault(x => x.Name.Equals(p.Name, StringComparison.OrdinalIgnoreCase));
                if (stored != null && result.Property(stored.Name) == null) result[stored.Name] = stored.Value.DeepClone();
            }
            return result;
        }

        public JObject UserObject(string uid)
        {
            JObject user = store.UserByUid(uid);
            if (user != null) return Store.UserView(user);
            return new JObject(new JProperty("Key", new JObject(new JProperty("UID", uid), new JProperty("Value", null))), new JProperty("DisplayName", uid));
        }
    }
}
