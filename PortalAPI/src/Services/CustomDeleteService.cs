/*
 * Deletes a custom record on behalf of a partner: it reads the encrypted token and record key from
 * the request, decrypts the token to get a web-data token and category, and looks the record up
 * through VisibilityRulesHelper.GetCustom. The delete is sent through MaxWebDataClient only when
 * the token's category is 11 and the record's ApplicationId and Name pass both checks. Every other
 * outcome returns a JsonHelper error response.
 */
using ObviLix;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using PortalAPI.Models.API;
using PortalAPI.Utilities;
using System;
using System.Configuration;

namespace PortalAPI.Services
{
    public class CustomDeleteService
    {
        public JObject Post(JObject request)
        {
            // This parsing runs before the try block, so exceptions thrown here reach the caller
            // instead of becoming an error response.
            dynamic requestObj = JsonConvert.DeserializeObject(request.ToString());
            string encryptedToken = requestObj.Token;
            string customerAlias = requestObj.CustomerAlias;
            string key = requestObj.Custom.Data.Key;

            MaxWebDataClient maxWebDataClient = null;

            try
            {
                // The decrypted text must be JSON with WebDataToken and PortalCategoryKey; a
                // failed decrypt or parse is caught below.
                string sToken = EncryptionHelper.Decrypt(encryptedToken, EncryptionHelper.PassPhrase);
                dynamic jsToken = JObject.Parse(sToken);

                string webDataToken = jsToken.WebDataToken;
                string portalUserAbEntryKey = jsToken.PortalUserAbEntryKey;
                int portalCategoryKey = jsToken.PortalCategoryKey;

                if (portalCategoryKey != 11)
                    return JsonHelper.ErrorResponse("Access Denied.  This method can only be accessed by Partners");

                string webDataURL = ConfigurationManager.AppSettings["WebDataURL"];
                maxWebDataClient = new MaxWebDataClient(webDataURL);
                // The client needs this token set before the GetCustom and CustomDelete calls use
                // it.
                maxWebDataClient.token = webDataToken;

                // The delete request carries only the key, nested as Custom.Data.Key.
                JObject requestContainer = new JObject(
                    new JProperty("Custom", new JObject(
                        new JProperty("Data", new JObject(
                            new JProperty("Key", key)))))
                );

                JObject getResult = VisibilityRulesHelper.GetCustom(key, maxWebDataClient);

                if (getResult == null)
                {
                    return JsonHelper.ErrorResponse("Custom record requested for delete does not exist");
                }
                // A nonzero Code means the lookup failed, and its first Msg entry is returned.
                if ((int)getResult["Code"] != 0)
                {
                    return JsonHelper.ErrorResponse(getResult["Msg"][0].ToString());
                }

                // Only the first element of Custom.Data is checked, and the match is
                // case-sensitive.
                if(getResult["Custom"]["Data"][0]["ApplicationId"].ToString().Equals("MaxExternalPortals"))
                {
                    // For example, "Partner.Settings" passes, while "partner.Settings" gets the
                    // invalid-name error.
                    if (getResult["Custom"]["Data"][0]["Name"].ToString().StartsWith("Partner."))
                    {
                        var maxWebResult = maxWebDataClient.CustomDelete(requestContainer, null);
                        if (maxWebResult.Value<int>("Code") != 0)
                        {
                            return JsonHelper.ErrorResponse(maxWebResult["Msg"][0].ToString());
                        }

                        var postResult = new Response()
                        {
                            Code = 0,
                            Msg = new string[]
                           {
                                "Deletion Successful"
                           }
                        };
                        return JsonHelper.ResponseJson(postResult);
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
            catch (Exception ex)
            {
                // Any exception's message becomes the error text.
                return JsonHelper.ErrorResponse(ex.Message);
            }
        }
    }
}
