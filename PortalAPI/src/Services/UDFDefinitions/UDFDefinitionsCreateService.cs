/*
 * Post ignores its request and returns null for every input.
 */
using Newtonsoft.Json.Linq;

namespace PortalAPI.Services.UDFDefinitions
{
    public class UDFDefinitionsCreateService
    {
        public JObject Post(JObject request)
        {
            return null;
        }
    }
}
