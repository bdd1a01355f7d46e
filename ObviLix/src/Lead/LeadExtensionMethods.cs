using ObviLix.Json;
using ObviLix.Json.Request;
using ObviLix.Lead.Create;
using ObviLix.Lead.FieldOptions.Read;
using ObviLix.Lead.Read;
using ObviLix.Lead.Update;
using ObviLix.WebDataAPI;
using Newtonsoft.Json.Linq;
using System.Linq;

namespace ObviLix.Lead
{
    /// <summary>
    /// Extension methods for Lead CRUD (Create/"Create", Read/"Read", Update/"Update", and Delete/"Delete")
    /// </summary>
    public static class LeadExtensionMethods
    {
        /// <summary>
        /// Lead data type constant.
        /// </summary>
        private const string ENTRYTYPE = "Lead";

        /// <summary>
        /// Creates a new lead in the database
        /// </summary>
        /// <param name="client">Client proxy to use</param>
        /// <param name="lead">Lead fields to be created</param>
        /// <returns>Returns the created lead</returns>
        public static Lead LeadCreate(this MaxWebDataClient client, CreatingLead lead)
        {
            // The entry type name "Lead" becomes the top-level JSON key of the request, so it must
            // match the server's entity name exactly.
            JObject response = client.Create(ENTRYTYPE, lead);
            return Lead.FromJObject(response);
        }

        /// <summary>
        /// Read lead from the database using a criteria and scope.
        /// </summary>
        /// <param name="client">Client proxy to use</param>
        /// <param name="criteria">Search Criteria (Query), to know which leads to fetch.</param>
        /// <param name="scope">
        /// Fine grained control to specify which fields to return. Returns only specified key-value pair fields.
        /// Use the method `LeadScopeFields.DefaultFields()` to create ZERO (0) arguments `LeadScope` instance. This
        /// method returns a setup with all the default properties of an `LeadScope`
        /// </param>
        /// <returns>Returns an array of leads that matches the criteria and scope</returns>
        public static ReadingLead[] LeadRead(this MaxWebDataClient client, Criteria criteria, Scope scope)
        {
            string response = client.Read(ENTRYTYPE, criteria, scope);
            // DeserializeObject throws MaxWebDataException when the reply Code is nonzero, so a
            // failed read never reaches the Data access below.
            var leadResponse = Response.DeserializeObject<LeadResponse>(response);
            // A reply with Code 0 but no Lead object would make this throw a
            // NullReferenceException; an empty result comes back as whatever array the server
            // sends.
            return leadResponse.Lead.Data;
        }

        /// <summary>
        /// Read lead from the database using a criteria and scope.
        /// </summary>
        /// <param name="client">Client proxy to use</param>
        /// <param name="criteria">Search Criteria (Query), to know which leads to fetch.</param>
        /// <returns>Returns an array of leads that matches the criteria without scopes</returns>
        public static ReadingLead[] LeadRead(this MaxWebDataClient client, Criteria criteria)
        {
            // Without an explicit scope the call asks for the DefaultFields set rather than an
            // empty Scope, which would return every field including all Udfs.
            return client.LeadRead(criteria, new LeadScope(LeadScopeFields.DefaultFields()));
        }

        /// <summary>
        /// Reads the first lead found in the database using a criteria and scope.
        /// </summary>
        /// <param name="client">Client proxy to use</param>
        /// <param name="criteria">Search Criteria (Query), to know which leads to fetch.</param>
        /// <param name="scope">
        /// Fine grained control to specify which fields to return. Returns only specified key-value pair fields.
        /// Use the method `LeadScopeFields.DefaultFields()` to create ZERO (0) arguments `LeadScope` instance.
        /// This method return a setup with all the default properties of an `LeadScope`
        /// </param>
        /// <returns>Single lead that matches the criteria and scope or null if nothing is found.</returns>
        public static ReadingLead LeadReadFirst(this MaxWebDataClient client, Criteria criteria, Scope scope)
        {
            var leads = client.LeadRead(criteria, scope);
            // The null-conditional covers a null Data array; an empty array also yields null
            // through FirstOrDefault.
            return leads?.FirstOrDefault();
        }

        /// <summary>
        /// Reads the first lead found in the database using a criteria.
        /// </summary>
        /// <param name="client">Client proxy to use</param>
        /// <param name="criteria">Search Criteria (Query), to know which leads to fetch.</param>
        /// <returns>Single lead that matches the criteria and scope or null if nothing is found.</returns>
        public static ReadingLead LeadReadFirst(this MaxWebDataClient client, Criteria criteria)
        {
            var leads = client.LeadRead(criteria);
            return leads?.FirstOrDefault();
        }

        /// <summary>
        /// Update lead that matches the the given lead key, in the database. 
        /// </summary>
        /// <param name="client">Client proxy to use</param>
        /// <param name="lead">lead key, and the fields to be updated.</param>
        /// <returns>Returns lead key and DisplayName of the update lead</returns>
        public static JObject LeadUpdate (this MaxWebDataClient client, UpdatingLead lead)
        {
            // The raw JObject reply is returned unchecked, so a nonzero Code here is not turned
            // into an exception as it is for reads.
            return client.Update(ENTRYTYPE, lead);
        }

        /// <summary>
        /// Delete a lead from the database using it's key.
        /// </summary>
        /// <param name="client">Client proxy to use</param>
        /// <param name="key">lead key</param>
        public static JObject LeadDelete (this MaxWebDataClient client, string key)
        {
            // As with update, the reply is returned as is and the caller must inspect Code and Msg
            // itself.
            return client.Delete(ENTRYTYPE, key);
        }

        /// <summary>
        /// Returns Options to be used when creating or updating lead, Warning: Other returned fields are omitted for clarity
        /// </summary>
        /// <param name="client">Client proxy to use</param>
        /// <returns>Category and DoNotSolicitBy options of a lead</returns>
        public static FieldOptions.Options LeadGetFieldOptions(this MaxWebDataClient client)
        {
            // The request body is built from the AbEntry option types but sent under the "Lead"
            // entry type; Category and DoNotSolicitBy are the only options asked for.
            var abEntry = new ObviLix.AbEntry.FieldOptions.Read.AbEntry
            {
                Options = new ObviLix.AbEntry.FieldOptions.Read.Options()
                {
                    Category = RequestKeyValue.DefaultRequestKeyValue(),
                    DoNotSolicitBy = RequestKeyValue.DefaultRequestKeyValue()
                }
            };

            var response = client.GetFieldOptions(ENTRYTYPE, abEntry);
            var leadGetFieldInfoResponse = Response.DeserializeObject<LeadFieldOptions>(response);
            // Only Category and DoNotSolicitBy are mapped; any other option the server returns is
            // dropped during deserialization.
            return leadGetFieldInfoResponse.Lead.Data;
        }

    }
}
