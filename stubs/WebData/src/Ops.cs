// Stand-in for the CRM Web Data server: the operations (Authenticate, <Entity>Create/Read/
// Update/Delete, field options and info, session calls, generic Read, PayloadExecute, uploads),
// each computed from the in-memory store and the request.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Newtonsoft.Json.Linq;

namespace WebData
{
    /// <summary>
    /// Answers each request from the in-memory store while holding store.Sync: Handle turns a
    /// thrown QueryException into a reply with Code -1, and Dispatch routes by operation name.
    /// Authenticate runs without a token, while every other operation first needs a known session.
    /// Entity operations are split into an entity prefix and an action suffix. Create and Update
    /// pass Data through Normalize, which turns key objects into text and option keys into
    /// Key/Value/DisplayValue, before stamping dates and users and keeping FullName and default
    /// addresses in step. Convert builds address-book entries and an opportunity from a lead by
    /// path rules, then marks the lead converted.
    /// </summary>
    public class Ops
    {
        readonly Store store;
        readonly Query query;
        readonly Shape shape;

        static readonly string[] Entities = { "AbEntry", "Address", "Lead", "Opportunity", "Case", "Note", "Document", "Custom", "CustomChild", "User", "Schema" };
        static readonly string[] Actions = { "GetFieldOptions", "GetFieldInfo", "Create", "Read", "Update", "Delete" };

        public Ops(Store store)
        {
            this.store = store;
            query = new Query(store);
            shape = new Shape(store);
        }

        public static JObject Error(string message)
        {
            return new JObject(
                new JProperty("Code", -1),
                new JProperty("Msg", new JArray(new JObject(new JProperty("Code", -1), new JProperty("Message", message)))));
        }

        static JObject Ok()
        {
            return new JObject(new JProperty("Code", 0), new JProperty("Msg", new JArray()));
        }

        static JObject Ok(string section, JToken data)
        {
            JObject reply = Ok();
            reply.Add(section, new JObject(new JProperty("Data", data)));
            return reply;
        }

        /// <summary>Runs one operation named by the SOAPAction on its JSON request.</summary>
        public JObject Handle(string op, JObject body)
        {
            lock (store.Sync)
            {
                try
                {
                    return Dispatch(op, body);
                }
                catch (QueryException e)
                {
                    return Error(e.Message);
                }
            }
        }

        JObject Dispatch(string op, JObject body)
        {
            if (op == "Authenticate") return Authenticate(body);
            Session session = store.SessionOf(Query.Prop(body, "Token"));
            if (session == null) return Error("Invalid token");
            switch (op)
            {
                case "TokenValid":
                    return Ok();
                case "GetSessionInfo":
                    return SessionInfo(session);
                case "Read":
                    return GenericRead(body);
                case "PayloadExecute":
                    return Convert(body, session);
            }
            string action = Actions.FirstOrDefault(a => op.EndsWith(a, StringComparison.Ordinal));
            string entity = action == null ? null : op.Substring(0, op.Length - action.Length);
            if (action == null || !Entities.Contains(entity)) return Error("Unsupported operation " + op);

            // LeadGetFieldOptions also travels through LeadRead under a "FieldOption" root.
            if (op == "LeadRead" && Query.Prop(body, "Lead") == null && Query.Prop(body, "FieldOption") is JObject)
            {
                return FieldOptionRead((JObject)Query.Prop(body, "FieldOption"));
            }
            JObject section = Query.Prop(body, entity) as JObject;
            if (entity == "User" && action == "Read") return UserRead(section, session);
            if (action == "GetFieldInfo") return FieldInfo(entity);
            if (section == null) return Error("The request has no " + entity + " section");
            switch (action)
            {
                case "Read":
                    return Read(entity, section);
                case "Create":
                    return Create(entity, section, session);
                case "Update":
                    return Update(entity, section, session);
                case "Delete":
                    return Delete(entity, section);
                default:
                    return FieldOptions(entity, section);
            }
        }

        // ---- session

