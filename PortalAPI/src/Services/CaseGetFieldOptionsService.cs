/*
 * Serves a request for case field options by reading an encrypted token and a Case object from the
 * JSON body. The token is decrypted into JSON that supplies the web data token and a category key,
 * and only category 11 is let through. Only the Case object is then passed to the web data
 * client's Case/GetFieldOptions call. A nonzero result code, or any exception, becomes an error
 * reply; otherwise the returned JSON is wrapped in a success response.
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
    public class CaseGetFieldOptionsService
    {
        public JObject Post(JObject request)
        {

            var requestObject = JsonConvert.DeserializeObject<dynamic>(request.ToString());
            var encryptedMaxToken = (string)requestObject.Token;
            var customerAlias = (string)requestObject.CustomerAlias;
            var caseInfo = JToken.Parse(JsonConvert.SerializeObject(requestObject.Case)) as JObject;

            Response response = null;
            MaxWebDataClient webDataClient = null;

            try
            {
                var decryptedMaxToken = EncryptionHelper.Decrypt(encryptedMaxToken, EncryptionHelper.PassPhrase);
                // The decrypted text must be JSON carrying WebDataToken, PortalUserAbEntryKey and
                // PortalCategoryKey.
                dynamic tokenData = JObject.Parse(decryptedMaxToken);

                var maxToken = (string)tokenData.WebDataToken;
                var portalUserKey = (string) tokenData.PortalUserAbEntryKey;
                var categoryKey = (int)tokenData.PortalCategoryKey;

                if (categoryKey != 11) //Case category is the only way to get here, but we need to check (as in other places in this project) that it is a Partner is doing so
                {
                    return JsonHelper.ErrorResponse("Access Denied.  This method can only be accessed by Partners");
                }

                var url = ConfigurationManager.AppSettings["WebDataURL"];
                webDataClient = new MaxWebDataClient(url);
                webDataClient.token = maxToken;

                #region Web Method Call

                var caseJsonTokenAsDataObject = request["Case"];

                // Rebuilding the request keeps only the Case property, so the Token and any other
                // fields are not sent to the web data service.
                request = new JObject();                
                request.Add("Case", caseJsonTokenAsDataObject);

                var filterFormData = JsonConvert.SerializeObject(request);
                // Strips the outer braces so a bare property list is sent, e.g. {"Case":{"Id":5}}
                // becomes "Case":{"Id":5}.
                if (!string.IsNullOrEmpty(filterFormData)) filterFormData = filterFormData.Substring(1, filterFormData.Length - 2);

                var webResult = webDataClient.CRUDResponseText(filterFormData, "Case", "GetFieldOptions", MaxWebDataClient.CurrentUserGlobalization());

                var jsonResult = JsonConvert.DeserializeObject<JObject>(webResult);

                // Code 0 means success; on any other code, the first Msg entry becomes the error
                // text.
                if (jsonResult["Code"].Value<int>() != 0)
                {
                    return JsonHelper.ErrorResponse(jsonResult["Msg"][0].ToString());
                }

                #endregion

                #region Success Response                

                // The whole web result, including its Code and any other fields, is passed through
                // unchanged as the Data payload.
                response = new Response
                {
                    Code = 0,
                    Data = new Data
                    {
                        AbEntryGetFieldOptions = jsonResult
                    }
                };

                #endregion
            }
            catch (Exception ex)
            {
                // Any failure, including a bad token or missing key, becomes an error reply
                // carrying the exception's message.
                return JsonHelper.ErrorResponse(ex.Message);
            }
            // Only reached when the try block finishes, so response has been set here.
            return JsonHelper.ResponseJson(response);
        }
    }
}
