/*
 * CSURepository reads and writes column setups kept in two linked pieces: a custom record whose
 * Name is the table and whose Text4 is the user, and a child document, found by ParentKey equal to
 * that record's key, whose uploaded file holds the Columns array as UTF-8 JSON. The create, read,
 * update and delete methods work through a MaxWebDataClient, taking the one passed in or else the
 * one given to the constructor. getColumnSetUpWithPAPI reads the same pieces through three
 * PortalAPI service posts that carry a token and customer alias instead of a client.
 */
using ValrariaTableLibrary.Models;
using ObviLix;
using ObviLix.Custom;
using ObviLix.Custom.Read;
using ObviLix.Document;
using ObviLix.Document.Read;
using ObviLix.Json.Request;
using ObviLix.User;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using PortalAPI.Services;
using System;
using System.Linq;
using System.Text;

namespace ValrariaTableLibrary.Services
{
    public class CSURepository
    {
        /// <summary>
        /// Null when the parameterless constructor is used, so each client-based method then needs
        /// its client argument.
        /// </summary>
        private MaxWebDataClient client = null;

        public CSURepository()
        {
        }
        public CSURepository(MaxWebDataClient client)
        {
            this.client = client;
        }

        /// <summary>
        /// Never returns null: when no record matches, the result has every property unset, and
        /// when the record exists but its document or file text does not, only User is set, to a
        /// message string.
        /// </summary>
        public ColumnSetUp getColumnSetUp(string table, string user, MaxWebDataClient client = null)
        {
            ColumnSetUp columnSetUp = new ColumnSetUp();
            try
            {
                if (client == null)
                {
                    client = this.client;
                }

                // An empty user falls back to the UID of the first user GetCurrentUser returns; if
                // it returns none, the search runs with the empty value.
                if (string.IsNullOrEmpty(user))
                {
                    ObviLix.User.Read.User[] users = client.GetCurrentUser();
                    if (users.Length > 0)
                    {
                        user = users.FirstOrDefault().Key.UID;
                    }
                }

                Criteria cri = new Criteria(
                            new SearchQuery(
                                "$AND",
                                new SearchQuery("$EQ", "Name", table),
                                new SearchQuery("$EQ", "Text4", user)));
                // When several records match, only the first is used.
                ReadingCustom[] customs = client.CustomRead(cri);
                if (customs.Length > 0)
                {
                    cri = new Criteria(
                            new SearchQuery(
                                "$AND",
                                new SearchQuery("$EQ", "ParentKey", customs[0].Key.Value)));
                    ReadingDocument rd = client.DocumentReadFirst(cri);
                    if (rd != null)
                    {
                        // The file bytes are decoded as UTF-8 and deserialized straight into
                        // ColumnInfo[]; LastModifyTime comes from the document, not the record.
                        byte[] contents = client.GetFile(rd.Key.Value);
                        string jsonData = System.Text.Encoding.UTF8.GetString(contents);
                        ReadingCustom cus = customs[0];
                        if (cus != null && !string.IsNullOrEmpty(jsonData))
                        {
                            columnSetUp.Key = cus.Key.Value;
                            columnSetUp.ApplicationId = cus.ApplicationId;
                            columnSetUp.Name = cus.Name;
                            columnSetUp.Description = cus.Description;
                            columnSetUp.User = cus.Text4;
                            columnSetUp.Columns = JsonConvert.DeserializeObject<ColumnInfo[]>(jsonData);
                            columnSetUp.LastModifyTime = rd.DateTime;
                        }
                        else
                            columnSetUp.User = "|||| Returned Document in null or Custom Record is null ";
                    }
                    else
                        columnSetUp.User = "|||| Document associated with Custom record does not exist ";
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return columnSetUp;
        }

        /// <summary>
        /// The order is forced by the keys: the record is created first so the document can take
        /// its key as ParentKey, and the document must exist before the file can be uploaded to it
        /// as "&lt;Name&gt;.txt". The passed object gets the new record key and is returned.
        /// </summary>
        public ColumnSetUp createColumnSetUp(ColumnSetUp columnSetUp, MaxWebDataClient client = null)
        {
            bool successmessage = false;
            try
            {
                if (client == null)
                {
                    client = this.client;
                }

                // toCreatingCustom carries only the record fields, so Columns reaches storage
                // solely through the uploaded file.
                var resultCustom = client.CustomCreate(columnSetUp.toCreatingCustom(columnSetUp));
                var resultDocument = client.DocumentCreate(new ObviLix.Document.Create.CreatingDocument()
                {
                    Data = new ObviLix.Document.Document()
                    {
                        Name = columnSetUp.Name,
                        ParentKey = resultCustom.Key.Value
                    }
                });
                successmessage = client.UploadFile(resultDocument.Key.Value, resultDocument.Name + ".txt", new System.IO.MemoryStream(Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(columnSetUp.Columns))));
                columnSetUp.Key = resultCustom.Key.Value;
            }
            catch (Exception e)
            {
                throw e;
            }

            return columnSetUp;
        }

        /// <summary>
        /// Needs columnSetUp.Key from an earlier create or read, since the record update and the
        /// document search both hinge on it, and it expects the child document to exist already.
        /// Returns the UploadFile result.
        /// </summary>
        public bool updateColumnSetUp(ColumnSetUp columnSetUp, MaxWebDataClient client = null)
        {
            bool successmessage = false;
            try
            {
                if (client == null)
                {
                    client = this.client;
                }

                var resultCustom = client.CustomUpdate(columnSetUp.toUpdatingCustom(columnSetUp));

                Criteria cri = new Criteria(
                            new SearchQuery(
                                "$AND",
                                new SearchQuery("$EQ", "ParentKey", resultCustom.Key.Value)));
                ReadingDocument rd = client.DocumentReadFirst(cri);

                // The document keeps its key and ParentKey and takes the current Name, and the
                // file is uploaded again under that name with the new column JSON.
                var resultDocument = client.DocumentUpdate(new ObviLix.Document.Update.UpdatingDocument()
                {
                    Data = new ObviLix.Document.Document()
                    {
                        Key = new ObviLix.Fields.Key()
                        {
                            Value = rd.Key.Value
                        },
                        Name = columnSetUp.Name,
                        ParentKey = resultCustom.Key.Value
                    }
                });
                successmessage = client.UploadFile(resultDocument["Key"]["Value"].ToString(), resultDocument["Name"]?.ToString() + ".txt", new System.IO.MemoryStream(Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(columnSetUp.Columns))));
            }
            catch (Exception e)
            {
                throw e;
            }

            return successmessage;
        }

