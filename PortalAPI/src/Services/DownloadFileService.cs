/*
 * Serves a document download for a caller identified by an encrypted token. The request's token is
 * decrypted into JSON holding a web-data token and a category key, and callers whose category key
 * is not 11 are refused. For the rest, a download URL is built from the configured WebDataURL and
 * the document key, and the fetched bytes are returned in a response with code 0.
 */
using ObviLix;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using PortalAPI.Models.API;
using PortalAPI.Utilities;
using System;
using System.Configuration;
using System.Text.RegularExpressions;

namespace PortalAPI.Services
{
    public class DownloadFileService
    {
        public JObject Post(JObject request)
        {
            dynamic obj = JsonConvert.DeserializeObject(request.ToString());
            string encryptedToken = obj.Token;
            string docKey = obj.Document.Data.Key;
            string customerAlias = obj.CustomerAlias;

            Response response = null;
            MaxWebDataClient client = null;

            try
            {
                // A bad token fails here or in the parse below, and that failure is caught and
                // returned as an error response.
                string decryptedToken = EncryptionHelper.Decrypt(encryptedToken, EncryptionHelper.PassPhrase);

                dynamic jsonParameters = JObject.Parse(decryptedToken);
                string token = jsonParameters.WebDataToken;
                string portalUserAbEntryKey = jsonParameters.PortalUserAbEntryKey;
                int portalCategoryKey = jsonParameters.PortalCategoryKey;

                if (portalCategoryKey != 11)
                {
                    return JsonHelper.ErrorResponse("Access Denied.  This method can only be accessed by Partners");
                }

                string webDataURL = ConfigurationManager.AppSettings["WebDataURL"];

                client = new MaxWebDataClient(webDataURL);
                client.token = token;

                // Removing "data.svc" in any case makes a URL ending in data.svc point at
                // download.aspx in the same folder, and a null key or token becomes an empty query
                // value.
                string uriString = Regex.Replace(webDataURL, @"data\.svc", "", RegexOptions.IgnoreCase) + "download.aspx?DocKey=" + Uri.EscapeDataString(docKey ?? string.Empty) + "&token=" + Uri.EscapeDataString(token ?? string.Empty);

                var fileData = Util.GetMemoryStream(uriString);
                response = new Response
                {
                    Code = 0,
                    Data = new Data
                    {
                        DownloadFile = Util.MemoryStreamToByteArray(fileData)
                    }
                };

            }
            catch (Exception ex)
            {
                // Any failure, including the download, comes back as an error carrying the
                // exception message rather than being rethrown.
                return JsonHelper.ErrorResponse(ex.Message);
            }

            return JsonHelper.ResponseJson(response);
        }
    }
}
