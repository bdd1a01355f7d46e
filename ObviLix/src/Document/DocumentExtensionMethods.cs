/*
 * Document operations added to MaxWebDataClient. Create, read, update and delete each pass the
 * Document entry type to the matching client call; create maps the returned JObject through
 * Document.FromJObject, and read deserializes a JSON string into DocumentResponse. Uploads first
 * wrap a byte array in a MemoryStream, and downloads build a download.aspx URL from the client
 * endpoint plus a fresh token, then fetch it with WebClient.
 */
using ObviLix.Document.Create;
using ObviLix.Document.Read;
using ObviLix.Document.Update;
using ObviLix.Json;
using ObviLix.Json.Request;
using ObviLix.WebDataAPI;
using Newtonsoft.Json.Linq;
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;

namespace ObviLix.Document
{
    public static class DocumentExtensionMethods
    {
        private const string ENTRYTYPE = ObviLix.Enum.EntryType.Document;
        /// <summary>
        /// The client returns a JObject, and only its Key and Name carry into the result.
        /// </summary>
        public static Document DocumentCreate(this MaxWebDataClient client, CreatingDocument document)
        {
            var jobject = client.Create(ENTRYTYPE, document);
            return Document.FromJObject(jobject);
        }
        public static ReadingDocument[] DocumentRead(this MaxWebDataClient client, Criteria criteria, Read.Scope scope)
        {
            string documentResponseJson = client.Read(ENTRYTYPE, criteria, scope);

            // If the deserialized response has no Document object, the next line throws a
            // NullReferenceException. An empty Data array is returned as is.
            var documentResponse = Response.DeserializeObject<DocumentResponse>(documentResponseJson);

            return documentResponse.Document.Data;
        }
        public static ReadingDocument[] DocumentRead(this MaxWebDataClient client, Criteria criteria)
        {
            // Builds a new default scope on each call, requesting every field that
            // Fields.DefaultFields sets.
            return client.DocumentRead(criteria, new Read.Scope(Read.Fields.DefaultFields()));
        }

        public static ReadingDocument DocumentReadFirst(this MaxWebDataClient client, Criteria criteria, Read.Scope scope)
        {
            ReadingDocument[] entities = client.DocumentRead(criteria, scope);
            // A null array and an empty array both give null, so a caller sees null whenever
            // nothing matched.
            return entities == null ? null : entities.FirstOrDefault();
        }

        public static ReadingDocument DocumentReadFirst(this MaxWebDataClient client, Criteria criteria)
        {
            ReadingDocument[] entities = client.DocumentRead(criteria);

            return entities == null ? null : entities.FirstOrDefault();
        }
        public static JObject DocumentUpdate(this MaxWebDataClient client, UpdatingDocument document)
        {
            return client.Update(ENTRYTYPE, document);
        }
        public static JObject DocumentDelete(this MaxWebDataClient client, string key)
        {
            return client.Delete(ENTRYTYPE, key);
        }
        public static bool UploadFile(this MaxWebDataClient client, string key, string filename, byte[] fileContent)
        {
            try
            {
                // GetMemoryStream throws on null or empty content before any upload is attempted.
                // The call passes a MemoryStream, so it cannot bind back to this byte[] overload.
                return client.UploadFile(key, filename, GetMemoryStream(fileContent));
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }

        /// <summary>
        /// Same as the overload above, but passes a caller-supplied token through to the client.
        /// </summary>
        public static bool UploadFile(this MaxWebDataClient maxWebDataClient, string authenticatedToken, string key,
                        string filename, byte[] fileContent)
        {
            try
            {
                return maxWebDataClient.UploadFile(authenticatedToken, key, filename,
                                                                GetMemoryStream(fileContent));
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }

        public static MemoryStream GetFileMemoryStream(this MaxWebDataClient client, string documentKey)
        {
            var url = client.GetDocumentUrl(documentKey);
            return GetMemoryStream(url);
        }

        public static byte[] GetFile(this MaxWebDataClient client, string documentKey)
        {
            // ToArray copies the downloaded buffer into a new byte array.
            return client.GetFileMemoryStream(documentKey).ToArray();
        }

        private static string GetDocumentUrl(this MaxWebDataClient client, string documentKey)
        {
            // Removes "data.svc", matched literally and in any case, from the endpoint. It then
            // appends download.aspx with the key and a token from Authenticate. An endpoint ending
            // in Data.svc becomes its prefix followed by download.aspx?DocKey=<key>&token=<token>.
            return Regex.Replace(client.endpoint, "data\\.svc", "",RegexOptions.IgnoreCase) + "download.aspx?DocKey=" + documentKey + "&token=" + client.Authenticate();
        }

        private static MemoryStream GetMemoryStream(byte[] fileContent)
        {
            if (fileContent == null)
            {
                throw new Exception("fileContents is null");
            }

            if (fileContent.Length == 0)
            {
                throw new Exception("fileContents is empty");
            }
            return new MemoryStream(fileContent);
        }

        private static MemoryStream GetMemoryStream(string url)
        {
            byte[] fileContents = null;
            using (var wc = new WebClient())
            {
                // WebHeaderCollection.Add(string) takes a "name: value" string, so this sets the
                // User-Agent header to Other.
                wc.Headers.Add("User-Agent: Other");
                // DownloadData throws a WebException on a failed request, so the checks below only
                // see completed downloads.
                fileContents = wc.DownloadData(url);
            }

            if (fileContents == null)
            {
                throw new Exception("fileContents is null");
            }

            if (fileContents.Length == 0)
            {
                // An empty download is treated as a failure, just as empty upload content is.
                throw new Exception("Could not retrieve settings file");
            }
            return new MemoryStream(fileContents);
        }
    }
}