        JObject Authenticate(JObject body)
        {
            string database = (string)Query.Prop(body, "Database");
            string uid = (string)Query.Prop(body, "UID");
            string password = (string)Query.Prop(body, "Password");
            bool knownDatabase = store.Databases.OfType<JObject>().Any(d => string.Equals((string)d["Database"], database, StringComparison.OrdinalIgnoreCase));
            JObject user = store.UserByUid(uid);
            if (!knownDatabase) return Error("Unknown database: " + database);
            if (user == null || (string)user["Password"] != password) return Error("Invalid user ID or password");
            string token = Guid.NewGuid().ToString("N");
            store.Sessions[token] = new Session { Token = token, Database = database, Uid = (string)user["UID"] };
            JObject reply = Ok();
            reply.Add("Data", new JObject(new JProperty("Token", token)));
            return reply;
        }

        JObject SessionInfo(Session session)
        {
            JObject db = store.Databases.OfType<JObject>().First(d => string.Equals((string)d["Database"], session.Database, StringComparison.OrdinalIgnoreCase));
            JObject user = store.UserByUid(session.Uid);
            JObject reply = Ok();
            reply.Add("Data", new JObject(
                new JProperty("AddressBook", new JObject(
                    new JProperty("Database", db["Database"]),
                    new JProperty("DisplayValue", db["DisplayValue"]),
                    new JProperty("UDBID", db["UDBID"]))),
                new JProperty("User", Store.UserView(user))));
            return reply;
        }

        JObject UserRead(JObject section, Session session)
        {
            JToken searchQuery = SearchQuery(section);
            IEnumerable<JObject> users = store.Users.OfType<JObject>().Select(Store.UserView);
            users = searchQuery == null
                ? users.Where(u => (string)u["Key"]["UID"] == session.Uid)
                : users.Where(u => query.Match(u, searchQuery)).ToList();
            return Ok("User", new JArray(users.Select(u => shape.Record("User", u, ScopeFields(section)))));
        }

        // ---- reads

        static JToken SearchQuery(JObject section)
        {
            JObject criteria = section == null ? null : Query.Prop(section, "Criteria") as JObject;
            if (criteria == null) return null;
            JToken q1 = Query.Prop(criteria, "SearchQuery");
            JToken q2 = Query.Prop(criteria, "SearchQuery2");
            if (q1 is JValue && q1.Type == JTokenType.String && string.IsNullOrWhiteSpace((string)q1)) q1 = null;
            if (q1 != null && q2 != null) return new JObject(new JProperty("$AND", new JArray(q1, q2)));
            return q1 ?? q2;
        }

        static JObject ScopeFields(JObject section)
        {
            JObject scope = section == null ? null : Query.Prop(section, "Scope") as JObject;
            return scope == null ? null : Query.Prop(scope, "Fields") as JObject;
        }

        JObject Read(string entity, JObject section)
        {
            List<JObject> table = store.Table(entity);
            JToken searchQuery = SearchQuery(section);
            IEnumerable<JObject> found = table.Where(r => query.Match(r, searchQuery)).ToList();
            found = query.Order(found, Query.Prop(section, "Order"));
            JObject criteria = Query.Prop(section, "Criteria") as JObject;
            int? top = criteria == null ? null : criteria.Value<int?>("Top");
            if (top.HasValue && top.Value > 0) found = found.Take(top.Value);
            JObject fields = ScopeFields(section);
            return Ok(entity, new JArray(found.Select(r => shape.Record(entity, r, fields))));
        }

        /// <summary>The untyped Read: one reply section per list root (FieldMapping, $METADATA, ...).</summary>
        JObject GenericRead(JObject body)
        {
            JObject reply = Ok();
            foreach (JProperty p in body.Properties())
            {
                string entity = Store.KeyedEntities.Concat(Store.ListEntities).FirstOrDefault(e => e.Equals(p.Name, StringComparison.OrdinalIgnoreCase));
                if (entity == null || !(p.Value is JObject)) continue;
                JObject part = Read(entity, (JObject)p.Value);
                reply.Add(entity, part[entity]);
            }
            if (reply.Count == 2) return Error("The request names nothing to read");
            return reply;
        }

