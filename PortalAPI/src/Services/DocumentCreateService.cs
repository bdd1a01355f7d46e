/*
 * Handles a document-create request by decrypting the caller's token, creating a document under a
 * parent AbEntry through MaxWebDataClient, and then uploading a file to that new document. The
 * decrypted token supplies the WebData token, the caller's AbEntry key and a category, and only
 * category 11 passes. The parent key is read from the request and checked twice before anything is
 * created: the parent must exist with Code 0, and VisibilityRulesHelper must report it accessible
 * to the caller. The upload runs only after a successful create, because it needs the key the
 * create call returns. Any exception is turned into an error response carrying its message.
 */
using System;
using System.Configuration;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using PortalAPI.Models.API;
using PortalAPI.Utilities;
using ObviLix;
using ObviLix.Document;

namespace PortalAPI.Services
{
    public class DocumentCreateService
    {
        public JObject Post(JObject request)
        {
            // The incoming JObject is round-tripped through a string into a dynamic object, so its
            // fields can be read by name without a model class.
            dynamic req = JsonConvert.DeserializeObject(request.ToString());
            string Token = req.Token;
            string CustomerAlias = req.CustomerAlias;

            Response response = null;
            MaxWebDataClient MaxClient = null;

            try
            {   
                // Token must decrypt to a JSON string holding WebDataToken, PortalUserAbEntryKey
                // and PortalCategoryKey. A bad token or bad JSON throws and ends in the catch
                // below.
                string decrypted = EncryptionHelper.Decrypt(Token, EncryptionHelper.PassPhrase);
                dynamic decrypted_req = JObject.Parse(decrypted);
                string MaxToken = decrypted_req.WebDataToken;
                string myUserId = decrypted_req.PortalUserAbEntryKey;
                // Converting the dynamic value to int throws if PortalCategoryKey is missing or
                // not numeric, and that error is reported through the catch.
                int myCategory = decrypted_req.PortalCategoryKey;

                //Check if the user making the request is a partner or not. 
                if (myCategory != 11)
                {
                    return JsonHelper.ErrorResponse("Access Denied.  This method can only be accessed by Partners");
                }

                // A new client is built for each request from the WebDataURL app setting, and it
                // carries the caller's WebData token for the calls below.
                string WebDataURL = ConfigurationManager.AppSettings["WebDataURL"];
                MaxClient = new MaxWebDataClient(WebDataURL);
                MaxClient.token = MaxToken;

                // Document is re-serialized into a fresh JObject and wrapped under a "Document"
                // property, which is the shape DocumentCreate receives. ParentKey comes out null
                // if Document.Data.ParentKey is absent.
                JObject DocumentCreate = JObject.Parse(JsonConvert.SerializeObject(req.Document));
                JObject _Document = new JObject(new JProperty("Document", DocumentCreate));
                //check Visibility for Document create
                string ParentKey = (string)_Document.SelectToken("Document.Data.ParentKey");
                
                // A null result means no parent entry was found. Otherwise the result's Code is
                // checked, and its first Msg is returned when Code is nonzero.
                JObject ParentAbEntry = VisibilityRulesHelper.GetAbEntry(ParentKey, MaxClient);

                if (ParentAbEntry == null)
                {
                    return JsonHelper.ErrorResponse("The parent AbEntry of Document in Create request doesnot exist");
                }
                if ((int)ParentAbEntry["Code"] != 0)
                {
                    return JsonHelper.ErrorResponse(ParentAbEntry["Msg"][0].ToString());
                } 
                if (ParentAbEntry.Value<int>("Code") == 0)
                {
                    // Visibility is checked for the caller's own AbEntry key against the parent,
                    // so a caller cannot create documents under entries they cannot see.
                    if (VisibilityRulesHelper.IsAbEntryAccessible(myUserId, ParentKey, MaxClient))
                    {
                        JObject documentCreateResponse = MaxClient.DocumentCreate(_Document, null);
                        if (documentCreateResponse.Value<int>("Code") != 0)
                        {
                            return JsonHelper.ErrorResponse("Document Create unsuccessful, Incorrect Create request format");
                        }

                        // The key of the newly created document is taken from Document.Data.Key in
                        // the create response, and the upload is attached to it.
                        string documentKey = documentCreateResponse["Document"]["Data"]["Key"].ToString();
                        string sourceFilePath = request["Document"]["FilePath"].ToString();
                        // FilePath names a file in the uploads folder; only its file name is used, so the
                        // file read stays inside that folder.
                        string destinationFilePath = System.IO.Path.Combine(System.Web.Hosting.HostingEnvironment.MapPath("~/App_Data/Uploads/Document"), System.IO.Path.GetFileName(sourceFilePath));
                        // ReadAllBytes throws if the named file is not in the uploads folder, and
                        // the exception message becomes the error response.
                        byte[] fileByteArray = System.IO.File.ReadAllBytes(destinationFilePath);
                        bool fileUpload = DocumentExtensionMethods.UploadFile(MaxClient, MaxToken, documentKey, destinationFilePath, fileByteArray);

                        if (!fileUpload)
                        {
                            return JsonHelper.ErrorResponse("Document Upload Failed");
                        }
                        string[] Msg = new string[] { "Document created successfully" };
                        // On success the raw create response is returned under
                        // Data.DocumentCreate, alongside Code 0 and a single message.
                        response = new Response
                        {
                            Code = 0,
                            Msg = Msg,
                            Data = new Data
                            {
                                DocumentCreate = documentCreateResponse
                            }
                        };
                        return JsonHelper.ResponseJson(response);
                    }
                    return JsonHelper.ErrorResponse("Access for Note Create denied");
                }
                return JsonHelper.ErrorResponse("Unsupported entry type. For now only the AbEntry types are supported");
            }
            catch (Exception e)
            {
                return JsonHelper.ErrorResponse(e.Message);
            }
        }
    }
}
