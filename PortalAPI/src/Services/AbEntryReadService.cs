/*
 * Reads address book entries on behalf of a portal partner. Post decrypts the request token to get
 * a web-data session token, the caller's own entry key and a category key, and rejects every
 * category key other than 11. It then builds a field scope: either the defaults, or the requested
 * fields with Key, Category, ParentKey and Parent filled in. A lookup by a single key is checked
 * against visibility rules before the read; otherwise the request's search query is ANDed with a
 * link condition on the caller's entry. Results are returned twice, as all rows and as rows with a
 * parent key, and any exception inside the try becomes an error response.
 */
namespace PortalAPI.Services
{
    using Models.API;
    using ObviLix;
    using ObviLix.AbEntry.Read;
    using ObviLix.Json.Request;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;
    using System;
    using System.Configuration;
    using Utilities;

    /// <summary>
    /// Has no fields, and each call builds its own client, so calls share no state.
    /// </summary>
    public class AbEntryReadService
    {
        /// <summary>
        /// Expects Token and an AbEntry object whose Criteria holds a SearchQuery; Scope, Order and
        /// Criteria.Top are optional.
        /// </summary>
        public JObject Post(JObject request)
        {
            // Rebuilding the request from its text gives a separate dynamic tree, so later edits
            // to the scope change this copy and not the caller's JObject; because this runs before
            // the try, a failure here propagates to the caller instead of becoming an error
            // response.
            dynamic requestJson = JsonConvert.DeserializeObject(request.ToString());
            string encryptedToken = requestJson.Token;
            string customerAlias = requestJson.CustomerAlias;
            Response response = null;
            MaxWebDataClient client = null;
            JObject fields = new JObject();
            JObject readResponse = new JObject();
            try
            {
                // Decrypt token
                string serializedToken = EncryptionHelper.Decrypt(encryptedToken, EncryptionHelper.PassPhrase);
                // The decrypted text must parse as a JSON object; a failed decrypt or parse throws
                // and is turned into an error response by the catch.
                dynamic tokenJson = JObject.Parse(serializedToken);
                string token = tokenJson.WebDataToken;
                string abEntryKey = tokenJson.PortalUserAbEntryKey;
                int portalCategoryKey = tokenJson.PortalCategoryKey;

                // Check if current user is Partner
                if (portalCategoryKey != 11)
                {
                    #region Not Partner Error
                    // Returns before any client exists, so a denied caller never reaches the
                    // web-data service.
                    return JsonHelper.ErrorResponse("Access Denied.  This method can only be accessed by Partners");
                    #endregion
                }

                // Load webdata.json
                string webDataURI = ConfigurationManager.AppSettings["WebDataURL"];
                client = new MaxWebDataClient(webDataURI);
                // Every later visibility check and read goes through this one client and its
                // session token.
                client.token = token;


                // A missing AbEntry makes this member access throw, which the catch reports as an
                // error message.
                if (requestJson.AbEntry.Scope == null)
                {
                    #region Default Fields
                    // Scope is not given on the request.
                    // Use default fields.
                    JObject defaultFields = JObject.Parse(JsonConvert.SerializeObject(AbEntryScopeFields.DefaultFields()));
                    // Wraps the defaults under "Fields", the same shape the custom-scope branch
                    // produces.
                    fields = new JObject();
                    fields.Add("Fields", defaultFields);
                    #endregion
                }
                else
                {
                    #region Common Fields
                    JObject scopeFields = requestJson.AbEntry.Scope.Fields;

                    // Get AbEntry ID of partner
                    JToken partnerID = scopeFields["Key"];
                    // True only when Key exists, is not the bare value "1", and has an ID or
                    // Number child that itself has children; for example, Key {"ID":1} gives false
                    // because a plain value has no children, so Key is rewritten below.
                    bool hasPartnerID = partnerID != null && !partnerID.ToString().Equals("1") &&
                        ((partnerID["ID"] != null && partnerID["ID"].HasValues) ||
                        (partnerID["Number"] != null && partnerID["Number"].HasValues));

                    if (!hasPartnerID)
                    {
                        #region Make sure Key Field is populated
                        JObject id = new JObject(
                             new JProperty("Value", 1),
                             new JProperty("ID", 1),
                             new JProperty("Number", 1)
                         );

                        // Key is removed before being added because Add throws if the property
                        // already exists. This forces Value, ID and Number to be requested, so
                        // every row comes back with its identifiers.
                        scopeFields.Remove("Key");
                        scopeFields.Add("Key", id);
                        #endregion
                    }

                    // Make sure Category Fields is populated
                    if (scopeFields["Category"] == null ||
                        !scopeFields["Category"].HasValues)
                    {
                        #region Make sure Category Fields is populated
                        JObject fieldsCategory = new JObject(
                            new JProperty("Key", 1),
                            new JProperty("Value", 1)
                        );
                        // Assigning through the indexer adds or replaces the property; a value of
                        // 1 marks a field as requested.
                        scopeFields["Category"] = fieldsCategory;
                        #endregion
                    }

                    // Make sure ParentKey Fields is populated
                    if ((scopeFields["ParentKey"] == null ||
                        !scopeFields["ParentKey"].HasValues))
                    {
                        #region Make sure ParentKey Fields is populated
                        // ParentKey.Value must be requested because the loop after the read uses
                        // it to pick out contact rows.
                        JObject parentKey = new JObject(new JProperty("Value", 1));
                        scopeFields["ParentKey"] = parentKey;
                        #endregion
                    }

                    // Make sure Parent Fields is populated
                    if (scopeFields["Parent"] == null ||
                        !scopeFields["Parent"].HasValues)
                    {
                        #region Make sure Parent Fields is populated
                        JObject parent = new JObject(
                             new JProperty("Key", new JObject(
                                 new JProperty("Value", 1),
                                 new JProperty("ID", 1),
                                 new JProperty("Number", 1)
                             )),
                             new JProperty("Type", 1),
                             new JProperty("FirstName", 1),
                             new JProperty("LastName", 1),
                             new JProperty("CompanyName", 1),
                             new JProperty("FullName", 1)
                         );
                        // Parent.FullName is requested because it is the value copied into an
                        // empty CompanyName after the read.
                        scopeFields["Parent"] = parent;
                        #endregion
                    }

                    // Copy Fields into the Scope
                    JObject scopeJson = JObject.Parse(JsonConvert.SerializeObject(scopeFields).ToString());
                    fields = JObject.Parse(scopeJson.ToString());

                    fields = new JObject(new JProperty("Fields", fields));
                    #endregion
                }


                // Check if Request has a Key criteria
                if (requestJson.AbEntry.Criteria.SearchQuery["Key"] != null &&
                    ((JContainer)requestJson.AbEntry.Criteria.SearchQuery["Key"]).HasValues &&
                    requestJson.AbEntry.Criteria.SearchQuery["Key"]["$EQ"] != null)
                {
                    #region Requested AbEntry record(s) based on Key
                    JObject read;
                    bool keyFromBody = false;
                    // When $EQ is a plain value, its Value is the key; when $EQ is an object with
                    // no Value member, this yields null and Body is tried next.
                    string AbentryKey = requestJson.AbEntry.Criteria.SearchQuery["Key"]["$EQ"].Value;
                    if (AbentryKey == null)
                    {
                        #region Use Body if Value is not given
                        if (requestJson.AbEntry.Criteria.SearchQuery["Key"]["$EQ"]["Body"] != null)
                        {
                            keyFromBody = true;
                            AbentryKey = requestJson.AbEntry.Criteria.SearchQuery["Key"]["$EQ"]["Body"].Value;
                        }
                        #endregion
                    }

                    #region Check Visibility
                    // Checks the caller's own key against the requested key through the client,
                    // and returns before any read when access is refused; a key that is still null
                    // is passed as null.
                    if (!VisibilityRulesHelper.IsAbEntryAccessible(abEntryKey, AbentryKey, client))
                    {
                        #region Not Authorize Error
                        return JsonHelper.ErrorResponse("Access to the details of this Address Book entry is denied. Contact your portal administrator to make sure the Category field of the assigned partner entry is set to Partner.  Also, make sure the assigned partner entry is either yourself, your company or your coworker.");
                        #endregion
                    }
                    #endregion

                    if (keyFromBody)
                    {
                        #region Get AbEntries based on provided Key from request
                        // The Body form keeps the request's Key → $EQ → Body nesting and sets
                        // OrRelated to true.
                        read = new JObject(
                            new JProperty("AbEntry", new JObject(
                                new JProperty("Criteria", new JObject(
                                    new JProperty("SearchQuery", new JObject(
                                        new JProperty("Key", new JObject( // AbEntry.Key
                                        new JProperty("$EQ", new JObject(
                                        new JProperty("Body", AbentryKey),
                                        new JProperty("OrRelated", true))))))))),
                                new JProperty("Scope", fields)
                            ))
                         );
                        #endregion
                    }
                    else
                    {
                        #region Get read AbEntry based on provided Key from request
                        // In the plain-value form, $EQ sits directly under SearchQuery and holds
                        // Key, unlike the Body form above.
                        read = new JObject(
                              new JProperty("AbEntry", new JObject(
                                  new JProperty("Criteria", new JObject(
                                      new JProperty("SearchQuery", new JObject( // AbEntry.SearchQuery
                                      new JProperty("$EQ", new JObject(
                                      new JProperty("Key", AbentryKey))))))), // AbEntry.Key
                              new JProperty("Scope", fields)
                             )
                         )
                        );
                        #endregion
                    }

                    // A non-zero Code stops processing and reports the first Msg entry; if Msg is
                    // missing, the indexing throws and the catch reports that instead.
                    readResponse = client.AbEntryReadPartner(read, null);
                    if ((int)readResponse["Code"] != 0)
                    {
                        #region Error Response
                        return JsonHelper.ErrorResponse("AbEntryReadService : client.AbEntryReadPartner " + readResponse["Msg"][0].ToString());
                        #endregion
                    }
                    #endregion
                }
                else
                {
                    #region Requested the list of AbEntry records of Customers, Assigned Customers and Provided Customers
                    // search query given on the request
                    SearchQuery criteria = new SearchQuery(requestJson.AbEntry.Criteria.SearchQuery);

                    // $HASLINK with this partner AbEntry (to show Providers and Assigned Customers, if any)
                    JArray ids = new JArray();
                    // The caller's own entry key becomes the single Body value that linked entries
                    // must match.
                    ids.Add(abEntryKey);
                    // Builds a $HASLINK condition with Type 23 whose Key equals the caller's
                    // entry, with OrRelated set at both levels.
                    SearchQuery searchQuery = new SearchQuery(
                        new JObject(
                            new JProperty("$HASLINK", new JObject(
                                new JProperty("Type", 23),
                                new JProperty("Key", new JObject(
                                    new JProperty("$EQ", new JObject(
                                        new JProperty("Body", ids),
                                        new JProperty("OrRelated", true))))),
                                new JProperty("OrRelated", true)))
                        )
                    );

                    // order by specific columns
                    JObject order = requestJson.AbEntry.Order;

                    // Add condition to query
                    SearchQuery sq = new SearchQuery("$AND", new SearchQuery[] {
                        criteria,
                        new SearchQuery(Newtonsoft.Json.Linq.JObject.FromObject(searchQuery.SearchQueryJson))
                    });

                    // The combined condition goes under the property named SearchQuery2, not
                    // SearchQuery.
                    JObject searchQuery2 = new JObject(
                          new JProperty("SearchQuery2", JObject.FromObject(sq.SearchQueryJson))
                      );

                    #region Check of User's Customer List for Page
                    if (requestJson.AbEntry.Criteria.Top != null)
                    {
                        #region Indicate how many records in Response Body
                        // Top is added only when the request supplies it; otherwise the property
                        // is absent from the criteria.
                        searchQuery2.Add("Top", requestJson.AbEntry.Criteria.Top);
                        #endregion
                    }
                    #endregion

                    // Order is passed as received, so a request without Order sends a null value.
                    JObject read = new JObject(
                        new JProperty("AbEntry", new JObject(
                            new JProperty("Criteria", searchQuery2), // AbEntry.Criteria
                            new JProperty("Scope", fields), // AbEntry.Scope
                            new JProperty("Order", order) // AbEntry.Order
                        ))
                    );

                    readResponse = client.AbEntryReadPartner(read, null);
                    if ((int)readResponse["Code"] != 0)
                    {
                        #region Error Response
                        // Error handling matches the key branch: a non-zero Code returns the first
                        // Msg entry.
                        return JsonHelper.ErrorResponse("AbEntryReadService : GetAllAbEntriesVisibleInMainGrid " + readResponse["Msg"][0].ToString());
                        #endregion
                    }
                    #endregion
                }

                // Data must be an array of objects; any other element makes the cast in the
                // foreach throw, which is caught.
                JArray jsonData = JArray.Parse(readResponse["AbEntry"]["Data"].ToString());
                JArray abEntryData = new JArray();
                JArray contactData = new JArray();
                foreach (JObject json in jsonData)
                {
                    // A row counts as a contact when ParentKey is present and has child values,
                    // and a contact row is added to both lists.
                    if (json["ParentKey"] != null && json["ParentKey"].HasValues)
                    {
                        // For example, with ParentKey.Value "P1", an empty CompanyName and
                        // Parent.FullName "X Co", CompanyName becomes "X Co"; a non-empty
                        // CompanyName is left unchanged.
                        if (!string.IsNullOrEmpty((string)json["ParentKey"]["Value"]) && string.IsNullOrEmpty((string)json["CompanyName"]) && !string.IsNullOrEmpty((string)json["Parent"]["FullName"]))
                        {
                            json["CompanyName"] = json["Parent"]["FullName"];
                        }
                        // The CompanyName edit is made before both Adds, so both lists carry it.
                        contactData.Add(json);
                    }
                    abEntryData.Add(json);
                }

                // Both wrappers mirror the service's own response shape with Code 0, so callers
                // can read either list the same way.
                JObject abEntryReadResponse = new JObject(
                     new JProperty("Code", 0),
                     new JProperty("AbEntry", new JObject(
                          new JProperty("Data", abEntryData)))
                );

                JObject abEntryReadContact = new JObject(
                    new JProperty("Code", 0),
                    new JProperty("AbEntry", new JObject(
                        new JProperty("Data", contactData)))
               );

                // The field is typed as the base Response, but the value is an AbEntryReadResponse
                // holding both lists.
                response = new AbEntryReadResponse
                {
                    Code = 0,
                    Data = new Data { AbEntryRead = abEntryReadResponse, AbEntryReadContact = abEntryReadContact }
                };
            }
            catch (Exception e)
            {
                // Only the exception message is returned; the exception type and stack trace are
                // dropped.
                return JsonHelper.ErrorResponse(e.Message);

            }
            // Reached only on success, because every error path returns earlier.
            return JsonHelper.ResponseJson(response);
        }
    }
}
