using Newtonsoft.Json;

namespace ObviLix.User.Read
{
    /// <summary>
    /// A user as the service returns it in Creator, ModifyBy and user reads.
    /// </summary>
    [JsonObject]
    public class User
    {
        public UserKey Key { get; set; }
        public string DisplayName { get; set; }
    }

    [JsonObject]
    public class UserKey
    {
        public string UID { get; set; }
        public string Value { get; set; }
    }
}
