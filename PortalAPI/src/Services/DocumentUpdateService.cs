/*
 * Updates a document on behalf of a partner portal user. It decrypts the caller's token, rejects
 * non-partner categories, and points one web data client at the configured URL with the token's
 * web data token. That client is then used in order to fetch the existing document and its parent
 * AbEntry, to check that the user can see the current and any new parent, to require a creator
 * match or public read access, and finally to send the update. Each failed check returns an error
 * response at once, and nothing is written until every check has passed.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using PortalAPI.Models.API;
using PortalAPI.Utilities;
using System;
using System.Configuration;
using ObviLix;

namespace PortalAPI.Services
{
    public class DocumentUpdateService
    {
        public JObject Post(JObject request)
        {
            // These reads run before the try block, so a failure here reaches the caller as an
            // exception rather than as an error response.
            var requestObject = JsonConvert.DeserializeObject<dynamic>(request.ToString());
            string authenticationToken = requestObject.Token;
            string customerAlias = requestObject.CustomerAlias;
            // The Document object is re-parsed into a separate JObject, which is wrapped under a
            // new "Document" property for the update call.
            JObject documentUpdateRequest = JObject.Parse(JsonConvert.SerializeObject(requestObject.Document));

            Response response = null;
            MaxWebDataClient webDataClient = null;
            try
            {
                // The decrypted text must be JSON holding WebDataToken, PortalUserAbEntryKey and
                // PortalCategoryKey. A bad token or a category that won't convert to int throws,
                // and the catch below turns that into an error response.
                string decryptedToken = EncryptionHelper.Decrypt(authenticationToken, EncryptionHelper.PassPhrase);
                dynamic authenticationTokenData = JObject.Parse(decryptedToken);
                string webDataToken = authenticationTokenData.WebDataToken;
                string portalUserAbEntryKey = authenticationTokenData.PortalUserAbEntryKey;
                int portalUserCategory = authenticationTokenData.PortalCategoryKey;

                //Only Accepts Portal Category 11 - Partner
                if (portalUserCategory != 11)
                {
                    return JsonHelper.ErrorResponse("Access Denied.  This method can only be accessed by Partners");
                }

                string webDataURL = ConfigurationManager.AppSettings["WebDataURL"];
                // The token must be set on this client before any helper call below, because every
                // lookup and the update itself go through this same client.
                webDataClient = new MaxWebDataClient(webDataURL);
                webDataClient.token = webDataToken;

                //Main Request Parent Key corresponding to which the document is to be updated
                JObject documentUpdateServiceRequest = new JObject(new JProperty("Document", documentUpdateRequest));
                // The key is read from the raw request's Document.Data.Key. If any level of that
                // path is absent, indexing null throws and the catch returns the exception
                // message.
                var requestKey = request["Document"]["Data"]["Key"].ToString();
                // A null result is treated as a missing document, and a non-zero Code forwards the
                // first Msg entry.
                var documentGetResponse = VisibilityRulesHelper.GetDocument(requestKey, webDataClient);
                if (documentGetResponse == null)
                {
                    return JsonHelper.ErrorResponse("Document requested for update does not exist");
                }
                if ((int)documentGetResponse["Code"] != 0)
                {
                    return JsonHelper.ErrorResponse(documentGetResponse["Msg"][0].ToString());
                }

                //5) Get Parent AbEntry Key of the document
                string parentKey = documentGetResponse["Document"]["Data"][0]["ParentKey"].ToString();
                // The parent is looked up with the same null and Code handling as the document.
                var abEntryParentResponse = VisibilityRulesHelper.GetAbEntry(parentKey, webDataClient);
                if (abEntryParentResponse == null)
                {
                    return JsonHelper.ErrorResponse("The parent AbEntry of Note in Update request doesnot exist");
                }
                if ((int)abEntryParentResponse["Code"] != 0)
                {
                    return JsonHelper.ErrorResponse(abEntryParentResponse["Msg"][0].ToString());
                }

                if (abEntryParentResponse.Value<int>("Code") == 0)
                {
                    // The portal user must be able to see the parent AbEntry, and the new parent when
                    // the update names one, before the document's own rules are checked.
                    string newParentKey = AbEntryKeysEqualityChecker.KeyText(documentUpdateRequest["Data"]?["ParentKey"]);
                    // Both checks must pass. For example, an update with no ParentKey only needs
                    // the current parent to be visible, while a move to another parent also needs
                    // the new one to be visible.
                    if (VisibilityRulesHelper.IsAbEntryAccessible(portalUserAbEntryKey, parentKey, webDataClient)
                        && (string.IsNullOrEmpty(newParentKey) || VisibilityRulesHelper.IsAbEntryAccessible(portalUserAbEntryKey, newParentKey, webDataClient)))
                    {
                        //7) Check if the document was created by the configured user or is readable by Public
                        var creator = documentGetResponse["Document"]["Data"][0]["Creator"]["DisplayName"].ToString();
                        // The comparison below is exact and case-sensitive, so only the display
                        // value "Public" counts as public.
                        var readDisplayValue = documentGetResponse["Document"]["Data"][0]["SecAccess"]["Read"]["DisplayValue"].ToString();

                        // If the UID setting is missing, Equals(null) is false, so only public
                        // documents can then be updated.
                        if (creator.Equals(ConfigurationManager.AppSettings["UID"]) || readDisplayValue.Equals("Public"))
                        {
                            //8) Update the request
                            JObject updateResponse = webDataClient.DocumentUpdate(documentUpdateServiceRequest, null);
                            //Accounting for incorrect Update Request
                            if (updateResponse.Value<int>("Code") != 0)
                            {
                                // Any non-zero Code gets this fixed message, and the service's own
                                // Msg is not passed on.
                                return JsonHelper.ErrorResponse("Update unsuccessful, Incorrect Update request format");
                            }

                            // On success the raw update reply is returned unchanged under
                            // Data.DocumentUpdate.
                            response = new Response()
                            {
                                Code = 0,
                                Msg = new[] { "Update Successful" },
                                Data = new Data
                                {
                                    DocumentUpdate = updateResponse
                                }
                            };

                            return JsonHelper.ResponseJson(response);
                        }
                        else
                        {
                            return JsonHelper.ErrorResponse("Update Access Denied");
                        }
                    }
                    else
                    {
                        return JsonHelper.ErrorResponse("Update Access Denied");
                    }
                }
                else
                {
                    return JsonHelper.ErrorResponse("Unsupported entry type. For now only the AbEntry types are supported");
                }
            }
            catch (Exception ex)
            {
                // Any failure, including a bad token or a missing JSON path, returns the
                // exception's message as an error response.
                return JsonHelper.ErrorResponse(ex.Message);
            }
        }
    }
}
