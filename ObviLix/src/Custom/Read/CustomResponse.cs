/*
 * Deserialized read reply. CustomRead returns its Custom.Data array once Code is zero.
 */
using Newtonsoft.Json;

namespace ObviLix.Custom.Read
{
    public class CustomResponse : ObviLix.Json.Response
    {
        [JsonProperty(PropertyName = @"Custom")]
        public CustomData Custom { get; set; }
    }
}
