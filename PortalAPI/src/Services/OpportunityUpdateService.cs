/*
 * Lets a partner user update an opportunity after checking that the user may see it. The encrypted
 * Token in the request is decrypted into the current user, and that user's web data token is used
 * for every backend call. The stored opportunity is fetched first, and access is granted through
 * its partner key, its contact key, its PartnerKeys list, or an entry related to the user. Only
 * then is the incoming Opportunity, with Reason and Contact adjusted, sent as the update. Every
 * failure, thrown or reported, comes back as an error response rather than an exception.
 */
using ObviLix;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using PortalAPI.Models.API;
using PortalAPI.Utilities;
using System;
using System.Configuration;

namespace PortalAPI.Services {
    public class OpportunityUpdateService {

        public JObject Post(JObject request) {

            dynamic data = JsonConvert.DeserializeObject(request.ToString());
            string _Token = data.Token;
            string _CustomerAlias = data.CustomerAlias;

            Response res = null;
            MaxWebDataClient client = null;
            try
            {

                // The decrypted token must be JSON holding WebDataToken, PortalUserAbEntryKey and
                // PortalCategoryKey. A token that fails to decrypt or parse throws and ends in the
                // catch below.
                var currentUserString = EncryptionHelper.Decrypt(_Token, EncryptionHelper.PassPhrase);
                dynamic currentUser = JObject.Parse(currentUserString);
                string currentUserWebDataToken = currentUser.WebDataToken;
                string currentUserPortalUserAbEntryKey = currentUser.PortalUserAbEntryKey;
                int currentUserCategoryKey = currentUser.PortalCategoryKey;

                //Partner Only Method
                if (currentUserCategoryKey != 11) {
                    return JsonHelper.ErrorResponse("Access Denied.  This method can only be accessed by Partners");
                }


                var webDataURL =  ConfigurationManager.AppSettings["WebDataURL"];

                client = new MaxWebDataClient(webDataURL) { token = currentUserWebDataToken };           

                // The key is read from the raw request. If Opportunity, Data or Key is missing,
                // this throws and the exception message is returned.
                string opportunityKey = request["Opportunity"]["Data"]["Key"].ToString();

                JObject opportunity = VisibilityRulesHelper.GetOpportunity(opportunityKey, client);
                // A negative Code marks a failed lookup, and the first message's text is returned.
                if ((int)opportunity["Code"] < 0) {
                    return JsonHelper.ErrorResponse(opportunity["Msg"][0]["Message"].ToString());
                }

                // Only the first record in the returned Data array is used.
                string opportunityPartnerKey = opportunity["Opportunity"]["Data"][0]["AbEntry"].ToString();
                string opportunityContactKey = opportunity["Opportunity"]["Data"][0]["ContactKey"].ToString();
                JArray opportunityPartnerKeysArray = new JArray();

                // PartnerKeys arrives as a JSON string of objects that each carry a Value. An
                // empty string leaves the array empty, so the list checks below grant nothing.
                if (!string.IsNullOrEmpty(opportunity["Opportunity"]["Data"][0]["PartnerKeys"].ToString())) {
                    opportunityPartnerKeysArray = JArray.Parse(opportunity["Opportunity"]["Data"][0]["PartnerKeys"].ToString());
                }



                // The checks run from cheapest to most costly, and each later check runs only
                // while access is still false.
                bool accessAllowed = false;
                // check for access using PartnerKey
                if (!string.IsNullOrEmpty(opportunityPartnerKey) && VisibilityRulesHelper.IsAbEntryAccessible(currentUserPortalUserAbEntryKey, opportunityPartnerKey, client)) {
                    accessAllowed = true;
                }
                // check for access using ContactKey
                if (!accessAllowed && !string.IsNullOrEmpty(opportunityContactKey) && VisibilityRulesHelper.IsAbEntryAccessible(currentUserPortalUserAbEntryKey, opportunityContactKey, client)) {
                    accessAllowed = true;
                }
                // check for access using PartnerKeys

                if (!accessAllowed) {
                    foreach (JObject singles in opportunityPartnerKeysArray) {
                        string singleAbEntryKey = singles["Value"].ToString();
                        // A key matches by plain string equality or by the checker's own
                        // comparison.
                        if (singleAbEntryKey.Equals(currentUserPortalUserAbEntryKey) || AbEntryKeysEqualityChecker.EqualAbEntryKeys(singleAbEntryKey, currentUserPortalUserAbEntryKey)) {
                            accessAllowed = true;
                        }
                    }
                }

                if (!accessAllowed) {
                    // Related entries are fetched only when every direct check has failed. Each
                    // PartnerKeys value is then compared with each related key.
                    JArray currentUserAncestors = VisibilityRulesHelper.GetRelatedAndValidatedAbEntriesKey(currentUserPortalUserAbEntryKey, null, client);

                    foreach (JObject keys in opportunityPartnerKeysArray) {
                        foreach (string ancestorKey in currentUserAncestors) {
                            string oppAbEntryKey1 = keys["Value"].ToString();
                            if (oppAbEntryKey1.Equals(ancestorKey) || AbEntryKeysEqualityChecker.EqualAbEntryKeys(oppAbEntryKey1, ancestorKey)) {
                                accessAllowed = true;
                            }
                        }
                    }                                                          
                }




                if (accessAllowed) {   
                    
                   // The dynamic Opportunity is serialized and parsed again to get a JObject that
                   // can be edited.
                   JObject newOpportunityObject = JObject.Parse(JsonConvert.SerializeObject(data.Opportunity));
                    // An empty Reason (null, an empty string or an empty container) is sent as "0";
                    // a scalar value or a Reason with child tokens is kept as given. A missing
                    // Reason is left alone.
                    if (newOpportunityObject["Data"]["Reason"] != null && !newOpportunityObject["Data"]["Reason"].HasValues && String.IsNullOrEmpty(Convert.ToString((newOpportunityObject["Data"]["Reason"] as JValue)?.Value))) {
                        newOpportunityObject["Data"]["Reason"] = "0";
                    }
                    // An empty Contact string is sent as null. An absent Contact is left out, so the
                    // stored contact stays.
                    if (newOpportunityObject["Data"]["Contact"]?.ToString() == "") {
                        newOpportunityObject["Data"]["Contact"] = null;
                    }

                    // The edited object is wrapped under an Opportunity property to form the
                    // update call.
                    JObject fullCall = new JObject(new JProperty("Opportunity", newOpportunityObject));
                   
                    JObject opportunityUpdate = client.OpportunityUpdate(fullCall, null);
                    // Unlike the lookup above, any non-zero Code counts as a failure here, and the
                    // whole first message is returned.
                    if (opportunityUpdate.Value<int>("Code") != 0) {
                        return JsonHelper.ErrorResponse(opportunityUpdate["Msg"][0].ToString());
                    }

                }

                else {
                    return JsonHelper.ErrorResponse("Access denied");
                }


                // The success response is built only after the update has passed and access was
                // allowed.
                string[] Msg = new string[] { "Update Successful" };

                res = new OpportunityUpdateResponse {
                    Code = 0,
                    Msg = Msg
                };

            }
            catch (Exception ex) {
                // Every exception in the block, including missing JSON fields, becomes an error
                // response carrying its message.
                return JsonHelper.ErrorResponse(ex.Message);
            }

            return JsonHelper.ResponseJson(res);
        }


    }
}
