using System;
using System.Configuration;
using System.Linq;
using Newtonsoft.Json.Linq;
using ObviLix;
using PortalAPI.Models.API;

namespace PortalAPI.Utilities
{
    /// <summary>
    /// What a partner may see and change. A partner (the token's PortalUserAbEntryKey, a contact)
    /// sees itself, its company (its ParentKey) and its co-workers (the entries whose ParentKey is
    /// that company), and every entry whose partner (PartnerKey, or a type-23 link of the entry
    /// or of its company) is one of those. Notes hang on a parent that must be visible; only
    /// Public notes or the service user's own may be changed.
    /// </summary>
    public static class VisibilityRulesHelper
    {
        /// <summary>
        /// Whether the entry targetKey is visible to the partner userKey.
        /// </summary>
        public static bool IsAbEntryAccessible(string userKey, string targetKey, MaxWebDataClient client)
        {
            return IsAbEntryAccessible(GetRelatedAndValidatedAbEntriesKey(userKey, null, client), targetKey, client);
        }

        /// <summary>
        /// Whether the entry targetKey is visible to the partner whose related keys are given.
        /// </summary>
        private static bool IsAbEntryAccessible(JArray related, string targetKey, MaxWebDataClient client)
        {
            string target = AbEntryKeysEqualityChecker.KeyText(targetKey);
            if (string.IsNullOrEmpty(target) || related.Count == 0)
            {
                return false;
            }
            if (related.Any(key => AbEntryKeysEqualityChecker.EqualAbEntryKeys(key, target)))
            {
                return true;
            }

            // Otherwise the target's partner (or, as in AbEntryRead's list query, its company's
            // partner) must be one of the related entries.
            JObject partnerOfTarget = new JObject(
                new JProperty("$OR", new JArray(
                    new JObject(new JProperty("PartnerKey", new JObject(new JProperty("$IN", related)))),
                    new JObject(new JProperty("$HASLINK", new JObject(
                        new JProperty("Type", 23),
                        new JProperty("Key", new JObject(new JProperty("$IN", related))),
                        new JProperty("OrRelated", true)))))));
            return Read("AbEntry", target, partnerOfTarget, new JObject(new JProperty("Key", 1)), client) != null;
        }

        /// <summary>
        /// The keys (strings) of the partner itself, its company and its co-workers, added to
        /// collected (a new array when null). Empty when the partner's entry cannot be read.
        /// </summary>
        public static JArray GetRelatedAndValidatedAbEntriesKey(string key, JArray collected, MaxWebDataClient client)
        {
            JArray keys = collected ?? new JArray();
            JObject self = Read("AbEntry", AbEntryKeysEqualityChecker.KeyText(key), null,
                new JObject(new JProperty("Key", 1), new JProperty("ParentKey", 1)), client);
            if (self == null || self.Value<int>("Code") != 0)
            {
                return keys;
            }
            AddKey(keys, key);

            string company = AbEntryKeysEqualityChecker.KeyText(self["AbEntry"]["Data"][0]["ParentKey"]);
            if (!string.IsNullOrEmpty(company))
            {
                AddKey(keys, company);
                JObject coworkers = ReadAll("AbEntry",
                    new JObject(new JProperty("$EQ", new JObject(new JProperty("ParentKey", company)))),
                    new JObject(new JProperty("Key", 1)), client);
                if (coworkers.Value<int>("Code") == 0 && coworkers["AbEntry"]?["Data"] is JArray data)
                {
                    foreach (JToken coworker in data)
                    {
                        AddKey(keys, coworker["Key"]);
                    }
                }
            }
            return keys;
        }

        public static JObject GetAbEntry(string key, MaxWebDataClient client)
        {
            return Read("AbEntry", key, null, new JObject(
                new JProperty("Key", 1),
                new JProperty("ParentKey", 1),
                new JProperty("FullName", 1),
                new JProperty("Category", new JObject(new JProperty("Key", 1), new JProperty("Value", 1)))), client);
        }

        public static JObject GetNote(string key, MaxWebDataClient client)
        {
            return Read("Note", key, null, OwnershipFields(), client);
        }

        public static JObject GetDocument(string key, MaxWebDataClient client)
        {
            return Read("Document", key, null, OwnershipFields(), client);
        }

        public static JObject GetOpportunity(string key, MaxWebDataClient client)
        {
            return Read("Opportunity", key, null, new JObject(
                new JProperty("Key", 1),
                new JProperty("AbEntry", 1),
                new JProperty("ContactKey", 1),
                new JProperty("PartnerKeys", new JArray(new JObject(new JProperty("Value", 1))))), client);
        }

