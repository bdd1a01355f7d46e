/*
 * Handles a partner request for note field options. It reads the token and the note from the
 * incoming JSON and builds a payload with Data and Options. It then decrypts the token to get a
 * WebData token and a category key, and forwards the payload through the WebData client. A wrong
 * category, a non-zero result code or any exception in the try block yields an error response. On
 * success the raw result is wrapped in a Response with code 0.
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
    public class NoteGetFieldOptionsService
    {
        public JObject Post(JObject request)
        {
            // These parsing steps run outside the try block, so malformed input throws to the
            // caller instead of becoming an error response.
            var json = JsonConvert.DeserializeObject<dynamic>(request.ToString());
            string token = json.Token;
            string customerAlias = json.CustomerAlias;
            JObject jsonToPass = JObject.Parse(JsonConvert.SerializeObject(json.Note.Options).ToString().Replace("\"", string.Empty)); //Need to unescape quotes

            JObject jsonPayload = new JObject();
            jsonPayload.Add("Data", (JObject)JObject.Parse(JsonConvert.SerializeObject(json.Note.Data)));
            jsonPayload.Add("Options", jsonToPass);

            Response response = null;
            MaxWebDataClient maxClient = null;

            // Exceptions from here on, including token decryption or parsing failures, are turned
            // into error responses carrying the exception message.
            try
            {
                //get decrypted token
                string unencryptedToken = EncryptionHelper.Decrypt(token, EncryptionHelper.PassPhrase);

                //parse token to see if it's legitimate
                dynamic tokenObject = JObject.Parse(unencryptedToken);
                string webDataToken = tokenObject.WebDataToken;
                string partnerKey = tokenObject.PortalUserAbEntryKey;  //partner aekey from token
                int categoryKey = tokenObject.PortalCategoryKey; //partner category key

                //if category is partner (11) then they can use this request, otherwise they can't
                if (categoryKey != 11)
                {
                    return JsonHelper.ErrorResponse("Access Denied.  This method can only be accessed by Partners");
                }

                //WebData Connection
                string url = ConfigurationManager.AppSettings["WebDataURL"];
                maxClient = new MaxWebDataClient(url);
                // The token must be set before the call so the client sends it with the request.
                maxClient.token = webDataToken;

                //now call the request
                JObject result = maxClient.NoteGetFieldOptions(jsonPayload, null);

                //JSON object analysis
                if (result.Value<int>("Code") != 0)
                {
                    // Only the first entry of Msg is passed back to the caller.
                    return JsonHelper.ErrorResponse(result["Msg"][0].ToString());
                }

                //create a new response object
                response = new Response()
                {
                    Code = 0,
                    Data = new PortalAPI.Models.API.Data()
                    {
                        NoteGetFieldOptions = result
                    }
                };
            }
            catch (Exception ex)
            {
                return JsonHelper.ErrorResponse(ex.Message);
            }

            // Response is non-null here, since every failing path has already returned.
            return JsonHelper.ResponseJson(response);
        }
    }
}
