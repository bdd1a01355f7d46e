/*
 * ColumnSetUp holds a named table layout for one user: record fields that map onto a custom
 * record, plus an array of ColumnInfo entries describing each displayed column. The to* methods
 * turn a setup into the record shapes sent when creating or updating, copying the record fields
 * only. The parseColumnSetUp overloads rebuild a setup from a record read back, taking the column
 * JSON from the record text fields or from a separately supplied string. ColumnInfo fills a
 * column's Content template with values from one data row.
 */
using ObviLix.Custom;
using ObviLix.Custom.Create;
using ObviLix.Custom.Read;
using ObviLix.Custom.Update;
using ObviLix.Fields;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Web;
namespace ValrariaTableLibrary.Models
{
    [JsonObject]
    public class ColumnSetUp
    {
        public string AddressBook { get; set; }
        public string Endpoint { get; set; }
        public string Token { get; set; }
        public string Key { get; set; }
        public string Name { get; set; }
        public string ApplicationId { get; set; }
        public string Description { get; set; }
        public string User { get; set; }
        public ColumnInfo[] Columns { get; set; }
        public DateTime LastModifyTime { get; set; }

        /// <summary>
        /// Uses the argument, not this instance; on any exception it writes the message to the
        /// console and returns null.
        /// </summary>
        public CreatingCustom toCreatingCustom(ColumnSetUp ao_columnsetup)
        {
            CreatingCustom cusCreatingCustomRes = null;
            try {
                Custom cusData = toCustomData(ao_columnsetup);
                cusCreatingCustomRes = new CreatingCustom();
                cusCreatingCustomRes.Data = cusData;
            }
            catch(Exception e)
            {
                Console.Write(e.Message);
            }
        return cusCreatingCustomRes;
        }

        public UpdatingCustom toUpdatingCustom(ColumnSetUp ao_columnsetup)
        {
            UpdatingCustom cusUpdatingCustomRes = null;
            try
            {
                Custom cusData = toCustomData(ao_columnsetup);
                cusUpdatingCustomRes = new UpdatingCustom();
                cusUpdatingCustomRes.Data = cusData;
            }
            catch (Exception e)
            {
                Console.Write(e.Message);
            }
            return cusUpdatingCustomRes;
        }

        /// <summary>
        /// Text1, Text2 and Text3 are written empty and the user goes into Text4, which is the
        /// field CSURepository filters on; a null argument is swallowed by the empty catch and null
        /// is returned.
        /// </summary>
        public Custom toCustomData(ColumnSetUp ao_columnsetup)
        {
            Custom custom_res = null;

            try
            {
                custom_res = new Custom
                {
                    Key = new Key
                    {
                        Value = ao_columnsetup.Key
                    },
                    ApplicationId = ao_columnsetup.ApplicationId,
                    Name = ao_columnsetup.Name,
                    Description = ao_columnsetup.Description,
                    Text1 = "",
                    Text2 = "",
                    Text3 = "",
                    Text4 = ao_columnsetup.User
                };
            }
            catch (Exception)
            {
            }
            return custom_res;
        }

        public ColumnSetUp parseColumnSetUp(ReadingCustom ao_custom)
        {
            if (ao_custom == null)
            {
                return null;
            }
            
            ColumnSetUp columnSetUp = new ColumnSetUp
            {
                Key = ao_custom.Key.Value,
                ApplicationId = ao_custom.ApplicationId,
                Name = ao_custom.Name,
                Description = ao_custom.Description,
                User = ao_custom.Text4
            };

            // Rebuilds the column JSON by joining Text1, Text2 and Text3 in that order.
            columnSetUp.Columns = JsonConvert.DeserializeObject<ColumnInfo[]>(ao_custom.Text1 + ao_custom.Text2 + ao_custom.Text3);
            return columnSetUp;
        }

