/*
 * Builds a read scope from integer flags, one per Custom field, serialized under the JSON names
 * set by the attributes. DefaultScope sets every flag to 1, including the key's ID and Value, and
 * wraps the result as a JObject under a Fields property.
 */
using ObviLix.Json.Request;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace ObviLix.Custom.Read
{
    public class CustomRequest
    {
        [JsonProperty(PropertyName = @"Key")]
        public RequestKey Key { get; set; }
        
        [JsonProperty(PropertyName = @"ApplicationId")]
        public int ApplicationId { get; set; }

        [JsonProperty(PropertyName = @"Name")]
        public int Name { get; set; }

        [JsonProperty(PropertyName = @"Description")]
        public int Description { get; set; }
        
        [JsonProperty(PropertyName = @"LastModifyDate")]
        public int LastModifyDate { get; set; }

        [JsonProperty(PropertyName = @"Text1")]
        public int Text1 { get; set; }

        [JsonProperty(PropertyName = @"Text2")]
        public int Text2 { get; set; }

        [JsonProperty(PropertyName = @"Text3")]
        public int Text3 { get; set; }
        
        public static JObject DefaultScope()
        {
            JObject scope = new JObject();
            CustomRequest scopeFields = new CustomRequest();
            scopeFields.Key = new RequestKey
            {
                ID = 1,
                Value = 1
            };
            scopeFields.ApplicationId = 1;
            scopeFields.Name = 1;
            scopeFields.Description = 1;
            scopeFields.LastModifyDate = 1;
            scopeFields.Text1 = 1;
            scopeFields.Text2 = 1;
            scopeFields.Text3 = 1;
            // Gives {"Fields": {"Key": {...}, "ApplicationId": 1, ...}}. JObject.FromObject writes
            // an unset int as 0 rather than leaving it out, so each flag here is given a value.
            // This set has LastModifyDate but no Text4.
            scope.Add("Fields", JObject.FromObject(scopeFields));
            return scope;
        }
    }
}
