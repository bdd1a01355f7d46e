/*
 * Answers a partner's case search by decrypting the caller's token, checking that it belongs to
 * the partner category, and reading the address-book entries tied to that partner. It then reads
 * cases that match both the caller's own criteria and a link to the partner or one of those
 * entries. Both reads go through one MaxWebDataClient that carries the web-data token taken from
 * the decrypted token. A non-zero code from either read, or any exception, becomes an error
 * response; success wraps the case data in a CaseReadResponse.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObviLix;
using PortalAPI.Models.API;
using PortalAPI.Utilities;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace PortalAPI.Services
{
    public class CaseReadServiceOldCode 
    {


        /// <summary>
        /// Expects a request with Token, CustomerAlias and Case, where Case holds
        /// Criteria.SearchQuery and may hold Scope.Fields; CustomerAlias is read but not used
        /// afterwards.
        /// </summary>
        public JObject Post(JObject request)
        {
            // Deserializing to dynamic lets the nested request members be reached by name; a
            // missing member yields null, or an exception that the catch below turns into an error
            // response.
            dynamic r = JsonConvert.DeserializeObject(request.ToString());
            string encryptedToken = r.Token;
            string customerAlias = r.CustomerAlias;

            Response response = null;
            MaxWebDataClient client = null;
            try
            {
                // The decrypted token is JSON holding the web-data token, the user's address-book
                // key and the portal category.
                string decryptedToken = EncryptionHelper.Decrypt(encryptedToken, EncryptionHelper.PassPhrase);
                dynamic token = JObject.Parse(decryptedToken);
                string webToken = token.WebDataToken;
                string userKey = token.PortalUserAbEntryKey;
                int portalCat = token.PortalCategoryKey;
                

                // Only category 11 gets through; every other category gets the access-denied
                // message before any remote call is made.
                if (portalCat != 11)
                {
                    return JsonHelper.ErrorResponse("Access Denied.  This method can only be accessed by Partners");
                }

                var url = System.Configuration.ConfigurationManager.AppSettings["WebDataURL"];
                client = new MaxWebDataClient(url);
                client.token = webToken;

                    
                JObject Fields;

                // The caller's Scope.Fields are used when a scope is given; otherwise the case
                // library's default fields are requested.
                if (r.Case.Scope != null)
                {
                    JObject scopeFields = r.Case.Scope.Fields;
                    var caseFields = JObject.Parse(JsonConvert.SerializeObject(scopeFields).ToString());
                    Fields = new JObject(new JProperty("Fields", JObject.Parse(caseFields.ToString())));
                }
                else
                {
                    var caseFields = JObject.Parse(JsonConvert.SerializeObject(ObviLix.Case.Read.CaseScopeFields.DefaultFields()).ToString());
                    Fields = new JObject();
                    Fields.Add("Fields", caseFields);
                }

                        // The address-book read always uses the library's default fields, since
                        // only each entry's Key is read from the result.
                        var abFields = JObject.Parse(JsonConvert.SerializeObject(ObviLix.AbEntry.Read.AbEntryScopeFields.DefaultFields()).ToString());
                        var abScope = new JObject();
                        abScope.Add("Fields", abFields);

                        // Matches address-book entries whose PartnerKey equals the caller's own
                        // key.
                        JObject abCriteria = new JObject(
                          new JProperty("PartnerKey",
                            new JObject(
                              new JProperty("$EQ",
                                new JObject(
                                    new JProperty("Body", new JObject(
                                        new JProperty("Value", userKey)
                                    )),
                                    new JProperty("orRelated", true)
                                )
                              )
                            )
                          )
                        );
                        var abCriteriaObject = new ObviLix.Json.Request.Criteria(new ObviLix.Json.Request.SearchQuery(abCriteria));
                        var abread = new JObject(
                           new JProperty("AbEntry",
                           new JObject(
                             new JProperty("Criteria", JObject.FromObject(abCriteriaObject)),
                             new JProperty("Scope", abScope)
                            )
                           )
                         );
                        var ab = client.AbEntryReadPartner(abread);

                        // A non-zero Code means the read failed, and only the first message in Msg
                        // is returned to the caller.
                        if ((int)ab["Code"] != 0)
                        {
                            return JsonHelper.ErrorResponse(ab["Msg"][0].ToString());
                        }

                        var partnerKeys = new List<String>();
                        // Gathers Key.Value from each returned entry, so that cases tied to any of
                        // the partner's entries can be matched.
                        var data = JArray.Parse(ab["AbEntry"]["Data"].ToString());
                        foreach (JObject e in data)
                        {
                            partnerKeys.Add(e["Key"]["Value"].ToString());
                        }

                        // When no entries come back, a fixed key literal is added so that the
                        // lists given to the $IN queries below are never empty.
                        if (partnerKeys.Count() == 0)
                            partnerKeys.Add("Q29tcGFueQlmYWtla2V5CTA=");

                        // Matches cases whose PartnerKeys list contains the caller's own key, with
                        // Number 0 as part of the match body.
                        var searchPartner = new JObject(
                        new JProperty("PartnerKeys",
                            new JObject(
                              new JProperty("$EQ",
                                new JObject(
                                    new JProperty("Body", new JObject(
                                        new JProperty("Value", userKey),
                                        new JProperty("Number", 0)
                                    )),
                                    new JProperty("OrRelated", true)
                                )
                              )
                            )
                          ));

                        // These two queries match cases whose ParentKey or Contactkey is one of
                        // the collected entry keys.
                        var relatedRecordsKeys = new ObviLix.Json.Request.SearchQuery("ParentKey", "$IN", partnerKeys);
                        var relatedRecordsKeys1 = new ObviLix.Json.Request.SearchQuery("Contactkey", "$IN", partnerKeys);
                         var filter = new ObviLix.Json.Request.SearchQuery(r.Case.Criteria.SearchQuery);
                          // Builds the combined filter as caller filter AND (own partner key OR
                          // parent in entries OR contact in entries), so the caller's criteria can
                          // only narrow the results to records linked to this partner.
                          var filterQuery = new ObviLix.Json.Request.Criteria(
                                new ObviLix.Json.Request.SearchQuery("$AND", new[] { 
                                    filter,
                                    new ObviLix.Json.Request.SearchQuery("$OR", new[] {
                                        new ObviLix.Json.Request.SearchQuery(searchPartner),
                                        relatedRecordsKeys,
                                        relatedRecordsKeys1
                                    })
                                })
                            );

                        var read = new JObject(
                           new JProperty("Case",
                           new JObject(
                             new JProperty("Criteria", JObject.FromObject(filterQuery)),
                             new JProperty("Scope", Fields)
                            )
                           )
                         );
                         // The case read uses the same client, and therefore the same web-data
                         // token, as the address-book read.
                         var cases = client.CaseReadPartner(read);

                        if ((int)cases["Code"] != 0)
                        {
                            return JsonHelper.ErrorResponse(cases["Msg"][0].ToString());
                        }

                        // The raw case read result is passed back unchanged inside Data.CaseRead.
                        response = new CaseReadResponse()
                        {
                            Code = 0,
                            Data = new Data()
                            {
                                CaseRead = cases
                            }
                        };
            }
                
            catch (Exception ex)
            {
                // Any exception, including a missing Case or Criteria in the request, is returned
                // as an error response with the exception's message.
                return JsonHelper.ErrorResponse(ex.Message);
            }
            // The response is set only on the success path, since every failure returns earlier.
            return JsonHelper.ResponseJson(response);
    }
}


}
