/*
 * Builds address-book entry requests as nested JSON and sends them through the inherited CRUD
 * method, using the entity name "AbEntry" and the operation Create, Read or Update. Each request
 * wraps its payload under an "AbEntry" property. Writes put the entry under "Data", and reads put
 * a "SearchQuery" under "Criteria" and the wanted "Fields" under "Scope". The read helpers differ
 * in what they hand back: the whole response, its "Data" array, the first entry, or a count.
 * GetFieldOptions does not use CRUD; it authenticates itself and posts straight to the client's
 * field-option call.
 */
using Newtonsoft.Json.Linq;
using System;
using System.IO;
using System.Linq;
using System.Text;

namespace ObviLix
{
    public class MaxWebDataABEntries : MaxWebDataClient
    {
        /// <summary>
        /// Same property name that the key lookup in ReadAbEntry(fields, key) searches on.
        /// </summary>
        public static string KEY = "Key";
        /// <summary>
        /// Both constructors pass their arguments unchanged to the base client.
        /// </summary>
        public MaxWebDataABEntries(string endpoint) : base(endpoint) { }
        public MaxWebDataABEntries(string ab, string uname, string pwd) : base(ab, uname, pwd) { }
        public JObject CreateAbEntry(JObject abEntry)
        {
            JObject o = null;
            JObject CreateEntry = null;
            try
            {
                // Produces {"AbEntry":{"Data":abEntry}}, so the caller supplies only the entry's
                // own field values.
                CreateEntry = new JObject(new JProperty("AbEntry", new JObject(new JProperty("Data", abEntry))));
                o = CRUD(CreateEntry, "AbEntry", "Create");
            }
            catch (Exception ex)
            {
                o = null;
                // Any failure is rethrown as a plain Exception carrying only the original message;
                // every method here follows this pattern.
                throw new Exception(ex.Message);
            }
            return o;
        }
        /// <summary>
        /// Read AbEntry by name 
        /// </summary>
        /// <param name="Name"></param>
        /// <returns></returns>
        public JObject ReadAbEntryByName(string Name)
        {
            JObject o = null;
            try
            {
                JObject fields = new JObject();
                fields.Add(new JProperty("LastName", 1));
                fields.Add(new JProperty("FirstName", 1));
                fields.Add(new JProperty("Email", 1));
                fields.Add(new JProperty("Key", 1));
                // Wraps the name in % on both sides and ORs two LIKE tests, so for example "Smi"
                // matches entries whose last or first name contains "Smi".
                JObject searchQuery = new JObject(new JProperty("$OR", new JArray(
                    new JObject(new JProperty("$LIKE", new JObject(new JProperty("LastName", "%" + Name + "%")))),
                    new JObject(new JProperty("$LIKE", new JObject(new JProperty("FirstName", "%" + Name + "%"))))
                    )));
                JObject abEntry = new JObject(new JProperty("AbEntry", new JObject(new JProperty("Criteria", new JObject(new JProperty("SearchQuery", searchQuery))),
                    new JProperty("Scope", new JObject(new JProperty("Fields", fields))))));
                // Returns the whole CRUD response rather than its Data, unlike the ReadAbEntry
                // overloads.
                o = CRUD(abEntry, "AbEntry", "Read");
                return o;
            }
            catch (Exception ex)
            {
                o = null;
                throw new Exception(ex.Message);
            }
        }
        public JArray ReadAbEntry(JObject fields, JObject searchQuery, int? maxRecords = null)
        {
            JObject o = null;
            try
            {
                JObject criteria = new JObject(new JProperty("SearchQuery", searchQuery));
                // MaxRecords is added only when a limit is given; with null the criteria carry
                // just the search query.
                if (maxRecords.HasValue)
                    criteria.Add("MaxRecords", maxRecords);
                JObject abEntry = new JObject(new JProperty("AbEntry", new JObject(new JProperty("Criteria", criteria),
                    new JProperty("Scope", new JObject(new JProperty("Fields", fields))))));
                o = CRUD(abEntry, "AbEntry", "Read");
                // A reply without Data yields null, and a Data value that is not an array also
                // yields null through the as cast.
                if (o["Data"] != null)
                {
                    return o["Data"] as JArray;
                }
                return null;
            }
            catch (Exception ex)
            {
                o = null;
                throw new Exception(ex.Message);
            }
        }
        public int ReadAbEntryExisted(string LastName, string FirstName, string Email)
        {
            JObject o = null;
            try
            {
                JObject fields = new JObject();
                fields.Add(new JProperty("LastName", 1));
                fields.Add(new JProperty("Email", 1));
                // The three equality tests sit under $AND, so an entry counts only when email,
                // last name and first name all match exactly.
                JObject searchQuery = new JObject(new JProperty("$AND",
                    new JObject(new JProperty("$EQ", new JObject(new JProperty("Email", Email)))),
                    new JObject(new JProperty("$EQ", new JObject(new JProperty("LastName", LastName)))),
                    new JObject(new JProperty("$EQ", new JObject(new JProperty("FirstName", FirstName))))
                    ));
                JObject abEntry = new JObject(new JProperty("AbEntry", new JObject(new JProperty("Criteria", new JObject(new JProperty("SearchQuery", searchQuery))),
                    new JProperty("Scope", new JObject(new JProperty("Fields", fields))))));
                o = CRUD(abEntry, "AbEntry", "Read");
                // Returns how many entries matched, for example 2 for two duplicates; a reply
                // without Data gives 0, so callers can treat a result above 0 as existing.
                if (o["Data"] != null)
                {
                    return (o["Data"] as JArray).Count();
                }
                return 0;
            }
            catch (Exception ex)
            {
                o = null;
                throw new Exception(ex.Message);
            }
        }
        public JObject ReadAbEntry(JObject fields)
        {
            JObject o = null;
            JObject abEntry = null;
            try
            {
                // No Criteria is sent, so the read is limited only by the requested fields, and
                // the full response is returned.
                abEntry = new JObject(new JProperty("AbEntry", new JObject(new JProperty("Scope", new JObject(new JProperty("Fields", fields))))));
                o = CRUD(abEntry, "AbEntry", "Read");
            }
            catch (Exception ex)
            {
                o = null;
                throw new Exception(ex.Message);
            }
            return o;

        }

