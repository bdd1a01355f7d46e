/*
 * Creates a custom entity for a caller identified by an encrypted token. The token is decrypted to
 * get the WebData token and the category key, so decryption must succeed before any client call.
 * The Custom payload is sent to a MaxWebDataClient only when its Data.ApplicationId is
 * "MaxExternalPortals" and its Data.Name starts with "Partner.". Every other result inside the
 * try, including exceptions, comes back as a JsonHelper error response.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using ObviLix;
using System.Configuration;
using PortalAPI.Models.API;
using PortalAPI.Utilities;

namespace PortalAPI.Services
{
    public class CustomCreateService
    {
        public JObject Post(JObject request)
        {

            // The request is re-read as dynamic so Token and Custom can be read by name.
            dynamic JSONRequest = JsonConvert.DeserializeObject<dynamic>(request.ToString());
            string AccessToken = JSONRequest.Token;
            string CustomerAlias = JSONRequest.CustomerAlias;        
            PortalAPI.Models.API.Response ResponseObject = null;
            ObviLix.MaxWebDataClient myMaxClient = null;

            try
            {
                string decryptString = EncryptionHelper.Decrypt(AccessToken, EncryptionHelper.PassPhrase);
                dynamic decryptObj = JObject.Parse(decryptString);
                string webdataToken = decryptObj.WebDataToken;
                string entryKey = decryptObj.PortalUserAbEntryKey;
                int categoryKey = decryptObj.PortalCategoryKey;
                // Any category key other than 11 is rejected before the WebData client is created.
                if (categoryKey != 11)
                {
                    return JsonHelper.ErrorResponse("Access Denied.  This method can only be accessed by Partners");
                }
                string max_web_data_url = ConfigurationManager.AppSettings["WebDataURL"];
                myMaxClient = new MaxWebDataClient(max_web_data_url);
                myMaxClient.token = webdataToken;

                // Serializing and parsing again turns the dynamic Custom value into a JObject,
                // which is then nested under a "Custom" property.
                var Custom = JObject.Parse(JsonConvert.SerializeObject(JSONRequest.Custom));
                JObject JsonObj = new JObject(new JProperty("Custom", (JObject)Custom));

                // This is an exact, case-sensitive match. A missing Data or ApplicationId throws,
                // and the catch turns that into an error response.
                if (JsonObj["Custom"]["Data"]["ApplicationId"].ToString().Equals("MaxExternalPortals"))
                {
                    if (JsonObj["Custom"]["Data"]["Name"].ToString().StartsWith("Partner."))
                    {
                        JObject CustomCreate = myMaxClient.CustomCreate(JsonObj);
                        // A nonzero Code counts as failure, and only the first Msg entry is
                        // returned.
                        if (CustomCreate.Value<int>("Code") != 0)
                        {
                            return JsonHelper.ErrorResponse(CustomCreate["Msg"][0].ToString());
                        }
                        else
                        {
                            // The client's whole reply is passed back under Data.CustomCreate.
                            ResponseObject = new PortalAPI.Models.API.Response
                            {
                                Code = 0,
                                Msg = new[] { "Create Successful" },
                                Data = new Data { 
                                    CustomCreate = CustomCreate
                                }
                            };
                            return JsonHelper.ResponseJson(ResponseObject);
                        }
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
