/*
 * Creates an address-book entry for a partner user by passing a request on to a web-data service.
 * Post decrypts the caller's token to get a service token, the user's entry key and a category
 * key. It rejects callers outside one category, then reshapes the submitted entry and sends it
 * through the client. When the entry names a parent, getParentAddress reads that parent's address,
 * and isAddressReplacedByParentAddress decides whether the submitted address is dropped or posted
 * separately under the new entry once it exists. Results and caught exceptions come back as
 * JObjects built by JsonHelper.
 */
using System;
using System.Configuration;
using ObviLix;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using PortalAPI.Models.API;
using PortalAPI.Utilities;

namespace PortalAPI.Services
{
    public class AbEntryCreateService
    {
        /// <summary>
        /// Expects Token at the top level and the entry fields under AbEntry.Data. Exceptions
        /// inside the try block become error responses carrying their message, while a failure
        /// while deserializing the request or reading Token and CustomerAlias propagates to the
        /// caller.
        /// </summary>
        public JObject Post(JObject request)
        {
            dynamic jsonRequest = JsonConvert.DeserializeObject(request.ToString());
            string encryptedToken = jsonRequest.Token;
            string customerAlias = jsonRequest.CustomerAlias;
            Response response = null;
            MaxWebDataClient client = null;
            try
            {
                // The decrypted token is itself JSON carrying WebDataToken, PortalUserAbEntryKey
                // and PortalCategoryKey.
                string encTokenDecrypted = EncryptionHelper.Decrypt(encryptedToken, EncryptionHelper.PassPhrase);
                dynamic encrytionData = JObject.Parse(encTokenDecrypted);
                string webdatatoken = encrytionData.WebDataToken;
                string partnerUserAbKey = encrytionData.PortalUserAbEntryKey;
                int portalCategoryKey = encrytionData.PortalCategoryKey;
                // Any category key other than 11 returns an access-denied error before any service
                // call is made.
                if (11 != portalCategoryKey)
                {
                    return JsonHelper.ErrorResponse("Access Denied.  This method can only be accessed by Partners");
                }
                string WebDataURL = ConfigurationManager.AppSettings["WebDataURL"];
                // A client is built per call from the configured URL and authenticated with the
                // token taken from the decrypted payload.
                client = new MaxWebDataClient(WebDataURL);
                client.token = webdatatoken;
                // Serializing and reparsing makes postRequest a separate copy, so removing Address
                // from it leaves the original Data, and the newAddress reference below, untouched.
                JObject postRequest = JObject.Parse(JsonConvert.SerializeObject(jsonRequest.AbEntry.Data));
                JObject newAddress = (JObject)jsonRequest.AbEntry.Data["Address"];
                Boolean useParentAddress = false;
                if(!string.IsNullOrEmpty((string)jsonRequest.AbEntry.Data["ParentKey"]))
                {
                    JObject parentAddress = getParentAddress((string)jsonRequest.AbEntry.Data["ParentKey"], client);
                    // Address is stripped from the create payload only when the parent lookup
                    // succeeds; if the lookup fails, the submitted address is sent with the entry.
                    if ((int)parentAddress["Code"] == 0)
                    {
                        JObject pAddress = (JObject)parentAddress["Address"];
                        postRequest.Remove("Address");
                        if (jsonRequest.AbEntry.Data["Address"] != null)
                        {
                            // The flag is true when the submitted address differs from the
                            // parent's, so it is posted as its own address after the entry is
                            // created. When it matches or is blank, it is simply dropped.
                            useParentAddress = !isAddressReplacedByParentAddress(newAddress, pAddress);
                        }
                    }
                }
                // Lead arrives as text such as "true" or "False" and is parsed case-insensitively
                // to a boolean. A missing Lead or any other text throws and ends in the catch
                // block.
                postRequest["Lead"] = bool.Parse(postRequest["Lead"].ToString());
                // Every entry whose Type is not "Contact" is tied to the calling partner's entry
                // key. A missing Type throws here.
                if(!((string)postRequest["Type"]).Equals("Contact"))
                {
                    postRequest["Partner"] = partnerUserAbKey;
                }
                JObject createAbEntryReq = new JObject(new JProperty("Data",postRequest));
                JObject abEntryCreateResponse = client.AbEntryCreate(createAbEntryReq, null);
                if (abEntryCreateResponse.Value<int>("Code") != 0)
                {
                    // Only the first service message is returned to the caller.
                    return JsonHelper.ErrorResponse(abEntryCreateResponse["Msg"][0].ToString());
                }
                if (useParentAddress)
                {
                    // The new entry's key becomes the address's ParentKey, which attaches the
                    // address to it. If this address call fails, the entry created above remains.
                    string newRecordKey = (string)abEntryCreateResponse["AbEntry"]["Data"]["Key"];
                    newAddress.Add("ParentKey", newRecordKey);
                    JObject FallbackAddressResponse = client.AddressCreate(newAddress);
                    if (FallbackAddressResponse.Value<int>("Code") != 0)
                    {
                        return JsonHelper.ErrorResponse(FallbackAddressResponse["Msg"][0].ToString());
                    }
                }   
                response = new Response
                {
                    Code = 0,
                    Msg = new string[] { "Entry created successfully" },
                    Data = new Data
                    {
                        AbEntryCreate = abEntryCreateResponse
                    }
                };
            }
            catch (Exception ex)
            {
                return JsonHelper.ErrorResponse(ex.Message);
            }
            return JsonHelper.ResponseJson(response);
        }
        /// <summary>
        /// Returns Code 0 with the first match's Address, ParentKey and Addresses. It returns Code
        /// -1 when no record or Address comes back, and otherwise the service's own code with its
        /// first message.
        /// </summary>
        public JObject getParentAddress(string parentKey, MaxWebDataClient client)
        {
            JObject returnObj = new JObject();
            JObject request = new JObject();
            JObject ABreadResponse = new JObject();
            JObject criteria = new JObject();
            JObject searchQuery = new JObject();
            JObject scope = new JObject();
            JObject fields = new JObject();
            // The query matches Key equal to parentKey, and each field set to 1 is requested in
            // the result.
            searchQuery.Add("Key", new JObject(new JProperty("$EQ", parentKey)));
            criteria.Add("SearchQuery", searchQuery);
            fields.Add("Key", 1);
            fields.Add("ParentKey", 1);
            fields.Add("Address", new JObject(new JProperty("Key", 1),new JProperty("ParentKey",1),new JProperty("Default", 1),new JProperty("AddressLine1", 1),new JProperty("AddressLine2", 1), new JProperty("City", 1), new JProperty("StateProvince", 1), new JProperty("ZipCode", 1), new JProperty("Country", 1)));
            fields.Add("Addresses", 1);
            scope.Add("Fields", fields);
            request.Add("AbEntry", new JObject(new JProperty("Criteria", criteria), new JProperty("Scope", scope)));
            ABreadResponse = client.AbEntryRead(request, null);

            if ((int)ABreadResponse["Code"] == 0)
            {
                JObject response = new JObject();
                if (null != ABreadResponse["AbEntry"] && null != ABreadResponse["AbEntry"]["Data"] && ABreadResponse["AbEntry"]["Data"].HasValues && null != ABreadResponse["AbEntry"]["Data"][0] && null != ABreadResponse["AbEntry"]["Data"][0]["Address"])
                {
                    response.Add("Code", 0);
                    response.Add("Address", (JObject)ABreadResponse["AbEntry"]["Data"][0]["Address"]);
                    response.Add("ParentKey",(string)ABreadResponse["AbEntry"]["Data"][0]["ParentKey"]);
                    response.Add("Addresses", (JArray)ABreadResponse["AbEntry"]["Data"][0]["Addresses"]);
                    return response;
                }
                else
                {
                    response.Add("Code", -1);
                    response.Add("Msg", "Address field doesn't exist in abentryReadResponse.");
                    return response;
                }
            }
            else
            {
                returnObj.Add("Code", ABreadResponse["Code"]);
                returnObj.Add("Msg", "Failed to getParentAddress: " + ABreadResponse["Msg"][0]["Message"]);
                return returnObj;
            }
        }
        /// <summary>
        /// Returns true when every address field in newAddress is null or empty, or when each
        /// non-null field equals the parent's. For example, {City:"Austin"} against a parent City
        /// of "Austin" gives true, while "Boston" gives false.
        /// </summary>
        private Boolean isAddressReplacedByParentAddress(JObject newAddress, JObject parentAddress)
        {
            Boolean result = false;
            string[] checkAddress = { "AddressLine1", "AddressLine2", "City", "StateProvince", "ZipCode", "Country" };
            Boolean allEmpty = true;
            foreach (var key in checkAddress)
            {
                if (null != (string)newAddress[key] && (string)newAddress[key] != "")
                {
                    allEmpty = false;
                    break;
                }
            }
            if (!allEmpty)
            {
                Boolean sameAddress = true;
                foreach (var key in checkAddress)
                {
                    // Null fields are skipped, but an empty string is compared, so "" against a
                    // parent's "Main St" counts as different.
                    if (null != (string)newAddress[key])
                    {
                        string newElement = (string)newAddress[key];
                        string pElement = (string)parentAddress[key];                   
                        if(!newElement.Equals(pElement))
                        {
                            sameAddress = false;
                            break;
                        }
                    }
                }
                if(sameAddress)
                {
                    result = true;
                }
                else
                {
                    result = false;
                }
            }
            else
            {
                result = true;
            }
            return result;
        }
        /// <summary>
        /// Returns a fresh empty JObject on every call.
        /// </summary>
        private JObject createNewAddress()
        {
            JObject newAddress = new JObject();
            return newAddress;
        }
    }
}
