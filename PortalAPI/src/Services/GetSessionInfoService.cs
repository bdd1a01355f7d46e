/*
 * Decrypts the request's token, accepts only tokens whose PortalCategoryKey is 11, then uses the
 * embedded web-data token to call the web-data service's GetSessionInfo with the request's nested
 * GetSessionInfo object. The same authenticated client is then passed to
 * VisibilityRulesHelper.GetAbEntry to fetch the logged-in entry's full name and category name.
 * Both results are merged into one Response with user, portal category and address book details. A
 * nonzero Code from either call, or any exception such as a missing field, is returned as an error
 * response instead.
 */
using ObviLix;
using ObviLix.Json;
using System;
using Newtonsoft.Json;
using System.Configuration;
using Data = PortalAPI.Models.API.Data;
using PortalAPI.Utilities;
using Newtonsoft.Json.Linq;

namespace PortalAPI.Services
{
    public class GetSessionInfoService
    {
        public JObject Post(JObject request)
        {
            // The request is round-tripped into a dynamic object so Token, CustomerAlias and the
            // nested GetSessionInfo object can be read by member name.
            var data = JsonConvert.DeserializeObject<dynamic>(request.ToString());
            string token = data.Token;
            string customerAlias = data.CustomerAlias;

            PortalAPI.Models.API.Response r = null;
            MaxWebDataClient maxWebDataClient = null;

            try
            {
                // The decrypted text must be a JSON object; a wrong pass phrase or a malformed
                // token throws, and the catch below turns that into an error response.
                var decryptToken = EncryptionHelper.Decrypt(token, EncryptionHelper.PassPhrase);

                dynamic decryptTokenObject = JObject.Parse(decryptToken);

                string webDataToken = decryptTokenObject.WebDataToken;
                string abEntryKey = decryptTokenObject.PortalUserAbEntryKey;
                // Converting the dynamic value to int throws if PortalCategoryKey is missing or
                // not numeric.
                int portalCategoryKey = decryptTokenObject.PortalCategoryKey;
                if (portalCategoryKey != 11)
                {
                    return JsonHelper.ErrorResponse("Access Denied.  This method can only be accessed by Partners");
                }

                String Server = ConfigurationManager.AppSettings["WebDataURL"];
                maxWebDataClient = new MaxWebDataClient(Server);
                maxWebDataClient.token = webDataToken;
                // The nested GetSessionInfo object is serialized and reparsed so the client
                // receives a JObject; if it is absent, it serializes to "null" and JObject.Parse
                // throws.
                JObject getSessionInfoRequest = JObject.Parse(JsonConvert.SerializeObject(data.GetSessionInfo).ToString());
                JObject sessionInfoResponse = maxWebDataClient.GetSessionInfo(getSessionInfoRequest, null);

                // A Code of 0 means success; any other value returns the first Msg entry as the
                // error text.
                if (sessionInfoResponse.Value<int>("Code") != 0)
                {
                    return JsonHelper.ErrorResponse(sessionInfoResponse["Msg"][0].ToString());
                }

                //Get Names of logged in portal user
                JObject response = VisibilityRulesHelper.GetAbEntry(abEntryKey, maxWebDataClient);
                if (response == null)
                {
                    return JsonHelper.ErrorResponse("The details of logged in AbEntry is unavailable");
                }
                if ((int)response["Code"] != 0)
                {
                    return JsonHelper.ErrorResponse(response["Msg"][0].ToString());
                }
                // Only the first Data record and its first Category value are read; an empty array
                // throws and ends up in the catch.
                String fullName = response["AbEntry"]["Data"][0]["FullName"].ToString();
                String portalCategoryName = response["AbEntry"]["Data"][0]["Category"][0]["Value"].ToString();

                r = new PortalAPI.Models.API.Response()
                {
                    Code = 0,
                    Data = new Data()
                    {
                        User = new User
                        {
                            Key = abEntryKey,
                            DisplayName = fullName
                        },
                        PortalCategory = new PortalCategory
                        {
                            Key = portalCategoryKey,
                            DisplayName = portalCategoryName
                        },
                        AddressBook = new AddressBook
                        {
                            Database = sessionInfoResponse["Data"]["AddressBook"]["Database"].ToString(),
                            DisplayValue = sessionInfoResponse["Data"]["AddressBook"]["DisplayValue"].ToString(),
                            UDBID = sessionInfoResponse["Data"]["AddressBook"]["UDBID"].ToString()
                        }
                    }
                };
            }
            catch (Exception ex)
            {
                return JsonHelper.ErrorResponse(ex.Message);
            }
            return JsonHelper.ResponseJson(r);
        }
    }
}
