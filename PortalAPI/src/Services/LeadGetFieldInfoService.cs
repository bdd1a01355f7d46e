/*
 * Returns lead field metadata to partner users. It decrypts the caller's token to get a web-data
 * token and a category key, and rejects any category key other than 11. It then opens a web-data
 * client with that token and calls LeadGetFieldInfo. The full result object is placed under
 * Data.LeadGetFieldInfo in a code-0 response. A nonzero result code or any exception is turned
 * into an error response instead.
 */
using ObviLix;
using API = PortalAPI.Models.API;
using PortalAPI.Utilities;
using Newtonsoft.Json.Linq;
using System;
using System.Configuration;

namespace PortalAPI.Services
{
    public class LeadGetFieldInfoService
    {
        public JObject Post(API.AbEntryGetFieldInfoRequest request)
        {
            string token = request.Token;
            string customerAlias = request.CustomerAlias;
            API.Response response = null;
            MaxWebDataClient maxClient = null;

            try
            {
                // A token that fails decryption or is not valid JSON throws here and is reported
                // by the catch below.
                string decryptedToken = EncryptionHelper.Decrypt(token, EncryptionHelper.PassPhrase);
                dynamic decryptedObj = JObject.Parse(decryptedToken);
                string webDataToken = decryptedObj.WebDataToken;
                string portalUserAbEntryKey = decryptedObj.PortalUserAbEntryKey;
                int portalCategoryKey = decryptedObj.PortalCategoryKey;

                // Ensure this endpoint is only accessible for partners
                if (portalCategoryKey != 11)
                {
                    return JsonHelper.ErrorResponse("Access Denied.  This method can only be accessed by Partners");
                }

                string maxWebDataURL = ConfigurationManager.AppSettings["WebDataURL"];
                maxClient = new MaxWebDataClient(maxWebDataURL);
                maxClient.token = webDataToken;

                // The call receives null and yields the whole result object, including its Code
                // and Msg.
                JObject leadGetFieldInfoResult = maxClient.LeadGetFieldInfo(null);
                int leadGetFieldInfoResultCode = leadGetFieldInfoResult.Value<int>("Code");
                
                if (leadGetFieldInfoResultCode != 0)
                {
                    // Only the first message is returned; a missing or empty Msg array throws and
                    // is caught below.
                    string errorMsg = leadGetFieldInfoResult["Msg"][0].ToString();
                    return JsonHelper.ErrorResponse(errorMsg);
                }

                // The result is stored unchanged, so callers also see its own Code field inside
                // Data.
                response = new API.AbEntryGetFieldInfoResponse
                {
                    Code = 0,
                    Data = new API.Data
                    {
                        LeadGetFieldInfo = leadGetFieldInfoResult
                    }
                };
            }
            catch (Exception e)
            {
                return JsonHelper.ErrorResponse(e.Message);
            }


            return JsonHelper.ResponseJson(response);
        }
    }
}
