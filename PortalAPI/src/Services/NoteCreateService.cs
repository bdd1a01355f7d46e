/*
 * Handles a note-creation request: it decrypts the caller's token, rejects any category key other
 * than 11, and builds a web-data client from the configured URL and the token's WebDataToken. The
 * note's Data is rewrapped under a fresh Note/Data object and passed, with its ParentKey, to
 * VisibilityRulesHelper.NoteServices as a "Create" action, whose result is returned.
 */
using ObviLix;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using PortalAPI.Utilities;
using System;
using System.Configuration;

namespace PortalAPI.Services
{

    public class NoteCreateService
    {
        public JObject Post(JObject request)
        {

            dynamic data = JsonConvert.DeserializeObject(request.ToString());
            string encryptedToken = data.Token;
            string customerAlias = data.CustomerAlias;
            MaxWebDataClient webDataClient = null;
            try
            {
                //Decrypt the token to get the portalUserAb, PortalCategoryKey and WebDataToken
                string decryptedToken = EncryptionHelper.Decrypt(encryptedToken, EncryptionHelper.PassPhrase);
                // The decrypted token must itself be JSON; a parse failure falls to the catch
                // below.
                dynamic token = JObject.Parse(decryptedToken);
                string webDataToken = token.WebDataToken;
                string portalUserAbEntryKey = token.PortalUserAbEntryKey;
                int portalCategoryKey = token.PortalCategoryKey;
                if (portalCategoryKey != 11)
                {
                    return JsonHelper.ErrorResponse("Access Denied.  This method can only be accessed by Partners");
                }
                String webDataURL = ConfigurationManager.AppSettings["WebDataURL"];
                webDataClient = new MaxWebDataClient(webDataURL);
                webDataClient.token = webDataToken;
                // Serializing and reparsing turns the dynamic Data value into a JObject; only Data
                // is kept, so other fields under Note are dropped.
                JObject webDataInputMessage = JObject.Parse(JsonConvert.SerializeObject(data.Note.Data));
                JObject note = new JObject(
                    new JProperty("Note",
                        new JObject(
                            new JProperty("Data", webDataInputMessage))));

                // A missing ParentKey makes the indexer yield null, so ToString throws.
                string portalParentRecordKey = note["Note"]["Data"]["ParentKey"].ToString();
                return VisibilityRulesHelper.NoteServices(request, webDataClient, note, portalParentRecordKey, "Create", null);
            }
            catch (Exception e)
            {
                // Every failure, including a bad token or a missing field, becomes an error
                // response carrying the exception's message.
                return JsonHelper.ErrorResponse(e.Message);
            }

        }

    }
}
