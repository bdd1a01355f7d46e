/*
 * Creates or updates one stored "Partner.Session.<module>" child record for the calling partner
 * and returns a JSON status. The encrypted token in the request is decrypted to get the web data
 * credentials and the partner's keys, and only category key 11 may continue. A read by name and
 * parent key then decides the branch: an existing row has its Description updated, and otherwise a
 * new row is created. Every failure, including thrown exceptions, comes back as an error response
 * instead of propagating.
 */
using ObviLix;
using Newtonsoft.Json.Linq;
using PortalAPI.Models.API;
using PortalAPI.Utilities;
using System;
using System.Configuration;
using System.Linq;

namespace PortalAPI.Services
{
    /// <summary>
    /// To deal with adding or updating the CustomChild rows on the Valraria side
    /// </summary>
    public class CustomChildCreateUpdateService
    {
        /// <summary>
        /// Service to create or update the custom child on Valraria side based on user.
        /// </summary>
        /// <param name="request">The Json object contains the token for web data and the user alias and module</param>
        /// <returns>a success messages or Json object that has greater than 0 for the Code</returns>
        public JObject Post(JObject request)
        {
            // The request is re-parsed as dynamic so fields can be read by member access; a
            // missing property yields null rather than an immediate error.
            dynamic requestObject = Newtonsoft.Json.JsonConvert.DeserializeObject(request.ToString());
            string token = requestObject.Token, user = requestObject.CustomerAlias, moduleId = requestObject.Module;

            // Decryption failures, malformed token JSON and a missing CustomChild.Data.Description
            // all throw inside this block and end up in the catch below.
            try
            {
                // The decrypted token must be JSON carrying WebDataToken, PortalUserAbEntryKey and
                // PortalCategoryKey, read on the next lines.
                string decryptedToken = EncryptionHelper.Decrypt(token, EncryptionHelper.PassPhrase);
                dynamic webDataObject = JObject.Parse(decryptedToken);
                string authenticationToken = webDataObject.WebDataToken;
                string partnerKey = webDataObject.PortalUserAbEntryKey;
                int partnerTypeKey = webDataObject.PortalCategoryKey;

                // Any other category key is rejected here, before the client is built or any
                // remote call is made.
                if (partnerTypeKey != 11)
                {
                    return JsonHelper.ErrorResponse("Access Denied.  This method can only be accessed by Partners");
                }

                var WebDataURL = ConfigurationManager.AppSettings["WebDataURL"];
                MaxWebDataClient cli = new MaxWebDataClient(WebDataURL);
                // The token must be set before the read, update or create calls below.
                cli.token = authenticationToken;

                // Matches rows whose Name is "Partner.Session." plus the module id and whose
                // ParentKey is the partner key, returning only Key and Description; for module "7"
                // the name is "Partner.Session.7".
                JObject readObject = new JObject(
                    new JProperty("CustomChild", new JObject(
                        new JProperty("Criteria", new JObject(
                            new JProperty("SearchQuery", new JObject(
                                new JProperty("$AND", new JArray {
                                    new JObject(
                                        new JProperty("$EQ", new JObject(
                                            new JProperty("Name", $"Partner.Session.{moduleId}")))),
                                    new JObject(
                                        new JProperty("$EQ", new JObject(
                                            new JProperty("ParentKey", partnerKey))))
                                    }))))),
                        new JProperty("Scope", new JObject(
                            new JProperty("Fields", new JObject(
                                new JProperty("Key", 1),
                                new JProperty("Description", 1))))))));

                JObject readCustomChildResponse = cli.CustomChildRead(readObject);
                // HasValues is true when Data holds at least one row; if several rows match, only
                // the first is updated.
                if (readCustomChildResponse["CustomChild"]["Data"].HasValues)
                {
                    string key = readCustomChildResponse["CustomChild"]["Data"].FirstOrDefault()["Key"].ToString();

                    JObject updateObject = new JObject(
                        new JProperty("CustomChild", new JObject(
                            new JProperty("Data",
                                new JObject(
                                    new JProperty("Key", key),
                                    new JProperty("Description", requestObject.CustomChild.Data.Description))))));

                    JObject updateCustomChildResponse = cli.CustomChildUpdate(updateObject);
                    // A nonzero Code means the update failed, and only the first Msg entry is
                    // passed back to the caller.
                    if (updateCustomChildResponse.Value<int>("Code") != 0)
                    {
                        return JsonHelper.ErrorResponse(updateCustomChildResponse["Msg"][0].ToString());
                    }

                    Response response = new Response()
                    {
                        Code = 0,
                        Msg = new string[]
                        {
                            "Update Successful"
                        }
                    };

                    return JsonHelper.ResponseJson(response);
                }
                else
                {
                    // Uses the same Name and ParentKey as the read query, so a later call for the
                    // same module finds this row and takes the update branch.
                    JObject createCustomChild = new JObject(
                        new JProperty("CustomChild", new JObject(
                            new JProperty("Data",
                                new JObject(
                                    new JProperty("ParentKey", partnerKey),
                                    new JProperty("ApplicationId", "MaxExternalPortals"),
                                    new JProperty("Name", $"Partner.Session.{moduleId}"),
                                    new JProperty("Description", requestObject.CustomChild.Data.Description))))));

                    JObject creationResponse = cli.CustomChildCreate(createCustomChild);
                    // Same check as the update branch: a nonzero Code returns the first message
                    // from the create response.
                    if (creationResponse.Value<int>("Code") != 0)
                    {
                        return JsonHelper.ErrorResponse(creationResponse["Msg"][0].ToString());
                    }

                    string[] messages = { "Create Successful" };
                    Response response = new Response()
                    {
                        Code = 0,
                        Msg = messages
                    };

                    return JsonHelper.ResponseJson(response);
                }
            }
            catch (Exception ex)
            {
                // Only the exception message is returned, so the caller receives an error response
                // rather than an exception.
                return JsonHelper.ErrorResponse(ex.Message);
            }
        }
    }
}
