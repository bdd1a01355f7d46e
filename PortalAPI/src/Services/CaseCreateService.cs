/*
 * Creates a case through the web data service on behalf of a portal user after checking their
 * access. The request carries an encrypted token and the case data. The token is decrypted to get
 * a web data token, the user's key and a portal category. The user must be in category 11 and must
 * be able to see the parent entry, and the contact too if one is given, before CaseCreate is
 * called. The result is wrapped in a success response, and any exception inside the try becomes an
 * error response.
 */
using System;
using System.Configuration;
using ObviLix;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using PortalAPI.Utilities;
using PortalAPI.Models.API;

namespace PortalAPI.Services
{
    public class CaseCreateService
    {
        public JObject Post(JObject request)
        {
            if (string.IsNullOrEmpty(request["Case"]["Data"]["Status"]?.ToString()))
            {
                request["Case"]["Data"]["Status"] = "57999";
            }
            var requestObject = JsonConvert.DeserializeObject<dynamic>(request.ToString());
            string token = requestObject.Token;
            string customerAlias = requestObject.CustomerAlias;
            JObject caseRaw = null;
            Response response = null;
            MaxWebDataClient webDataClient = null;

            try
            {
                // Decrypt token which holds webDataToken, PortalUserAbEntryKey and PortalCategoryKey
                string decryptedToken = EncryptionHelper.Decrypt(token, EncryptionHelper.PassPhrase);
                dynamic decryptedTokenObject = JObject.Parse(decryptedToken);
                string webDataToken = decryptedTokenObject.WebDataToken;
                string PortalUserAbEntryKey = decryptedTokenObject.PortalUserAbEntryKey;
                int portalCategoryKey = decryptedTokenObject.PortalCategoryKey;
                // Any category other than 11 gets an error before any web data call is made.
                if (portalCategoryKey != 11)
                {
                    return JsonHelper.ErrorResponse("Access Denied.  This method can only be accessed by Partners");
                }
                string webDataUrl = ConfigurationManager.AppSettings["WebDataURL"];
                webDataClient = new MaxWebDataClient(webDataUrl);
                // The client must carry the decrypted token before the visibility checks and
                // CaseCreate use it.
                webDataClient.token = webDataToken;

                // Get AB Entry/Contact Keys
                string abEntryKey = requestObject.Case.Data.ParentKey;
                string contactKey = requestObject.Case.Data.ContactKey;

                // Only the parent key is required; an empty contact key skips the second check.
                if (string.IsNullOrEmpty(abEntryKey))
                {
                    return JsonHelper.ErrorResponse("Empty AbEntry. Please complete the mandatory fields");
                }

                // Check Access rights for user to specified abEntry or contact. Denies if access is not allowed
                if (VisibilityRulesHelper.IsAbEntryAccessible(PortalUserAbEntryKey, abEntryKey, webDataClient))
                {
                    if (!string.IsNullOrEmpty(contactKey))
                    {
                        if (!VisibilityRulesHelper.IsAbEntryAccessible(PortalUserAbEntryKey, contactKey, webDataClient))
                        {
                            return JsonHelper.ErrorResponse("Access denied");
                        }
                    }

                    // Only Case.Data is sent, so Token and CustomerAlias are dropped, and it is
                    // rewrapped as {"Case":{"Data":...}}.
                    JObject caseData = JObject.Parse(JsonConvert.SerializeObject(requestObject.Case.Data));
                    caseRaw = webDataClient.CaseCreate(new JObject(new JProperty("Case", new JObject(new JProperty("Data", caseData)))), null);

                    // A non-zero Code means the service refused the case; its first message is
                    // passed back as the error.
                    if (caseRaw.Value<int>("Code") != 0)
                    {
                        return JsonHelper.ErrorResponse(caseRaw["Msg"][0].ToString());
                    }
                }
                else // Access not allowed
                {
                    return JsonHelper.ErrorResponse("Access denied");
                }
                string[] msgs = { "Case created successfully" };
                response = new CaseCreateResponse()
                {
                    Code = 0,
                    Msg = msgs,
                    Data = new Data()
                    {
                        CaseCreate = caseRaw
                    }
                };

            }
            catch (Exception e)
            {
                // A failed decryption, parse or service call ends here and returns the exception
                // message.
                return (JsonHelper.ErrorResponse(e.Message));
            }
            return JsonHelper.ResponseJson(response);
        }
    }
}
