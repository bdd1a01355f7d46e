using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using ObviLix;
using PortalAPI.Utilities;
using System.Configuration;

namespace PortalAPI.Services
{
    public class NoteUpdateService
    {
        public JObject Post(JObject request)
        {
            var bodyObject = JsonConvert.DeserializeObject<dynamic>(request.ToString());
            string encryptedToken = bodyObject.Token;
            string customerAlias = bodyObject.CustomerAlias;
            JObject note = JObject.Parse(JsonConvert.SerializeObject(bodyObject.Note));
            MaxWebDataClient maxApi = null;

            try
            {
                //decrypt token and load it into json to parse the values
                string decryptToken = EncryptionHelper.Decrypt(encryptedToken, EncryptionHelper.PassPhrase);
                dynamic tokenPackage = JObject.Parse(decryptToken);
                string webDataToken = tokenPackage.WebDataToken;
                string portalUserAbEntryKey = tokenPackage.PortalUserAbEntryKey;
                int portalCategoryKey = tokenPackage.PortalCategoryKey;

                //only partners can update notes, all others will be denied
                if (portalCategoryKey != 11)
                {
                    return JsonHelper.ErrorResponse("Access Denied.  This method can only be accessed by Partners");
                }

                string webDataUrl = ConfigurationManager.AppSettings["WebDataURL"];
                maxApi = new MaxWebDataClient(webDataUrl);
                maxApi.token = webDataToken;


                JObject Update = new JObject(
                    new JProperty("Note", note));

                string noteKey = request["Note"]["Data"]["Key"].ToString();
                JObject checkNote = VisibilityRulesHelper.GetNote(noteKey, maxApi);
                
                //return error 
                if(checkNote == null)
                    return JsonHelper.ErrorResponse("Note requested for update does not exist");
                // A non-zero Code means the lookup itself failed; its first message is passed back
                // to the caller as the error text.
                if ((int)checkNote["Code"] != 0)
                    return JsonHelper.ErrorResponse(checkNote["Msg"][0]["Message"].ToString());


                //for UPDATE's only, get the parent key from the existing note not the incoming object
                string ParentKey = checkNote["Note"]["Data"][0]["ParentKey"].ToString();
                string ParentKeyBase64 = ParentKey;
                string ParentKeyDecrypted = EncryptionHelper.Base64Decode(ParentKeyBase64);

                // The parent key is passed still in its Base64 form; the decoded copy above is not
                // used by this call.
                return VisibilityRulesHelper.NoteServices(request, maxApi, Update, ParentKeyBase64, "Update", checkNote);
            }
            catch (Exception e)
            {
                // Any failure, including a bad token or a missing Note.Data.Key, returns the
                // exception's message as the error.
                return JsonHelper.ErrorResponse(e.Message);
            }
        }
    }
}
