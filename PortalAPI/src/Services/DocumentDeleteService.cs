using System;
using System.Configuration;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using PortalAPI.Models.API;
using PortalAPI.Utilities;
using ObviLix;

namespace PortalAPI.Services
{
    public class DocumentDeleteService
    {

        public JObject Post(JObject request)
        {
            // convert JObject request parameter to dynamic type with the use of JsonConvert from Newtonsoft.Json library
            dynamic requestObject = JsonConvert.DeserializeObject<dynamic>(request.ToString());

            // retrieve provided details in request
            string encryptedMessage = requestObject.Token;
            string customerAlias = requestObject.CustomerAlias;
            string documentKey = requestObject.Key;

            Response response;
            MaxWebDataClient maxWebDataHelper = null;

            try
            {
                // decrypt the encyrpted message with encryption key as passphrase, convert into JObject type (which can be used to directly make Webdata requests), and convert into dynamic type 
                string credentialsJson = EncryptionHelper.Decrypt(encryptedMessage, EncryptionHelper.PassPhrase);
                dynamic credentials = JObject.Parse(credentialsJson);

                // get Webdata token, PortalUser key and PortalCategory key from client credentials
                string valrariaToken = credentials.WebDataToken;
                string PortalUserkey = credentials.PortalUserAbEntryKey;
                int PortalUserCategoryKey = credentials.PortalCategoryKey;

                if (PortalUserCategoryKey != 11)
                {
                    return JsonHelper.ErrorResponse("Access Denied.  This method can only be accessed by Partners");
                }

                
                // create WebDataClient object using url (for department within valraria company) and token from client credentials
                string webDataUrl = ConfigurationManager.AppSettings["WebDataURL"];
                maxWebDataHelper = new MaxWebDataClient(webDataUrl);
                maxWebDataHelper.token = valrariaToken;

               
                // statement for requests          
                // Document info request {"Document":{"Data":{"Key":"F00000283FF5CB"}}}
                // AbEntry info request {"AbEntry":{"Data":{"Key":"F0000001744BED","Fields":"*"}}}
                JObject DocumentInfoRequest = new JObject(new JProperty("Document", new JObject(new JProperty("Data", new JObject(new JProperty("Key", documentKey))))));


                // get Document info request response
                JObject documentResponse = VisibilityRulesHelper.GetDocument(documentKey.ToString(), maxWebDataHelper);
                if (documentResponse == null)
                {
                    return JsonHelper.ErrorResponse("The Document in the DELETE request doesnot exist");
                }

                if ((int)documentResponse["Code"] != 0)
                {
                    return JsonHelper.ErrorResponse(documentResponse["Msg"][0].ToString());
                }
               
                // get parent Key for the Document in the request
                string parentKey = documentResponse["Document"]["Data"][0]["ParentKey"].ToString();

                // get Parent Abentry info response. The parent abentry info is required to check whether the user has access to delete the document
                JObject ParentAbEntryInfoResponse = VisibilityRulesHelper.GetAbEntry(parentKey, maxWebDataHelper);
                if (ParentAbEntryInfoResponse == null) {
                    return JsonHelper.ErrorResponse("The parent AbEntry of Document in Delete request doesnot exist");
                }

                if ((int)ParentAbEntryInfoResponse["Code"] != 0)
                {
                    return JsonHelper.ErrorResponse(ParentAbEntryInfoResponse["Msg"][0].ToString());
                }

                // if the parent info request of the document is succesful
                if (ParentAbEntryInfoResponse.Value<int>("Code") == 0)
                {

                    // Delete  can only occur on documents of AbEntries to which the user has access - so perform visibilty check. the Document's owner or Public entries can be deleted by all users
                    if (VisibilityRulesHelper.IsAbEntryAccessible(PortalUserkey, parentKey, maxWebDataHelper))
                    {
                       
                        // Further Delete can only occur for Documents of AbEntries that are Owned by the user or Public visiblity . So check if the user belongs to the users in the configuration
                        if (documentResponse["Document"]["Data"][0]["Creator"]["DisplayName"].ToString().Equals(ConfigurationManager.AppSettings["UID"]) || documentResponse["Document"]["Data"][0]["SecAccess"]["Read"]["DisplayValue"].ToString().Equals("Public"))
                        {

                            JObject deleteResponse = maxWebDataHelper.DocumentDelete(DocumentInfoRequest, null);

                            if (deleteResponse.Value<int>("Code") != 0)
                            {
                                return JsonHelper.ErrorResponse(deleteResponse["Msg"][0].ToString());
                            }
                            response = new Response
                            {
                                Code = 0,
                                Msg = new string[] { "Document deletion Successful" }


                            };

                            return JsonHelper.ResponseJson(response);

                        }
                        else
                        {

                            return JsonHelper.ErrorResponse("Delete Access Denied");
                        }

                    }
                    else
                    {
                        return JsonHelper.ErrorResponse("Delete Access Denied");
                    }
                }
                else
                {
                    return JsonHelper.ErrorResponse("Unsupported entry type. For now only the AbEntry types are supported");
                }
            }
            catch (Exception e)
            {
                return JsonHelper.ErrorResponse(e.Message);

            }


        }


    }




}
