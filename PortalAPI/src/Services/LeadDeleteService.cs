/*
 * Deletes a lead for a portal user in a fixed order. It decrypts the caller's token to get a
 * web-data token, the user's entry key and a category key, and rejects any category other than 11.
 * It then checks lead visibility through LeadUpdateService.IsLeadAccessible before sending the
 * lead, wrapped under a "Lead" property, as a Delete CRUD call. A nonzero result code or any
 * exception becomes an error response; only success builds a code-0 reply.
 */
using System;
using System.Configuration;
using PortalAPI.Utilities;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using ObviLix;


namespace PortalAPI.Services
{
    public class LeadDeleteService
    {
        public JObject Post(JObject request)
        {
            // The request is re-read as dynamic so nested properties such as Lead.Data.Key can be
            // reached without a typed model.
            dynamic requestObj = JsonConvert.DeserializeObject<dynamic>(request.ToString());
            string token = requestObj.Token;
            string customerAlias = requestObj.CustomerAlias;
            PortalAPI.Models.API.Response response = null;
            MaxWebDataClient maxClient = null;

            try
            {
                string decryptedToken = EncryptionHelper.Decrypt(token, EncryptionHelper.PassPhrase);
                dynamic decryptedObj = JObject.Parse(decryptedToken);
                string webDataToken = decryptedObj.WebDataToken;
                string portalUserAbEntryKey = decryptedObj.PortalUserAbEntryKey;
                int portalCategoryKey = decryptedObj.PortalCategoryKey;
                
                if (portalCategoryKey != 11)
                {
                    return JsonHelper.ErrorResponse("Access Denied.  This method can only be accessed by Partners");
                }

                string maxWebDataURL = ConfigurationManager.AppSettings["WebDataURL"];
                maxClient = new MaxWebDataClient(maxWebDataURL);
                maxClient.token = webDataToken;

                // If Lead or Data is absent, this throws, and the catch below returns the
                // exception message.
                string leadKey = requestObj.Lead.Data.Key;
                dynamic leadToDelete = requestObj.Lead;
                // Serializing and re-parsing turns the dynamic value into a JObject that can be
                // nested under "Lead".
                var innerLeadJson = JsonConvert.SerializeObject(leadToDelete);
                JObject innerLeadObj = JObject.Parse(innerLeadJson);

                JObject outerLeadObj = new JObject
                {
                    { "Lead",  innerLeadObj }
                };

                // The check gets the original encrypted token, not the decrypted one.
                if (!new LeadUpdateService().IsLeadAccessible(token, customerAlias, leadKey, portalUserAbEntryKey))
                {
                    return JsonHelper.ErrorResponse("Visibility Rules for Lead Delete violated");
                }

                JObject leadDeleteResult = JObject.Parse(maxClient.CRUDResponseText(outerLeadObj, "Lead", "Delete"));
                int leadDeleteResultCode = leadDeleteResult.Value<int>("Code");
                
                if (leadDeleteResultCode != 0)
                {
                    // Only the first message is returned; a missing or empty Msg throws and is
                    // caught below.
                    string errorMsg = leadDeleteResult["Msg"][0].ToString();
                    return JsonHelper.ErrorResponse(errorMsg);
                }

                response = new PortalAPI.Models.API.Response
                {
                    Code = 0,
                    Msg = new[] { "Deletion Successful" }
                };
            }
            catch (Exception e)
            {
                return JsonHelper.ErrorResponse(e.Message);
            }
            

            // Reached only on success, since every failure path returns earlier.
            return JsonHelper.ResponseJson(response);
        }

    }
}
