using Newtonsoft.Json;

namespace ObviLix.User.Request
{
    /// <summary>
    /// Scope flags of a user's Role; left null, the role is not requested.
    /// </summary>
    [JsonObject]
    public class RequestRole
    {
    }
}
