/*
 * Handles a case update request. It decrypts the request's token and rejects any token whose
 * category key is not 11. It then loads the existing case through the web data client and requires
 * the caller to reach either the case's current AbEntry or, failing that, its ContactKey. Before
 * the changed case is sent to CaseUpdate, IsTargetAccessible checks any new AbEntry or Contact in
 * the update. Each failure, including thrown exceptions, is returned as a JsonHelper.ErrorResponse
 * rather than thrown.
 */
using System;
using System.Configuration;
using PortalAPI.Models.API;

using PortalAPI.Utilities;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using ValrariaWebDataClient = ObviLix.MaxWebDataClient;



namespace PortalAPI.Services
{
    public class CaseUpdateService
    {
        public JObject Post(JObject request)
        {
            dynamic jsonObject = JsonConvert.DeserializeObject(request.ToString());
            string encryptedToken = jsonObject.Token;
            string customerAlias = jsonObject.CustomerAlias;
            PortalAPI.Models.API.Response responseModel = null;
            ObviLix.MaxWebDataClient webdataApi = null;

            try
            {
                //Step 1 Decrypt the Token
                var key = EncryptionHelper.PassPhrase;
                var decryptedToken = EncryptionHelper.Decrypt(encryptedToken, key);
                dynamic tokenDetails = JObject.Parse(decryptedToken);
                string webdataToken = tokenDetails.WebDataToken;
                string tokenAbEntry = tokenDetails.PortalUserAbEntryKey;
                // A missing or non-numeric category throws here, and the catch below turns that
                // into an error response.
                int tokenCategory = tokenDetails.PortalCategoryKey;
                // Only category key 11 passes, and any other value stops before any web data call
                // is made.
                if (tokenCategory != 11)
                {
                    return PortalAPI.Utilities.JsonHelper.ErrorResponse("Access Denied.  This method can only be accessed by Partners");
                }
                var url = ConfigurationManager.AppSettings["WebDataURL"];
                webdataApi = new ValrariaWebDataClient(url);
                // The client carries the token decrypted from the request, so every call below
                // runs under that token.
                webdataApi.token = webdataToken;

                //get the account info
                string caseKey = request["Case"]["Data"]["Key"].ToString();
                var existingCase = VisibilityRulesHelper.GetCase(caseKey, webdataApi); //get the existing case data
                // A negative Code from GetCase marks a failed lookup, and its first message
                // becomes the error text.
                if ((int)existingCase["Code"] < 0)
                {
                    return PortalAPI.Utilities.JsonHelper.ErrorResponse(existingCase["Msg"][0]["Message"].ToString());
                }
                // Only the first row of the returned case data is used for both keys.
                string abEntry = existingCase["Case"]["Data"][0]["AbEntry"].ToString();
                string contactKey = existingCase["Case"]["Data"][0]["ContactKey"].ToString();

                // The contact is checked only when the account check fails or is skipped, and an
                // empty key skips its own check, so a case with both keys empty is always denied.
                bool hasAccess = false;
                if (abEntry != "")
                {
                    if (VisibilityRulesHelper.IsAbEntryAccessible(tokenAbEntry, abEntry, webdataApi))
                    {
                        hasAccess = true;
                    }
                }

                if (hasAccess == false)
                {
                    if (contactKey != "")
                    {
                        if (VisibilityRulesHelper.IsAbEntryAccessible(tokenAbEntry, contactKey, webdataApi))
                        {
                            hasAccess = true;
                        }
                    }
                }



                if (hasAccess == true)
                {
                    JObject updateCaseData = JObject.Parse(JsonConvert.SerializeObject(jsonObject.Case)); //convert to json to have the D.dll handle it correctly
                    // Both a changed account and a changed contact must pass, so one inaccessible
                    // target rejects the whole update.
                    if (!IsTargetAccessible(updateCaseData["Data"]["AbEntry"], abEntry, tokenAbEntry, webdataApi) ||
                        !IsTargetAccessible(updateCaseData["Data"]["Contact"], contactKey, tokenAbEntry, webdataApi))
                    {
                        return PortalAPI.Utilities.JsonHelper.ErrorResponse("Access denied");
                    }
                    // An empty contact string is sent as null so the update clears or omits the
                    // contact instead of passing an empty key. An absent Contact is left out.
                    if (updateCaseData["Data"]["Contact"]?.ToString() == "")
                    {
                        updateCaseData["Data"]["Contact"] = null;    //if the contact was left empty, then set it to null in the data.
                    }
                    var updateCaseRequest = new JObject(new JProperty("Case", updateCaseData));
                    var resp = webdataApi.CaseUpdate(updateCaseRequest, null);
                    // Any non-zero Code counts as failure here, unlike the negative-only test on
                    // GetCase above.
                    if (resp.Value<int>("Code") != 0)
                    {
                        return PortalAPI.Utilities.JsonHelper.ErrorResponse(resp["Msg"][0].ToString());
                    }
                }
                else
                {
                    return PortalAPI.Utilities.JsonHelper.ErrorResponse("Access denied");
                }
                // This is reached only after an update returns Code 0, since every other path
                // returns early.
                var tempResponseString = new string[] { "Update Successful" };
                responseModel = new CaseUpdateResponse { Code = 0, Msg = tempResponseString };
            }
            catch (Exception ex)
            {
                return PortalAPI.Utilities.JsonHelper.ErrorResponse(ex.Message);
            }
            return PortalAPI.Utilities.JsonHelper.ResponseJson(responseModel);
        }

        /// <summary>
        /// Returns true for a null, empty or unchanged key without a web call; for example,
        /// requested "B" against existing "A" returns IsAbEntryAccessible(tokenAbEntry, "B").
        /// </summary>
        private static bool IsTargetAccessible(JToken requestedValue, string existingKey, string tokenAbEntry, ValrariaWebDataClient webdataApi)
        {
            string requestedKey = requestedValue?.ToString();
            if (string.IsNullOrEmpty(requestedKey) || requestedKey == existingKey)
            {
                return true;
            }
            return VisibilityRulesHelper.IsAbEntryAccessible(tokenAbEntry, requestedKey, webdataApi);
        }
    }
}
