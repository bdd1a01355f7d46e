/*
 * Reads address-book entries for a partner user. It decrypts the caller's token to get a web-data
 * token and a category key, and rejects callers whose category is not the partner one. It then
 * builds a read request from the caller's scope and search query and sends it through a web-data
 * client. The service's reply or any failure inside the try block comes back as a JSON response
 * rather than an exception.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using PortalAPI.Utilities;
using ObviLix.Json.Request;
using ObviLix;
using ObviLix.AbEntry.Read;
using System.Configuration;
using PortalAPI.Models.API;



namespace PortalAPI.Services
{
    public class PartnerReadService
    {
        public JObject Post(JObject request)
        {

            dynamic requestObject = JsonConvert.DeserializeObject<dynamic>(request.ToString());
            string token = requestObject.Token;
            string portalName = requestObject.CustomerAlias; // client customer alias
            Response returnModel = null;
            MaxWebDataClient client = null;

            try
            {
                // The decrypted token is JSON holding the web-data token, entry key and category
                // key; a malformed token makes Decrypt or Parse throw, which lands in the catch.
                string decryptedToken = EncryptionHelper.Decrypt(token, EncryptionHelper.PassPhrase);
                dynamic tokenObject = JObject.Parse(decryptedToken);
                string webDataTokenKey = tokenObject.WebDataToken; // this is the webdata Token
                string customerAliasKey = tokenObject.PortalUserAbEntryKey;
                int categoryKey = tokenObject.PortalCategoryKey;

                // we need to verify that the categoryKey is for a Partner
                if (categoryKey != 11) return JsonHelper.ErrorResponse("Access Denied.  This method can only be accessed by Partners");


                string webDataURL = ConfigurationManager.AppSettings["WebDataURL"];
                client = new MaxWebDataClient(webDataURL);
                client.token = webDataTokenKey;

                // Default fields apply unless the request supplies scope fields; AbEntry is
                // checked before Lead, so when both are present AbEntry wins.
                JObject scopeObject = JObject.Parse(JsonConvert.SerializeObject(AbEntryScopeFields.DefaultFields()));
                string entryType = "AbEntry";

                if (requestObject.AbEntry != null && requestObject.AbEntry.Scope != null && requestObject.AbEntry.Scope.Fields != null)
                {
                    scopeObject = requestObject.AbEntry.Scope.Fields;
                    entryType = "AbEntry";
                }
                else if (requestObject.Lead != null && requestObject.Lead.Scope != null && requestObject.Lead.Scope.Fields != null)
                {
                    scopeObject = requestObject.Lead.Scope.Fields;
                    entryType = "Lead";
                }

                JObject scope = new JObject();
                scope.Add("Fields", scopeObject);

                // The caller's query becomes the only operand of an $OR group, which matches
                // exactly what the inner query matches.
                string searchOperator = "$OR";
                SearchQuery[] searchQueries = new SearchQuery[1];
                // entryType picks the Criteria under the same key as the chosen scope; with no
                // scope fields it reads AbEntry.Criteria, and a missing Criteria throws and is
                // returned as an error.
                searchQueries[0] = new SearchQuery(requestObject[entryType].Criteria.SearchQuery);
                Criteria criteria = new Criteria(new SearchQuery(searchOperator, searchQueries));

                // The outgoing request always uses the AbEntry key, even when the scope came from
                // Lead.
                JObject readRequest = new JObject(
                    new JProperty("AbEntry", new JObject(
                        new JProperty("Criteria", JObject.FromObject(criteria)),
                        new JProperty("Scope", scope))));

                JObject response = client.AbEntryReadPartner(readRequest, null);

                // A nonzero Code marks failure, and only the first entry of Msg is passed back.
                if ((int)response["Code"] != 0)
                    return JsonHelper.ErrorResponse(response["Msg"][0].ToString());

                // On success the raw service response is nested under Data.AbEntryRead with Code
                // 0.
                returnModel = new AbEntryReadResponse
                {
                    Code = 0,
                    Data = new Data { AbEntryRead = response }
                };
            }
            catch (Exception ex)
            {
                return JsonHelper.ErrorResponse(ex.Message);
            }

            return JsonHelper.ResponseJson(returnModel);
        }

    }
}
