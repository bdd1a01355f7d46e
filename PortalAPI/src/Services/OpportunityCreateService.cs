/*
 * Creates an opportunity for a partner portal user by forwarding the request to a web-data
 * backend. The caller's encrypted token is decrypted to get the backend token, the user's entry
 * key and category, and only category 11 passes. The parent entry, and the contact if one is
 * given, must be visible to that user before the opportunity is sent with the user's key forced in
 * as partner. Failed checks, a non-zero backend code or any exception inside the try block return
 * an error response instead of throwing.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using ObviLix;
using System;
using System.Configuration;

namespace PortalAPI.Services
{
    public class OpportunityCreateService
    {
        /// <summary>
        /// This method is used to create an opportunity for a partner
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public JObject Post(JObject request)
        {
            // Round-trips through a string so fields can be read dynamically; a missing property
            // reads as null here rather than failing.
            dynamic requestObj = JsonConvert.DeserializeObject(request.ToString());

            string encryptedToken = requestObj.Token;
            string customerAlias = requestObj.CustomerAlias;

            JObject backendResultJson = null;
            Models.API.Response response = null;
            MaxWebDataClient client = null;

            try
            {

                string token = Utilities.EncryptionHelper.Decrypt(encryptedToken, Utilities.EncryptionHelper.PassPhrase);

                dynamic tokenObj = JObject.Parse(token);
                string webDataToken = tokenObj.WebDataToken;
                string abEntryKey = tokenObj.PortalUserAbEntryKey;
                // A missing or non-numeric category throws during this conversion and is returned
                // as an error by the catch below.
                int portalCategoryKey = tokenObj.PortalCategoryKey;

                //only partner exists in category 11
                if (portalCategoryKey != 11)
                {
                    return Utilities.JsonHelper.ErrorResponse("Access Denied.  This method can only be accessed by Partners");
                }

                string url = ConfigurationManager.AppSettings["WebDataURL"];

                client = new MaxWebDataClient(url);
                // The token must be set before the visibility checks and the create call, since
                // both go through this client.
                client.token = webDataToken;

                string parentKey = requestObj.Data.Opportunity.ParentKey;
                string contactKey = requestObj.Data.Opportunity.ContactKey;

                if (String.IsNullOrEmpty(parentKey))
                {
                    return Utilities.JsonHelper.ErrorResponse("Empty AbEntry. Please complete the mandatory fields");
                }

                //verify if the parent entry is accessible for that partner
                if (Utilities.VisibilityRulesHelper.IsAbEntryAccessible(abEntryKey, parentKey, client))
                {

                    // The contact is optional: an empty key skips its check, but a given key must
                    // also be visible to the user.
                    if (!String.IsNullOrEmpty(contactKey))
                    {
                        if (!Utilities.VisibilityRulesHelper.IsAbEntryAccessible(abEntryKey, contactKey, client))
                        {
                            return Utilities.JsonHelper.ErrorResponse("Access denied");
                        }
                    }


                    JObject request_opportunity = JObject.Parse(JsonConvert.SerializeObject(requestObj.Data.Opportunity));

                    //set the portal user's key as the partner key (in place of any the caller sent)
                    request_opportunity["PartnerKeys"] = abEntryKey;

                    //set a reason of 0 if value passed in is empty
                    if (request_opportunity["Reason"] != null && !request_opportunity["Reason"].HasValues && String.IsNullOrEmpty(Convert.ToString(((JValue)request_opportunity["Reason"]).Value)))
                    {
                        // For example, a Reason of "" or null becomes "0"; a Reason with child
                        // values is left as sent.
                        request_opportunity["Reason"] = JToken.FromObject("0");
                    }

                    // Wraps the data as {"Opportunity":{"Data":{...}}} for the backend call.
                    JObject input = new JObject(new JProperty("Opportunity",
                    new JObject(new JProperty("Data", request_opportunity))));

                    backendResultJson = client.OpportunityCreate(input);

                    // Code 0 means success; otherwise the first entry of the backend's Msg array
                    // becomes the error text.
                    if (backendResultJson.Value<int>("Code") != 0)
                    {
                        return Utilities.JsonHelper.ErrorResponse(backendResultJson["Msg"][0].ToString());
                    }

                }
                else
                {
                    return Utilities.JsonHelper.ErrorResponse("Access denied");
                }

                string[] msg = { "Opportunity created successfully" };


                response = new Models.API.OpportunityCreateResponse()
                {

                    Code = 0,
                    Msg = msg,
                    Data = new Models.API.Data()
                    {
                        OpportunityCreate = backendResultJson
                    }
                };



            }
            catch (Exception e)
            {
                // Only the exception message reaches the caller.
                return Utilities.JsonHelper.ErrorResponse(e.Message);
            }

            // Reached only after a successful create, so response is set here.
            return Utilities.JsonHelper.ResponseJson(response);

        }


    }
}
