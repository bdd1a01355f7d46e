/*
 * ColumnRepository loads a user's column setup for a table and returns, as a JArray, every
 * placeholder name found in the columns' Content templates, which are the data properties the
 * table needs. The client comes from an argument or from the instance; the second getColumn
 * instead creates a new one authenticated with the given endpoint and token.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using ObviLix;
using ValrariaTableLibrary.Models;

namespace ValrariaTableLibrary.Services
{
    public class ColumnRepository 
    {

        private MaxWebDataClient client = null;

        public ColumnRepository()
        {
        }
        public ColumnRepository(MaxWebDataClient client)
        {
            this.client = client;
        }

        public ColumnRepository(string endpoint, string token, string addressbook)
        {
            client = new MaxWebDataClient(endpoint);
            client.Authenticate(token);
        }

        public JArray getColumn(string table, string user, MaxWebDataClient client = null)
        {
            JArray jarrRes = null;
            // This CSURepository has no client of its own, so the client passed here, or else this
            // instance's, is the one used.
            CSURepository crep = new CSURepository();
            if (client == null)
            {
                client = this.client;
            }

            ColumnSetUp cs = crep.getColumnSetUp(table, user, client);
            if (cs != null)
            {
                List<string> allCols = columnSetUpToStrList(cs.Columns);
                jarrRes = new JArray(allCols);
            }
            return jarrRes;
        }

        /// <summary>
        /// Uses the same bracket scan as ColumnInfo.fetchContentsByJObject: Contents "[A] - [B]"
        /// and "[C]" give ["A", "B", "C"]; names are listed in column order and repeats are kept.
        /// </summary>
        private List<string> columnSetUpToStrList(ColumnInfo[] colsInfo)
        {
            List<string> strRes = new List<string>();
            foreach(ColumnInfo c in colsInfo)
            {
               int  parseIndex = 0;
               string content = c.Content;

                while (parseIndex != -1)
                {
                    parseIndex = content.IndexOf('[', parseIndex);
                    if (parseIndex == -1)
                    {
                        break;
                    }

                    string field = content.Substring(parseIndex + 1, content.IndexOf(']', parseIndex) - 1 - parseIndex);
                    strRes.Add(field);
                    parseIndex++;
                }
            }

            return strRes;
        }

        public JArray getColumn(string endpoint, string token, string addressbook, string table, string user)
        {
            JArray jarrRes = null;
            CSURepository crep = new CSURepository();
            try
            {
                // A new client is created and authenticated on every call.
                MaxWebDataClient client = new MaxWebDataClient(endpoint);
                client.Authenticate(token);
                ColumnSetUp cs = crep.getColumnSetUp(table, user, client);
                if (cs != null)
                {
                    List<string> allCols = columnSetUpToStrList(cs.Columns);
                    jarrRes = new JArray(allCols);
                }
                return jarrRes;
            }
            catch (Exception e)
            {
                throw e;
            }
        }
    }
}