        // ---- field options and info

        JArray OptionItems(JArray options, JToken template)
        {
            JObject sub = template is JArray ? ((JArray)template).FirstOrDefault() as JObject : template as JObject;
            return new JArray(options.OfType<JObject>().Select(o =>
            {
                JObject item = (JObject)o.DeepClone();
                if (item["DisplayValue"] == null) item["DisplayValue"] = item["Value"];
                if (sub == null) return new JObject(new JProperty("Key", item["Key"]), new JProperty("Value", item["Value"]));
                JObject picked = new JObject();
                foreach (JProperty p in sub.Properties().Where(x => Shape.Truthy(x.Value)))
                {
                    JToken v = Query.Prop(item, p.Name);
                    if (v != null) picked[p.Name] = v;
                }
                return picked;
            }));
        }

        JObject FieldOptions(string entity, JObject section)
        {
            JObject options = Query.Prop(store.FieldOptions, entity) as JObject;
            if (options == null) return Error("No field options for " + entity);
            Dictionary<string, JToken> asked = new Dictionary<string, JToken>(StringComparer.OrdinalIgnoreCase);
            foreach (JObject part in new[] { Query.Prop(section, "Options"), ScopeFields(section), Query.Prop(section, "Data"), Query.Prop(section, "Fields") }.OfType<JObject>())
            {
                foreach (JProperty p in part.Properties())
                {
                    if (Query.Prop(options, p.Name) != null && Shape.Truthy(p.Value)) asked[p.Name] = p.Value;
                }
            }
            JObject data = new JObject();
            foreach (JProperty p in options.Properties())
            {
                JToken template;
                if (asked.Count > 0 && !asked.TryGetValue(p.Name, out template)) continue;
                asked.TryGetValue(p.Name, out template);
                data[p.Name] = OptionItems((JArray)p.Value, template);
            }
            return Ok(entity, data);
        }

        /// <summary>LeadCreate's option request: {"Scope":{"Fields":{"Lead":{"Status":[{...}]}}}}.</summary>
        JObject FieldOptionRead(JObject fieldOption)
        {
            JObject fields = ScopeFields(fieldOption);
            JObject result = new JObject();
            foreach (JProperty entityPart in (fields ?? new JObject()).Properties())
            {
                JObject options = Query.Prop(store.FieldOptions, entityPart.Name) as JObject;
                JObject asked = entityPart.Value as JObject;
                if (options == null || asked == null) return Error("No field options for " + entityPart.Name);
                JObject data = new JObject();
                foreach (JProperty p in asked.Properties())
                {
                    JArray items = Query.Prop(options, p.Name) as JArray;
                    if (items == null) return Error("No field options for " + entityPart.Name + "." + p.Name);
                    data[p.Name] = OptionItems(items, p.Value);
                }
                result[entityPart.Name] = data;
            }
            return Ok("FieldOption", result);
        }

        JObject FieldInfo(string entity)
        {
            JObject info = Query.Prop(store.FieldInfo, entity) as JObject;
            if (info == null) return Error("No field info for " + entity);
            return Ok(entity, info.DeepClone());
        }

        // ---- writes

        /// <summary>The reply form of a written record: Key as text, or as an object when the request sent one.</summary>
        JObject Written(string entity, JObject rec, bool keyAsObject)
        {
            JObject full = shape.Full(entity, rec);
            if (keyAsObject) full["Key"] = Store.KeyObject((string)rec["Key"]);
            return full;
        }

        JObject Create(string entity, JObject section, Session session)
        {
            JObject data = Query.Prop(section, "Data") as JObject;
            if (data == null) return Error("Create needs a Data object");
            JObject rec = CreateRecord(entity, data, session);
            return Ok(entity, Written(entity, rec, data["Key"] is JObject));
        }

