/*
 * Decrypts a caller's token into a JSON payload and rejects the call unless its PortalCategoryKey
 * is 11. It then builds a MaxWebDataClient from the WebDataURL app setting and gives it the
 * payload's WebDataToken. Post and PostNew both go on to read ~/App_Data/Uploads/warning.jpg and
 * pass its path and bytes to UploadFile with a fixed second token. They turn a false result or any
 * exception into a JSON error, and success into a Code 0 response. GetClient stops after building
 * the client and returns it. No state is kept between calls, since each method builds its own
 * client.
 */
namespace PortalAPI.Services
{
    using System;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;
    using PortalAPI.Models.API;
    using PortalAPI.Utilities;
    using ObviLix;
    using ObviLix.Document;


    public class DocumentUploadService
    {

        /// <summary>
        /// The token's payload, not the request, decides access, and the upload content is fixed,
        /// so the request supplies only the encrypted token.
        /// </summary>
        public JObject Post(JObject request)
        {
            // These lines run before the try, so a request that cannot be parsed throws to the
            // caller instead of becoming an error response.
            dynamic _request = JsonConvert.DeserializeObject(request.ToString());
            string token = _request.Token;
            string addressBook = _request.CustomerAlias;

            Response response = null;
            try
            {
                string decrypted = EncryptionHelper.Decrypt(token, EncryptionHelper.PassPhrase);
                dynamic jsonDecrypted = JObject.Parse(decrypted);
                string webDataToken = jsonDecrypted.WebDataToken;
                string abEntryKey = jsonDecrypted.PortalUserAbEntryKey;
                // Converting the dynamic value to int throws if the key is missing or not numeric,
                // and the catch below turns that into an error response.
                int category = jsonDecrypted.PortalCategoryKey;
                
                if (category != 11)
                {
                    // only accessible by partners
                    return JsonHelper.ErrorResponse("Access Denied.  This method can only be accessed by Partners");
                }
                
                string url = System.Configuration.ConfigurationManager.AppSettings["WebDataURL"];
                MaxWebDataClient wc = new MaxWebDataClient(url);
                wc.token = webDataToken;

                string ptoken = webDataToken;
                string ctoken = "RG9jdW1lbnQJMTE1OTg0ODAwOQ==";
                string testPath = System.Web.Hosting.HostingEnvironment.MapPath("~/App_Data/Uploads/warning.jpg");
                // ReadAllBytes throws if the file is absent, which ends in the catch with the
                // exception message.
                byte[] testData = System.IO.File.ReadAllBytes(testPath);

                // The full server path from MapPath is sent along with the bytes read from it.
                bool result = wc.UploadFile(ptoken, ctoken, testPath, testData);

                if (result == false)
                {
                    return JsonHelper.ErrorResponse("Update Failed");
                }

                // Code 0 with one message is the success shape, and every failure path returns
                // earlier through ErrorResponse.
                response = new Response { Code = 0, Msg = new[] { "Update Successful" } };
            }
            catch (Exception ex)
            {
                // The exception's message is returned to the caller.
                return JsonHelper.ErrorResponse(ex.Message);
            }

            return JsonHelper.ResponseJson(response);
        }
        /// <summary>
        /// The return type is object because the method returns either the JObject access-denied
        /// error or the configured client, so callers must check the runtime type. Nothing here is
        /// inside a try, so decryption or parse failures propagate.
        /// </summary>
        public object GetClient(string token, string addressBook)
        {
            string url = System.Configuration.ConfigurationManager.AppSettings["WebDataURL"];
            MaxWebDataClient wc = null;


            string decrypted = EncryptionHelper.Decrypt(token, EncryptionHelper.PassPhrase);
            dynamic jsonDecrypted = JObject.Parse(decrypted);
            string webDataToken = jsonDecrypted.WebDataToken;
            string abEntryKey = jsonDecrypted.PortalUserAbEntryKey;
            int category = jsonDecrypted.PortalCategoryKey;

            if (category != 11)
            {
                return JsonHelper.ErrorResponse("Access Denied.  This method can only be accessed by Partners");
            }
            else
            {
                url = System.Configuration.ConfigurationManager.AppSettings["WebDataURL"];
                wc = new MaxWebDataClient(url);
                wc.token = webDataToken;
                return wc;

            }
        }

        /// <summary>
        /// This follows the same steps as Post but takes the token as a parameter instead of
        /// reading it from a request object.
        /// </summary>
        public JObject PostNew(string token, string addressBook, string Key)
        {
            Response response = null;
            MaxWebDataClient wc = null;
            try
            {
                string decrypted = EncryptionHelper.Decrypt(token, EncryptionHelper.PassPhrase);
                dynamic jsonDecrypted = JObject.Parse(decrypted);
                string webDataToken = jsonDecrypted.WebDataToken;
                string abEntryKey = jsonDecrypted.PortalUserAbEntryKey;
                int category = jsonDecrypted.PortalCategoryKey;

                if (category != 11)
                {
                    // only accessible by partners
                    return JsonHelper.ErrorResponse("Access Denied.  This method can only be accessed by Partners");
                }
                
                string url = System.Configuration.ConfigurationManager.AppSettings["WebDataURL"];
                wc = new MaxWebDataClient(url);
                wc.token = webDataToken;

                string ptoken = webDataToken;
                string ctoken = "RG9jdW1lbnQJMTE1OTg0ODAwOQ==";
                string testPath = System.Web.Hosting.HostingEnvironment.MapPath("~/App_Data/Uploads/warning.jpg");
                byte[] testData = System.IO.File.ReadAllBytes(testPath);

                bool result = wc.UploadFile(ptoken, ctoken, testPath, testData);

                if (result == false)
                {
                    return JsonHelper.ErrorResponse("Update Failed");
                }

                response = new Response { Code = 0, Msg = new[] { "Update Successful" } };
            }
            catch (Exception ex)
            {
                // As in Post, the exception's message goes back to the caller in the error
                // response.
                return JsonHelper.ErrorResponse(ex.Message);
            }

            return JsonHelper.ResponseJson(response);
        }


    }//End class

}//End Namespace
