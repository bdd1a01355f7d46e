using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using PortalAPI.Models.API;

namespace PortalAPI.Utilities
{
    /// <summary>
    /// Builds the JSON replies of the portal services.
    /// </summary>
    public static class JsonHelper
    {
        private static readonly JsonSerializer Serializer = JsonSerializer.Create(new JsonSerializerSettings
        {
            NullValueHandling = NullValueHandling.Ignore
        });

        /// <summary>
        /// {"Code":-1,"Msg":[message]}
        /// </summary>
        public static JObject ErrorResponse(string message)
        {
            return new JObject(
                new JProperty("Code", -1),
                new JProperty("Msg", new JArray(message)));
        }

        /// <summary>
        /// The Response envelope (or a subclass) as a JObject. Unset members are left out, so
        /// Data holds only the result the service filled; byte arrays stay bytes.
        /// </summary>
        public static JObject ResponseJson(Response m)
        {
            if (m == null)
            {
                return ErrorResponse("No response was produced");
            }
            return JObject.FromObject(m, Serializer);
        }
    }
}
