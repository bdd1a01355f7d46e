/*
 * Returns address-book field metadata to callers whose decrypted token carries category key 11.
 * Token handling and the category check match the delete service. After that the field info is
 * fetched with no visibility check, because it is not tied to any one entry. The result is nested
 * under Data.AbEntryGetFieldInfo in an AbEntryGetFieldInfoResponse.
 */
using System;
using Newtonsoft.Json.Linq;
using ObviLix;
using PortalAPI.Models.API;
using PortalAPI.Utilities;

namespace PortalAPI.Services
{
    public class AbEntryGetFieldInfoService
    {
        /// <summary>
        /// The request comes in already typed, so its Token is read directly without a dynamic
        /// re-parse.
        /// </summary>
        public JObject Post(AbEntryGetFieldInfoRequest request)
        {
            string token = request.Token;
            string customerAlias = request.CustomerAlias;

            Models.API.Response response = null;
            MaxWebDataClient maxDBConn = null;

            try
            {
                string decryptedToken = EncryptionHelper.Decrypt(token, EncryptionHelper.PassPhrase);

                dynamic jsonDecoded = JObject.Parse(decryptedToken);
                string webDataToken = jsonDecoded.WebDataToken;
                string partnerAbEntryKey = jsonDecoded.PortalUserAbEntryKey;
                // If PortalCategoryKey is missing or cannot convert to int, this throws and the
                // catch returns the error.
                int partnerCategoryKey = jsonDecoded.PortalCategoryKey;

                if (partnerCategoryKey != 11)
                {
                    return JsonHelper.ErrorResponse("Access Denied.  This method can only be accessed by Partners");
                }

                string baseUrl = System.Configuration.ConfigurationManager.AppSettings["WebDataURL"];
                maxDBConn = new MaxWebDataClient(baseUrl);
                // The web-data token must be set before AbEntryGetFieldInfo is called.
                maxDBConn.token = webDataToken;

                //No visibility rules on fieldinfo
                JObject abEntryFieldInfo = maxDBConn.AbEntryGetFieldInfo();

                // A nonzero Code aborts the request, and only the first entry of Msg is forwarded.
                if (abEntryFieldInfo.Value<int>("Code") != 0)
                {
                    return JsonHelper.ErrorResponse(abEntryFieldInfo["Msg"][0].ToString());
                }

                //Success
                response = new AbEntryGetFieldInfoResponse
                {
                    Code = 0,
                    Data = new Data
                    {
                        AbEntryGetFieldInfo = abEntryFieldInfo
                    }
                };


            }
            catch (Exception e)
            {
                return JsonHelper.ErrorResponse(e.Message);
            }
            // On success the typed response is serialized back into a JObject for the caller.
            return JsonHelper.ResponseJson(response);
        }
    }
}
