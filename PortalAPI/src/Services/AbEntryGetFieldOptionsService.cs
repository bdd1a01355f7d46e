/*
 * Serves a field-options lookup for address book entries. It decrypts the caller's token and
 * refuses any category key other than 11 with a partners-only message. It then forwards the body's
 * AbEntry object to the web data service using the decrypted web data token, and wraps the reply
 * under Data.AbEntryGetFieldOptions in a Code 0 response. A non-zero reply code or any exception
 * becomes an error response carrying the first message.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Configuration;

namespace PortalAPI.Services
{
    public class AbEntryGetFieldOptionsService
    {
        public JObject Post(JObject request)
        {
            dynamic body = JsonConvert.DeserializeObject<dynamic>(request.ToString());
            string token = body.Token;
            string customerAlias = body.CustomerAlias;
            // AbEntry is round-tripped through JSON text so the dynamic value becomes a JObject; a
            // missing AbEntry serializes to null and leaves prop null.
            JObject prop = JToken.Parse(JsonConvert.SerializeObject(body.AbEntry)) as JObject;

            PortalAPI.Models.API.Response response = null;
            ObviLix.MaxWebDataClient client = null;
            try
            {
                // The decrypted token is JSON holding the web data token, the user's entry key and
                // the category key; a token that fails to decrypt or parse throws into the catch
                // below.
                string decrypted = PortalAPI.Utilities.EncryptionHelper.Decrypt(token, PortalAPI.Utilities.EncryptionHelper.PassPhrase);
                dynamic tokenObj = JObject.Parse(decrypted);
                string webDataToken = tokenObj.WebDataToken;
                string portalUserAbEntryKey = tokenObj.PortalUserAbEntryKey;
                int portalCategoryKey = tokenObj.PortalCategoryKey;

                if (portalCategoryKey != 11)
                {
                    return PortalAPI.Utilities.JsonHelper.ErrorResponse("Access Denied.  This method can only be accessed by Partners");
                }

                string WebDataURL = ConfigurationManager.AppSettings["WebDataURL"];
                client = new ObviLix.MaxWebDataClient(WebDataURL);
                client.token = webDataToken;

                JObject resp = client.AbEntryGetFieldOptions(prop, null);
                if (resp.Value<int>("Code") != 0)
                {
                    return PortalAPI.Utilities.JsonHelper.ErrorResponse(resp["Msg"][0].ToString());
                }
                response = new PortalAPI.Models.API.Response
                {
                    Code = 0,
                    Data = new PortalAPI.Models.API.Data()
                    {
                        AbEntryGetFieldOptions = resp
                    }
                };
            }
            catch (Exception ex)
            {
                return PortalAPI.Utilities.JsonHelper.ErrorResponse(ex.Message);
            }
            return PortalAPI.Utilities.JsonHelper.ResponseJson(response);
        }
    }
}
