/*
 * Updates an existing custom record for a caller whose encrypted token carries a category key of
 * 11. Post takes the token and the Custom payload from the request and decrypts the token to get a
 * web data token for a MaxWebDataClient. It then looks up the stored record by the payload's Key.
 * The update is sent only when both the stored record and the requested values keep ApplicationId
 * "MaxExternalPortals" and a Name containing "Partner.". Each outcome is returned as a JSON
 * response.
 */
using System;
using System.Configuration;
using ObviLix;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using PortalAPI.Models.API;
using PortalAPI.Utilities;

namespace PortalAPI.Services
{
    public class CustomUpdateService
    {
        public JObject Post(JObject request)
        {
            dynamic requestObject = JsonConvert.DeserializeObject(request.ToString());

            //Retreiving the necessary Id's from the request
            string encryptedToken = requestObject.Token;
            string customerAlias = requestObject.CustomerAlias;

            //Extracting necessary items from the request
            JObject _Custom = JObject.Parse(Newtonsoft.Json.JsonConvert.SerializeObject(requestObject.Custom));
            // The whole Custom object, not just its Data, is wrapped under a "Custom" property and
            // sent as the update body.
            JObject _CustomUpdateRequest = new JObject(new JProperty("Custom", _Custom));
            JObject _CustomData = JObject.Parse(Newtonsoft.Json.JsonConvert.SerializeObject(requestObject.Custom.Data));
            // A missing Key makes ToString throw here, before the try block, so it is not turned
            // into an error response.
            string _Key = _CustomData.GetValue("Key").ToString();
            // Indexers return null for absent fields, and the checks below treat null as keeping
            // the stored value.
            JToken _NewApplicationId = _CustomData["ApplicationId"];
            JToken _NewName = _CustomData["Name"];

            //Defining variables for future use
            Response mResponse = null;
            MaxWebDataClient client = null;
            int portalCategoryKey;
            try
            {
                string decryptedToken = EncryptionHelper.Decrypt(encryptedToken, EncryptionHelper.PassPhrase);
                dynamic decrytpedObject = JObject.Parse(decryptedToken);
                string MaxToken = decrytpedObject.WebDataToken;
                string PortalUserAbEntryKey = decrytpedObject.PortalUserAbEntryKey;
                portalCategoryKey = decrytpedObject.PortalCategoryKey;
                // Any category key other than 11 ends the request before a client is created.
                if (portalCategoryKey != 11)
                {
                    return JsonHelper.ErrorResponse("Access Denied.  This method can only be accessed by Partners");
                }
                string WebDataURL = ConfigurationManager.AppSettings["WebDataURL"];
                client = new MaxWebDataClient(WebDataURL);
                client.token = MaxToken;
               

                // Looks up the stored record with the caller's token; a null result and a nonzero
                // Code are each returned as errors before the field checks.
                JObject _Find = VisibilityRulesHelper.GetCustom(_Key,client);

                if (_Find == null)
                {
                    return JsonHelper.ErrorResponse("Custom record requested for Update does not exist");
                }
                if (((int)_Find["Code"]) != 0)
                {
                    return JsonHelper.ErrorResponse(_Find["Msg"][0].ToString());
                }
                // Only the first element of the stored Data array is checked. For example, a
                // stored "MaxExternalPortals" passes when the request has no ApplicationId, but a
                // requested "Other" fails.
                if (_Find["Custom"]["Data"][0]["ApplicationId"].ToString().Equals("MaxExternalPortals")
                    && (_NewApplicationId == null || _NewApplicationId.ToString().Equals("MaxExternalPortals")))
                {
                    // Contains is case-sensitive and matches anywhere, so a stored
                    // "Partner.Settings" with a requested "X.Partner.Y" passes.
                    if (_Find["Custom"]["Data"][0]["Name"].ToString().Contains("Partner.")
                        && (_NewName == null || _NewName.ToString().Contains("Partner.")))
                    {
                        var _CustomUpdateResponse = client.CustomUpdate(_CustomUpdateRequest, null);
                        // A nonzero Code from the update returns its first message instead of
                        // success.
                        if ((_CustomUpdateResponse.Value<int>("Code")) != 0)
                        {
                            return JsonHelper.ErrorResponse(_CustomUpdateResponse["Msg"][0].ToString());
                        }
                        mResponse = new Response()
                        {
                            Code = 0,
                            Msg = new string[] { "Update Successful" },
                            Data = new Data()
                            {
                                CustomUpdate = _CustomUpdateResponse
                            }
                        };
                        return JsonHelper.ResponseJson(mResponse);
                    }
                    else
                    {
                        return JsonHelper.ErrorResponse(" Invalid Name Field for Custom Entity");
                    }
                }
                else
                {
                    return JsonHelper.ErrorResponse(" Invalid ApplicationId for Custom Entity");
                }
            }
            catch (Exception e)
            {
                return JsonHelper.ErrorResponse(e.Message);
            }
        }
    }
}
