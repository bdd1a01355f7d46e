using System;
using System.Configuration;
using ObviLix;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using PortalAPI.Models.API;
using PortalAPI.Utilities;

namespace PortalAPI.Services
{
    /// <summary>
    ///   This API is a specific example how to integrate MaxWebDataApi from MaxWebDataHelper.
    ///   Depends on what methods client wants to call, it can be easily done in other methods.
    ///   This API Endpoint for read Schema.
    ///   Calls MaxWebDataHelper Schema
    /// </summary>
    public class SchemaReadService
    {
        /// <summary>
        ///   Entrance of this Endpoint
        /// <param name="request">
        ///   Expected Format = {"CustomerAlias":"CustomerAliasName", "Token":"Encrypted_ValrariaUser_Token", "Request":{...}}
        /// </param>
        /// </summary>
        public JObject Post(JObject request)
        {
            dynamic jsonRequest = JsonConvert.DeserializeObject(request.ToString());

            // This will not null.  If this is null, parent api (dispatcher) will throw the error.
            string encryptedMaxUserToken = jsonRequest.Token;
            string customerAlias = jsonRequest.CustomerAlias;

            Response returnResponse = null;
            MaxWebDataClient api = null;

            try
            {
                // Check to make sure maxmizer user is a valid user
                string decryptedMaxUserToken = EncryptionHelper.Decrypt(encryptedMaxUserToken, EncryptionHelper.PassPhrase);
                dynamic maxmizerUserToken = JObject.Parse(decryptedMaxUserToken);
                string webDataToken = maxmizerUserToken.WebDataToken;   // This will not null.  If this is null, parent api (dispatcher) will throw the error.
                // **_PortalUserAbEntryKey is used for validating whether Valraria user has the permission to use Partner API Site_**
                string portalUserAbEntryKey = maxmizerUserToken.PortalUserAbEntryKey; // This will not null.  If this is null, parent api (dispatcher) will throw the error.
                int portalCategoryKey = maxmizerUserToken.PortalCategoryKey; // This will not null.  If this is null, parent api (dispatcher) will throw the error.
                // PortalCategoryKey 11 is the Key of "Partners" in PortalSecurityCategory Aggregate.  This is the smart way to check whether this Valraria user allows to access Partner API Site.
                if (11 != portalCategoryKey)
                {
                    return JsonHelper.ErrorResponse($"Access Denied.  This method can only be accessed by Partners");
                }

                // Calling MaxWebDataHelper's Method ... 
                string maxWebDataUrl = ConfigurationManager.AppSettings["WebDataURL"];  // This will not null.  If this is null, parent api (dispatcher) will throw the error.
                api = new MaxWebDataClient(maxWebDataUrl);
                api.token = webDataToken;

                JObject webDataRequest = new JObject(jsonRequest.Request);
                JObject webDataResponse = api.SchemaRead(webDataRequest, null);

                // If any error happens inside webdata, the response will be sent back.
                if (webDataResponse.Value<int>("Code") != 0)
                {
                    string webdataErrMsg = webDataResponse["Msg"][0].ToString();
                    return JsonHelper.ErrorResponse(webdataErrMsg);
                }

                returnResponse = new Response
                {
                    Code = 0,
                    Data = new Data
                    {
                        SchemaRead = webDataResponse
                    }
                };
            }
            catch (Exception e)
            {
                return JsonHelper.ErrorResponse(e.Message);
            }

            return JsonHelper.ResponseJson(returnResponse);
        }
    }
}
