/*
 * Serves a custom read restricted to one caller category. It decrypts the request's Token into a
 * JSON session holding a web data token and category key, and rejects any other category. It then
 * rebuilds the Custom criteria and scope into a fresh request and forwards it to the web data
 * client's CustomRead. A success is wrapped in a Response, and a failure becomes an error
 * response.
 */
using System;
using System.Configuration;
using ObviLix;
using ObviLix.Json.Request;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using PortalAPI.Models.API;
using PortalAPI.Utilities;

namespace PortalAPI.Services
{
    public class CustomReadService
    {
        public JObject Post(JObject request)
        {
            var data = JsonConvert.DeserializeObject<dynamic>(request.ToString());
            string encryptedToken = data.Token;
            string customerAlias = data.CustomerAlias;
            Response response = null;
            MaxWebDataClient maxClient = null;
            try
            {
                string token = EncryptionHelper.Decrypt(encryptedToken, EncryptionHelper.PassPhrase);
                dynamic j = JObject.Parse(token);
                string webDataToken = j.WebDataToken;
                string entryKey = j.PortalUserAbEntryKey;
                int categoryKey = j.PortalCategoryKey;
                // Only category key 11 passes, and every other value is refused before any client
                // is created.
                if(categoryKey != 11){ return JsonHelper.ErrorResponse("Access Denied.  This method can only be accessed by Partners"); }
                string webDataURL = ConfigurationManager.AppSettings["WebDataURL"];
                maxClient = new MaxWebDataClient(webDataURL);
                maxClient.token = webDataToken;
                JObject custom = new JObject();

                // Criteria and SearchQuery must both be present, while a missing Custom throws and
                // lands in the catch.
                if((data.Custom.Criteria == null)||(data.Custom.Criteria.SearchQuery == null)){ return JsonHelper.ErrorResponse("Null Criteria or SearchQuery for Custom Read"); };
                custom = JObject.Parse(JsonConvert.SerializeObject(data.Custom.Criteria.SearchQuery));
                // All double quotes are removed from the serialized Scope before parsing, so its
                // keys and text reach the parser unquoted.
                JObject scope = JObject.Parse(JsonConvert.SerializeObject(data.Custom.Scope).ToString().Replace("\"",string.Empty));
                Criteria criteria = new Criteria(
                    new SearchQuery(
                        custom)
                    );
                var myCustom = new JObject(
                                new JProperty("Custom", new JObject(
                                  new JProperty("Criteria",JObject.FromObject(criteria)),
                                  new JProperty("Scope",scope))));
                JObject customReadResult = maxClient.CustomRead(myCustom, null);
                // A nonzero Code means failure, and only the first Msg entry is passed back.
                if (customReadResult.Value<int>("Code") != 0)
                {
                    return JsonHelper.ErrorResponse(customReadResult["Msg"][0].ToString());
                }
                response = new Response()
                {
                    Code = 0,
                    Data = new Data { CustomRead = customReadResult }
                };
                return JsonHelper.ResponseJson(response);
            }
            catch (Exception ex)
            {
                // Failures in decryption, parsing, dynamic lookups or the client call all end
                // here, keeping only the exception message.
                return JsonHelper.ErrorResponse(ex.Message);
            }

        }
    }
}
