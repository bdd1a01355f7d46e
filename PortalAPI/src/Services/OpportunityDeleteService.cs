/*
 * Deletes an opportunity for a partner portal user. The encrypted request token is decrypted to
 * JSON that supplies the web data token, the user's address book key and the portal category, and
 * only category 11 may go on. The opportunity is fetched and checked for visibility before the
 * delete is sent through a client built from the WebDataURL setting. Failures come back as error
 * JSON rather than exceptions.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using PortalAPI.Utilities;
using System;
using System.Configuration;
using PortalAPI.Models.API;
using ObviLix;

namespace PortalAPI.Services
{
    public class OpportunityDeleteService
    {

        public JObject Post(JObject request)
        {
            dynamic data = JsonConvert.DeserializeObject(request.ToString());

            string token = data.Token;
            string customerAlias = data.CustomerAlias;

            Response response = null;

            MaxWebDataClient client = null;

            try
            {
                // A token that fails to decrypt or parse throws, and the catch below turns that
                // into an error response.
                string decrypted_token = EncryptionHelper.Decrypt(token, EncryptionHelper.PassPhrase);

                dynamic decryptedToken = JObject.Parse(decrypted_token);

                string webDataToken = decryptedToken.WebDataToken;
                string portalUserAbEntryKey = decryptedToken.PortalUserAbEntryKey;
                int partnerType = decryptedToken.PortalCategoryKey;

                if (partnerType != 11) //if not Partner Portal
                {
                    return JsonHelper.ErrorResponse("Access Denied.  This method can only be accessed by Partners");
                }


                string webdataurl = ConfigurationManager.AppSettings["WebDataURL"];

                client = new MaxWebDataClient(webdataurl);

                // The lookup and delete calls below both run under this user's web data token.
                client.token = webDataToken;



                string opportunityKey = data.Opportunity.Data.Key;

                // As for an update, only an opportunity the partner may see (through its account,
                // its contact or a PartnerKeys entry related to the partner) can be deleted.
                JObject opportunity = VisibilityRulesHelper.GetOpportunity(opportunityKey, client);
                // A negative Code means the lookup failed, so its first message is passed back.
                if (opportunity != null && (int)opportunity["Code"] < 0) return JsonHelper.ErrorResponse(opportunity["Msg"][0]["Message"].ToString());
                // This is null when the lookup returned nothing, and that case is refused just
                // below.
                JToken stored = opportunity?["Opportunity"]["Data"][0];
                if (stored == null
                    || !VisibilityRulesHelper.IsRecordAccessible(VisibilityRulesHelper.GetRelatedAndValidatedAbEntriesKey(portalUserAbEntryKey, null, client), stored, client))
                    return JsonHelper.ErrorResponse("Access denied");


                // The caller's Opportunity object is re-serialized as sent and wrapped under an
                // Opportunity property for the delete call.
                JObject details = JObject.Parse(JsonConvert.SerializeObject(data.Opportunity));
                JObject obj = new JObject(new JProperty("Opportunity",details)) ;

                JObject result = client.OpportunityDelete(obj, null);

                // Any non-zero Code counts as failure here, not only negative ones.
                if (result.Value<int>("Code") != 0) return JsonHelper.ErrorResponse(result["Msg"][0].ToString());

                response = new OpportunityDeleteResponse
                {
                    Code = 0,
                    Msg = new string[] { "Deletion Successful" }
                };
            }
            catch (Exception e)
            {
                return JsonHelper.ErrorResponse(e.Message);
            }

            // This line is reached only after a successful delete, so response is set.
            return JsonHelper.ResponseJson(response);

        }
    }
}
