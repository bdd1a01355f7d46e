/*
 * Handles a note read request for Partner-category users. It decrypts the request token to get the
 * caller's session values and sets serviceUser from the portal configuration. It then builds a
 * note query from the request's criteria, scope and Top, newest first, and works out a parent key
 * string from the search query. Both are passed with a web data client to
 * VisibilityRulesHelper.NoteServices, whose result is returned. Any failure becomes an error
 * response.
 */
using ObviLix;
using Newtonsoft.Json.Linq;
using System;
using PortalAPI.Utilities;
using System.Linq;
using PortalConfig;

namespace PortalAPI.Services
{
    /// <summary>
    /// This service was built to accommodate Partner users. 
    /// </summary>
    public partial class NoteReadService
    {
        /// <summary>
        /// Service entry point
        /// </summary>
        public JObject Post(JObject request)
        {
            // The request is round-tripped through a string into a dynamic object so nested
            // members such as r.Note.Criteria can be read without declared types.
            var r = Newtonsoft.Json.JsonConvert.DeserializeObject<dynamic>(request.ToString());
            string Token = r.Token;
            string CustomerAlias = r.CustomerAlias;
            MaxWebDataClient Client = null;
            
            try
            {
                // The decrypted token is itself JSON carrying the web data token, user key,
                // category key and database name. Converting a missing PortalCategoryKey to int
                // throws, and the catch below turns that into an error response.
                string iToken = EncryptionHelper.Decrypt(Token, EncryptionHelper.PassPhrase);
                dynamic jt = JObject.Parse(iToken);
                string iWebDataToken = jt.WebDataToken;
                string iPortalUserAbEntryKey = jt.PortalUserAbEntryKey;
                int iPortalCategoryKey = jt.PortalCategoryKey;
                string iPortalDatabase = jt.PortalDatabase;

                PortalConfigHelper ph = new PortalConfigHelper();
                var Partners = ph.Read(iPortalDatabase);
                if (Partners != null)
                {
                    if (Partners.Count > 0)
                    {
                        // serviceUser takes the first key of the configuration entries read for
                        // the caller's database. It is left unchanged when nothing is returned.
                        serviceUser = Partners.FirstOrDefault().Key;
                    }
                }

                // only partners can access this service.
                if (iPortalCategoryKey != 11)
                {
                    return JsonHelper.ErrorResponse("Access Denied.  This method can only be accessed by Partners");
                }
                string webDataURL = System.Configuration.ConfigurationManager.AppSettings["WebDataURL"];
                // The client carries the caller's own web data token, so the later query runs
                // under that session.
                Client = new MaxWebDataClient(webDataURL);
                Client.token = iWebDataToken;

                //Other criteria will be added in this note only for Partners
                JObject NoteCriteria = JObject.Parse(Newtonsoft.Json.JsonConvert.SerializeObject(r.Note.Criteria));

                //fields to return in response
                JObject NoteScope;
                if (r.Note.Scope != null)
                {
                    NoteScope = JObject.Parse(Newtonsoft.Json.JsonConvert.SerializeObject(r.Note.Scope).ToString().Replace("\"", string.Empty));
                }
                else
                {
                    // Without a Scope in the request, the default read fields are wrapped under
                    // "Fields" to match the shape of a supplied scope.
                    JObject defaultFields = JObject.Parse(Newtonsoft.Json.JsonConvert.SerializeObject(ObviLix.Note.Read.Fields.DefaultFields()));
                    NoteScope = new JObject();
                    NoteScope.Add("Fields", defaultFields);
                }
                
                // Results are always ordered by DateTime descending. No ordering from the request
                // is used.
                JObject order = new JObject()
                {
                    {"Fields", new JArray{new JObject { { "DateTime", "DESC" }  } }}
                };
                
                if (r.Note.Top != null)
                {
                    // JObject.Add throws if Criteria already has a Top key, and the catch reports
                    // that as an error.
                    NoteCriteria.Add("Top", r.Note.Top);
                }

                //If the parent conditon is specified as the first $AND entry and user at partner level is using $EQ operator,
                //then the single parent key query will be used.
                if (NoteCriteria["SearchQuery"]["$AND"] != null && NoteCriteria["SearchQuery"]["$AND"][0]["Parent"] != null)
                {
                    // This works on a copy of the $AND list. A missing SearchQuery, or an empty
                    // $AND array, throws in the test above and ends in an error response.
                    JArray and = JArray.Parse(NoteCriteria["SearchQuery"]["$AND"].ToString());
                    //Create Parent Key
                    if (NoteCriteria["SearchQuery"]["$AND"][0]["Parent"]["$IN"] == null)
                        and.Add(new JObject()
                        {
                            {"ParentKey", new JObject(){
                                {"$EQ", NoteCriteria["SearchQuery"]["$AND"][0]["Parent"]["$EQ"].ToString()}
                            }}
                        });
                    else
                    {
                        // Without $IN, the $EQ value is read. If Parent has neither operator,
                        // ToString on null throws.
                        and.Add(new JObject()
                        {
                            {"ParentKey", new JObject(){
                                {"$IN", new JArray(NoteCriteria["SearchQuery"]["$AND"][0]["Parent"]["$IN"].ToArray())}
                            }}
                        });
                    }
                    // The loop walks backwards so RemoveAt does not shift entries not yet checked.
                    // It removes every entry with Parent, not only the first. For example,
                    // [{"Parent":{"$EQ":"A1"}},{"X":1}] becomes
                    // [{"X":1},{"ParentKey":{"$EQ":"A1"}}].
                    for (int i = and.Count - 1; i >= 0; i--)
                    {
                        if (and[i]["Parent"] != null)
                        {
                            and.RemoveAt(i);
                        }

                    }
                    // SearchQuery is rebuilt with only the $AND list, so other SearchQuery keys are
                    // not carried into the query; the Top added earlier stays in the criteria.
                    NoteCriteria["SearchQuery"] = new JObject(){
                        { "$AND", and }
                    };
                }

  
                // Criteria, Scope and Order are nested under "Note", and Configuration is added
                // beside it next.
                JObject query = new JObject() {
                    {"Note", new JObject(){
                        {"Criteria", NoteCriteria}, 
                        {"Scope", NoteScope},
                        {"Order", order}
                    }}
                };

                JObject drivers = new JObject()
                {
                    {"INoteSearcher", "Valraria.Model.Access.Sql.NoteSearcher" }
                };
                query.Add("Configuration", new JObject()
                        {
                            { "Drivers", drivers }
                        });
                // The parent key is read from the request as received, not from the rewritten
                // criteria. The order checked is SearchQuery.ParentKey, SearchQuery.Parent, then
                // the first $AND entry's ParentKey or Parent. An empty string is never sent on;
                // failing paths return an error instead.
                string parentKey = "";
                if (r.Note.Criteria.SearchQuery["ParentKey"] != null)
                {
                    if (r.Note.Criteria.SearchQuery["ParentKey"]["$EQ"] != null)
                    {
                        parentKey = r.Note.Criteria.SearchQuery["ParentKey"]["$EQ"];
                    }
                    else if (r.Note.Criteria.SearchQuery["ParentKey"]["$IN"] != null)
                    {
                        // $IN values are joined with commas, for example ["A","B"] gives "A,B".
                        parentKey = string.Join(",", r.Note.Criteria.SearchQuery["ParentKey"]["$IN"].ToObject<string[]>());
                    }

                }
                else if (r.Note.Criteria.SearchQuery["Parent"] != null)
                {
                    // Only $EQ is read here; a top-level Parent with only $IN leaves parentKey
                    // null.
                    parentKey = r.Note.Criteria.SearchQuery["Parent"]["$EQ"];
                }
                else if (r.Note.Criteria.SearchQuery["$AND"] != null)
                {
                    if (r.Note.Criteria.SearchQuery["$AND"][0]["ParentKey"] != null)
                    {
                        parentKey = r.Note.Criteria.SearchQuery["$AND"][0]["ParentKey"]["$EQ"];

                    }else if (r.Note.Criteria.SearchQuery["$AND"][0]["Parent"] != null)
                    {
                        if (r.Note.Criteria.SearchQuery["$AND"][0]["Parent"]["$EQ"] != null)
                        {
                            parentKey = r.Note.Criteria.SearchQuery["$AND"][0]["Parent"]["$EQ"];
                        }
                        else
                        {
                            // This builds the same comma-joined form as the ParentKey $IN case,
                            // adding a comma after every item except the last.
                            JArray p = (JArray)r.Note.Criteria.SearchQuery["$AND"][0]["Parent"]["$IN"];
                            for (int i = 0; i < p.Count(); i++)
                            {
                                if (i < p.Count() - 1)
                                    parentKey += p[i].ToString() + ",";
                                else
                                    parentKey += p[i].ToString();
                            }
                            
                        }

                    }
                    else
                    {
                        return JsonHelper.ErrorResponse("Fail to get the parent key.");
                    }
                }
                else
                {
                    return JsonHelper.ErrorResponse("Fail to get the parent key.");
                }


                // The original request is passed along with the built query, so NoteServices has
                // both the raw input and the rewritten criteria.
                return VisibilityRulesHelper.NoteServices(request, Client, query, parentKey, "Read", null);
            }

            
            catch (Exception ex)
            {
                // Any failure, including token decryption or parsing, is returned as an error
                // response holding the exception's message.
                return JsonHelper.ErrorResponse(ex.Message);
            }


        }

    }
}
