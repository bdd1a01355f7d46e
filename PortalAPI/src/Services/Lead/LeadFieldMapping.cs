/*
 * Builds a fixed lead field-mapping query as nested JObjects and sends it through the given
 * client's FieldMapping call. That call's JObject is returned unchanged.
 */
using Newtonsoft.Json.Linq;

namespace PortalAPI.Services.Lead
{
    /// <summary>
    /// Internal class with no fields or state.
    /// </summary>
    class LeadFieldMapping
    {
        /* {
           "Compatibility": 209,
           "FieldMapping": {
           "Criteria": {
           "SearchQuery": ""
        },
           "Scope": {
                   "Fields": {
                       "Key": 1,
                       "Fields": {
                           "Source": 1,
                           "Destination": 1
}}
}}} */

        public JObject Post(ObviLix.MaxWebDataClient client)
        {
            // Fresh objects are built on every call, so nothing is shared between calls.
            JObject param = new JObject();
            JObject FieldMapping = new JObject();
            JObject Criteria = new JObject();
            JObject SearchQuery = new JObject();
            JObject Scope = new JObject();
            JObject Fields = new JObject();
            JObject Fields2 = new JObject();
            Fields2.Add("Source", 1);
            Fields2.Add("Destination", 1);
            Fields.Add("Key", 1);
            Fields.Add("Fields", Fields2);
            Scope.Add("Fields", Fields);
            // SearchQuery is set to an empty JSON object, so the request sends {} for it.
            Criteria.Add("SearchQuery", SearchQuery);
            param.Add("Compatibility", 209);
            FieldMapping.Add("Criteria", Criteria);
            FieldMapping.Add("Scope", Scope);
            param.Add("FieldMapping", FieldMapping);
            // A null client throws here, after the whole tree has been built.
            return client.FieldMapping(param);
        }
    }
}
