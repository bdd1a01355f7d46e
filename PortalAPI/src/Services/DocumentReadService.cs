/*
 * Handles a partner's document read request. It decrypts the caller's access token, rejects every
 * portal category but partners, and sends the document search to the web data service using the
 * web data token carried inside that access token. When the criteria name parent keys through $OR
 * lines, each parent must pass the visibility check, and the first parent's decoded type picks a
 * fixed field scope. Otherwise the caller's own scope is used, with parent and read-access fields
 * forced in. On a successful search, only documents whose read access shows Public are returned;
 * errors and any exception come back through JsonHelper.ErrorResponse.
 */
using ObviLix;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using PortalAPI.Models.API;
using PortalAPI.Utilities;
using System;
using System.Configuration;
using System.Linq;

namespace PortalAPI.Services
{
    /// <summary>
    /// Stateless apart from serviceUser, so one instance serves one request at a time; all work
    /// happens in Post.
    /// </summary>
    public class DocumentReadService
    {
        /// <summary>
        /// Set during Post to the first key of the dictionary that PortalConfigHelper.Read returns
        /// for the token's database; left unchanged when that dictionary is null or empty.
        /// </summary>
        public string serviceUser;
        /// <summary>
        /// Expects a request with Token, CustomerAlias and Document.Criteria (and Document.Scope
        /// for the unfiltered path), and returns either an error object or the serialized Response
        /// holding the document read result.
        /// </summary>
        public JObject Post(JObject request)
        {
            
            // Reads the request as dynamic so the nested Document.Criteria.SearchQuery members can
            // be reached below without a model class; a missing member there throws and is caught
            // by the inner try.
            dynamic obj = JsonConvert.DeserializeObject<object>(request.ToString());
            string accessToken = obj.Token;
            string customerAlias = obj.CustomerAlias;
            Response res = null;
            // Declared outside the try so the client exists for every branch once created.
            MaxWebDataClient webDataClient = null;
            try
            {
                // The token is the encrypted JSON built at login; a bad or tampered token makes
                // Decrypt or Parse throw, which ends in the outer catch as an error response.
                string decryptedAccessToken = EncryptionHelper.Decrypt(accessToken, EncryptionHelper.PassPhrase);
                dynamic decryptedAccessTokenObj = JObject.Parse(decryptedAccessToken);
                string webDataToken = decryptedAccessTokenObj.WebDataToken;
                string abEntryKey = decryptedAccessTokenObj.PortalUserAbEntryKey;
                // Assigned from a dynamic JToken, so a non-numeric PortalCategoryKey throws here
                // and becomes an error response.
                int portalCategoryKey = decryptedAccessTokenObj.PortalCategoryKey;
                string databaseKey = decryptedAccessTokenObj.PortalDatabase;

                PortalConfig.PortalConfigHelper portalConfigHelper = new PortalConfig.PortalConfigHelper();
                System.Collections.Generic.Dictionary<string, string> databases = portalConfigHelper.Read(databaseKey);
                if (databases != null && databases.Count > 0)
                {
                    serviceUser = databases.FirstOrDefault().Key;
                }
                // Only category 11 passes; any other caller is refused before any web data call is
                // made.
                if (portalCategoryKey != 11)
                    return JsonHelper.ErrorResponse("Access Denied.  This method can only be accessed by Partners");

                String webDataUrl = ConfigurationManager.AppSettings["WebDataURL"];
                webDataClient = new MaxWebDataClient(webDataUrl);
                // Every later DocumentRead and visibility call runs with the caller's own web data
                // token, not a service account.
                webDataClient.token = webDataToken;

                // Stays empty when no parent keys are found, which routes the request to the
                // general path further down.
                JToken[] filterAbEntryKeys = new JToken[] { };
                try
                {
                    JArray allKeyFiltersLines = new JArray();
                    // A JObject indexer returns null for an absent key, so this is false when
                    // SearchQuery has no top-level $OR; a missing Document or Criteria throws
                    // instead and lands in the catch.
                    bool isSinglePortalKeyFiltered = obj.Document.Criteria.SearchQuery[@"$OR"] != null;
                    if (isSinglePortalKeyFiltered)
                    {
                        // Round-trips through JSON to turn the dynamic value into a JArray of
                        // filter lines.
                        allKeyFiltersLines = JsonConvert.DeserializeObject<JArray>(JsonConvert.SerializeObject(obj.Document.Criteria.SearchQuery[@"$OR"]));
                    }
                    else
                    {
                        var isMultiplePortalKeyFiltered = obj.Document.Criteria.SearchQuery[@"$AND"] != null;
                        // With $AND, only the $OR list of the first $AND element is taken; for
                        // example {"$AND":[{"$OR":[...]},{...}]} yields just the first element's
                        // lines.
                        if (isMultiplePortalKeyFiltered)
                            allKeyFiltersLines = JsonConvert.DeserializeObject<JArray>(JsonConvert.SerializeObject(obj.Document.Criteria.SearchQuery[@"$AND"][0][@"$OR"]));
                        else
                        {
                            return JsonHelper.ErrorResponse("Fail to get the parent key.");
                        }
                    }
                    // One slot per filter line. A line with no ParentKey leaves its slot null, and
                    // the All check below then refuses the whole request. For example, lines
                    // [{ParentKey:{$EQ:k1}}, {Name:{...}}] give [k1, null].
                    filterAbEntryKeys = new JToken[allKeyFiltersLines.Count()];
                    for (int i = 0; i < allKeyFiltersLines.Count(); i++)
                    {
                        if (allKeyFiltersLines[i]["ParentKey"] != null)
                            filterAbEntryKeys[i] = allKeyFiltersLines[i]["ParentKey"]["$EQ"];
                    }

                }
                catch (Exception)
                {
                    // Any parse failure here clears the keys, so the request falls through to the
                    // general path and relies on its per-document filtering.
                    filterAbEntryKeys = null;
                }


                // An empty $OR list also lands in the general path, because the array then has
                // length zero.
                if (filterAbEntryKeys != null && filterAbEntryKeys.Count() > 0)
                {
                    // Every filter line must name a parent the partner may see, not only the first.
                    JArray relatedAbEntryKeys = VisibilityRulesHelper.GetRelatedAndValidatedAbEntriesKey(abEntryKey, null, webDataClient);
                    // The related-key list is fetched once above and reused for every key; a
                    // single null or inaccessible key denies the whole read.
                    if (!filterAbEntryKeys.All(key => key != null && VisibilityRulesHelper.IsParentAccessible(relatedAbEntryKeys, key.ToString(), webDataClient)))
                    {
                        return JsonHelper.ErrorResponse("Access for Document Read denied");
                    }
                    // Only the first key decides the branch. Keys are base64 text, and the decoded
                    // form names the record type that the substring checks below look for.
                    string firstParentKey = filterAbEntryKeys[0].ToString();
                    string firstParentKeyDecoded = EncryptionHelper.Base64Decode(firstParentKey);
                    if (firstParentKeyDecoded.Contains("Opportunity") || firstParentKeyDecoded.Contains("Case"))
                    {
                        // The caller's criteria are forwarded as given, but the caller's Scope is
                        // ignored in this branch in favour of the fixed field list below.
                        JObject inputCriteria = JObject.Parse(JsonConvert.SerializeObject(obj.Document.Criteria));
                        // SecAccess.Read.DisplayValue must stay in this scope, since the Public
                        // filter after the call reads it from each document.
                        JObject scopeObject = new JObject(
                                    new JProperty("Fields",
                                        new JObject(
                                            new JProperty("Key", new JObject(
                                                new JProperty("Value", 1),
                                                new JProperty("ID", 1))),
                                            new JProperty("Name", 1),
                                            new JProperty("Category", 1),
                                            new JProperty("Description", 1),
                                            new JProperty("Ext", 1),
                                            new JProperty("Type", 1),
                                            new JProperty("DownLoadUrl", 1),
                                            new JProperty("DateTime", 1),
                                            new JProperty("ParentKey", new JObject(
                                                new JProperty("Value", 1),
                                                new JProperty("ID", 1),
                                                new JProperty("Number", 1))),
                                            new JProperty("Creator", new JObject(
                                                new JProperty("DisplayName", 1))),
                                            new JProperty("SecAccess", new JObject(
                                                new JProperty("Read", new JObject(
                                                    new JProperty("DisplayValue", 1))))))));
                        // The same request shape (Criteria, Scope and a searcher driver name under
                        // Configuration) is sent by every path in this method.
                        JObject fullObject = new JObject(
                            new JProperty("Document", new JObject(
                                new JProperty("Criteria", inputCriteria),
                                new JProperty("Scope", scopeObject))),
                            new JProperty("Configuration", new JObject(
                                new JProperty("Drivers", new JObject(
                                    new JProperty("Model.Access.IDocumentSearcher", "Valraria.Model.Access.Sql.DocumentSearcher")))))
                            );
                        JObject documentReadResult = webDataClient.DocumentRead(fullObject.ToString());
                        // A non-zero Code ends the request with the service's first message; Msg
                        // must then hold at least one entry.
                        if ((int)documentReadResult["Code"] != 0)
                        {
                            return JsonHelper.ErrorResponse(documentReadResult["Msg"][0].ToString());
                        }
                        JArray documents = new JArray();
                        // Re-parsed from its string form so it can be walked as a JArray of
                        // JObject documents.
                        JArray documentsWithRead = JArray.Parse(documentReadResult["Document"]["Data"].ToString());
                        foreach (JObject document in documentsWithRead)
                        {
                            // Exact, case-sensitive match: a DisplayValue of "public" or "Public "
                            // is dropped.
                            if (document["SecAccess"]["Read"]["DisplayValue"].ToString().Equals("Public"))
                                documents.Add(document);
                        }
                        // Rebuilt so that Data holds only the kept documents while the service's
                        // Msg is carried over; every other field of the service result is dropped.
                        JObject docReadResult = new JObject(
                            new JProperty("Code", 0),
                            new JProperty("Msg", documentReadResult["Msg"]),
                            new JProperty("Document", new JObject(
                                new JProperty("Data", documents))));
                        res = new Response
                        {
                            Code = 0,
                            Data = new Data
                            {
                                DocumentRead = docReadResult
                            }
                        };
                    }
                    else if (firstParentKeyDecoded.Contains("AbEntry") || firstParentKeyDecoded.Contains("Company") || firstParentKeyDecoded.Contains("Contact") || firstParentKeyDecoded.Contains("Individual"))
                    {
                        // An extra check on the first parent only, on top of the All check above;
                        // if it fails, the read is refused rather than narrowed.
                        if (VisibilityRulesHelper.IsAbEntryAccessible(abEntryKey, firstParentKey, webDataClient))
                        {
                            JObject inputCriteria = JObject.Parse(JsonConvert.SerializeObject(obj.Document.Criteria));
                            // Same as the Opportunity/Case scope except that ParentKey has no
                            // Number field.
                            JObject scopeObject = new JObject(
                                        new JProperty("Fields",
                                            new JObject(
                                                new JProperty("Key", new JObject(
                                                    new JProperty("Value", 1),
                                                    new JProperty("ID", 1))),
                                                new JProperty("Name", 1),
                                                new JProperty("Category", 1),
                                                new JProperty("Description", 1),
                                                new JProperty("Ext", 1),
                                                new JProperty("Type", 1),
                                                new JProperty("DownLoadUrl", 1),
                                                new JProperty("DateTime", 1),
                                                new JProperty("ParentKey", new JObject(
                                                    new JProperty("Value", 1),
                                                    new JProperty("ID", 1))),
                                                new JProperty("Creator", new JObject(
                                                    new JProperty("DisplayName", 1))),
                                                new JProperty("SecAccess", new JObject(
                                                    new JProperty("Read", new JObject(
                                                        new JProperty("DisplayValue", 1))))))));
                            JObject fullObject = new JObject(
                                new JProperty("Document", new JObject(
                                    new JProperty("Criteria", inputCriteria),
                                    new JProperty("Scope", scopeObject))),
                                new JProperty("Configuration", new JObject(
                                    new JProperty("Drivers", new JObject(
                                        new JProperty("Model.Access.IDocumentSearcher", "Valraria.Model.Access.Sql.DocumentSearcher")))))
                                );
                            JObject documentReadResult = webDataClient.DocumentRead(fullObject.ToString());
                            if ((int)documentReadResult["Code"] != 0)
                            {
                                return JsonHelper.ErrorResponse(documentReadResult["Msg"][0].ToString());
                            }
                            JArray documents = new JArray();
                            JArray documentsWithRead = JArray.Parse(documentReadResult["Document"]["Data"].ToString());
                            foreach (JObject document in documentsWithRead)
                            {
                                if (document["SecAccess"]["Read"]["DisplayValue"].ToString().Equals("Public"))
                                {
                                    documents.Add(document);
                                }
                            }
                            JObject docReadResult = new JObject(
                                new JProperty("Code", 0),
                                new JProperty("Msg", documentReadResult["Msg"]),
                                new JProperty("Document", new JObject(
                                    new JProperty("Data", documents))));
                            res = new Response
                            {
                                Code = 0,
                                Data = new Data
                                {
                                    DocumentRead = docReadResult
                                }
                            };
                        }
                        else
                        {
                            // Reached only when all keys passed the related-entry check but the
                            // first key fails IsAbEntryAccessible.
                            return JsonHelper.ErrorResponse("Access for Document Read denied");
                        }
                    }
                    else if (firstParentKeyDecoded.Contains("Lead"))
                    {
                        // Lead parents get no check beyond the All check above; the scope matches
                        // the Opportunity/Case one.
                        JObject inputCriteria = JObject.Parse(JsonConvert.SerializeObject(obj.Document.Criteria));
                        JObject scopeObject = new JObject(
                                    new JProperty("Fields",
                                        new JObject(
                                            new JProperty("Key", new JObject(
                                                new JProperty("Value", 1),
                                                new JProperty("ID", 1))),
                                            new JProperty("Name", 1),
                                            new JProperty("Category", 1),
                                            new JProperty("Description", 1),
                                            new JProperty("Ext", 1),
                                            new JProperty("Type", 1),
                                            new JProperty("DownLoadUrl", 1),
                                            new JProperty("DateTime", 1),
                                            new JProperty("ParentKey", new JObject(
                                                new JProperty("Value", 1),
                                                new JProperty("ID", 1),
                                                new JProperty("Number", 1))),
                                            new JProperty("Creator", new JObject(
                                                new JProperty("DisplayName", 1))),
                                            new JProperty("SecAccess", new JObject(
                                                new JProperty("Read", new JObject(
                                                    new JProperty("DisplayValue", 1))))))));
                        JObject fullObject = new JObject(
                            new JProperty("Document", new JObject(
                                new JProperty("Criteria", inputCriteria),
                                new JProperty("Scope", scopeObject))),
                            new JProperty("Configuration", new JObject(
                                new JProperty("Drivers", new JObject(
                                    new JProperty("Model.Access.IDocumentSearcher", "Valraria.Model.Access.Sql.DocumentSearcher")))))
                            );
                        JObject documentReadResult = webDataClient.DocumentRead(fullObject.ToString());
                        if ((int)documentReadResult["Code"] != 0)
                        {
                            return JsonHelper.ErrorResponse(documentReadResult["Msg"][0].ToString());
                        }
                        JArray documents = new JArray();
                        JArray documentsWithRead = JArray.Parse(documentReadResult["Document"]["Data"].ToString());
                        foreach (JObject document in documentsWithRead)
                        {
                            if (document["SecAccess"]["Read"]["DisplayValue"].ToString().Equals("Public"))
                                documents.Add(document);
                        }
                        JObject docReadResult = new JObject(
                            new JProperty("Code", 0),
                            new JProperty("Msg", documentReadResult["Msg"]),
                            new JProperty("Document", new JObject(
                                new JProperty("Data", documents))));
                        res = new Response
                        {
                            Code = 0,
                            Data = new Data
                            {
                                DocumentRead = docReadResult
                            }
                        };
                    }
                    else
                    {
                        // Reached when the first decoded key contains none of the listed type
                        // words, even if every key passed the visibility check.
                        return JsonHelper.ErrorResponse("Unsupported entry type. For now only the Lead, AbEntry, Opportunity and Case types are supported");
                    }
                }
                else
                {
                    // General path: no usable parent key was found in the criteria, so access is
                    // enforced on each returned document instead.
                    JObject inputCriteria = JObject.Parse(JsonConvert.SerializeObject(obj.Document.Criteria));
                    // Strips every double quote from the serialized scope; the result parses only
                    // because JObject.Parse accepts unquoted property names, so a scope with
                    // string values would not survive this.
                    string scopeStr = JsonConvert.SerializeObject(obj.Document.Scope).ToString().Replace("\"", string.Empty);
                    JObject scopeObject = JObject.Parse(scopeStr);
                    // The parent and read access of each document are read too, for the filter below.
                    scopeObject["Fields"]["ParentKey"] = scopeObject["Fields"]["ParentKey"] ?? 1;
                    // Overwrites whatever SecAccess the caller requested, so the Read.DisplayValue
                    // the filter needs is always present.
                    scopeObject["Fields"]["SecAccess"] = new JObject(new JProperty("Read", new JObject(new JProperty("DisplayValue", 1))));
                    JObject fullObject = new JObject(
                    new JProperty("Document", new JObject(
                            new JProperty("Criteria", inputCriteria),
                            new JProperty("Scope", scopeObject))),
                    new JProperty("Configuration", new JObject(
                            new JProperty("Drivers", new JObject(
                                new JProperty("Model.Access.IDocumentSearcher", "Valraria.Model.Access.Sql.DocumentSearcher"))))));
                    JObject documentReadResult = webDataClient.DocumentRead(fullObject.ToString());
                    // When Code is non-zero, the service result is passed back unfiltered inside a
                    // Response whose Code is still 0.
                    if ((int)documentReadResult["Code"] == 0)
                    {
                        // As above, only Public documents of parents the partner may see; a Custom
                        // record (a column set-up's parent) is open to every partner, as in CustomRead.
                        JArray relatedAbEntryKeys = VisibilityRulesHelper.GetRelatedAndValidatedAbEntriesKey(abEntryKey, null, webDataClient);
                        // Each document's ParentKey is turned into key text by
                        // AbEntryKeysEqualityChecker.KeyText and base64-decoded. For example, a
                        // Public document whose decoded parent starts with "Custom" and a tab is
                        // kept, while a Public document under an unrelated company is dropped, and
                        // a Private one is dropped either way.
                        documentReadResult["Document"]["Data"] = new JArray(documentReadResult["Document"]["Data"].Where(document =>
                            document["SecAccess"]["Read"]["DisplayValue"].ToString().Equals("Public")
                            && (EncryptionHelper.Base64Decode(AbEntryKeysEqualityChecker.KeyText(document["ParentKey"])).StartsWith("Custom\t")
                                || VisibilityRulesHelper.IsParentAccessible(relatedAbEntryKeys, AbEntryKeysEqualityChecker.KeyText(document["ParentKey"]), webDataClient))));
                    }
                    res = new Response
                    {
                        Code = 0,
                        Data = new Data
                        {
                            DocumentRead = documentReadResult
                        },
                    };
                }
                
            }
            catch (Exception e)
            {
                // Any failure, including a malformed token, missing JSON members or a service call
                // error, returns only the exception message as an error response.
                return JsonHelper.ErrorResponse(e.Message);
            }
            // Only reached after one of the branches has set res, so res is not null here.
            return JsonHelper.ResponseJson(res);
        }
    }
}