        JObject CreateRecord(string entity, JObject data, Session session)
        {
            JObject incoming = Normalize(entity, (JObject)data.DeepClone());
            string type = entity;
            if (entity == "AbEntry")
            {
                type = AbEntryType(incoming);
                incoming["Type"] = type;
            }
            JObject address = entity == "AbEntry" ? Query.Prop(incoming, "Address") as JObject : null;
            if (address != null) incoming.Remove(incoming.Properties().First(p => p.Name.Equals("Address", StringComparison.OrdinalIgnoreCase)).Name);
            JObject rec = new JObject(new JProperty("Key", store.NewKey(type)));
            foreach (JProperty p in incoming.Properties().Where(p => !p.Name.Equals("Key", StringComparison.OrdinalIgnoreCase)))
            {
                rec[p.Name] = p.Value;
            }
            string now = Store.Now();
            if (rec["CreationDate"] == null) rec["CreationDate"] = now;
            rec["LastModifyDate"] = now;
            if (rec["Creator"] == null || rec["Creator"].Type == JTokenType.Null) rec["Creator"] = session.Uid;
            if (entity == "Note" || entity == "Document")
            {
                if (rec["DateTime"] == null || rec["DateTime"].Type == JTokenType.Null) rec["DateTime"] = now;
                if (rec["SecAccess"] == null || rec["SecAccess"].Type == JTokenType.Null)
                {
                    rec["SecAccess"] = new JObject(
                        new JProperty("Read", new JObject(new JProperty("Key", "1"), new JProperty("DisplayValue", "Public"))),
                        new JProperty("Write", new JObject(new JProperty("Key", "1"), new JProperty("DisplayValue", "Public"))));
                }
            }
            if (entity == "Document" && rec["Name"] == null) rec["Name"] = "Document";
            if (entity == "AbEntry" && rec["Category"] == null) rec["Category"] = new JArray();
            FillNames(entity, rec, incoming);
            store.Add(entity, rec);
            if (address != null) SaveAddress((string)rec["Key"], address);
            if (entity == "Address" && rec.Value<bool?>("Default") == true) SetDefaultAddress(rec);
            return rec;
        }

        JObject Update(string entity, JObject section, Session session)
        {
            JObject data = Query.Prop(section, "Data") as JObject;
            if (data == null) return Error("Update needs a Data object");
            string key = Store.KeyText(Query.Prop(data, "Key"));
            JObject rec = store.Find(key);
            if (rec == null || !store.Table(entity).Contains(rec)) return Error(entity + " " + key + " does not exist");
            JObject incoming = Normalize(entity, (JObject)data.DeepClone());
            foreach (JProperty p in incoming.Properties().Where(p => !p.Name.Equals("Key", StringComparison.OrdinalIgnoreCase)))
            {
                if (entity == "AbEntry" && p.Name.Equals("Address", StringComparison.OrdinalIgnoreCase) && p.Value is JObject)
                {
                    SaveAddress(key, (JObject)p.Value);
                    continue;
                }
                JProperty existing = rec.Properties().FirstOrDefault(x => x.Name.Equals(p.Name, StringComparison.OrdinalIgnoreCase));
                if (existing != null) existing.Value = p.Value;
                else rec[p.Name] = p.Value;
            }
            rec["LastModifyDate"] = Store.Now();
            rec["ModifiedBy"] = session.Uid;
            FillNames(entity, rec, incoming);
            if (entity == "Address" && rec.Value<bool?>("Default") == true) SetDefaultAddress(rec);
            return Ok(entity, Written(entity, rec, Query.Prop(data, "Key") is JObject));
        }

        JObject Delete(string entity, JObject section)
        {
            JObject data = Query.Prop(section, "Data") as JObject;
            string key = Store.KeyText(data == null ? null : Query.Prop(data, "Key"));
            JObject rec = store.Find(key);
            if (rec == null || !store.Table(entity).Contains(rec)) return Error(entity + " " + key + " does not exist");
            store.Remove(entity, rec);
            if (entity == "AbEntry")
            {
                foreach (JObject a in store.AddressesOf(key)) store.Remove("Address", a);
            }
            return Ok();
        }