        public static JObject GetCase(string key, MaxWebDataClient client)
        {
            return Read("Case", key, null, new JObject(
                new JProperty("Key", 1),
                new JProperty("AbEntry", 1),
                new JProperty("ContactKey", 1)), client);
        }

        public static JObject GetCustom(string key, MaxWebDataClient client)
        {
            return Read("Custom", key, null, new JObject(
                new JProperty("Key", 1),
                new JProperty("ApplicationId", 1),
                new JProperty("Name", 1)), client);
        }

        /// <summary>
        /// Creates, reads or updates notes once every parent in parentKey (comma-separated for a
        /// read of several parents; for an update, the stored note's parent) is visible to the
        /// partner in the request's token. An update also needs a Public note or one created by
        /// the service user, and a new ParentKey in the update must be visible too. query is the
        /// Web Data request; existingNote is GetNote's reply (update only).
        /// </summary>
        public static JObject NoteServices(JObject request, MaxWebDataClient client, JObject query, string parentKey, string action, JObject existingNote)
        {
            JObject portalToken = JObject.Parse(EncryptionHelper.Decrypt(request["Token"].ToString(), EncryptionHelper.PassPhrase));
            string userKey = portalToken.Value<string>("PortalUserAbEntryKey");

            string parentText = (parentKey ?? "").Trim();
            var parents = (parentText.StartsWith("{") ? new[] { parentText } : parentText.Split(','))
                .Select(p => AbEntryKeysEqualityChecker.KeyText(p)).Where(p => !string.IsNullOrEmpty(p)).ToList();
            string newParentKey = AbEntryKeysEqualityChecker.KeyText(query["Note"]?["Data"]?["ParentKey"]);
            if (action == "Update" && !string.IsNullOrEmpty(newParentKey))
            {
                parents.Add(newParentKey);
            }
            JArray related = GetRelatedAndValidatedAbEntriesKey(userKey, null, client);
            if (parents.Count == 0 || !parents.All(p => IsParentAccessible(related, p, client)))
            {
                return JsonHelper.ErrorResponse("Access for Note " + action + " denied");
            }

            JObject reply;
            Response response;
            switch (action)
            {
                case "Create":
                    reply = client.NoteCreate(query);
                    if (reply.Value<int>("Code") != 0)
                    {
                        return JsonHelper.ErrorResponse(reply["Msg"][0].ToString());
                    }
                    response = new NoteCreateResponse { Code = 0, Msg = new[] { "Note created successfully" }, Data = new Data { NoteCreate = reply } };
                    break;

                case "Read":
                    reply = client.NoteRead(query);
                    if (reply.Value<int>("Code") != 0)
                    {
                        return JsonHelper.ErrorResponse(reply["Msg"][0].ToString());
                    }
                    // The query asks for DateTime DESC, so the list comes newest first.
                    response = new NoteReadResponse { Code = 0, Data = new Data { NoteRead = reply["Note"]["Data"].Children<JObject>().ToList() } };
                    break;

                case "Update":
                    JToken note = existingNote?["Note"]?["Data"]?[0];
                    string creator = note?["Creator"]?["DisplayName"]?.ToString();
                    string readAccess = note?["SecAccess"]?["Read"]?["DisplayValue"]?.ToString();
                    // The service user: the UID / ServiceUser settings, or the portal config's
                    // entry for the token's database (the user the Web Data session logs in as).
                    var configured = new PortalConfig.PortalConfigHelper().Read(portalToken.Value<string>("PortalDatabase"));
                    bool ownNote = !string.IsNullOrEmpty(creator)
                        && (creator.Equals(ConfigurationManager.AppSettings["UID"]) || creator.Equals(ConfigurationManager.AppSettings["ServiceUser"])
                            || (configured != null && configured.Count > 0 && creator.Equals(configured.First().Key)));
                    if (!ownNote && !"Public".Equals(readAccess))
                    {
                        return JsonHelper.ErrorResponse("Update Access Denied");
                    }
                    reply = client.NoteUpdate(query);
                    if (reply.Value<int>("Code") != 0)
                    {
                        return JsonHelper.ErrorResponse(reply["Msg"][0].ToString());
                    }
                    response = new NoteUpdateResponse { Code = 0, Msg = new[] { "Update Successful" }, Data = new Data { NoteUpdate = reply } };
                    break;

                default:
                    return JsonHelper.ErrorResponse("Unsupported note action: " + action);
            }
            return JsonHelper.ResponseJson(response);
        }

