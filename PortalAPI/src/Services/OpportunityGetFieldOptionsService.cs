/*
 * Fetches the field options for an opportunity from a web data service on behalf of a partner
 * portal user. Post decrypts the caller's token to get a web data token and an access category,
 * and rejects any category other than 11. It then forwards only the request's Opportunity member
 * to the service's Opportunity/GetFieldOptions call. A nonzero result code, or any exception
 * thrown inside the try block, becomes an error response; otherwise the service result is wrapped
 * in a Response.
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
    public class OpportunityGetFieldOptionsService
    {
        public JObject Post(JObject request)
        {
            // These reads run before the try block, so a malformed request throws to the caller
            // instead of becoming an error response.
            var json = JsonConvert.DeserializeObject<dynamic>(request.ToString());
            string token = json.Token;
            string customerAlias = json.CustomerAlias;
            JObject opportunityRequest = JObject.Parse(JsonConvert.SerializeObject(json.Opportunity));

            Response jsonResponse = null;

            MaxWebDataClient webClient = null;

            try
            {
                // The decrypted token is JSON carrying the web data token and the user's category
                // key.
                var decryptedToken = EncryptionHelper.Decrypt(token, EncryptionHelper.PassPhrase);
                dynamic decryptedTokenJSON = JObject.Parse(decryptedToken);
                string webDataToken = decryptedTokenJSON.WebDataToken;
                string accessKey = decryptedTokenJSON.PortalUserAbEntryKey;
                int accessLevel = decryptedTokenJSON.PortalCategoryKey;

                //Validate User Access Level
                if (accessLevel != 11)
                    return JsonHelper.ErrorResponse("Access Denied.  This method can only be accessed by Partners");

                var webDataURL = ConfigurationManager.AppSettings["WebDataURL"];
                webClient = new MaxWebDataClient(webDataURL);
                webClient.token = webDataToken;

                JToken opportunity = request["Opportunity"];
                // The original request is replaced so the token and customer alias are not sent to
                // the service.
                request = new JObject();
                request.Add("Opportunity", opportunity);
                var requestString = JsonConvert.SerializeObject(request);
                // Strips the outer braces: {"Opportunity":{...}} becomes "Opportunity":{...}.
                if (!(String.IsNullOrEmpty(requestString)))
                    requestString = requestString.Substring(1, requestString.Length - 2);

                string responseString = webClient.CRUDResponseText(requestString, "Opportunity", "GetFieldOptions",MaxWebDataClient.CurrentUserGlobalization());

                JObject jsonResult = JsonConvert.DeserializeObject<JObject>(responseString);
                if (jsonResult.Value<int>("Code") != 0)
                {
                    // Only the first entry of Msg is returned.
                    return JsonHelper.ErrorResponse(jsonResult["Msg"][0].ToString());
                }

                jsonResponse = new Response()
                {
                    Code = 0,
                    Data = new Data()
                    {
                        AbEntryGetFieldOptions = jsonResult
                    }
                };
            }
            catch (Exception ex)
            {
                return JsonHelper.ErrorResponse(ex.Message);
            }

            return JsonHelper.ResponseJson(jsonResponse);
        }
    }
}
