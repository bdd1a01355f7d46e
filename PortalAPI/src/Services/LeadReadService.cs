using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using PortalAPI.Models.API;
using PortalAPI.Utilities;
using System;
using System.Collections.ObjectModel;
using System.Configuration;

namespace PortalAPI.Services
{
    public class LeadReadService
    {
        //master Post method combining all other Post methods for LeadReadService
        public JObject Post(JObject request, double? timeZoneOffset = null, bool? isDaylightSaving = null)
        {
            dynamic jsonObj = JsonConvert.DeserializeObject(request.ToString());
            string partnerWebSession = jsonObj.Token;

            JObject returnJson = new JObject();

            string webDatatoken = "";
            JObject scopeFields = new JObject();
            JObject jSearchQuery = new JObject();

            //set default blank JSON if searchQuery is not defined
            if (jsonObj.Lead.Criteria == null)
            {
                JObject searchQuery = new JObject();
                // Gives Criteria a blank SearchQuery so the reads of Criteria below do not hit
                // null.
                jsonObj.Lead.Criteria = new JObject(new JProperty("SearchQuery", searchQuery));
            }

            // Braces are stripped so that "{}" counts as no query and jSearchQuery stays empty, as
            // it does when Criteria has no SearchQuery.
            if (jsonObj.Lead.Criteria.SearchQuery != null && !string.IsNullOrEmpty(jsonObj.Lead.Criteria.SearchQuery.ToString().Replace("{", "").Replace("}", "")))
            {
                jSearchQuery = (JObject)jsonObj.Lead.Criteria.SearchQuery;
            }

            ObviLix.MaxWebDataClient client = null;

            try
            {
                // The session token decrypts to JSON carrying the CRM token, the partner's entry
                // key and the portal category.
                string wds = EncryptionHelper.Decrypt(partnerWebSession, EncryptionHelper.PassPhrase);
                dynamic wd = JObject.Parse(wds);
                webDatatoken = wd.WebDataToken;
                string portalUserAbEntryKey = wd.PortalUserAbEntryKey;
                int category = wd.PortalCategoryKey;

                // make sure category is Partner
                if (category != 11)
                {
                    return JsonHelper.ErrorResponse("Access Denied.  This method can only be accessed by Partners");
                }
                string maxURL = ConfigurationManager.AppSettings["WebDataURL"];
                client = new ObviLix.MaxWebDataClient(maxURL);
                client.token = webDatatoken;

                // does request have scope fields?
                if (jsonObj.Lead.Scope != null)
                {
                    JObject scope = (JObject)jsonObj.Lead.Scope.Fields;
                    JObject fields;
                    try
                    {
                        // set default envelope; a scope without Key is left as it is
                        if (scope["Key"] == null || (int)scope["Key"] == 1)
                        {

                        }
                    }
                    catch
                    {
                        // When neither ID nor Number is requested (both absent or both 0), Key is
                        // widened to Value, ID and Number.
                        if ((scope["Key"]["ID"] == null && scope["Key"]["Number"] == null) || ((int?)scope["Key"]["ID"] == 0 && (int?)scope["Key"]["Number"] == 0))
                        {
                            JObject keyEnvelope = new JObject(new JProperty("Value", 1), new JProperty("ID", 1), new JProperty("Number", 1));
                            scope.Remove("Key");
                            scope.Add("Key", keyEnvelope); //add envelopes for defaultEnvelope, ID, Number full scope of Data
                        }
                    }

                    if (scope["ParentKey"] != null)
                    {
                        if (scope["AbEntryKey"] == null)
                        {
                            // A client that asks for ParentKey gets AbEntryKey instead, and
                            // ParentKey itself is never sent on.
                            scope.Add("AbEntryKey", 1); //add 1 for dynamic fields
                        }
                        scope.Remove("ParentKey"); //Remove parentKey if accidentally passed from client
                    }

                    if (scope["Status"] != null)
                    {
                        // Any Status request is replaced with the full DisplayValue, Key and Value
                        // envelope.
                        JObject statusEnvelope = new JObject(new JProperty("DisplayValue", 1), new JProperty("Key", 1), new JProperty("Value", 1));
                        scope.Remove("Status");
                        scope.Add("Status", statusEnvelope); //add envelopes for statusEnvelop
                    }

                    JObject jsonResult;
                    // The serialize and parse round trip gives a fresh object to place under
                    // Fields.
                    jsonResult = JObject.Parse(JsonConvert.SerializeObject(scope).ToString());
                    fields = JObject.Parse(jsonResult.ToString());

                    scopeFields = new JObject(new JProperty("Fields", fields));
                }
                else
                {
                    //Set Scope field Fields default envelopes
                    JObject defaultFields = (JObject.Parse(JsonConvert.SerializeObject(ObviLix.Lead.Read.LeadScopeFields.DefaultFields())));
                    scopeFields = new JObject();
                    scopeFields.Add("Fields", defaultFields);
                }

                //combine the search query with a separate partnerkey filter to show records associated with logged in partner only
                JObject partnerFilter = new JObject(new JProperty("PartnerKey", new JObject(new JProperty("$EQ", new JObject(new JProperty("Body", portalUserAbEntryKey), new JProperty("OrRelated", true))))));
                JArray andClauses = new JArray();
                // An empty client query is left out, so $AND then holds only the partner filter.
                if (jSearchQuery.HasValues)
                {
                    andClauses.Add(jSearchQuery);
                }
                andClauses.Add(partnerFilter);

                JObject leadReadRequest = new JObject();

                JObject criteria = new JObject(new JProperty("SearchQuery", new JObject(new JProperty("$AND", andClauses))));

                // build searchQuery string
                if (jsonObj.Lead.Criteria.Top != null)
                {
                    criteria.Add("Top", jsonObj.Lead.Criteria.Top);
                }
                if (jSearchQuery != null)
                {
                    leadReadRequest = new JObject(new JProperty("Lead", new JObject(new JProperty("Criteria", criteria), new JProperty("Scope", scopeFields))));
                }
                else
                {
                    leadReadRequest = new JObject(new JProperty("Lead", new JObject(new JProperty("Criteria", criteria), new JProperty("Scope", scopeFields))));
                }

                //Call processing functions TimeZone offset and DayLight Savings
                if ((timeZoneOffset != null) && (isDaylightSaving != null))
                {
                    JObject o_globalization = OffsetGlobalization((double)(timeZoneOffset), (bool)(isDaylightSaving));
                    // A Code -1 result skips the CRM call and is returned as the error response.
                    if ((o_globalization["Code"] != null) && ((int)o_globalization["Code"] == -1)) return o_globalization;
                    else
                        returnJson = client.LeadRead(leadReadRequest, o_globalization);
                }
                else
                {
                    returnJson = client.LeadRead(leadReadRequest, null);
                }
            }
            catch (Exception ex)
            {
                // Any failure, including a bad token or malformed request, comes back as an error
                // response holding the exception's message.
                return JsonHelper.ErrorResponse(ex.Message);
            }

            LeadReadResponse info = new LeadReadResponse()
            {
                Code = 0,
                Data = new Data()
                {
                    LeadRead = returnJson
                }
            };

            return JsonHelper.ResponseJson(info);
        }