        public JArray GetFieldOptions(string typeId)
        {
            JArray fieldoptions = null;
            try
            {
                // With a null or empty token nothing is sent and the method returns null.
                string token = Authenticate();
                if (!string.IsNullOrEmpty(token))
                {
                    JArray options = new JArray();
                    // One option object with Key and Value both set to 1 goes under a property
                    // named by typeId inside Options, and Data is sent as an explicit null.
                    options.Add(new JObject(new JProperty("Key", 1), new JProperty("Value", 1)));
                    JObject request = new JObject(new JProperty("Token", token), new JProperty("AbEntry", new JObject(
                        new JProperty("Data", null), new JProperty("Options", new JObject(new JProperty(typeId, options))))));
                    string reqStr = request.ToString();
                    System.IO.Stream response = null;
                    // The request text is encoded as UTF-8 into a memory stream for the client
                    // call.
                    response = client.AbEntryGetFieldOptions(new System.IO.MemoryStream(UTF8Encoding.UTF8.GetBytes(reqStr)));
                    JToken jsonResp;
                    // Disposing the reader also closes the response stream.
                    using (StreamReader reader = new StreamReader(response))
                    {
                        jsonResp = JToken.Parse(reader.ReadToEnd());
                    }
                    // Code 0 is treated as success; any other code throws a MaxWebDataException
                    // with the reply's Msg, which the catch below turns into a plain Exception
                    // with the same message.
                    if (jsonResp.Value<int>("Code") == 0)
                    {
                        if (jsonResp["AbEntry"]["Data"] != null)
                        {
                            // The options come back in Data under the same typeId that was
                            // requested; the result is null if Data is missing.
                            fieldoptions = (jsonResp["AbEntry"]["Data"][typeId] as JArray);
                        }
                    }
                    else
                    {
                        throw new MaxWebDataException(jsonResp["Msg"].ToString());
                    }
                }
                return fieldoptions;
            }
            catch (Exception ex)
            {
                fieldoptions = null;
                throw new Exception(ex.Message);
            }
        }
        /// <summary>
        /// 读取arEntry by key
        /// </summary>
        /// <param name="fields"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        public JObject ReadAbEntry(JObject fields, string key)
        {
            JObject o = null;
            try
            {
                // Looks up a single entry by exact equality on its Key.
                JObject abEntry = new JObject(new JProperty("AbEntry", new JObject(new JProperty("Criteria", new JObject(new JProperty("SearchQuery",
                    new JObject(new JProperty("$EQ", new JObject(new JProperty("Key", key)))))))
                    , new JProperty("Scope", new JObject(new JProperty("Fields", fields))))));
                o = CRUD(abEntry, "AbEntry", "Read");
                if (o["Data"] != null)
                {
                    // Only the first match is returned; the result is null when Data is missing or
                    // the array is empty.
                    return (o["Data"] as JArray).FirstOrDefault() as JObject;
                }
                return null;
            }
            catch (Exception ex)
            {
                o = null;
                throw new Exception(ex.Message);
            }
        }
        /// <summary>
        /// update abentry
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public JObject UpdateAbEntry(JObject data)
        {
            JObject o = null;
            JObject abEntry = null;
            try
            {
                // Built like CreateAbEntry, with data as the Data payload, but CRUD is called with
                // the Update operation; the whole response is returned.
                abEntry = new JObject(new JProperty("AbEntry", new JObject(new JProperty("Data", data))));
                o = CRUD(abEntry, "AbEntry", "Update");
            }
            catch (Exception ex)
            {
                o = null;
                throw new Exception(ex.Message);
            }
            return o;
        }

    }
}
