/*
 * Checks whether the WebData token inside the caller's encrypted portal token is still valid. The
 * portal token is decrypted to get the WebData token and a category, and callers whose category is
 * not 11 are rejected. MaxWebDataClient.TokenValid is then asked about the token. A zero Code
 * returns that result under Data.TokenValid, a nonzero Code returns the service's first message as
 * an error, and any exception becomes an error with its message.
 */
using System;
using System.Configuration;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using PortalAPI.Models.API;
using PortalAPI.Utilities;
using ObviLix;

namespace PortalAPI.Services
{
    public class TokenValidService
    {
        public JObject Post(JObject request)
        {
            dynamic req = JsonConvert.DeserializeObject(request.ToString());
            string Token = req.Token;
            string CustomerAlias = req.CustomerAlias;

            Response response = null;
            MaxWebDataClient MaxClient = null;

            try
            {   
                string decrypted = EncryptionHelper.Decrypt(Token, EncryptionHelper.PassPhrase);
                dynamic decrypted_req = JObject.Parse(decrypted);
                string MaxToken = decrypted_req.WebDataToken;
                string myUserId = decrypted_req.PortalUserAbEntryKey;
                int myCategory = decrypted_req.PortalCategoryKey;

                //Check if the user making the request is a partner or not. 
                if (myCategory != 11)
                {
                    return JsonHelper.ErrorResponse("Access Denied.  This method can only be accessed by Partners");
                }

                string WebDataURL = ConfigurationManager.AppSettings["WebDataURL"];
                MaxClient = new MaxWebDataClient(WebDataURL);
                MaxClient.token = MaxToken;
                
                // The WebData token is both set on the client and sent in the body as a serialized
                // {"Token": ...} object, so the token being checked is the caller's own.
                var validToken = MaxClient.TokenValid(new JObject(new JProperty("Token", MaxToken)).ToString(), null);
                
                if (validToken.Value<int>("Code") != 0)
                {
                    //Token validation failed.  
                    return JsonHelper.ErrorResponse(validToken["Msg"][0].ToString());
                }
                else
                {
                    response = new Response
                    {
                        Data = new Data
                        {
                            TokenValid = validToken
                        }
                    };
                }
                
            }
            catch (Exception e)
            {
                return JsonHelper.ErrorResponse(e.Message);
            }

            // This line is reached only on the success path, because every other branch returns
            // earlier. Only Data is set on the response.
            return JsonHelper.ResponseJson(response);
        }
    }
}
