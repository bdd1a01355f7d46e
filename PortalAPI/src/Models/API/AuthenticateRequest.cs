/*
 * Login request that carries four strings: Database, Category, UID and Password. None of them is
 * checked here.
 */
namespace PortalAPI.Models.API
{
    public class AuthenticateRequest : Request
    {
        public string Database { get; set; }

        public string Category { get; set; }

        public string UID { get; set; }

        public string Password { get; set; }
    }
}
