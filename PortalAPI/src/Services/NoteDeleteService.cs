/*
 * Deletes a note through the WebData client for a portal user, using a key, token and entry
 * details taken from the JSON request. The encrypted token is decrypted to get the WebData token,
 * the user's entry key and a category; only category 11 goes on. The note is fetched first to get
 * its parent key. The parent is then fetched and checked before the delete is sent. Each outcome
 * is returned as a JSON object from JsonHelper, and exceptions raised inside the try block become
 * error responses.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using PortalAPI.Models.API;
using PortalAPI.Utilities;
using System;
using System.Configuration;

namespace PortalAPI.Services
{
    public class NoteDeleteService
    {
        public JObject Post(JObject request)
        {
            dynamic requestJSON = JsonConvert.DeserializeObject(request.ToString());
            string encryptedToken = requestJSON.Token;
            string customerAlias = requestJSON.CustomerAlias;
            string noteKey = requestJSON.Data.Note.Key;

            Response response = null;
            ObviLix.MaxWebDataClient maxClient = null;
            try
            {
                // The decrypted text must be JSON holding WebDataToken, PortalUserAbEntryKey and
                // PortalCategoryKey; a bad token or missing field throws and is caught below.
                string decryptedToken = EncryptionHelper.Decrypt(encryptedToken, EncryptionHelper.PassPhrase);
                dynamic decryptedTokenObj = JObject.Parse(decryptedToken);
                string webDataToken = decryptedTokenObj.WebDataToken;
                string entryKey = decryptedTokenObj.PortalUserAbEntryKey;
                int portalCategory = decryptedTokenObj.PortalCategoryKey;

                if (portalCategory.Equals(11))//only Partners can delete notes
                {
                    //Creating ObviLix client that accesses Valraria's WebData API for client requests 
                    string webDataURL = ConfigurationManager.AppSettings["WebDataURL"];
                    // The client needs the WebData token set before the lookups and the delete
                    // that follow.
                    maxClient = new ObviLix.MaxWebDataClient(webDataURL);
                    maxClient.token = webDataToken;

                    // Builds the delete body, for example key N1 gives
                    // {"Note":{"Data":{"Key":"N1"}}}.
                    JObject noteToFind = new JObject(
                                    new JProperty("Note", new JObject(
                                                    new JProperty("Data", new JObject(
                                                                    new JProperty("Key", noteKey))))));

                    // A null result is treated as a missing note; a nonzero Code returns the first
                    // Msg entry.
                    JObject notesQueryResponse = VisibilityRulesHelper.GetNote(noteKey, maxClient);
                    if (notesQueryResponse == null)
                        return JsonHelper.ErrorResponse("Note requested for delete does not exist");
                    else if ((int)notesQueryResponse["Code"] != 0)
                        return JsonHelper.ErrorResponse(notesQueryResponse["Msg"][0].ToString());
                    // Takes the parent key from the first note in the Data array; it is used both
                    // to fetch the parent and for the visibility check.
                    string parentKey = notesQueryResponse["Note"]["Data"][0]["ParentKey"].ToString();

                    // This value picks the branch below; as set here, the AbEntry branch runs.
                    string parentEntryType = "AbEntry";

                    if (parentEntryType.Equals("Opportunity"))
                    {
                        // This branch checks only that the parent Opportunity exists, with no
                        // visibility check against the user's entry key.
                        JObject oppQueryResponse = VisibilityRulesHelper.GetOpportunity(parentKey, maxClient);
                        if (oppQueryResponse == null)
                            return JsonHelper.ErrorResponse("The parent Opportunity of Note in Delete request doesnot exist. Support for other types of Parent entities will be released later");
                        else if ((int)oppQueryResponse["Code"] != 0)
                            return JsonHelper.ErrorResponse(oppQueryResponse["Msg"][0].ToString());

                        //check if the note is created by logged in PortalUser OR  the note has Public read-only access
                        if (notesQueryResponse["Note"]["Data"][0]["Creator"]["DisplayName"].ToString().Equals(ConfigurationManager.AppSettings["UID"])
                            || notesQueryResponse["Note"]["Data"][0]["SecAccess"]["Read"]["DisplayValue"].ToString().Equals("Public"))
                        {
                            // Deletion goes ahead when the note's creator DisplayName equals the
                            // configured UID or its read access DisplayValue is Public.
                            JObject noteDeleteResponse = maxClient.NoteDelete(noteToFind, null);

                            // A Code of 0 means success; any other code returns the first Msg
                            // entry.
                            if (noteDeleteResponse.Value<int>("Code") != 0)//some issue is ocurred
                                return JsonHelper.ErrorResponse(noteDeleteResponse["Msg"][0].ToString());
                            else
                                response = new Response
                                {
                                    Code = 0,
                                    Msg = new string[] { "Note deletion Successful" }
                                };
                            return JsonHelper.ResponseJson(response);
                        }
                        return JsonHelper.ErrorResponse("Delete Access Denied");
                    }
                    else if (parentEntryType.Equals("AbEntry"))
                    {
                        // The parent AbEntry must exist before its visibility is checked.
                        JObject abEntryQueryResponse = VisibilityRulesHelper.GetAbEntry(parentKey, maxClient);
                        if (abEntryQueryResponse == null)
                            return JsonHelper.ErrorResponse("The parent AbEntry of Note in Delete request doesnot exist. Support for other types of Parent entities will be released later");
                        else if ((int)abEntryQueryResponse["Code"] != 0)
                            return JsonHelper.ErrorResponse(abEntryQueryResponse["Msg"][0].ToString());

                        if (VisibilityRulesHelper.IsAbEntryAccessible(entryKey, parentKey, maxClient))
                        {
                            //check if the note is created by logged in PortalUser OR  the note has Public read-only access
                            if (notesQueryResponse["Note"]["Data"][0]["Creator"]["DisplayName"].ToString().Equals(ConfigurationManager.AppSettings["UID"])
                                || notesQueryResponse["Note"]["Data"][0]["SecAccess"]["Read"]["DisplayValue"].ToString().Equals("Public"))
                            {
                                // Same creator or Public rule as the Opportunity branch.
                                JObject noteDeleteResponse = maxClient.NoteDelete(noteToFind, null);

                                if (noteDeleteResponse.Value<int>("Code") != 0)//some issue is ocurred
                                {
                                    return JsonHelper.ErrorResponse(noteDeleteResponse["Msg"][0].ToString());
                                }
                                else
                                    response = new Response
                                    {
                                        Code = 0,
                                        Msg = new string[] { "Note deletion Successful" }
                                    };
                                return JsonHelper.ResponseJson(response);

                            }
                            // Reached when the user can see the parent entry but the note fails
                            // the creator or Public rule.
                            return JsonHelper.ErrorResponse("Delete Access Denied");
                        }
                        return JsonHelper.ErrorResponse("Delete Access Denied");
                    }

                    return JsonHelper.ErrorResponse("Unsupported entry type. For now only the AbEntry and Opportunity types are supported");
                }
                else
                {
                    // Categories other than 11 are rejected before any client is created.
                    return JsonHelper.ErrorResponse("Access Denied.  This method can only be accessed by Partners");
                }
            }
            catch (Exception ex)
            {
                // Returns the exception message as the error text.
                return JsonHelper.ErrorResponse(ex.Message);
            }
        }
    }
}
