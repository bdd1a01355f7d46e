/*
 * Updates a lead for a portal user in the Partner role. Post first reshapes the Status part of the
 * incoming Lead data and copies the Lead object. It then decrypts the caller's token to get the
 * web-data token, the user's AbEntry key and the role. IsLeadAccessible uses LeadReadService to
 * confirm that the lead is visible to that user. Only then is the copy sent to
 * MaxWebDataClient.LeadUpdate, and every outcome is returned as a JSON response built by
 * JsonHelper.
 */
using ObviLix;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using PortalAPI.Models.API;
using PortalAPI.Utilities;
using System;
using System.Configuration;
using System.Linq;

namespace PortalAPI.Services
{
    public class LeadUpdateService
    {
        /// <summary>
        /// The reshaping before the try block is not covered by the catch, so a request without a
        /// Lead.Data object throws to the caller instead of returning an error response.
        /// </summary>
        public JObject Post(JObject request)
        {
            dynamic requestDynamic = JsonConvert.DeserializeObject(request.ToString());
            string tokenFromAuthenticate = requestDynamic.Token;
            string alias = requestDynamic.CustomerAlias;
            // A Status that is present but is not an array makes the cast below yield null, and
            // that Status is passed on unchanged.
            if (requestDynamic["Lead"]["Data"]["Status"] != null)
            {
                JArray statusArray = requestDynamic["Lead"]["Data"]["Status"] as JArray;
                if (statusArray != null && statusArray.Count > 0)
                {
                    dynamic requestStatusReduced = new JObject();
                    // Only the first element of a Status array is kept as the key; an empty array
                    // is left as it is and comes back as an error response below.
                    requestStatusReduced.Add("Key", statusArray[0].ToString());
                    // For example, Status ["Open","Closed"] becomes {"Key":"Open","Value":1}.
                    requestStatusReduced.Add("Value", 1);

                    requestDynamic["Lead"]["Data"].Remove("Status");
                    requestDynamic["Lead"]["Data"].Add("Status", requestStatusReduced);
                }
            }
            else
            {
                // Only a process update when both ProcessSetupKey and ProcessStageSetupKey are set and not ''
                if ((requestDynamic["Lead"]["Data"]["ProcessSetupKey"] != null && requestDynamic["Lead"]["Data"]["ProcessStageSetupKey"] != null)
                    && (requestDynamic["Lead"]["Data"]["ProcessSetupKey"] != "" && requestDynamic["Lead"]["Data"]["ProcessStageSetupKey"] != ""))
                {
                    // this is a process update
                    dynamic requestStatusReduced = new JObject();
                    // A process update gets a Status object holding only Value 1, with no Key.
                    requestStatusReduced.Add("Value", 1);
                    requestDynamic["Lead"]["Data"].Add("Status", requestStatusReduced);
                }
                else
                {
                    // This is an AbEntry update, drop the Status sub-key
                    requestDynamic["Lead"]["Data"].Remove("Status");
                }
            }
            // An empty AbEntryKey is sent as JSON null rather than as an empty string.
            if (requestDynamic["Lead"]["Data"]["AbEntryKey"] == "")
                requestDynamic["Lead"]["Data"]["AbEntryKey"] = null;

            // The serialize-and-parse round trip gives a separate JObject whose top level is the
            // Lead, with Data directly under it, which is the shape LeadUpdate receives.
            JObject request2 = JObject.Parse(
                JsonConvert.SerializeObject(
                    requestDynamic.Lead
                )
            );

            dynamic response = null;
            MaxWebDataClient MWDClient = null;
            try
            {
                // The decrypted token is JSON carrying WebDataToken, PortalUserAbEntryKey and
                // PortalCategoryKey.
                String jsonResult = EncryptionHelper.Decrypt(tokenFromAuthenticate, EncryptionHelper.PassPhrase);
                dynamic result = JObject.Parse(jsonResult);
                string token = result.WebDataToken;
                string loggedInAbEntryKey = result.PortalUserAbEntryKey;
                int roleId = result.PortalCategoryKey;

                // Any other role returns before a web-data client is created or any lookup is
                // made.
                if (roleId != 11)
                {
                    // deny unless the role is Partner
                    return JsonHelper.ErrorResponse("Access Denied.  This method can only be accessed by Partners");
                }

                string mwdURI = ConfigurationManager.AppSettings["WebDataURL"];
                MWDClient = new MaxWebDataClient(mwdURI);
                MWDClient.token = token;

                // The key is read from the unmodified request, and the reshaping never changes
                // Data.Key.
                string requestingLeadKey = request["Lead"]["Data"]["Key"].ToString();

                // The access check must pass before the update is sent, so a user can only update
                // leads returned by their own partner-scoped search.
                if (!IsLeadAccessible(tokenFromAuthenticate, alias, requestingLeadKey, loggedInAbEntryKey))
                {
                    return JsonHelper.ErrorResponse("LeadUpdateService : IsLeadAccessible = false");
                }

                if (request2["Data"]["Status"] != null) {
                    // A Status object supplied by the caller with a string Value such as "2" is
                    // converted to the integer 2. A non-numeric Value throws and ends up in the
                    // catch below.
                    request2["Data"]["Status"]["Value"] = int.Parse(request2["Data"]["Status"]["Value"].ToString());
                }

                JObject update = MWDClient.LeadUpdate(request2);

                // A non-zero Code returns only the first message from the update result.
                if (update.Value<int>("Code") != 0)
                {
                    return JsonHelper.ErrorResponse(update["Msg"][0].ToString());
                }

                response = new LeadUpdateResponse()
                {
                    Code = 0,
                    Msg = new string[] { "Update Successful" },
                };


            }
            catch (Exception ex)
            {
                return JsonHelper.ErrorResponse(ex.Message);
            }
            return JsonHelper.ResponseJson(response);

        }

