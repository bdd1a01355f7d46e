/*
 * Updates an address book entry on behalf of a partner user. The caller's encrypted token gives
 * the web-data session token, the user's own entry key and a category key; only category 11 may go
 * on, and the target entry must pass the visibility rules. For a Contact entry, the private helper
 * compares any address sent in the request with the parent's address and picks no change, a new
 * address or an in-place update before the entry itself is updated through the web-data client.
 * Every failure, including any exception, ends in an error response rather than a thrown
 * exception.
 */
using System;
using Newtonsoft.Json.Linq;
using PortalAPI.Models.API;
using PortalAPI.Utilities;
using ObviLix;
using Newtonsoft.Json;
namespace PortalAPI.Services
{
    public class AbEntryUpdateService
    {
        public JObject Post(JObject request)
        {
            // The request is re-parsed into a dynamic copy so that its fields can be read by name;
            // AbEntry is then serialized and parsed again, so the object sent to AbEntryUpdate is
            // separate from parsedRequest and from the address object changed further down.
            dynamic parsedRequest = JsonConvert.DeserializeObject(request.ToString());
            string token = parsedRequest.Token;
            string partnerCustomerAlias = parsedRequest.CustomerAlias;

            JObject AbEntry = JObject.Parse(JsonConvert.SerializeObject(parsedRequest.AbEntry));

            Response response = null;
            MaxWebDataClient webDataClient = null;
            try
            {
                // Any failure while decrypting or parsing the token, or a missing field, throws
                // and is caught below as the generic update error.
                string decryptedToken = EncryptionHelper.Decrypt(token, EncryptionHelper.PassPhrase);
                dynamic parsedDecryptedToken = JObject.Parse(decryptedToken);
                string webDataToken = parsedDecryptedToken.WebDataToken;
                string userAbEntryKey = parsedDecryptedToken.PortalUserAbEntryKey;
                int userCategoryKey = parsedDecryptedToken.PortalCategoryKey;
                if (userCategoryKey != 11) // not a partner
                {
                    return JsonHelper.ErrorResponse("Access Denied.  This method can only be accessed by Partners");
                }

                string webDataUrl = System.Configuration.ConfigurationManager.AppSettings["WebDataURL"];
                webDataClient = new MaxWebDataClient(webDataUrl);
                webDataClient.token = webDataToken;

                //BEGIN entity security enforcement
                string entityKey = request["AbEntry"]["Data"]["Key"].ToString();


                Boolean isEntityAccessible = VisibilityRulesHelper.IsAbEntryAccessible(userAbEntryKey, entityKey, webDataClient);
                if (!isEntityAccessible)
                {
                    return JsonHelper.ErrorResponse("Access denied because visibility access rules for updating AddressBook entries has been violated");
                }
                //END entity security enforcement


                string parentKeyDecrypted = EncryptionHelper.Base64Decode(entityKey);
                // The address branch runs only when the decoded entity key contains "Contact"; for
                // any other entry the request is passed to AbEntryUpdate unchanged.
                if (parentKeyDecrypted.Contains("Contact")) {
                    //Get parent record 
                    AbEntryCreateService AbEntryCreateService = new AbEntryCreateService();
                    // The contact's lookup result is used for two things: its ParentKey selects
                    // the second lookup, and its Address.Key is given to getReplaceMethod.
                    JObject contactAddress = AbEntryCreateService.getParentAddress(entityKey, webDataClient);
                    // If this first lookup returns a nonzero Code, the address logic is skipped
                    // with no error and the entry update still runs.
                    if ((int)contactAddress["Code"] == 0)
                    {
                        JObject parentAddress = AbEntryCreateService.getParentAddress((string)contactAddress["ParentKey"], webDataClient);
                        if ((int)parentAddress["Code"] != 0)
                        {
                            return JsonHelper.ErrorResponse(parentAddress["Msg"][0].ToString());
                        }

                        JObject parentAddressInfo = (JObject)parentAddress["Address"];
                        // With no Address in the request, no address decision is made.
                        if (parsedRequest.AbEntry.Data["Address"] != null)
                        {
                            JObject newAddress = (JObject)parsedRequest.AbEntry.Data["Address"];
                            string replaceAddressMethod = getReplaceMethod(newAddress, parentAddressInfo, (string)contactAddress["Address"]["Key"]);

                            if (replaceAddressMethod == "NoChange")
                            {
                                //No action
                            }
                            else if (replaceAddressMethod == "CreateNewAddress")
                            {
                                // This changes only the address object from parsedRequest, not the
                                // AbEntry copy. Newtonsoft's JObject.Add throws if ParentKey is
                                // already present, which leads to the generic error.
                                newAddress.Add("ParentKey", entityKey);
                                JObject addressResult = webDataClient.AddressCreate(newAddress);
                                if (addressResult.Value<int>("Code") != 0)
                                {
                                    return JsonHelper.ErrorResponse(addressResult["Msg"][0].ToString());
                                }
                            }
                            else if (replaceAddressMethod == "UpdateCurrentAddress")
                            {
                                // Move forward with AbEntry Update, which will update the address by default
                            }

                        }

                    }
                }

                // Runs for every path that reaches this point, including NoChange and
                // UpdateCurrentAddress, so the address sent inside AbEntry still goes along with
                // the entry update.
                JObject abEntryUpdateResult = webDataClient.AbEntryUpdate(AbEntry, null);
                if (abEntryUpdateResult.Value<int>("Code") != 0)
                {
                    return JsonHelper.ErrorResponse(abEntryUpdateResult["Msg"][0].ToString());
                }
                string[] msg = { "Update Successful" };
                response = new AbEntryUpdateResponse
                {
                    Code = 0,
                    Msg = msg
                };

            }
            catch (Exception e)
            {
                // The full exception is traced on the server, while the caller receives only a
                // fixed message.
                System.Diagnostics.Trace.TraceError(Convert.ToString(e));
                return JsonHelper.ErrorResponse("An error occurred while updating the AddressBook entry");
            }
            return JsonHelper.ResponseJson(response);
        }
        /// <summary>
        /// Decides whether to keep, replace the Contact default address or create a new Customer address
        /// </summary>
        /// <param name="newAddress"></param>
        /// <param name="parentAddress"></param>
        /// <param name="contactDefaultAddressParentKey"></param>
        private string getReplaceMethod(JObject newAddress, JObject parentAddress, string contactDefaultAddressParentKey)
        {
            string replaceAddressMethod = "NoChange";
            String[] addressLines = { "AddressLine1", "AddressLine2", "City", "StateProvince", "ZipCode", "Country" };

            // If the request from external user does not edit any of the address fields, then do nothing
            Boolean newAddressIsEmpty = true;
            foreach (String addressLine in addressLines)
            {
                // A cast of a missing property gives null, so a field that is absent and a field
                // set to "" both count as empty.
                if ((string)newAddress[addressLine] != null)
                {
                    if ((string)newAddress[addressLine] != "")
                    {
                        newAddressIsEmpty = false;
                        break;
                    }
                }
            }

            if (newAddressIsEmpty) // If does not contain any address fields, no change
            {
                replaceAddressMethod = "NoChange";
            }
            else
            {
                //Check to see if the new address requests is the same as parent address, if so, do nothing
                Boolean newAddressEqualsCurrentAddress = true;
                // Only fields that the request supplies are compared, and "" counts as supplied.
                // For example, a request of {City:"Austin", ZipCode:""} against a parent with City
                // "Austin" and ZipCode "78701" finds a difference at ZipCode. A parent value that
                // is null also counts as a difference.
                foreach (String addressLine in addressLines)
                {
                    if ((string)newAddress[addressLine] != null)
                    {
                        string newAddressValue = (string)newAddress[addressLine];
                        string parentAddressValue = (string)parentAddress[addressLine];

                        if (!(newAddressValue.Equals(parentAddressValue)))
                        {
                            newAddressEqualsCurrentAddress = false;
                            break;
                        }
                    }                    
                }

                if (newAddressEqualsCurrentAddress)
                {
                    replaceAddressMethod = "NoChange";
                }
                else{
                    //Check to see if the new address request belong to the same company, if so, change the current address, else create new address
                    string contactDefaultAddressParentKeyDecrypted = EncryptionHelper.Base64Decode(contactDefaultAddressParentKey);
                    string parentCompanyAddressDecrypted = EncryptionHelper.Base64Decode((string)parentAddress["ParentKey"]);

                    // Only one type word is handled for each key, tested in the order Address,
                    // Company, Contact, Individual. The check finds the word anywhere, but
                    // Substring removes that many characters from the start, so a decoded
                    // "Address123" becomes "123".
                    if (contactDefaultAddressParentKeyDecrypted.IndexOf("Address") >= 0)
                    {
                        contactDefaultAddressParentKeyDecrypted = contactDefaultAddressParentKeyDecrypted.Substring("Address".Length);
                    }
                    else if (contactDefaultAddressParentKeyDecrypted.IndexOf("Company") >= 0)
                    {
                        contactDefaultAddressParentKeyDecrypted = contactDefaultAddressParentKeyDecrypted.Substring("Company".Length);
                    }
                    else if (contactDefaultAddressParentKeyDecrypted.IndexOf("Contact") >= 0)
                    {
                        contactDefaultAddressParentKeyDecrypted = contactDefaultAddressParentKeyDecrypted.Substring("Contact".Length);
                    }
                    else if (contactDefaultAddressParentKeyDecrypted.IndexOf("Individual") >= 0)
                    {
                        contactDefaultAddressParentKeyDecrypted = contactDefaultAddressParentKeyDecrypted.Substring("Individual".Length);
                    }

                    if (parentCompanyAddressDecrypted.IndexOf("Address") >= 0)
                    {
                        parentCompanyAddressDecrypted = parentCompanyAddressDecrypted.Substring("Address".Length);
                    }
                    else if (parentCompanyAddressDecrypted.IndexOf("Company") >= 0)
                    {
                        parentCompanyAddressDecrypted = parentCompanyAddressDecrypted.Substring("Company".Length);
                    }
                    else if (parentCompanyAddressDecrypted.IndexOf("Contact") >= 0)
                    {
                        parentCompanyAddressDecrypted = parentCompanyAddressDecrypted.Substring("Contact".Length);
                    }
                    else if (parentCompanyAddressDecrypted.IndexOf("Individual") >= 0)
                    {
                        parentCompanyAddressDecrypted = parentCompanyAddressDecrypted.Substring("Individual".Length);
                    }

                    // Removes every double space, so padding that is left after stripping does not
                    // count in the comparison.
                    parentCompanyAddressDecrypted = parentCompanyAddressDecrypted.Replace("  ","");
                    contactDefaultAddressParentKeyDecrypted =contactDefaultAddressParentKeyDecrypted.Replace("  ","");

                    // When the two stripped keys match, the result is CreateNewAddress; when they
                    // differ, it is UpdateCurrentAddress.
                    if (parentCompanyAddressDecrypted.Equals(contactDefaultAddressParentKeyDecrypted))
                    {
                        replaceAddressMethod = "CreateNewAddress";
                    }
                    else
                    {
                        replaceAddressMethod = "UpdateCurrentAddress";
                    }
                }
            }

            return replaceAddressMethod;
        }
    }
}
