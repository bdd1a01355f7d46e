/*
 * Reads cases for a portal user, always limiting the results to cases linked to that user. After
 * the token is decrypted and the category key checked, the scope is built from the request's
 * Case.Scope.Fields or from the default case fields. The criteria are then chosen in one of three
 * ways: a Key $EQ at the top of the search query, a single-condition $OR holding a Key $EQ, or the
 * caller's whole search query. Each is ANDed with a link filter, and the service reply is returned
 * under Data.CaseRead.
 */
using ObviLix;
using ObviLix.Case.Read;
using ObviLix.Json.Request;
using Newtonsoft.Json;
using PortalAPI.Models.API;
using PortalAPI.Utilities;
using System;
using System.Configuration;
using Newtonsoft.Json.Linq;

namespace PortalAPI.Services
{
    public class CaseReadService
    {
        /// <summary>
        /// Fetches fields data for a case desired by the partner
        /// </summary>
        public JObject Post(JObject request)
        {
            // The body is made dynamic so that nested members such as Case.Criteria.SearchQuery
            // can be reached by name; a missing Case or Criteria makes the member access throw
            // inside the try below, and the request comes back as an error response.
            dynamic requestFromPartnerPortal = JsonConvert.DeserializeObject<dynamic>(request.ToString());
            string encryptedToken = requestFromPartnerPortal.Token;
            string customerAlias = requestFromPartnerPortal.CustomerAlias;

            Response finalResponse = null;

            JObject jsonFromValraria = new JObject();
            JObject caseScope = new JObject();

            MaxWebDataClient client = null;

            try
            {
                // The decrypted token carries the web data token, the user's address book entry
                // key used by the link filters, and the category key.
                string decrypted = EncryptionHelper.Decrypt(encryptedToken, EncryptionHelper.PassPhrase);
                dynamic jsonDecrypted = Newtonsoft.Json.Linq.JObject.Parse(decrypted);

                string wdToken = jsonDecrypted.WebDataToken;

                string userAbEntryKey = jsonDecrypted.PortalUserAbEntryKey;
                int portalUserCategory = jsonDecrypted.PortalCategoryKey;

                //---Ensure user logged is a partner---//  
                if (portalUserCategory != 11)//CONST ENUM FOR PARTNER
                {
                    return JsonHelper.ErrorResponse("Access Denied.  This method can only be accessed by Partners");

                }

                var webDataURL = ConfigurationManager.AppSettings["WebDataURL"];
                client = new MaxWebDataClient(webDataURL);
                client.token = wdToken;

                // A Scope in the request replaces the default fields entirely, and only its Fields
                // member is used.
                if (requestFromPartnerPortal.Case.Scope != null)
                {
                    JObject requestScope = requestFromPartnerPortal.Case.Scope.Fields;
                    //DEFAULT INCREMENT
                    if (requestScope["Reason"] != null && !requestScope["Reason"].HasValues)
                    {
                        // A Reason field requested with an empty value, such as {} or 1, is
                        // replaced by a sub-scope asking for Key and DisplayValue, so the reply
                        // carries both; Remove then Add places it last in Fields.
                        JObject increment = new JObject(
                            new JProperty("Key", 1),
                            new JProperty("DisplayValue", 1)
                        );
                        requestScope.Remove("Reason");
                        requestScope.Add("Reason", increment);
                    }
                    // Fields is serialized and parsed twice, which yields a copy detached from the
                    // request body.
                    JObject caseFields = JObject.Parse(JsonConvert.SerializeObject(requestScope).ToString());
                    JToken fields = JObject.Parse(caseFields.ToString());
                    caseScope = new JObject(
                            new JProperty("Fields", fields)
                    );
                }
                else
                {
                    // With no Scope, the default case fields are serialized into a Fields object.
                    var defaultFields = JObject.Parse(JsonConvert.SerializeObject(CaseScopeFields.DefaultFields()));
                    caseScope = new JObject();
                    caseScope.Add("Fields", defaultFields);
                }

                //PRIMARY TICKET BASED ON THE SEARCH CRITERIA WHICH MUST BE A RECORD LINKED TO THIS PARTNER
                SearchQuery searchQuery1 = new SearchQuery(requestFromPartnerPortal.Case.Criteria.SearchQuery);

                //DEFAULT ORDER
                JObject defaultOrder = new JObject(
                        new JProperty("Fields", new JArray {
                        new JObject(
                            new JProperty("LastModifyDate", "DESC")
                        )
                    })
                );

                //QUERY 3 - REQUEST: HAS THIS TICKET BEEN SENT TO THIS PARTNER BY LINK
                JObject hasThisTicketBeenSentToThePortalUserByLink = new JObject(
                     new JProperty(
                           "$HASLINK", new JObject(
                                 new JProperty("Type", 23),
                                 new JProperty("AbEntryKey",
                                       new JObject(
                                             new JProperty("$EQ",
                                                   new JObject(
                                                         new JProperty("Body", userAbEntryKey),
                                                         new JProperty("OrRelated", true)
                                                   ))
                                       )),
                                 new JProperty("OrRelated", true)
                           )
                     ));
                //QUERY 4 - REQUEST: HAS THIS TICKET BEEN SENT TO SOMEONE FROM THE PARTNERS ACCOUNT
                JObject hasThisTicketBeenSentToThePartnerByLink = new JObject(
                     new JProperty(
                           "$HASLINK", new JObject(
                                 new JProperty("Type", 23),
                                 new JProperty("ContactKey",
                                       new JObject(
                                             new JProperty("$EQ",
                                                   new JObject(
                                                         new JProperty("Body", userAbEntryKey),
                                                         new JProperty("OrRelated", true)
                                                   ))
                                       )),
                                 new JProperty("OrRelated", true)
                           )
                     ));

                // The two $HASLINK tests above differ only in whether they match the user's entry
                // key as AbEntryKey or as ContactKey on a link of Type 23, each with OrRelated
                // set; joined by $OR, a case passes if either kind of link exists.
                SearchQuery queryThisTicketSentToThePortalUserByLink = new SearchQuery(hasThisTicketBeenSentToThePortalUserByLink);
                SearchQuery queryThisTicketSentToThePartnerByLink = new SearchQuery(hasThisTicketBeenSentToThePartnerByLink);
                // linkedToPartner is ANDed into every branch below, so no branch can return a case
                // without such a link.
                SearchQuery linkedToPartner = new SearchQuery("$OR", new[] { queryThisTicketSentToThePortalUserByLink, queryThisTicketSentToThePartnerByLink });

                //1. SEARCH BY KEY
                if (requestFromPartnerPortal.Case.Criteria.SearchQuery["Key"] != null
                    && ((JContainer)requestFromPartnerPortal.Case.Criteria.SearchQuery["Key"]).HasValues
                    && requestFromPartnerPortal.Case.Criteria.SearchQuery["Key"]["$EQ"] != null)
                {
                    // Branch 1: for a search query like {"Key":{"$EQ":"K1"}}, only the key K1 is
                    // kept, and any other conditions in the query are dropped.
                    string caseKey = requestFromPartnerPortal.Case.Criteria.SearchQuery["Key"]["$EQ"].Value;
                    // The key is rebuilt with the operator outside the field name, as
                    // {"$EQ":{"Key":"K1"}}.
                    SearchQuery caseKeyQuery = new SearchQuery(new JObject(
                        new JProperty("$EQ", new JObject(
                            new JProperty("Key", caseKey)
                        ))
                    ));
                    // Key reads send no Order and pass no Top.
                    JObject keyCaseReadJson = new JObject(
                        new JProperty("Case", new JObject(
                            new JProperty("Criteria", JObject.FromObject(new Criteria(new SearchQuery("$AND", new[] { caseKeyQuery, linkedToPartner })))),
                            new JProperty("Scope", caseScope)))
                    );
                    jsonFromValraria = client.CaseReadPartner(keyCaseReadJson, null);
                    // Any non-zero Code ends the request with the service's first message,
                    // prefixed with the call name.
                    if ((int)jsonFromValraria["Code"] != 0)
                    {
                        return JsonHelper.ErrorResponse("CaseReadService : client.CaseReadPartner " + jsonFromValraria["Msg"][0].ToString());
                    }
                }
                else
                {
                    //2. SEARCH BY KEY OF A ONE-CONDITION $OR
                    if (requestFromPartnerPortal.Case.Criteria.SearchQuery["$OR"] != null
                        && ((JContainer)requestFromPartnerPortal.Case.Criteria.SearchQuery["$OR"]).Count == 1
                        && requestFromPartnerPortal.Case.Criteria.SearchQuery["$OR"][0] != null
                        && ((JContainer)requestFromPartnerPortal.Case.Criteria.SearchQuery["$OR"][0]).Count == 1
                        && requestFromPartnerPortal.Case.Criteria.SearchQuery["$OR"][0]["Key"] != null
                        && ((JContainer)requestFromPartnerPortal.Case.Criteria.SearchQuery["$OR"][0]["Key"]).HasValues
                        && requestFromPartnerPortal.Case.Criteria.SearchQuery["$OR"][0]["Key"]["$EQ"] != null)
                    {
                        // Branch 2: a query of the form {"$OR":[{"Key":{"$EQ":"K1"}}]}, one
                        // condition holding one member, is treated like branch 1; an $OR with two
                        // conditions falls through to branch 3.
                        string caseKey = requestFromPartnerPortal.Case.Criteria.SearchQuery["$OR"][0]["Key"]["$EQ"].Value;
                        SearchQuery caseKeyQuery = new SearchQuery(new JObject(
                            new JProperty("$EQ", new JObject(
                                new JProperty("Key", caseKey)
                            ))
                        ));
                        JObject keyCaseReadJson = new JObject(
                            new JProperty("Case", new JObject(
                                new JProperty("Criteria", JObject.FromObject(new Criteria(new SearchQuery("$AND", new[] { caseKeyQuery, linkedToPartner })))),
                                new JProperty("Scope", caseScope)))
                        );
                        jsonFromValraria = client.CaseReadPartner(keyCaseReadJson, null);
                        if ((int)jsonFromValraria["Code"] != 0)
                        {
                            return JsonHelper.ErrorResponse("CaseReadService : client.CaseReadPartner " + jsonFromValraria["Msg"][0].ToString());
                        }
                    }
                    //3. TICKETS LINKED TO THE PARTNER
                    else
                    {
                        // Branch 3: the caller's search query is used as given and ANDed with the
                        // link filter, so the caller can narrow the result but not widen it.
                        var criteria = new SearchQuery("$AND", new[] { searchQuery1, linkedToPartner });

                        JObject criteriaSearchQueries = JObject.FromObject(new Criteria(criteria));
                        // Top is copied onto the criteria only when the request gives one, and
                        // results are ordered by LastModifyDate, newest first.
                        if (requestFromPartnerPortal.Case.Criteria.Top != null)
                        {
                            criteriaSearchQueries.Add("Top", requestFromPartnerPortal.Case.Criteria.Top);
                        }

                        JObject caseReadJson = new JObject(
                            new JProperty("Case", new JObject(
                                new JProperty("Criteria", criteriaSearchQueries),
                                new JProperty("Scope", caseScope),
                                new JProperty("Order", defaultOrder))));

                        jsonFromValraria = client.CaseReadPartner(caseReadJson, null);
                        if ((int)jsonFromValraria["Code"] != 0)
                        {
                            // Unlike in the key branches, this error carries the service message
                            // without the call-name prefix.
                            return JsonHelper.ErrorResponse(jsonFromValraria["Msg"][0].ToString());
                        }
                    }
                }
                // Whichever branch ran, the service reply is returned unchanged under
                // Data.CaseRead.
                finalResponse = new CaseReadResponse()
                {
                    Code = 0,
                    Data = new Data { CaseRead = jsonFromValraria }
                };
            }
            catch (Exception ex)
            {
                // Exceptions, including a token that fails to decrypt or a request missing
                // Case.Criteria.SearchQuery, come back as an error response carrying the exception
                // message.
                return JsonHelper.ErrorResponse(ex.Message);
            }

            return JsonHelper.ResponseJson(finalResponse);
        }
    }
}