        static string AbEntryType(JObject data)
        {
            string type = (string)Query.Prop(data, "Type");
            string known = Store.AbEntryTypes.FirstOrDefault(t => t.Equals(type, StringComparison.OrdinalIgnoreCase));
            if (known != null) return known;
            if (Store.KeyText(Query.Prop(data, "ParentKey")) != null) return "Contact";
            bool hasPerson = !string.IsNullOrEmpty((string)Query.Prop(data, "FirstName")) || !string.IsNullOrEmpty((string)Query.Prop(data, "LastName"));
            return !hasPerson && !string.IsNullOrEmpty((string)Query.Prop(data, "CompanyName")) ? "Company" : "Individual";
        }

        /// <summary>Brings incoming Data fields to the stored form (key fields as text, options resolved).</summary>
        JObject Normalize(string entity, JObject data)
        {
            foreach (JProperty p in data.Properties().ToList())
            {
                if (p.Name.EndsWith("Key", StringComparison.OrdinalIgnoreCase) && !p.Name.Equals("Key", StringComparison.OrdinalIgnoreCase) && p.Value is JObject)
                {
                    p.Value = Store.KeyText(p.Value);
                }
            }
            if (entity == "Opportunity" || entity == "Case")
            {
                MoveReference(data, "AbEntry", "AbEntryKey");
                MoveReference(data, "Contact", "ContactKey");
                JToken parent = Query.Prop(data, "ParentKey");
                JToken abEntry = Query.Prop(data, "AbEntryKey");
                if (abEntry != null) data["ParentKey"] = abEntry.DeepClone();
                else if (parent != null) data["AbEntryKey"] = parent.DeepClone();
            }
            JToken partnerKeys = Query.Prop(data, "PartnerKeys");
            if (partnerKeys != null && partnerKeys.Type != JTokenType.Null)
            {
                IEnumerable<JToken> items = partnerKeys is JArray ? partnerKeys.Children() : new[] { partnerKeys };
                data[data.Properties().First(p => p.Name.Equals("PartnerKeys", StringComparison.OrdinalIgnoreCase)).Name] =
                    new JArray(items.Select(Store.KeyText).Where(k => k != null).Select(k => new JObject(new JProperty("Value", k))));
            }
            if (entity == "AbEntry")
            {
                string partner = Store.KeyText(Query.Prop(data, "Partner"));
                if (partner != null && Store.IsKey(partner) && Query.Prop(data, "PartnerKey") == null) data["PartnerKey"] = partner;
            }
            JObject options = Query.Prop(store.FieldOptions, entity) as JObject;
            if (options != null)
            {
                foreach (JProperty p in data.Properties().ToList())
                {
                    JArray items = Query.Prop(options, p.Name) as JArray;
                    if (items == null || p.Value is JArray || p.Value.Type == JTokenType.Null) continue;
                    if (p.Value is JObject && (p.Value["Key"] == null || p.Value["DisplayValue"] != null)) continue;
                    string wanted = Query.Text(p.Value is JObject ? p.Value["Key"] : p.Value);
                    JObject option = items.OfType<JObject>().FirstOrDefault(o => Query.Text(o["Key"]) == wanted);
                    if (option != null)
                    {
                        p.Value = new JObject(new JProperty("Key", option["Key"]), new JProperty("Value", option["Value"]), new JProperty("DisplayValue", option["Value"]));
                    }
                }
            }
            return data;
        }

        static void MoveReference(JObject data, string from, string to)
        {
            JProperty p = data.Properties().FirstOrDefault(x => x.Name.Equals(from, StringComparison.OrdinalIgnoreCase));
            if (p == null) return;
            p.Remove();
            data[to] = Store.KeyText(p.Value);
        }

