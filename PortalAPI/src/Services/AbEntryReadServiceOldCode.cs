/*
 * Reads address-book entries for a partner caller: the encrypted request token is decrypted and
 * its category key checked, then a read request is built that ANDs the caller's search query with
 * a partner-key filter and is sent through a web data client. Results come back as two lists,
 * every entry and only the entries that have a parent. Any exception is caught and returned as an
 * error response carrying its message.
 */
using PortalAPI.Models.API;
using ObviLix.AbEntry.Read;
using Newtonsoft.Json.Linq;
using System;
using PortalAPI.Utilities;
using System.Collections.Generic;
using Newtonsoft.Json;
using ObviLix.Json.Request;
using System.Configuration;

namespace PortalAPI.Services
{
  public class AbEntryReadServiceOldCode 
  {


    /// <summary>
    /// Expects Token, AbEntry.Criteria.SearchQuery and optionally AbEntry.Scope.Fields in the
    /// request. It returns either JsonHelper.ErrorResponse or the serialized AbEntryReadResponse.
    /// </summary>
    public JObject Post(JObject request)
    {
           
            // Reparsing as dynamic lets the nested members below be read by name.
            dynamic dynamicRequest = JsonConvert.DeserializeObject(request.ToString());
            string encryptedToken = dynamicRequest.Token;
            string customerAlias = dynamicRequest.CustomerAlias;


            Response response = null;
            ObviLix.MaxWebDataClient client = null;

            try
            {

                // The decrypted token is itself JSON that carries the web data token, the caller's
                // entry key and the category key.
                string decrtoken = EncryptionHelper.Decrypt(encryptedToken, EncryptionHelper.PassPhrase);

                dynamic dynamicToken = JObject.Parse(decrtoken);
                string token = dynamicToken.WebDataToken;
                string partnerKey = dynamicToken.PortalUserAbEntryKey;
                // If PortalCategoryKey is missing or not numeric, this conversion throws, and the
                // catch below returns that message.
                int portalPermissionLevel = dynamicToken.PortalCategoryKey;


                // Only a category key of exactly 11 gets past this check.
                if (portalPermissionLevel != 11)
                {
                    return JsonHelper.ErrorResponse("Access Denied.  This method can only be accessed by Partners");
                }


                string webDataURL = ConfigurationManager.AppSettings["WebDataURL"];
                // A new client is built on each call from the configured URL and the token taken
                // from the decrypted JSON.
                client = new ObviLix.MaxWebDataClient(webDataURL);
                client.token = token;


                JObject Fields = new JObject();
                // Use valraria fields from the request. Otherwise, use default fields.
                if (dynamicRequest.AbEntry.Scope != null)
                {
                    JObject scopeFields = dynamicRequest.AbEntry.Scope.Fields;
                    // ParentKey is added when it is absent or empty, because the loop below uses
                    // it to decide which entries are contacts.
                    if (scopeFields["ParentKey"] == null || !scopeFields["ParentKey"].HasValues)
                    {
                        JObject parentKeyField = new JObject(
                                    new JProperty("Value", 1));
                        scopeFields["ParentKey"] = parentKeyField;
                    }
                    // Parent, including FullName, is requested because the loop copies
                    // Parent.FullName into an empty CompanyName.
                    if (scopeFields["Parent"] == null || !scopeFields["Parent"].HasValues)
                    {
                        JObject parentField = new JObject(
                                    new JProperty("Key", new JObject(
                                        new JProperty("Value", 1),
                                        new JProperty("ID", 1),
                                        new JProperty("Number", 1))),
                                    new JProperty("Type", 1),
                                    new JProperty("FirstName", 1),
                                    new JProperty("LastName", 1),
                                    new JProperty("CompanyName", 1),
                                    new JProperty("FullName", 1));
                        scopeFields["Parent"] = parentField;
                    }
                    // Both branches yield the same shape, {"Fields": {...}}, which becomes the
                    // Scope of the read request.
                    JObject FieldsJson = JObject.Parse(JsonConvert.SerializeObject(scopeFields).ToString());
                    JObject FieldsObject = JObject.Parse(FieldsJson.ToString());
                    FieldsJson = new JObject(
                                    new JProperty("Fields", FieldsObject));
                    Fields = FieldsJson;
                }
                else
                {
                    JObject FieldsJson = JObject.Parse(JsonConvert.SerializeObject(AbEntryScopeFields.DefaultFields()));
                    Fields = new JObject();
                    Fields.Add("Fields", FieldsJson);
                }

                List<JObject> criterias = new List<JObject>();

                // Restricts results to entries whose PartnerKey equals the caller's key, with
                // orRelated set to true.
                JObject defaultCriteria = new JObject(
              new JProperty("PartnerKey",
                 new JObject(
                    new JProperty("$EQ",
                         new JObject(
                              new JProperty("Body", new JObject(
                                  new JProperty("Value", partnerKey)
                                  )),
                              new JProperty("orRelated", true))
                 ))));

                // Orders the results by LastModifyDate, newest first.
                JObject defaultOrder = new JObject(
                    new JProperty("Fields",
                            new JArray() { new JObject(
                              new JProperty("LastModifyDate", "DESC"))

                                }));

                SearchQuery[] searches = new SearchQuery[2];
                searches[0] = new SearchQuery(dynamicRequest.AbEntry.Criteria.SearchQuery);
                searches[1] = new SearchQuery(defaultCriteria);
                // Because the two queries are joined with $AND, the caller's query can only narrow
                // results within the partner filter.
                Criteria finalCriteria = new Criteria(new SearchQuery("$AND", searches));

                //Results
                JObject abEntryRequest = new JObject(
                  new JProperty("AbEntry",
                    new JObject(
                    new JProperty("Criteria", JObject.FromObject(finalCriteria)),
                    new JProperty("Scope", Fields),
                    new JProperty("Order", defaultOrder)
                ))
                );

                JObject readResultParent = client.AbEntryReadPartner(abEntryRequest, null);
                // A nonzero Code stops processing, and the first element of Msg is returned as the
                // error text.
                if ((int)readResultParent["Code"] != 0)
                {
                  return JsonHelper.ErrorResponse(readResultParent["Msg"][0].ToString());
                }
                JArray abEntryArrayParent = JArray.Parse(readResultParent["AbEntry"]["Data"].ToString());
                JArray updatedEntries = new JArray();
                JArray contactEntries = new JArray();
                foreach (JObject entry in abEntryArrayParent)
                {
                // Entries with a non-empty ParentKey object count as contacts. Every entry,
                // contact or not, still goes into updatedEntries.
                if (entry["ParentKey"] != null && entry["ParentKey"].HasValues)
                {
                    // For example, with ParentKey.Value 42, an empty CompanyName and
                    // Parent.FullName "North Office", CompanyName becomes "North Office". The
                    // change happens before either Add, so both arrays show it.
                    if (!string.IsNullOrEmpty((string)entry["ParentKey"]["Value"]) && string.IsNullOrEmpty((string)entry["CompanyName"]) && !string.IsNullOrEmpty((string)entry["Parent"]["FullName"]))
                    {
                        entry["CompanyName"] = entry["Parent"]["FullName"];
                    }

                    contactEntries.Add(entry);
                }

                  updatedEntries.Add(entry);
                }

                // Each list is wrapped in the Code/AbEntry/Data shape that the web data reply
                // itself uses.
                var AbEntryResult = new JObject(
                  new JProperty("Code", 0),
                  new JProperty("AbEntry", new JObject(
                      new JProperty("Data", updatedEntries))));

                var AbEntryContactResult = new JObject(
                  new JProperty("Code", 0),
                  new JProperty("AbEntry", new JObject(
                      new JProperty("Data", contactEntries))));

                // response is assigned only on this path. Every failure returns earlier.
                response = new AbEntryReadResponse()
                {
                    Code = 0,
                    Data = new Data()
                    {
                        AbEntryRead = AbEntryResult,
                        AbEntryReadContact = AbEntryContactResult
                    }
                };


        }
            catch (Exception e)
            {
                // This covers decryption, parsing, conversion and client failures, and only the
                // exception message is passed back.
                return JsonHelper.ErrorResponse(e.Message);
            }

            return JsonHelper.ResponseJson(response);
        }
    }



}
