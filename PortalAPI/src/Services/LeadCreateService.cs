/*
 * Handles a partner's lead request from a JSON body in one of two modes: it fetches lead field
 * options when a FieldOption object is present, and otherwise creates a lead from Lead.Data. The
 * Status of Lead.Data is normalised first. The encrypted Token is then decrypted into a JSON
 * object that supplies the web data token, partner key and portal category. Only category 11
 * continues, and the request is forwarded through MaxWebDataClient, where a non-zero result Code
 * becomes an error carrying the first returned message.
 */
using ObviLix;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using PortalAPI.Models.API;
using PortalAPI.Utilities;
using System;

namespace PortalAPI.Services
{
    public class LeadCreateService
	{
		public JObject Post(JObject request)
		{
			// deserialize JSON into a dictionary-like object (IDictionary<string, JToken>)
			dynamic leadSetFromPost = JsonConvert.DeserializeObject(request.ToString());
			string fromEncryptedData = leadSetFromPost.Token;
			string customerAlias = leadSetFromPost.CustomerAlias;
			
			// The mode is chosen before decryption, and in field-option mode the Status
			// normalisation below is skipped entirely.
			bool isLeadProfileOptions = false;
			if (leadSetFromPost["FieldOption"] != null)
			{
				isLeadProfileOptions = true;
			}
			else if (leadSetFromPost["Lead"]?["Data"]?["Status"] != null && leadSetFromPost["Lead"]["Data"]["Status"].HasValues)
			{
				// An array Status is collapsed to its first entry, so ["5","9"] becomes
				// {"Key":"5","Value":1} and later entries are dropped.
				JArray statusArray = leadSetFromPost["Lead"]["Data"]["Status"] as JArray;
				JObject newStatus = new JObject();
				newStatus.Add("Key", statusArray[0].ToString());
				newStatus.Add("Value", 1);

				leadSetFromPost["Lead"]["Data"].Remove("Status");
				leadSetFromPost["Lead"]["Data"].Add("Status", newStatus);
			}
			else
			{
				// Without a non-empty Status, a ProcessStageSetupKey sets Status to the plain
				// value 1; otherwise any Status token, such as an empty array, is removed.
				if (leadSetFromPost["Lead"]?["Data"]?["ProcessStageSetupKey"] != null)
				{
					leadSetFromPost["Lead"]["Data"].Remove("Status");
					leadSetFromPost["Lead"]["Data"].Add("Status", 1);
				}
				else
				{
					leadSetFromPost["Lead"]?["Data"]?.Remove("Status");
				}
			}
			
			Response response = null;
			MaxWebDataClient max_client = null;
			try
			{
				string jsonString = EncryptionHelper.Decrypt(fromEncryptedData, EncryptionHelper.PassPhrase);
				dynamic decryptedData = JObject.Parse(jsonString);
				string max_Token = decryptedData.WebDataToken;
				string partnerKey = decryptedData.PortalUserAbEntryKey;
				int portalCategory = decryptedData.PortalCategoryKey;

				// The category is read from the decrypted token rather than from the request body.
				if (portalCategory != 11)
				{
					return JsonHelper.ErrorResponse("Access Denied.  This method can only be accessed by Partners");
				}


				string webDataURL = System.Configuration.ConfigurationManager.AppSettings["WebDataURL"];
				max_client = new MaxWebDataClient(webDataURL);
				max_client.token = max_Token;
				JObject leadCreateResult;
				if (isLeadProfileOptions)
				{
					JObject fieldDataObject = JObject.Parse(JsonConvert.SerializeObject(leadSetFromPost.FieldOption));
					JObject sortedObject = new JObject();
					bool isSearch = false;
					// Each lead field keeps only its first entry, rebuilt with Key, Value and
					// DisplayValue as integers; a missing entry or non-numeric value throws and
					// ends in the generic error.
					foreach (JToken token in fieldDataObject["Scope"]["Fields"]["Lead"])
					{

						JProperty childProperty = (JProperty)token;
						JArray singleChildPropertyArray = new JArray();
						singleChildPropertyArray.Add(new JObject(
									new JProperty("Key", childProperty.Value[0]["Key"].ToObject<int>()),
									new JProperty("Value", childProperty.Value[0]["Value"].ToObject<int>()),
									new JProperty("DisplayValue", childProperty.Value[0]["DisplayValue"].ToObject<int>())));

						sortedObject.Add(childProperty.Name, singleChildPropertyArray);
					}

					// Only the presence of Options matters here, because its contents are not
					// forwarded.
					if (fieldDataObject["Options"] != null)
					{
						// The user is requesting options
						isSearch = true;
					}



					var jsonProfileOptions = new JObject(
						new JProperty("Scope",
							new JObject(
								new JProperty("Fields",
									new JObject(
										new JProperty("Lead", sortedObject)
										)))),
						new JProperty("Options",
							new JObject(
								new JProperty("Search", isSearch)
								)));
					// On success the field-options result is returned as is, without the Response
					// wrapper built below.
					leadCreateResult = max_client.LeadGetFieldOptions(jsonProfileOptions, globalization: null);
					int leadCreateResultCode = leadCreateResult.Value<int>("Code");
					if (leadCreateResultCode != 0)
					{
						return JsonHelper.ErrorResponse(leadCreateResult["Msg"][0].ToString());
					}
					return leadCreateResult;
				}
				else
				{
					JObject leadCreateData = JObject.Parse(JsonConvert.SerializeObject(leadSetFromPost.Lead.Data));
					// JObject.Add throws if the posted Data already has a PartnerKey, which leads
					// to the generic error.
					leadCreateData.Add("PartnerKey", partnerKey);
					var jsonLeadCreate = new JObject(new JProperty("Data", leadCreateData));

					leadCreateResult = max_client.LeadCreate(jsonLeadCreate, globalization: null);
					int leadCreateResultCode = leadCreateResult.Value<int>("Code");
					if (leadCreateResultCode != 0)
					{
						return JsonHelper.ErrorResponse(leadCreateResult["Msg"][0].ToString());
					}
				}

				// Only the create path reaches this point.
				var messages = new[] { "Entry created successfully"};

				response = new Response
				{
					Code = 0,
					Msg = messages,
					Data = new Data()
					{
						LeadCreate = leadCreateResult
					}
		};
			}
			catch (Exception e)
			{
				return JsonHelper.ErrorResponse("An error occurred while processing the request.");
			}
			
			return JsonHelper.ResponseJson(response);
		}
	}
}
