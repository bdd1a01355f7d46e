/*
 * Logs a Partner-category user into a configured database and returns an encrypted token. Post
 * first rejects any Category other than "Partner", then reads the database settings through
 * PortalConfigHelper, builds and authenticates a MaxWebDataClient from the first entry, and reads
 * address-book entries by Email. The entries are filtered by Category, then by a "Registered"
 * status UDF, then by a salted password hash match. On success the category key, entry key, client
 * token and database name are serialized and encrypted into Data.Token; every failure path returns
 * an error JSON instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObviLix.AbEntry.Read;
using ObviLix.Json.Request;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using PortalAPI.Utilities;
using PortalConfig;
using MWD = ObviLix;

namespace PortalAPI.Services
{
    public class AuthenticateServiceOldCode
    {
        /// <summary>
        /// All exceptions that escape the inner try blocks are caught at the end and returned as an
        /// error whose text is the exception message.
        /// </summary>
        public JObject Post(JObject request)
        {
            Models.API.Response m = null;
            string token = null;
            MWD.MaxWebDataClient client = null;
            JObject resultAbEntryRead = null;
            JObject partnerAbEntryData = null;
            string portalCategoryKey = null;
            string partnerAbEntryKeyValue = null;
            // A missing Database gives null here, yet the later ToString calls on the same token
            // throw, and the inner catch reports that as a login failure.
            string portalDatabase = request["Database"]?.ToString();

            try
            {
                List<JObject> partnerData = new List<JObject>();
                // Verify the category is Partner , else return Error.  The authenticateService can only be used for Partners
                if (request["Category"].ToString() != "Partner")
                {
                    // The comparison is exact and case-sensitive and runs before any config or
                    // client call; a request with no Category throws into the outer catch instead.
                    return JsonHelper.ErrorResponse("Invalid Category type. Access Denied. This method can only be accessed by Partners");
                }

                // Get the database from portal config
                try
                {
                    PortalConfigHelper portalConfigHelper = new PortalConfigHelper();
                    #region get values from json
                    // A null result fails the isValidDatabase check below and an empty one throws
                    // immediately; both reach the same generic login-failed response.
                    Dictionary<string, string> values = portalConfigHelper.Read(request["Database"].ToString());
                    bool isValidDatabase = false;
                    if (values != null)
                    {
                        if (values.Count == 0)
                        {
                            throw new Exception("Invalid database: " + request["Database"].ToString());
                        }
                        isValidDatabase = true;
                        // The client is built from the first enumerated key and value only, and
                        // the same client serves the address-book read later.
                        client = new MWD.MaxWebDataClient(request["Database"].ToString(),
                                                   values.FirstOrDefault().Key,
                                                   values.FirstOrDefault().Value);
                        token = client.Authenticate();
                    }
                    #endregion

                    #region
                    if (!isValidDatabase)
                    {
                        throw new Exception("Invalid database: " + request["Database"].ToString());
                    }
                    #endregion
                }
                catch (Exception)
                {
                    // Config, connection and authentication errors are deliberately
                    // indistinguishable from bad credentials in the response.
                    return JsonHelper.ErrorResponse("Login failed. Invalid User ID or Password..");
                }

                // Read AB by UID/Email
                #region
                Criteria criteriaAbEntry = new Criteria(new SearchQuery("$EQ", "Email", request["UID"].ToString()));
                // The default fields are extended with three portal UDFs by tag; password and
                // token use 1, while the status UDF gets a default key/value request object since
                // its value arrives as key/value pairs.
                AbEntryScopeFields fieldAbEntry = AbEntryScopeFields.DefaultFields();
                fieldAbEntry.Udfs = new Dictionary<string, JToken>();
                fieldAbEntry.Udfs.Add("Udf/$TAG(PORTALS_PARTNER_PASSWORD)", 1);
                fieldAbEntry.Udfs.Add("Udf/$TAG(PORTALS_PARTNER_REGSTATUS)", JObject.FromObject(ObviLix.Json.Request.RequestKeyValue.DefaultRequestKeyValue()));
                fieldAbEntry.Udfs.Add("Udf/$TAG(PORTALS_PARTNER_REGTOKEN)", 1);
                AbEntryScope scopeAbEntry = new AbEntryScope(fieldAbEntry);
                JObject requestAbEntry = JSONRequest.RequestData("AbEntry", criteriaAbEntry, scopeAbEntry);
                #endregion

                // Get the result, if the abentry does not exist , send error back

                try
                {
                    // Whatever the read throws, the caller sees the message about the status UDF
                    // not being set up.
                    resultAbEntryRead = client.AbEntryRead(requestAbEntry);
                }
                catch (Exception)
                {
                    return JsonHelper.ErrorResponse(" Udf RegStatus has not been set up for AbEntries ");
                }
                // A nonzero Code ends the login; the message carries the serialized response and
                // request, joined by six pipe characters.
                if ((int)resultAbEntryRead["Code"] != 0)
                {
                    return JsonHelper.ErrorResponse("The AB Entry for the requested UID does not exist.||||||" + JsonConvert.SerializeObject(resultAbEntryRead) + "||||||" + JsonConvert.SerializeObject(requestAbEntry));
                }

                // Check if the user belongs to the partner group, if so filter out the other users from the list.
                foreach (JObject odata in resultAbEntryRead["AbEntry"]["Data"])
                {
                    // If an entry lacks a Category token, ToArray throws and the outer catch
                    // answers.
                    if (odata["Category"].ToArray().Length > 0)
                    {
                        foreach (JObject categories in odata["Category"])
                        {
                            // If the category matches the request receive for partner/customer , get the category key for this user
                            if (categories["Value"].ToString().Equals(request["Category"].ToString()))
                            {
                                // Each match overwrites the key, so the final value is the last
                                // matching category seen over all entries; two matching categories
                                // on one entry add it twice.
                                portalCategoryKey = categories["Key"].ToString();
                                partnerData.Add(odata);
                            }
                        }
                    }

                }
                if (partnerData.Count() == 0)
                {
                    return JsonHelper.ErrorResponse("Login failed.  Invalid User ID or Password.");
                }

                // Check if the user's status is registered.
                List<JObject> registeredPartners = new List<JObject>();
                foreach (JObject partnerReg in partnerData)
                {
                    // P.E User Defined fields are not maintained as list of key-value , these are maintained as array of key,value pair
                    JArray partnerRegStatus = partnerReg["Udf/$TAG(PORTALS_PARTNER_REGSTATUS)"] as JArray;
                    if (partnerRegStatus != null)
                    {
                        // Only the first key/value pair is read; an empty array gives null from
                        // FirstOrDefault and the call throws into the outer catch.
                        string regStatus = (string)partnerRegStatus.FirstOrDefault().ToObject<ObviLix.Json.KeyValue>().Value;
                        if (regStatus == "Registered")
                        {
                            registeredPartners.Add(partnerReg);
                        }
                    }
                }
                if (registeredPartners.Count() == 0)
                {
                    return JsonHelper.ErrorResponse("Login failed. Invalid User ID or Password.");

                }
                foreach (JObject registeredPartner in registeredPartners)
                {
                    if (registeredPartner["Udf/$TAG(PORTALS_PARTNER_PASSWORD)"] != null)
                    {
                        string storedPasswordWithSalt = (string)registeredPartner["Udf/$TAG(PORTALS_PARTNER_PASSWORD)"];
                        int LENGTH_OF_SALT = 64;
                        // The first 64 characters are the salt and the rest is the stored hash:
                        // for a value of 64 + n characters, the request password hashed with
                        // characters 0–63 must equal the trailing n characters. Shorter values
                        // make Substring throw into the outer catch.
                        string salt = storedPasswordWithSalt.Substring(0, LENGTH_OF_SALT);
                        string requestPasswordWithSalt = PasswordHelper.PasswordHashedWithSalt(request["Password"].ToString(), salt);
                        if (requestPasswordWithSalt.Equals(storedPasswordWithSalt.Substring(LENGTH_OF_SALT)))
                        {
                            // The loop never stops early, so the last registered entry whose hash
                            // matches is the one kept.
                            partnerAbEntryData = registeredPartner;
                        }
                    }
                }
                if (partnerAbEntryData == null)
                {
                    return JsonHelper.ErrorResponse("Login failed. Invalid User ID or Password.");
                }
                partnerAbEntryKeyValue = partnerAbEntryData["Key"]["Value"].ToString();


                // Store JObject  to a string to hold PortalCategoryKey , PortalUserAbEntryKey
                JObject tokenInfo = new JObject();
                tokenInfo.Add("PortalCategoryKey", portalCategoryKey);
                tokenInfo.Add("PortalUserAbEntryKey", partnerAbEntryKeyValue);
                tokenInfo.Add("WebDataToken", token);
                tokenInfo.Add("PortalDatabase", portalDatabase);
                // The token payload is one JSON object holding the four keys, encrypted with the
                // shared pass phrase before it is placed in the response.
                string tokenData = JsonConvert.SerializeObject(tokenInfo);


                string portalTokenTemp = EncryptionHelper.Encrypt(tokenData, EncryptionHelper.PassPhrase);
                m = new Models.API.Response
                {
                    Code = 0,
                    Data = new Models.API.Data
                    {
                        Token = portalTokenTemp
                    }
                };

            }
            catch (Exception e)
            {
                return JsonHelper.ErrorResponse(e.Message);
            }
            return JsonHelper.ResponseJson(m);
        }
    }
}
