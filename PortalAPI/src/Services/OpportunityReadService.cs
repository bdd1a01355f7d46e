/*
 * Handles an opportunity read for a portal user. It decrypts the caller's token, checks the user's
 * category, and sends a rewritten query to the web data service through MaxWebDataClient. Every
 * query is ANDed with an ownership filter built from the user's PortalUserAbEntryKey. A lookup by
 * a single key takes a short path with no ordering or Top, while any other search is also sorted
 * by newest modification and may be capped by Top. Service error codes and thrown exceptions both
 * come back as an error JSON response instead of propagating.
 */
using System;
using System.Configuration;
using ObviLix;
using ObviLix.Json.Request;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using PortalAPI.Models.API;
using PortalAPI.Utilities;

namespace PortalAPI.Services
{
    public class OpportunityReadService 
    {

        /// <summary>
        /// Expects a JSON body with Token and an Opportunity object holding Criteria.SearchQuery,
        /// an optional Criteria.Top and an optional Scope.Fields. It returns either the wrapped
        /// service result or an error response.
        /// </summary>
        public JObject Post(JObject request)
        {
            dynamic incomingData = JsonConvert.DeserializeObject(request.ToString());
            // Token and CustomerAlias are read before the try, so only the work below is covered
            // by the catch.
            string token = incomingData.Token;
            string customerAlias = incomingData.CustomerAlias;
            Response response = null;
            JObject returnOpprotunity = new JObject();
            ObviLix.MaxWebDataClient client = null;
            try
            {
                // The token holds encrypted JSON. Decrypting it with the shared passphrase gives
                // the web data token, the user's PortalUserAbEntryKey and the category used below.
                // If decryption or parsing throws, the catch returns the exception message.
                string JsonInfo = EncryptionHelper.Decrypt(token, EncryptionHelper.PassPhrase);
                dynamic tokenInfo = JObject.Parse(JsonInfo);
                string webDataToken = tokenInfo.WebDataToken;
                string AbEntryKey = tokenInfo.PortalUserAbEntryKey;
                int CategoryKey = tokenInfo.PortalCategoryKey;
                // Any category key other than 11 is turned away before a client is created, so
                // such callers never reach the web data service.
                if (CategoryKey != 11)
                   return JsonHelper.ErrorResponse("Access Denied.  This method can only be accessed by Partners");

                
                // The service address comes from the WebDataURL app setting. The client carries
                // the decrypted web data token, not the caller's portal token.
                string WebDataURL = ConfigurationManager.AppSettings["WebDataURL"];
                client = new MaxWebDataClient(WebDataURL);
                client.token = webDataToken;


                //Defined server-side Scopefields if not defined by Requestor
                JObject JOScope;
                // Scope is optional. When it is present, its Fields object is taken as the
                // caller's field list.
                if (incomingData.Opportunity.Scope != null)
                {
                    JObject ScopeFields = incomingData.Opportunity.Scope.Fields;
                    // A Reason entry with no child values, such as true or {}, is expanded to ask
                    // for both Key and DisplayValue. A Reason that already lists sub-fields is
                    // left as it is.
                    if (ScopeFields["Reason"] != null && !ScopeFields["Reason"].HasValues)
                    {
                        JObject ReasonFields = new JObject(new JProperty("Key", 1), new JProperty("DisplayValue", 1));
                        // Remove comes before Add because JObject.Add throws when the property
                        // name already exists.
                        ScopeFields.Remove("Reason");
                        ScopeFields.Add("Reason", ReasonFields);
                    }
                    // Serialising and re-parsing produces new Fields JObjects, which are then
                    // placed under the scope's Fields property.
                    JObject SerializedFields = JObject.Parse(JsonConvert.SerializeObject(ScopeFields).ToString());
                    JObject Fields = JObject.Parse(SerializedFields.ToString());
                    JOScope = new JObject(new JProperty("Fields", Fields));
                }
                else
                {
                    // Without a requested Scope, the library's DefaultFields set is used,
                    // converted to a JObject so the request keeps the same shape.
                    JObject DefaultFields = JObject.Parse(JsonConvert.SerializeObject(ObviLix.Opportunity.Read.OpportunityScopeFields.DefaultFields()));
                    JOScope = new JObject();
                    JOScope.Add("Fields", DefaultFields);
                }

                SearchQuery RequestSearchQuery = new SearchQuery(incomingData.Opportunity.Criteria.SearchQuery);

                //Partners should only see Opportunity where they are the Partner.
                JObject PartnerQuery = new JObject(new JProperty("PartnerKeys", new JObject(
                                                                    new JProperty("$IN", new JObject(
                                                                        new JProperty("Body", AbEntryKey),
                                                                        new JProperty("OrRelated", true)
                                                                        ))
                                                                    )));
                //If the partner is a Lead Consumer for context we will find them by AbEntryKey
                JObject LeadConsumerQuery = new JObject(new JProperty("$HASLINK", new JObject(
                                                                    new JProperty("Type", 23),
                                                                    new JProperty("AbEntryKey", new JObject(
                                                                        new JProperty("$EQ", new JObject(
                                                                            new JProperty("Body", AbEntryKey),
                                                                            new JProperty("OrRelated", true)
                                                                        ))
                                                                    )),
                                                                    new JProperty("OrRelated", true)
                                                                )));

                //If the partner is a Lead Consumer for context we will find them by ContactKey - on the subquery AbEntryKey
                JObject LeadConsumerQuery2 = new JObject(new JProperty("$HASLINK", new JObject(
                                                                    new JProperty("Type", 23),
                                                                    new JProperty("ContactKey", new JObject(
                                                                        new JProperty("$EQ", new JObject(
                                                                            new JProperty("Body", AbEntryKey),
                                                                            new JProperty("OrRelated", true)
                                                                        ))
                                                                    )),
                                                                    new JProperty("OrRelated", true)
                                                                )));

                SearchQuery SqPartner = new SearchQuery(PartnerQuery);
                SearchQuery SqLeadConsumer = new SearchQuery(LeadConsumerQuery);
                SearchQuery SqLeadConsumer2 = new SearchQuery(LeadConsumerQuery2);
                // Any one of the three conditions is enough for a record to pass. This OR group is
                // ANDed into the request on every branch below.
                SearchQuery SqOwnership = new SearchQuery("$OR", SqPartner, SqLeadConsumer, SqLeadConsumer2);

                // Sorts by LastModifyDate descending, newest first. Only the general search branch
                // sends this order.
                JArray OrderFields = new JArray();
                JObject OrderByModified = new JObject();
                OrderByModified.Add("LastModifyDate", "DESC");
                OrderFields.Add(OrderByModified);
                JObject Order = new JObject(new JProperty("Fields", OrderFields));

                // Example: a SearchQuery of {"Key":{"$EQ":"42"}} lands here and is rebuilt as
                // {"$EQ":{"Key":"42"}} ANDed with the ownership group. Any other conditions in the
                // incoming query are not sent.
                if (incomingData.Opportunity.Criteria.SearchQuery["Key"] != null
                    && ((JContainer)incomingData.Opportunity.Criteria.SearchQuery["Key"]).HasValues
                    && incomingData.Opportunity.Criteria.SearchQuery["Key"]["$EQ"] != null)
                {
                    string OpportunityKey = incomingData.Opportunity.Criteria.SearchQuery["Key"]["$EQ"].Value;
                    SearchQuery SqKey = new SearchQuery(new JObject(
                                                            new JProperty("$EQ", new JObject(
                                                                new JProperty("Key", OpportunityKey)
                                                                ))
                                                            ));
                    Criteria KeyCriteria = new Criteria(new SearchQuery("$AND", SqKey, SqOwnership));
                    // No Order or Top is sent on this path. The service sees only the key
                    // condition, the ownership group and the scope.
                    JObject keyRequest = new JObject(new JProperty("Opportunity", new JObject(
                                                                        new JProperty("Criteria", JObject.FromObject(KeyCriteria)),
                                                                        new JProperty("Scope", JOScope)
                                                                        )));

                    returnOpprotunity = client.OpportunityReadPartner(keyRequest, null);

                    // A nonzero Code marks a service failure. The first Msg entry is returned,
                    // prefixed with the name of this call.
                    if ((int)returnOpprotunity["Code"] != 0)
                    {
                        return JsonHelper.ErrorResponse("OpportunityReadService : client.OpportunityReadPartner " + returnOpprotunity["Msg"][0].ToString());
                    }
                }
                else if (incomingData.Opportunity.Criteria.SearchQuery["$OR"] != null
                    && ((JContainer)incomingData.Opportunity.Criteria.SearchQuery["$OR"]).Count == 1
                    && incomingData.Opportunity.Criteria.SearchQuery["$OR"][0] != null
                    && ((JContainer)incomingData.Opportunity.Criteria.SearchQuery["$OR"][0]).Count == 1
                    && incomingData.Opportunity.Criteria.SearchQuery["$OR"][0]["Key"] != null
                    && ((JContainer)incomingData.Opportunity.Criteria.SearchQuery["$OR"][0]["Key"]).HasValues
                    && incomingData.Opportunity.Criteria.SearchQuery["$OR"][0]["Key"]["$EQ"] != null)
                {
                    // This branch is reached when the query is an $OR array with exactly one
                    // element whose only property is Key with an $EQ, e.g.
                    // {"$OR":[{"Key":{"$EQ":"42"}}]}, and it is handled like the direct key form.
                    // An $OR with two elements fails the Count check and falls through to the
                    // general search.
                    string OpportunityKey = incomingData.Opportunity.Criteria.SearchQuery["$OR"][0]["Key"]["$EQ"].Value;
                    SearchQuery SqKey = new SearchQuery(new JObject(
                                                            new JProperty("$EQ", new JObject(
                                                                new JProperty("Key", OpportunityKey)
                                                                ))
                                                            ));
                    // Builds the same request shape as the direct key path.
                    Criteria KeyCriteria = new Criteria(new SearchQuery("$AND", SqKey, SqOwnership));
                    JObject keyRequest = new JObject(new JProperty("Opportunity", new JObject(
                                                                        new JProperty("Criteria", JObject.FromObject(KeyCriteria)),
                                                                        new JProperty("Scope", JOScope)
                                                                        )));

                    returnOpprotunity = client.OpportunityReadPartner(keyRequest, null);

                    if ((int)returnOpprotunity["Code"] != 0)
                    {
                        return JsonHelper.ErrorResponse("OpportunityReadService : client.OpportunityReadPartner " + returnOpprotunity["Msg"][0].ToString());
                    }
                }
                else
                {
                    // General search: the caller's whole query is kept and ANDed with the
                    // ownership group, so every result must also satisfy that group.
                    SearchQuery SqRequest = new SearchQuery(incomingData.Opportunity.Criteria.SearchQuery);

                    Criteria CriteriaOpportunity = new Criteria(new SearchQuery("$AND",
                                                                                SqRequest,
                                                                                SqOwnership
                                                                                )
                                            );

                    JObject CriteriaJO = JObject.FromObject(CriteriaOpportunity);
                    // Top is added to the serialised criteria only when the caller sent one.
                    // Without it, no Top goes to the service.
                    if (incomingData.Opportunity.Criteria.Top != null)
                    {
                        CriteriaJO.Add("Top", incomingData.Opportunity.Criteria.Top);
                    }

                    JObject opportunityRequest = new JObject(new JProperty("Opportunity", new JObject(
                                                                                new JProperty("Criteria", CriteriaJO),
                                                                                new JProperty("Scope",  JOScope),
                                                                                new JProperty("Order", Order)
                                                                                )));

                    returnOpprotunity = client.OpportunityReadPartner(opportunityRequest, null);

                    if ((int)returnOpprotunity["Code"] != 0)
                    {
                        // Unlike the key paths, this error message is returned without a prefix.
                        return JsonHelper.ErrorResponse(returnOpprotunity["Msg"][0].ToString());
                    }
                }


                // Reached only when one branch has succeeded. The raw service reply is wrapped
                // unchanged as OpportunityRead with Code 0.
                response = new OpportunityReadResponse
                {
                    Code = 0,
                    Data = new PortalAPI.Models.API.Data
                    {
                        OpportunityRead = returnOpprotunity
                    }
                };

            }
            catch (Exception ex)
            {
                // Any exception in the steps above is reported by its message rather than
                // rethrown, so the caller always gets a JSON response.
                return JsonHelper.ErrorResponse(ex.Message);
            }

            // Serialises the success response built above; every failure path has already
            // returned.
            return JsonHelper.ResponseJson(response);
        }

    }
}