        /// <summary>Keeps FullName in step with the name fields that were written.</summary>
        static void FillNames(string entity, JObject rec, JObject incoming)
        {
            if (entity != "AbEntry" && entity != "Lead") return;
            if (Query.Prop(incoming, "FullName") != null) return;
            string[] nameFields = { "FirstName", "LastName", "CompanyName" };
            if (!nameFields.Any(f => Query.Prop(incoming, f) != null) && rec["FullName"] != null) return;
            string first = (string)Query.Prop(rec, "FirstName");
            string last = (string)Query.Prop(rec, "LastName");
            string full = string.Join(" ", new[] { first, last }.Where(s => !string.IsNullOrEmpty(s)));
            if ((string)Query.Prop(rec, "Type") == "Company" || full.Length == 0) full = (string)Query.Prop(rec, "CompanyName") ?? full;
            rec["FullName"] = full;
        }

        void SaveAddress(string ownerKey, JObject address)
        {
            JObject existing = store.AddressesOf(ownerKey).FirstOrDefault(a => a.Value<bool?>("Default") == true);
            if (existing != null)
            {
                foreach (JProperty p in address.Properties().Where(p => !p.Name.Equals("Key", StringComparison.OrdinalIgnoreCase) && !p.Name.Equals("ParentKey", StringComparison.OrdinalIgnoreCase)))
                {
                    existing[p.Name] = p.Value.DeepClone();
                }
                return;
            }
            JObject rec = new JObject(new JProperty("Key", store.NewKey("Address")), new JProperty("ParentKey", ownerKey), new JProperty("Default", true));
            foreach (JProperty p in address.Properties().Where(p => !p.Name.Equals("Key", StringComparison.OrdinalIgnoreCase) &&
                                                                     !p.Name.Equals("ParentKey", StringComparison.OrdinalIgnoreCase) &&
                                                                     !p.Name.Equals("Default", StringComparison.OrdinalIgnoreCase)))
            {
                rec[p.Name] = p.Value.DeepClone();
            }
            store.Add("Address", rec);
        }

        void SetDefaultAddress(JObject address)
        {
            string owner = Store.KeyText(address["ParentKey"]);
            foreach (JObject other in store.AddressesOf(owner).Where(a => a != address)) other["Default"] = false;
        }

        // ---- files

        /// <summary>UploadFile: stores the bytes as the document's content.</summary>
        public bool Upload(string token, string key, string fileName, byte[] bytes)
        {
            lock (store.Sync)
            {
                if (store.SessionOf(new JValue(token)) == null) return false;
                JObject doc = store.Find(key);
                if (doc == null || !store.Table("Document").Contains(doc)) return false;
                store.Files[key] = bytes ?? new byte[0];
                string ext = System.IO.Path.GetExtension(fileName ?? "").TrimStart('.');
                if (ext.Length > 0) doc["Ext"] = ext;
                doc["LastModifyDate"] = Store.Now();
                return true;
            }
        }

        /// <summary>download.aspx: the document's bytes, or its name as text when it has none; null when unknown.</summary>
        public byte[] Download(string token, string key, out string error)
        {
            lock (store.Sync)
            {
                error = null;
                if (store.SessionOf(new JValue(token)) == null)
                {
                    error = "Invalid token";
                    return null;
                }
                JObject doc = store.Find(key);
                if (doc == null || !store.Table("Document").Contains(doc))
                {
                    error = "Document " + key + " does not exist";
                    return null;
                }
                byte[] bytes;
                if (store.Files.TryGetValue(key, out bytes) && bytes.Length > 0) return bytes;
                string name = (string)doc["Name"];
                return Encoding.UTF8.GetBytes(string.IsNullOrEmpty(name) ? "Document" : name);
            }
        }

        // ---- lead conversion (PayloadExecute)