        /// <summary>
        /// A note's or document's parent is visible when it is a visible AbEntry; an opportunity or
        /// case whose AbEntry or ContactKey is visible (or, for an opportunity, whose PartnerKeys
        /// hold a related entry); or a lead whose PartnerKey is a related entry.
        /// </summary>
        public static bool IsParentAccessible(JArray related, string parentKey, MaxWebDataClient client)
        {
            string type;
            try
            {
                type = EncryptionHelper.Base64Decode(parentKey).Split('\t')[0];
            }
            catch (FormatException)
            {
                return false;
            }

            switch (type)
            {
                case "AbEntry":
                case "Company":
                case "Contact":
                case "Individual":
                    return IsAbEntryAccessible(related, parentKey, client);

                case "Opportunity":
                case "Case":
                    JObject record = type == "Case" ? GetCase(parentKey, client) : GetOpportunity(parentKey, client);
                    if (record == null || record.Value<int>("Code") != 0)
                    {
                        return false;
                    }
                    return IsRecordAccessible(related, record[type]["Data"][0], client);

                case "Lead":
                    return related.Count > 0 && Read("Lead", parentKey,
                        new JObject(new JProperty("PartnerKey", new JObject(new JProperty("$IN", related)))),
                        new JObject(new JProperty("Key", 1)), client) != null;

                default:
                    return false;
            }
        }

        /// <summary>
        /// An opportunity or case record is visible when its AbEntry or ContactKey is visible or
        /// its PartnerKeys hold a related entry.
        /// </summary>
        public static bool IsRecordAccessible(JArray related, JToken data, MaxWebDataClient client)
        {
            if (IsAbEntryAccessible(related, AbEntryKeysEqualityChecker.KeyText(data["AbEntry"]), client)
                || IsAbEntryAccessible(related, AbEntryKeysEqualityChecker.KeyText(data["ContactKey"]), client))
            {
                return true;
            }
            JArray partnerKeys = data["PartnerKeys"] as JArray;
            if (partnerKeys == null || partnerKeys.Count == 0)
            {
                return false;
            }
            return partnerKeys.Any(p => related.Any(r => AbEntryKeysEqualityChecker.EqualAbEntryKeys(p, r)));
        }

        /// <summary>
        /// Reads the record of entity with this key (and the extra condition, if any). Returns the
        /// reply {Code, Msg, entity:{Data:[record]}}, the reply as is when Code is not 0, and null
        /// when nothing matches.
        /// </summary>
        private static JObject Read(string entity, string key, JObject condition, JObject fields, MaxWebDataClient client)
        {
            string keyText = AbEntryKeysEqualityChecker.KeyText(key);
            if (string.IsNullOrEmpty(keyText))
            {
                return null;
            }
            JObject byKey = new JObject(new JProperty("$EQ", new JObject(new JProperty("Key", keyText))));
            JObject searchQuery = condition == null ? byKey : new JObject(new JProperty("$AND", new JArray(byKey, condition)));

            JObject reply = ReadAll(entity, searchQuery, fields, client);
            if (reply.Value<int>("Code") != 0)
            {
                return reply;
            }
            JArray data = reply[entity]?["Data"] as JArray;
            return data == null || data.Count == 0 ? null : reply;
        }

        private static JObject ReadAll(string entity, JObject searchQuery, JObject fields, MaxWebDataClient client)
        {
            JObject request = new JObject(new JProperty(entity, new JObject(
                new JProperty("Criteria", new JObject(new JProperty("SearchQuery", searchQuery))),
                new JProperty("Scope", new JObject(new JProperty("Fields", fields))))));
            return JObject.Parse(client.CRUDResponseText(request, entity, "Read"));
        }

        private static JObject OwnershipFields()
        {
            return new JObject(
                new JProperty("Key", 1),
                new JProperty("ParentKey", 1),
                new JProperty("Creator", new JObject(new JProperty("DisplayName", 1))),
                new JProperty("SecAccess", new JObject(new JProperty("Read", new JObject(new JProperty("DisplayValue", 1))))));
        }

        private static void AddKey(JArray keys, JToken key)
        {
            string text = AbEntryKeysEqualityChecker.KeyText(key);
            if (!string.IsNullOrEmpty(text) && !keys.Any(k => AbEntryKeysEqualityChecker.EqualAbEntryKeys(k, text)))
            {
                keys.Add(text);
            }
        }
    }
}