        /// <summary>
        /// Returns true when a LeadRead search for this lead key, limited to leads whose PartnerKey
        /// matches the user's AbEntry key or a related entry, finds at least one record. Returns
        /// false when the search finds nothing, and throws when the read itself reports a failure.
        /// </summary>
        internal bool IsLeadAccessible(string tokenFromAuthenticate, string alias, string requestingLeadKey, string loggedInAbEntryKey)
        {
            bool accessible = false;

            LeadReadService leadReadService = new LeadReadService();

            dynamic request = new JObject();
            dynamic leadRead = new JObject();
            dynamic searchQuery = new JObject();
            dynamic scope = new JObject();
            dynamic fields = new JObject();

            // The scope asks only for the key parts and PartnerKey, because the result is checked
            // only for whether any record came back.
            dynamic keyObject = new JObject(
                new JProperty("Value", 1),
                new JProperty("ID", 1),
                new JProperty("Number", 1)
            );

            fields.Add("Key", keyObject);
            fields.Add("PartnerKey", 1);
            scope.Add("Fields", fields);
            
            searchQuery.Add("$AND",
                new JArray {
                    new JObject(
                        new JProperty("Key", new JObject(
                            new JProperty("$EQ", requestingLeadKey)
                        ))
                    ),
                    new JObject(
                        new JProperty("PartnerKey", new JObject(
                            new JProperty("$EQ", new JObject(
                                new JProperty("Body", loggedInAbEntryKey),
                                new JProperty("OrRelated", true)
                            ))
                        ))
                    )
                }
            );
            
            leadRead.Add("SearchQuery", searchQuery);
            JObject lead = new JObject();
            lead.Add(new JProperty("Criteria", leadRead));
            lead.Add(new JProperty("Scope", scope));
            request.Add("Lead", lead);
            // The same encrypted token and alias are passed on, so the read runs as the same
            // portal user.
            request.Add("Token", tokenFromAuthenticate);
            request.Add("CustomerAlias", alias);

            JObject result = leadReadService.Post(request);

            if ((int)result["Code"] == 0 && result["Data"]["LeadRead"] != null && (int)result["Data"]["LeadRead"]["Code"] == 0)
            {
                if (result["Data"]["LeadRead"]["Lead"]["Data"].Count() > 0)
                {
                    accessible = true;
                }
            }
            else
            {
                // This exception reaches Post's catch and becomes an error response. When LeadRead
                // is missing, the message shows the outer Code, which can be 0.
                throw new Exception("LeadUpdateService.IsLeadAccessible: result['Code'] = " + result["Code"]);
            }

            return accessible;
        }
    }
}