        /// <summary>
        /// {"Payload":{"Data":{"Source","Target","Rules"},"Options"}}: creates (or reuses) the
        /// Company/Individual/Contact/Opportunity that Target names, copying the lead's fields by
        /// the Rules ({"Source":"/Lead/F","Destination":"/AbEntry/G"}).
        /// </summary>
        JObject Convert(JObject body, Session session)
        {
            JObject payload = Query.Prop(body, "Payload") as JObject;
            JObject data = payload == null ? null : Query.Prop(payload, "Data") as JObject;
            if (data == null) return Error("PayloadExecute needs Payload.Data");
            string leadKey = FindKey(Query.Prop(data, "Source"), "Lead");
            JObject lead = store.Find(leadKey);
            if (lead == null || !store.Table("Lead").Contains(lead)) return Error("The source lead does not exist");
            JObject target = Query.Prop(data, "Target") as JObject ?? new JObject();
            JObject rules = Query.Prop(data, "Rules") as JObject ?? new JObject();
            JObject options = Query.Prop(payload, "Options") as JObject ?? new JObject();
            if (target["Code"] != null) return Error((string)target["Msg"] ?? "Invalid target");

            JObject result = new JObject(new JProperty("Lead", new JObject(new JProperty("Key", leadKey))));
            string primary = null, contactKey = null, opportunityKey = null;
            foreach (string type in new[] { "Company", "Individual", "Contact" })
            {
                JObject part = Query.Prop(target, type) as JObject;
                if (part == null) continue;
                string key = Store.KeyText(Query.Prop(part, "Key"));
                if (key != null)
                {
                    if (store.Find(key) == null) return Error(type + " " + key + " does not exist");
                }
                else
                {
                    JObject entry = new JObject(new JProperty("Type", type));
                    ApplyRules(lead, entry, Query.Prop(rules, type) as JArray, "AbEntry");
                    string partner = Store.KeyText(Query.Prop(part, "PartnerKey"));
                    if (partner != null) entry["PartnerKey"] = partner;
                    if (type == "Company" && entry["CompanyName"] == null) entry["CompanyName"] = lead["CompanyName"];
                    if (type != "Company")
                    {
                        if (entry["FirstName"] == null) entry["FirstName"] = lead["FirstName"];
                        if (entry["LastName"] == null) entry["LastName"] = lead["LastName"];
                    }
                    if (type == "Contact")
                    {
                        string parent = Store.KeyText(Query.Prop(part, "ParentKey")) ?? primary;
                        if (parent == null) return Error("A new contact needs a company or individual");
                        entry["ParentKey"] = parent;
                    }
                    key = (string)CreateRecord("AbEntry", entry, session)["Key"];
                }
                result[type] = new JObject(new JProperty("Key", key));
                if (type == "Contact") contactKey = key;
                else if (primary == null) primary = key;
            }
            JObject oppPart = Query.Prop(target, "Opportunity") as JObject;
            if (oppPart != null)
            {
                JObject opp = new JObject();
                ApplyRules(lead, opp, Query.Prop(rules, "Opportunity") as JArray, "Opportunity");
                if (opp["Objective"] == null) opp["Objective"] = "Opportunity from lead " + (string)lead["FullName"];
                opp["AbEntryKey"] = primary ?? store.ParentOf(contactKey);
                opp["ContactKey"] = contactKey;
                opp["PartnerKeys"] = Query.Prop(oppPart, "PartnerKeys")?.DeepClone() ?? new JArray();
                opportunityKey = (string)CreateRecord("Opportunity", opp, session)["Key"];
                result["Opportunity"] = new JObject(new JProperty("Key", opportunityKey));
            }
            string newParent = contactKey ?? primary;
            if (newParent != null)
            {
                if (Shape.Truthy(Query.Prop(options, "CopyNotes"))) CopyChildren("Note", leadKey, newParent);
                if (Shape.Truthy(Query.Prop(options, "CopyDocuments"))) CopyChildren("Document", leadKey, newParent);
            }
            lead["AbEntryKey"] = newParent;
            if (opportunityKey != null) lead["OpportunityKey"] = opportunityKey;
            JArray statuses = Query.Prop(Query.Prop(store.FieldOptions, "Lead") as JObject ?? new JObject(), "Status") as JArray;
            JObject converted = statuses == null ? null : statuses.OfType<JObject>().FirstOrDefault(o => (string)o["Value"] == "Converted");
            if (converted != null) lead["Status"] = new JObject(new JProperty("Key", converted["Key"]), new JProperty("Value", converted["Value"]), new JProperty("DisplayValue", converted["Value"]));
            lead["LastModifyDate"] = Store.Now();
            lead["ModifiedBy"] = session.Uid;

            JObject reply = Ok();
            reply.Add("Payload", new JObject(new JProperty("Data", result)));
            return reply;
        }

