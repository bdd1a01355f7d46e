/*
 * Deletes an address-book entry for a caller identified by an encrypted token. The token decrypts
 * to JSON holding a web-data token, the caller's own entry key and a category key. The category
 * check and then a visibility check against the target key must both pass before the delete goes
 * out through MaxWebDataClient. Every failure, thrown exceptions included, comes back as a
 * JsonHelper.ErrorResponse rather than propagating.
 */
using System;
using ObviLix;
using PortalAPI.Utilities;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;

namespace PortalAPI.Services
{
    public class AbEntryDeleteService
    {
        public JObject Post(JObject request)
        {
            // The request is re-read as dynamic so that nested members such as AbEntry.Data.Key
            // can be reached by plain member access.
            dynamic requestDynamic = JsonConvert.DeserializeObject(request.ToString());
            string token = requestDynamic.Token;
            string customerAlias = requestDynamic.CustomerAlias;

            Models.API.Response response = null;
            MaxWebDataClient maxDBConn = null;

            try
            {
                // A token that fails to decrypt, or whose JSON lacks these fields, throws here and
                // ends in the catch below.
                string decryptedToken = EncryptionHelper.Decrypt(token, EncryptionHelper.PassPhrase);

                dynamic jsonDecoded = JObject.Parse(decryptedToken);
                string webDataToken = jsonDecoded.WebDataToken;
                string partnerAbEntryKey = jsonDecoded.PortalUserAbEntryKey;
                int partnerCategoryKey = jsonDecoded.PortalCategoryKey;

                // Any category key other than 11 is refused before a client is even created.
                if (partnerCategoryKey != 11)
                {
                    return JsonHelper.ErrorResponse("Access Denied.  This method can only be accessed by Partners");
                }

                string baseUrl = System.Configuration.ConfigurationManager.AppSettings["WebDataURL"];
                maxDBConn = new MaxWebDataClient(baseUrl);
                // The client has to carry the caller's web-data token before any call, including
                // the visibility check.
                maxDBConn.token = webDataToken;

                string requestAbEntryKey = requestDynamic.AbEntry.Data.Key;

                // Serializing and re-parsing the incoming AbEntry yields a fresh JObject, wrapped
                // as {"AbEntry": {...}} for the delete call.
                JObject partnerRequest = new JObject(
                    new JProperty("AbEntry",
                        JObject.Parse(JsonConvert.SerializeObject(requestDynamic.AbEntry))));

                // The visibility check runs on the same connection and always before the delete,
                // so a hidden entry is never touched.
                if(!VisibilityRulesHelper.IsAbEntryAccessible(partnerAbEntryKey, requestAbEntryKey, maxDBConn))
                {
                    return JsonHelper.ErrorResponse("Visibility Rules for AbEntry Delete violated");
                }

                JObject abEntryResponse = maxDBConn.AbEntryDelete(partnerRequest);

                // A nonzero Code means failure, and only the first message is passed back.
                if (abEntryResponse.Value<int>("Code") != 0)
                {
                    return JsonHelper.ErrorResponse(abEntryResponse["Msg"][0].ToString());
                }

                //Success
                response = new Models.API.Response
                {
                    Code = 0,
                    Msg = new string[] { "Deletion Successful"}
                };
                

            }
            catch (Exception e)
            {
                // The exception text goes straight to the caller as the error message.
                return JsonHelper.ErrorResponse(e.Message);
            }
            return JsonHelper.ResponseJson(response);
        }
    }
}
