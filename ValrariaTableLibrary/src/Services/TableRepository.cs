/*
 * TableRepository renders data rows as an HTML table string, laid out by the column setup stored
 * for a setup name and user. Headers come from each ColumnInfo's Header and Width, and each cell
 * from filling its Content template with one row object, so header and cell order both follow the
 * Columns array.
 */
using ValrariaTableLibrary.Models;
using ObviLix;
using Newtonsoft.Json.Linq;
using System;
using System.Web;

namespace ValrariaTableLibrary.Services
{
    public class TableRepository
    {
        private MaxWebDataClient client = null;

        public TableRepository()
        {
        }
        public TableRepository(MaxWebDataClient client)
        {
            this.client = client;
        }

        public TableRepository(string endpoint, string token, string addressbook)
        {
            client = new MaxWebDataClient(endpoint);
            client.Authenticate(token);
        }

        public string generateTable(string table, string user, string jsonData, MaxWebDataClient client = null)
        {
            string resTable = null;
            try
            {
                // Just call the below one
                // this is for avoiding unecessary code duplication
                resTable = generateTable(table, table, user, jsonData, client);
            }
            catch (Exception e)
            {
                throw e;
            }
            return resTable;
        }

        /// <summary>
        /// jsonData must hold a "Data" array whose elements are all JSON objects, one per row;
        /// table becomes the element id, and the setup's LastModifyTime goes into a datetime
        /// attribute.
        /// </summary>
        public string generateTable(string table, string csuName, string user, string jsonData, MaxWebDataClient client = null)
        {
            string resTable = null;
            try
            {
                if (client == null)
                {
                    client = this.client;
                }

                JObject jobj_data = Newtonsoft.Json.JsonConvert.DeserializeObject<JObject>(jsonData);
                CSURepository crep = new CSURepository();
                // csuName for FIND SETUP COLUMNS
                ColumnSetUp cs_csuName = crep.getColumnSetUp(csuName, user, client);

                if (cs_csuName == null) return resTable;
                
                ColumnInfo[] arrColumns = cs_csuName.Columns;
                // content name
                JArray jarr_data = (JArray)jobj_data["Data"];

                // resTable starts as null, which C# string concatenation treats as empty.
                resTable = resTable + "<table id='" + HttpUtility.HtmlAttributeEncode(table) + "' datetime='" + HttpUtility.HtmlAttributeEncode(cs_csuName.LastModifyTime.ToString()) + "'>";
                resTable += "<thead><tr>";

                foreach (ColumnInfo ci in arrColumns)
                {
                    try
                    {
                        // A negative Width throws into the catch below, so that header is written
                        // without a width style: Width 120 gives "<th><div
                        // style='width:120px;'>Name</div></th>", and Width -1 gives
                        // "<th><div>Name</div></th>".
                        if (ci.Width < 0)
                            throw new Exception();
                        resTable = resTable + "<th><div style='width:" + ci.Width.ToString() + "px;'>" + HttpUtility.HtmlEncode(ci.Header) + "</div></th>";
                    }
                    catch (Exception e)
                    {
                        resTable = resTable + "<th><div>" + HttpUtility.HtmlEncode(ci.Header) + "</div></th>";
                    }
                }

                resTable = resTable + "</tr></thead><tbody>";

                foreach (JObject jobj in jarr_data)
                {
                    resTable = resTable + "<tr>";
                    for (int i = 0; i < arrColumns.Length; i++)
                    {
                        string cssName = "";
                        // Alignment must be non-null; the comparison is case-sensitive, and any
                        // value other than Left, Right or Center leaves the cell without a class.
                        if (arrColumns[i].Alignment.Equals("Left"))
                            cssName = " class='alignLeft'";
                        else if (arrColumns[i].Alignment.Equals("Right"))
                            cssName = " class='alignRight'";
                        else if (arrColumns[i].Alignment.Equals("Center"))
                            cssName = " class='alignCenter'";

                        // Only the placeholder values are HTML-encoded; the rest of Content is
                        // emitted unchanged.
                        resTable = resTable + "<td" + cssName + ">" + arrColumns[i].fetchContentsByJObject(jobj) + "</td>";
                    }
                    resTable = resTable + "</tr>";
                }

                resTable = resTable + "</tbody></table>";

            }
            catch (Exception e)
            {
                throw e;
            }

            return resTable;
        }

    }
}