        string FindKey(JToken token, string type)
        {
            if (token == null) return null;
            if (token.Type == JTokenType.String)
            {
                string text = (string)token;
                return Store.KeyType(text) == type ? text : null;
            }
            foreach (JToken child in token.Children())
            {
                string found = FindKey(child is JProperty ? ((JProperty)child).Value : child, type);
                if (found != null) return found;
            }
            return null;
        }

        void ApplyRules(JObject lead, JObject entry, JArray rules, string entity)
        {
            if (rules == null) return;
            foreach (JObject rule in rules.OfType<JObject>())
            {
                JToken value = GetPath(lead, (string)rule["Source"]);
                if (value == null || value.Type == JTokenType.Null) continue;
                SetPath(entry, (string)rule["Destination"], value.DeepClone(), entity);
            }
            JObject email = entry["Email1"] as JObject;
            if (entity == "AbEntry" && entry["Email"] == null && email != null && email["Address"] != null) entry["Email"] = email["Address"];
        }

        /// <summary>"/Entity/rest" -> the field names along rest; "Udf/$TYPEID(n)" becomes "Udf/$TAG(name)".</summary>
        List<string> PathFields(string path, string entity)
        {
            string rest = (path ?? "").TrimStart('/');
            int slash = rest.IndexOf('/');
            string pathEntity = slash < 0 ? "" : rest.Substring(0, slash);
            rest = slash < 0 ? rest : rest.Substring(slash + 1);
            if (rest.StartsWith("Udf/", StringComparison.OrdinalIgnoreCase))
            {
                if (rest.IndexOf("$TYPEID(", StringComparison.OrdinalIgnoreCase) >= 0)
                {
                    List<JObject> meta = store.Table("$METADATA").Concat(store.Table("Schema")).ToList();
                    JObject found = meta.FirstOrDefault(m => string.Equals((string)m["Key"], "/" + pathEntity + "/" + rest, StringComparison.OrdinalIgnoreCase))
                        ?? meta.FirstOrDefault(m => ((string)m["Key"] ?? "").EndsWith(rest, StringComparison.OrdinalIgnoreCase));
                    if (found != null) return new List<string> { "Udf/$TAG(" + (string)found["Name"] + ")" };
                }
                return new List<string> { rest };
            }
            return rest.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries).ToList();
        }

        JToken GetPath(JObject rec, string path)
        {
            JToken current = rec;
            foreach (string field in PathFields(path, "Lead"))
            {
                JObject obj = current as JObject;
                if (obj == null) return null;
                current = Query.Prop(obj, field);
            }
            return current;
        }

        void SetPath(JObject rec, string path, JToken value, string entity)
        {
            List<string> fields = PathFields(path, entity);
            JObject current = rec;
            for (int i = 0; i < fields.Count - 1; i++)
            {
                JObject next = Query.Prop(current, fields[i]) as JObject;
                if (next == null)
                {
                    next = new JObject();
                    current[fields[i]] = next;
                }
                current = next;
            }
            if (fields.Count > 0) current[fields[fields.Count - 1]] = value;
        }

        void CopyChildren(string entity, string fromParent, string toParent)
        {
            foreach (JObject child in store.Table(entity).Where(r => Store.KeyText(r["ParentKey"]) == fromParent).ToList())
            {
                JObject copy = (JObject)child.DeepClone();
                string oldKey = (string)copy["Key"];
                copy["Key"] = store.NewKey(entity);
                copy["ParentKey"] = toParent;
                store.Add(entity, copy);
                byte[] bytes;
                if (store.Files.TryGetValue(oldKey, out bytes)) store.Files[(string)copy["Key"]] = bytes;
            }
        }
    }
}