        /// <summary>
        /// Returns null when the record is missing or the column JSON is null or empty; otherwise
        /// the columns come from as_columns and the time is taken as given.
        /// </summary>
        public ColumnSetUp parseColumnSetUp(ReadingCustom ao_custom, string as_columns, DateTime ad_time)
        {
            try
            {
                if (ao_custom == null || string.IsNullOrEmpty(as_columns))
                {
                    return null;
                }

                ColumnSetUp columnSetUp = new ColumnSetUp
                {
                    Key = ao_custom.Key.Value,
                    ApplicationId = ao_custom.ApplicationId,
                    Name = ao_custom.Name,
                    Description = ao_custom.Description,
                    User = ao_custom.Text4
                };

                columnSetUp.Columns = JsonConvert.DeserializeObject<ColumnInfo[]>(as_columns);
                columnSetUp.LastModifyTime = ad_time;
                return columnSetUp;
            }
            catch (Exception e)
            {
                throw e;
            }
        }
    

        /// <summary>
        /// Takes the record as raw JSON: Key.Value, ApplicationId, Name, Description and Text4 must
        /// all be present, and ad_time must be a date string that DateTime.Parse accepts under the
        /// current culture.
        /// </summary>
        public ColumnSetUp parseColumnSetUp(Newtonsoft.Json.Linq.JObject ao_custom, string as_columns, string ad_time)
        {
            if (ao_custom == null || string.IsNullOrEmpty(as_columns))
            {
                return null;
            }

            ColumnSetUp columnSetUp = new ColumnSetUp
            {
                Key = ao_custom["Key"]["Value"].ToString(),
                ApplicationId = ao_custom["ApplicationId"].ToString(),
                Name = ao_custom["Name"].ToString(),
                Description = ao_custom["Description"].ToString(),
                User = ao_custom["Text4"].ToString()
           };

            columnSetUp.Columns = JsonConvert.DeserializeObject<ColumnInfo[]>(as_columns);
            columnSetUp.LastModifyTime = DateTime.Parse(ad_time);
            return columnSetUp;
        }
    }

    [JsonObject]
    public class ColumnInfo
    {
        public string Header { get; set; }
        public string Content { get; set; }
        public string Alignment { get; set; }
        public int Width { get; set; }
        /// <summary>
        /// Defaults to ascending when the JSON omits it.
        /// </summary>
        public string Order { get; set; } = "asc";
        public bool Sort { get; set; }

        /// <summary>
        /// Content is a template whose [name] placeholders are replaced by the HTML-encoded value
        /// of that property in jobj: "[First] [Last]" with {First:"Ann", Last:"&lt;b&gt;"} gives
        /// "Ann &amp;lt;b&amp;gt;".
        /// </summary>
        public string fetchContentsByJObject(Newtonsoft.Json.Linq.JObject jobj)
        {
            string strRes = Content;
            try
            {
                int parseIndex = 0;
                List<string> arrContentInfo = new List<string>();

                while (parseIndex != -1)
                {
                    // Searching from parseIndex and then stepping one past the found '[' moves the
                    // scan on to the next placeholder; the name runs up to the first ']' after it.
                    parseIndex = Content.IndexOf('[', parseIndex);
                    if (parseIndex == -1)
                    {
                        break;
                    }

                    // A '[' with no later ']' gives a negative length, Substring throws, and the
                    // catch returns Content with no replacements made.
                    string field = Content.Substring(parseIndex + 1, Content.IndexOf(']', parseIndex) - 1 - parseIndex);
                    arrContentInfo.Add(field);
                    parseIndex++;
                }

                foreach (string str in arrContentInfo)
                {
                    // A property absent from jobj casts to null, and Replace with a null value
                    // removes that placeholder; a repeated name is fully replaced on its first
                    // pass.
                    string contents = HttpUtility.HtmlEncode((string)jobj[str]);
                    strRes = strRes.Replace("[" + str + "]", contents);
                }
            }catch (Exception e)
            {
                Console.Write(e.Message);
            }
            return strRes;
        }        
    }
}
