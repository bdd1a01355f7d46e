/*
 * Reads opportunities for a partner portal user. Post decrypts the caller's token, rejects any
 * caller whose category is not 11, and points a MaxWebDataClient at the WebDataURL setting using
 * the token's web-data token. It first reads the address-book entries linked to the partner and
 * collects their keys. It then reads opportunities that match the caller's own search query and
 * are tied to that partner or to those keys. A failure code from either read, or any exception, is
 * returned as an error response.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Linq;
using ObviLix;
using System;
using System.Configuration;
using System.Collections.Generic;
using PortalAPI.Models.API;
using PortalAPI.Utilities;
using ObviLix.Opportunity.Read;
using ObviLix.Json.Request;

namespace PortalAPI.Services
{
    public class OpportunityReadServiceOldCode
    {
        /// <summary>
        /// Expects Token, CustomerAlias and Opportunity.Criteria.SearchQuery, with
        /// Opportunity.Scope optional. These first reads sit outside the try, so a request that
        /// fails here throws out of Post instead of getting an error response.
        /// </summary>
        public JObject Post(JObject request)
        {
            dynamic detokenizedRequest = JsonConvert.DeserializeObject(request.ToString());
            string encryptedToken = detokenizedRequest.Token;
            string customerAlias = detokenizedRequest.CustomerAlias;

            PortalAPI.Models.API.Response response = null;

            try
            {
                // The decrypted token must be JSON holding WebDataToken, PortalUserAbEntryKey and
                // PortalCategoryKey; a bad token or a failed parse goes to the catch below.
                string decryptedToken = EncryptionHelper.Decrypt(encryptedToken, EncryptionHelper.PassPhrase);
                dynamic tokenElements = JObject.Parse(decryptedToken);
    
                string webDataToken = tokenElements.WebDataToken;
                string entryKey = tokenElements.PortalUserAbEntryKey;
                int abEntryCategory = tokenElements.PortalCategoryKey;

                // For example, a token with category 10 gets Access Denied before any service call
                // is made.
                if(abEntryCategory != 11)
                {
                    return JsonHelper.ErrorResponse("Access Denied.  This method can only be accessed by Partners");
                }

                var webDataURL = ConfigurationManager.AppSettings["WebDataURL"];
                var md = new MaxWebDataClient(webDataURL);
                // Both reads below run under this token, so it must be set first.
                md.token = webDataToken;

                JObject scope;

                // Caller-supplied fields are round-tripped through JSON into a plain JObject;
                // without a scope, the default opportunity fields are requested.
                if(detokenizedRequest.Opportunity.Scope != null)
                {
                    JObject scopeFields = detokenizedRequest.Opportunity.Scope.Fields;
                    JObject jOb = Newtonsoft.Json.Linq.JObject.Parse(JsonConvert.SerializeObject(scopeFields).ToString());
                    JObject j = Newtonsoft.Json.Linq.JObject.Parse(jOb.ToString());
                    scope = new JObject(new JProperty("Fields", j));
                }
                else {
                    JObject jOb = Newtonsoft.Json.Linq.JObject.Parse(JsonConvert.SerializeObject(OpportunityScopeFields.DefaultFields()));
                    scope = new JObject();
                    scope.Add("Fields", jOb);
                } 
                // The partner read always asks for the default address-book fields, whatever the
                // caller sent.
                JObject partnerAbEntryScope = Newtonsoft.Json.Linq.JObject.Parse(JsonConvert.SerializeObject(ObviLix.AbEntry.Read.AbEntryScopeFields.DefaultFields()));
                JObject abEntryScope = new JObject();
                abEntryScope.Add("Fields", partnerAbEntryScope);

                // Builds {"PartnerKey":{"$EQ":{"Body":{"Value":entryKey},"orRelated":true}}} to
                // find entries tied to the caller's own entry key.
                JObject matchingPartners = new JObject(new JProperty("PartnerKey", new JObject(new JProperty("$EQ", new JObject(new JProperty("Body", new JObject(new JProperty("Value", entryKey))), new JProperty("orRelated", true))))));
                ObviLix.Json.Request.Criteria matchingPartnersFilter = new ObviLix.Json.Request.Criteria(new SearchQuery(matchingPartners));

                JObject partnerCrit = new JObject(new JProperty("AbEntry", new JObject(new JProperty("Criteria", JObject.FromObject(matchingPartnersFilter)), new JProperty("Scope", abEntryScope))));
                JObject partnersReturned = md.AbEntryReadPartner(partnerCrit);

                // A nonzero Code means the read failed, and only the first Msg entry is passed
                // back.
                if((int) partnersReturned["Code"] != 0){
                    return JsonHelper.ErrorResponse(partnersReturned["Msg"][0].ToString());
                }

                List<string> entryKeys = new List<string>();

                // Each returned entry contributes its Key.Value; a missing Data or Key throws and
                // is caught below.
                JArray partnerData = JArray.Parse(partnersReturned["AbEntry"]["Data"].ToString());
                foreach(JObject jo in partnerData)
                {
                    entryKeys.Add(jo["Key"]["Value"].ToString());
                }

                // add a fake account key to guarantee that EQ IN does not crash due to empty list
                if(entryKeys.Count() == 0){
                    entryKeys.Add("Q29tcGFueQlmYWtla2V5CTA=");
                }

                JObject partnerSearch = new JObject(new JProperty("PartnerKeys", new JObject(new JProperty("$EQ", new JObject(new JProperty("Body", new JObject(new JProperty("Value", entryKey), new JProperty("Number", 0))), new JProperty("OrRelated", true))))));

                // Get Opportunities where the partner key is the AbEntryKey
                SearchQuery theAccountFilter = new SearchQuery("ParentKey", "$IN", entryKeys);

                // Get Opportunities where there is a contact at the company of the specific partner which is related to the opportunity.  
                SearchQuery contactsAccountFilter = new SearchQuery("Contactkey", "$IN", entryKeys);

                // for a partner in the drop down, search both by the abEntryKey, but also the contactKeys associated with that partner
               
                SearchQuery searchCriteria = new SearchQuery(detokenizedRequest.Opportunity.Criteria.SearchQuery);

                // The caller's query is ANDed with the OR of the three partner filters. For
                // example, with collected keys A and B, an opportunity whose ParentKey is B is
                // returned only if it also meets the caller's query.
                ObviLix.Json.Request.Criteria crit = new ObviLix.Json.Request.Criteria(
                    new SearchQuery("$AND", searchCriteria, 
                        new SearchQuery("$OR", 
                            new SearchQuery(partnerSearch),
                            theAccountFilter,
                            contactsAccountFilter
                        )
                    )
                );


                JObject comboCrit = new JObject(new JProperty("Opportunity", new JObject(new JProperty("Criteria", JObject.FromObject(crit)), new JProperty("Scope", scope))));

                // Sends the combined criteria together with the scope chosen above.
                JObject allTheOpps = md.OpportunityReadPartner(comboCrit);

                if((int) allTheOpps["Code"] != 0){
                    return JsonHelper.ErrorResponse(allTheOpps["Msg"][0].ToString());
                }

                // Wraps the raw opportunity read result unchanged under Data.OpportunityRead.
                response = new OpportunityReadResponse
                {
                    Code = 0,
                    Data = new Data
                    {
                        OpportunityRead = allTheOpps
                    }
                };
            }
            catch (Exception e)
            {
               // The full exception goes only to the trace log, and the caller sees a generic
               // message.
               System.Diagnostics.Trace.TraceError(e.ToString());
               return JsonHelper.ErrorResponse("An error occurred while reading opportunities.");
            }

            // response is always set here, because every other path has already returned.
            return JsonHelper.ResponseJson(response);
        }
    }
}
