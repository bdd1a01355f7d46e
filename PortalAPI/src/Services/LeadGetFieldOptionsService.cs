/*
 * Answers a request for lead field options. It decrypts the caller's token, rejects any category
 * key other than 11, and forwards the request's Lead object to the web data service's
 * Lead/GetFieldOptions operation. The service's reply is wrapped in a Response, and every failure
 * path returns a JsonHelper.ErrorResponse instead.
 */
using System;
using System.Configuration;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using PortalAPI.Utilities;
using PortalAPI.Models.API;
using ObviLix;

namespace PortalAPI.Services
{
    public class LeadGetFieldOptionsService
    {
        public JObject Post(JObject request)
        {
            dynamic dynReq = JsonConvert.DeserializeObject<dynamic>(request.ToString());
            string token = dynReq.Token;
            string customerAlias = dynReq.CustomerAlias;
            JObject lead = JObject.Parse(JsonConvert.SerializeObject(dynReq.Lead));

            Response resp = null;

            MaxWebDataClient mxClient = null;

            try
            {
                // The token decrypts to a JSON object holding the web data token, the user's entry
                // key and the category key. A token that fails to decrypt or parse throws and is
                // caught below.
                string decrypted = EncryptionHelper.Decrypt(token, EncryptionHelper.PassPhrase);
                dynamic json = JObject.Parse(decrypted);

                string webDataToken = json.WebDataToken;
                string abEntryKey = json.PortalUserAbEntryKey;
                int categoryKey = json.PortalCategoryKey;

                if (categoryKey != 11)
                {
                    return JsonHelper.ErrorResponse("Access Denied.  This method can only be accessed by Partners");
                }

                string webDataURL = ConfigurationManager.AppSettings["WebDataURL"];
                mxClient = new MaxWebDataClient(webDataURL);
                mxClient.token = webDataToken;

                string data = JsonConvert.SerializeObject(new JObject(new JProperty("Lead", dynReq.Lead)));
                // Dropping the first and last characters strips the outer braces, so
                // {"Lead":{...}} becomes "Lead":{...}.
                data = data.Substring(1, (data.Length - 2));
                var webDataResult = mxClient.CRUDResponseText(data, "Lead", "GetFieldOptions", MaxWebDataClient.CurrentUserGlobalization());
                
                JObject jsonResult = JsonConvert.DeserializeObject<JObject>(webDataResult);
                // A nonzero Code signals a service-side failure, and only the first Msg entry is
                // returned to the caller.
                if (jsonResult.Value<int>("Code") != 0)
                {
                    return JsonHelper.ErrorResponse(jsonResult["Msg"][0].ToString());
                }

                resp = new Response()
                {
                    Code = 0,
                    Data = new Data()
                    {
                        LeadGetFieldOptions = jsonResult
                    }
                };
            }
            catch (Exception excp)
            {
                // The full exception text, including the stack trace, goes back in the error
                // response.
                return JsonHelper.ErrorResponse(excp.ToString());
            }

            return JsonHelper.ResponseJson(resp);
        }
    }
}
