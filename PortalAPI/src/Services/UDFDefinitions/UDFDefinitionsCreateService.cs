using System.Web;
using ObviLix;
using ObviLix.Json;
using Newtonsoft.Json.Linq;

using PortalConfig;
using PortalAPI.Models.API;
using Newtonsoft.Json;

namespace PortalAPI.Services.UDFDefinitions
{
    /// <summary>
    /// Placeholder service for creating custom field definitions; Post ignores the request and
    /// always returns null, so callers must handle a null result.
    /// </summary>
    public class UDFDefinitionsCreateService
    {
        public JObject Post(JObject request)
        {
            return null;
        }
    }
}