        /// <summary>
        /// Maps an hour offset and daylight flag to a system time zone name for the CRM call. The
        /// first zone whose base offset equals the given hours and whose daylight state matches
        /// wins. Any other case returns a Code -1 object.
        /// </summary>
        private JObject OffsetGlobalization(double timeZoneOffSet, bool isDaylightSaving)
        {
            string time_zone = "";
            DateTime time;
            time = DateTime.UtcNow;

            ReadOnlyCollection<TimeZoneInfo> timeZones = TimeZoneInfo.GetSystemTimeZones();

            foreach (TimeZoneInfo info in timeZones)
            {
                // The comparison is on exact hours, so a half-hour zone needs 5.5 rather than 5.
                if (info.BaseUtcOffset.TotalHours == timeZoneOffSet)
                {
                    // Daylight state is tested at the current time.
                    if (info.IsDaylightSavingTime(time) == isDaylightSaving)
                    {
                        time_zone = info.Id;
                        // With daylight saving the daylight display name is sent instead of the
                        // zone Id.
                        if (isDaylightSaving)
                            time_zone = info.DaylightName;
                        break;
                    }
                }
            }

            if (time_zone != "")
            {
                return new JObject(new JProperty("Culture", "en-US"), new JProperty("TimeZone", time_zone), new JProperty("TimeZoneDesignator", true));
            }
            else
            {
                JObject error_obj = new JObject();
                error_obj.Add("Code", -1);
                error_obj.Add(new JProperty("Msg", new JArray("Invalid combination of timeZoneOffSet(" + timeZoneOffSet + ") and isDaylightSaving(" + isDaylightSaving + ") : .NET OffsetGlobalization(double timeZoneOffSet, bool isDaylightSaving)")));

                return error_obj;
            }
        }
    }
}
