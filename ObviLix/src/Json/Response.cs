using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace ObviLix.Json
{
    /// <summary>
    /// A base class for handling (de)serialization of Responses from the server and determining some basic error handling.
    /// This class verifies any response from the server before returning it, to the caller.
    /// </summary>
    [JsonObject]
    public class Response
    {
        /// <summary>
        /// Code is specific to Valraria Web Data and can be used to determine if the request was successful, and if not 
        /// give an indication of errors in the request. Mostly informative.
        /// </summary>
        [JsonProperty(PropertyName = "Code")]
        public int Code { get; set; }

        /// <summary>
        /// If Code != 0 then Msg will normally contain an explanation of the 
        /// problem. It is an array though, because it possible that more than one error has occured but it's rare.
        /// </summary>
        [JsonProperty(PropertyName = "Msg")]
        public string[] Msg { get; set; }

        /// <summary>
        /// Deserializes the given object into a given type using Newtonsoft.Json
        /// </summary>
        public static T DeserializeObject<T>(string responseText) where T : Response
        {
            // A null or empty reply makes response null, and the Code check below then throws
            // NullReferenceException.
            T response = JsonConvert.DeserializeObject<T>(responseText);

            // Code 0 means success; any other value is treated as failure.
            if (response.Code != 0)
            {
                // Only the first message goes into the exception; with a null or empty Msg array
                // the code is given instead.
                throw new MaxWebDataException(response.Msg != null && response.Msg.Length > 0 ? response.Msg[0] : "Code " + response.Code);
            }

            return response;
        }

        /// <summary>
        /// Holds every reply property not declared on the subtype, so unmapped data stays
        /// reachable.
        /// </summary>
        [JsonExtensionData]
        public Dictionary<string, JToken> Result = new Dictionary<string, JToken>();
    }
}
