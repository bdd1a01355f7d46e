using System.Configuration;
using System;
using Newtonsoft.Json.Linq;
using ObviLix;
using ObviLix.Json.Request;
using PortalAPI.Utilities;

namespace PortalAPI.Services
{
    public class CustomChildReadService
    {
        //This method is called when the api is called
        public JObject Get(string token, string addressBook, string module)
        {
            //Initialize WebDataHelper
            MaxWebDataClient maxClient = null;

            try
            {
                //Decrypt
                string decryptedToken = EncryptionHelper.Decrypt(token, EncryptionHelper.PassPhrase);
                //Convert String to JToken
                dynamic jToken = JObject.Parse(decryptedToken);

                //Retrieve var from JToken
                string webDataToken = jToken.WebDataToken;
                //Id of the user currently logged in to the portal
                string userId = jToken.PortalUserAbEntryKey;
                //Category of the user
                int category = jToken.PortalCategoryKey;

                //This method is currently set to only be accessed by Partners (category 11)
                //Access request criteria
                if (category != 11)
                {
                    //deny access
                    return JsonHelper.ErrorResponse("Access Denied.  This method can only be accessed by Partners");
                }

                //Get the WebDataURL from Web.config
                string WebDataURL = ConfigurationManager.AppSettings["WebDataURL"];
                //WebDataHelper who will be used to interact with Valraria
                maxClient = new MaxWebDataClient(WebDataURL);
                //The token received from the Login response
                maxClient.token = webDataToken;

                // Build criteria
                //name of the CC object
                string searchCustomChildName = "Partner.Session." + module; //eg. "Partner.Session.ContactEmployer"
                //Build the criteria, to search for the user's session entry of this module
                Criteria criteria = new Criteria(new SearchQuery("$AND",
                         new SearchQuery("$EQ", "Name", searchCustomChildName),
                         new SearchQuery("$EQ", "ParentKey", userId)));

                //Get the CC
                JObject getCC = new JObject(new JProperty("CustomChild",
                    new JObject(new JProperty("Criteria", JObject.FromObject(criteria)),
                        new JProperty("Scope",
                            new JObject(new JProperty("Fields",
                                new JObject(new JProperty("Description", 1)))
                            )))));

                //Submit the request
                JObject customChildResponse = maxClient.CustomChildRead(getCC, null);

                //Add fields into response's object
                customChildResponse.Add("WebDataToken", webDataToken);
                customChildResponse.Add("PortalUserAbEntryKey", userId);
                customChildResponse.Add("PortalCategoryKey", category);

                //Check for success
                if (customChildResponse.Value<int>("Code") != 0)
                {
                    //Failed
                    return JsonHelper.ErrorResponse(customChildResponse["Msg"][0].ToString());
                }

                //Return
                return customChildResponse;
            }
            catch (Exception ex)
            {
                return JsonHelper.ErrorResponse(ex.Message);
            }
        }
    }
}
