/*
 * Deletes a case for a portal user only after checking that the user may see it. The token is
 * decrypted and the category key checked as in the other services, and the case key is read from
 * Case.Data.Key. The case is then fetched and tested against the entries related to the user. Only
 * then is the request's Case object sent to the delete call. Success returns the fixed message
 * Deletion Successful, and every failure returns an error response.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using PortalAPI.Utilities;
using PortalAPI.Models.API;
using System.Configuration;
using ObviLix;

namespace PortalAPI.Services
{
  public class CaseDeleteService
  {
    public JObject Post(JObject request)
    {
      dynamic data = JsonConvert.DeserializeObject(request.ToString());
      string tokenEncrypted = data.Token;
      string customerAlias = data.CustomerAlias;

      Response res = null;
      MaxWebDataClient client = null;

      try
      {
        string decryptedToken = EncryptionHelper.Decrypt(tokenEncrypted, EncryptionHelper.PassPhrase);
        dynamic decryptedValues = JObject.Parse(decryptedToken);
        string webDataToken = decryptedValues.WebDataToken;
        string portalUserKey = decryptedValues.PortalUserAbEntryKey;
        int portalCategoryKey = decryptedValues.PortalCategoryKey;
        if (portalCategoryKey != 11)
        {
          return JsonHelper.ErrorResponse("Access Denied.  This method can only be accessed by Partners");
        }

        string url = ConfigurationManager.AppSettings["WebDataURL"];
        client = new MaxWebDataClient(url);
        client.token = webDataToken;

        string caseKey = data.Case.Data.Key;
        // As for an update, only a case whose account or contact the partner may see can be deleted.
        JObject existingCase = VisibilityRulesHelper.GetCase(caseKey, client);
        // A negative Code from the lookup is passed on with the Message text of its first message;
        // a null result, handled next, is refused in the same way as a case out of view.
        if (existingCase != null && (int)existingCase["Code"] < 0)
        {
          return JsonHelper.ErrorResponse(existingCase["Msg"][0]["Message"].ToString());
        }
        if (existingCase == null
          || !VisibilityRulesHelper.IsRecordAccessible(VisibilityRulesHelper.GetRelatedAndValidatedAbEntriesKey(portalUserKey, null, client), existingCase["Case"]["Data"][0], client))
        {
          return JsonHelper.ErrorResponse("Access denied");
        }
        // The whole Case object from the body, not just its key, is wrapped under Case for the
        // delete call.
        JObject caseJson = JObject.Parse(JsonConvert.SerializeObject(data.Case));
        JObject reqJson = new JObject(new JProperty("Case", caseJson));

        // Call the Max API
        JObject resJson = client.CaseDelete(reqJson, null);
        if (resJson.Value<int>("Code") != 0)
        {
          return JsonHelper.ErrorResponse(resJson["Msg"][0].ToString());
        }

        // Convert Max JSON response into API Response Envelope
        string[] resMsg = { "Deletion Successful" };
        res = new CaseDeleteResponse { Code = 0, Msg = resMsg };
      }
      catch (Exception e)
      {
        return JsonHelper.ErrorResponse(e.Message);
      }
      return JsonHelper.ResponseJson(res);
    }
  }
}
