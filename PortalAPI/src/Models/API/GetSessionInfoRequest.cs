/*
 * Session-info request that bundles a Token, a User, an AddressBook and a Category name string.
 */
using ObviLix.Json;

namespace PortalAPI.Models.API
{
    public class GetSessionInfoRequest : Request
    {
        public string Token { get; set; }

        public User User { get; set; }

        public AddressBook AddressBook { get; set; }

        public string Category { get; set; }
    }
}