        /// <summary>
        /// Deletes the custom record with this key and reports true when the call returns a
        /// non-null result.
        /// </summary>
        public bool deleteColumnSetUp(string key, MaxWebDataClient client = null)
        {
            bool result = false;
            try
            {
                if (client == null)
                {
                    client = this.client;
                }

                var resultCustom = client.CustomDelete(key);
                if (resultCustom != null)
                {
                    result = true;
                }
            }
            catch (Exception e)
            {
                throw e;
            }

            return result;
        }

        /// <summary>
        /// Matches on Name only, with no user filter, and returns an empty setup when the token is
        /// empty or no record or document comes back; otherwise the record, file text and document
        /// DateTime go through the JObject parseColumnSetUp overload.
        /// </summary>
        public ColumnSetUp getColumnSetUpWithPAPI(string table, string token, string customerAlias)
        {
            ColumnSetUp columnSetUp = new ColumnSetUp();
            try
            {
                if (string.IsNullOrEmpty(token))
                {
                    return new ColumnSetUp();
                }

                Criteria cri = new Criteria(
                            new SearchQuery(
                                "$AND",
                                new SearchQuery("$EQ", "Name", table)));

                JObject param_request = new JObject();
                JObject customCriteriaScope = new JObject();
                JObject param_customScope = new JObject();
                JObject param_documentRead = new JObject();
                JObject param_documentScope = new JObject();

                // Criteria and Scope objects are serialized and parsed back into JObjects so they
                // can be nested inside the request body.
                customCriteriaScope.Add("Criteria", JsonConvert.DeserializeObject<JObject>(JsonConvert.SerializeObject(cri)));
                ObviLix.Custom.Read.Scope customScope = new ObviLix.Custom.Read.Scope
                {
                    Fields = ObviLix.Custom.Read.Fields.DefaultFields()
                };
                JObject scopeCustom = JsonConvert.DeserializeObject<JObject>(JsonConvert.SerializeObject(customScope));
                customCriteriaScope.Add("Scope", scopeCustom);
                param_request.Add("Custom", customCriteriaScope);
                param_request.Add("Token", token);
                param_request.Add("CustomerAlias", customerAlias);
                CustomReadService cservice = new CustomReadService();
                JObject jsonCustomObj = cservice.Post(param_request);

                // The read response wraps results as Data.CustomRead.Custom.Data, an array of
                // records; only the first record is used.
                jsonCustomObj = (JObject)jsonCustomObj["Data"]["CustomRead"]["Custom"];
                if (jsonCustomObj["Data"].Count() > 0)
                {
                    JObject documentCriteriaScope = new JObject();
                    scopeCustom.RemoveAll();
                    // JObject.Add throws when the property already exists, so the reused request
                    // object is emptied before Document, Token and CustomerAlias are added again.
                    param_request.RemoveAll();

                    cri = new Criteria(
                            new SearchQuery(
                                "$AND",
                                new SearchQuery("$EQ", "ParentKey", jsonCustomObj["Data"][0]["Key"]["Value"].ToString())));

                    documentCriteriaScope.Add("Criteria", JsonConvert.DeserializeObject<JObject>(JsonConvert.SerializeObject(cri)));
                    ObviLix.Document.Read.Scope documentScope = new ObviLix.Document.Read.Scope(ObviLix.Document.Read.Fields.DefaultFields());
                    JObject scopeDocument = JsonConvert.DeserializeObject<JObject>(JsonConvert.SerializeObject(documentScope));
                    documentCriteriaScope.Add("Scope", scopeDocument);
                    param_request.Add("Document", documentCriteriaScope);
                    param_request.Add("Token", token);
                    param_request.Add("CustomerAlias", customerAlias);
                    DocumentReadService dservice = new DocumentReadService();
                    JObject jsonDocumentObj = dservice.Post(param_request);

                    jsonDocumentObj = (JObject)jsonDocumentObj["Data"]["DocumentRead"]["Document"];
                    if (jsonDocumentObj != null)
                    {
                        scopeDocument.RemoveAll();
                        documentCriteriaScope.RemoveAll();
                        param_request.RemoveAll();
                        JObject docDataObj = new JObject();
                        // The download request needs only the first document's key.
                        docDataObj.Add("Key", jsonDocumentObj["Data"][0]["Key"]["Value"]);
                        documentCriteriaScope.Add("Data", docDataObj);
                        param_request.Add("Document", documentCriteriaScope);
                        param_request.Add("Token", token);
                        param_request.Add("CustomerAlias", customerAlias);
                        DownloadFileService downService = new DownloadFileService();
                        JObject jsonDownloadObj = downService.Post(param_request);

                        // DownloadFile is cast to a byte array and decoded as UTF-8 to get the
                        // column JSON.
                        string decodedString = System.Text.Encoding.UTF8.GetString((byte[])jsonDownloadObj["Data"]["DownloadFile"]);
                        columnSetUp = columnSetUp.parseColumnSetUp((JObject)jsonCustomObj["Data"][0], decodedString, jsonDocumentObj["Data"][0]["DateTime"].ToString());
                    }
                }
            }
            catch (Exception e)
            {
                throw e;
            }
            return columnSetUp;
        }
    }
}
