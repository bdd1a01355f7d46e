/*
 * Decrypts the request's token, rejects any whose PortalCategoryKey is not 11, and asks the
 * web-data service through TokenValid whether the embedded web-data token is valid. On success,
 * the service's reply is returned unchanged inside Data.TokenValid; a nonzero Code or any
 * exception inside the try becomes an error response.
 */
using System;
using PortalAPI.Models.API;
using ObviLix;
using System.Configuration;
using Data = PortalAPI.Models.API.Data;
using PortalAPI.Utilities;
using Newtonsoft.Json.Linq;

namespace PortalAPI.Services
{
    public class ResetPasswordService
    {
        public JObject Post(JObject request)
        {
            // Token must be present: a missing key makes ToString throw here, outside the try, so
            // that exception reaches the caller, while CustomerAlias may be absent because of the
            // null-conditional.
            string token = request["Token"].ToString();
            string customerAlias = request["CustomerAlias"]?.ToString();
            Response r = null;
            MaxWebDataClient maxWebDataClient = null;
            try
            {
                var decryptToken = EncryptionHelper.Decrypt(token, EncryptionHelper.PassPhrase);

                dynamic decryptTokenObject = JObject.Parse(decryptToken);
                string webDataToken = decryptTokenObject.WebDataToken;
                string abEntryKey = decryptTokenObject.PortalUserAbEntryKey;
                int portalCategoryKey = decryptTokenObject.PortalCategoryKey;
                if (portalCategoryKey != 11)
                {
                    return JsonHelper.ErrorResponse("Access Denied.  This method can only be accessed by Partners");
                }

                string baseUrl = ConfigurationManager.AppSettings["WebDataURL"];
                maxWebDataClient = new MaxWebDataClient(baseUrl);
                maxWebDataClient.token = webDataToken;
                // The web-data token is set on the client and also sent as the JSON body of the
                // validity check.
                JObject defaultRepsponse = maxWebDataClient.TokenValid(new JObject(new JProperty("Token", webDataToken)).ToString(), null);
                // A nonzero Code returns the first Msg entry as the error text.
                if (defaultRepsponse.Value<int>("Code") != 0)
                {
                    return JsonHelper.ErrorResponse(defaultRepsponse["Msg"][0].ToString());
                }
                // The whole validation reply, including its Code, is passed back as is.
                r = new Response()
                {
                    Data = new Data()
                    {
                        TokenValid = defaultRepsponse,
                    }
                };
            }
            catch (Exception ex)
            {
                return JsonHelper.ErrorResponse(ex.Message);
            }
            return JsonHelper.ResponseJson(r);
        }
    }
}
