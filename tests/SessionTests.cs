/*
 * Checks the session jobs of the running program by posting JSON through the shared PortalFixture.
 * Login posts straight to Authenticate with a database, user, password and category. Call parses a
 * JSON body, adds a token and posts it to the named job. AssertError expects Code -1 and a first
 * message containing the given text. Most tokens come from portal.Login, which logs in afresh on
 * each call.
 */
using System.Linq;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Tests
{
    // Session jobs through the running program: Authenticate, GetSessionInfo, TokenValid, ResetPassword, SchemaRead.
    [Collection("Portal")]
    public class SessionTests
    {
        private readonly PortalFixture portal;

        public SessionTests(PortalFixture portal)
        {
            this.portal = portal;
        }

        /// <summary>
        /// Authenticate is the one job here that is posted without a token.
        /// </summary>
        private JObject Login(string database, string uid, string password, string category)
        {
            return portal.Post("Authenticate", new JObject { { "Database", database }, { "UID", uid }, { "Password", password }, { "Category", category } });
        }

        /// <summary>
        /// The json text may use single quotes, which JObject.Parse accepts. The default empty
        /// object still gets the token added.
        /// </summary>
        private JObject Call(string name, string token, string json = "{}")
        {
            JObject body = JObject.Parse(json);
            body["Token"] = token;
            return portal.Post(name, body);
        }

        private static void AssertError(JObject reply, string text)
        {
            Assert.True((int)reply["Code"] == -1, reply.ToString());
            // A containment check is used because a message may carry more text around the
            // expected words.
            Assert.Contains(text, (string)reply["Msg"][0]);
        }

        [Fact]
        public void AuthenticateGivesATokenAndRefusesAWrongPasswordOrDatabase()
        {
            JObject reply = Login(PortalFixture.Database, PortalFixture.Anna, PortalFixture.AnnaPassword, "Partner");
            Assert.Equal(0, (int)reply["Code"]);
            Assert.False(string.IsNullOrEmpty((string)reply["Data"]["Token"]));
            AssertError(Login(PortalFixture.Database, PortalFixture.Anna, "Wrong#1", "Partner"), "Login failed");
            // An unknown database fails with the same message as a wrong password.
            AssertError(Login("NoSuchDatabase", PortalFixture.Anna, PortalFixture.AnnaPassword, "Partner"), "Login failed");
        }

        [Fact]
        public void AuthenticateRefusesAnUnregisteredPartnerAndACategoryTheEntryLacks()
        {
            AssertError(Login(PortalFixture.Database, "carl@northwind.example", "Partner#1", "Partner"), "Login failed");
            // A partner's valid credentials fail when the login asks for the Customer category.
            AssertError(Login(PortalFixture.Database, PortalFixture.Anna, PortalFixture.AnnaPassword, "Customer"), "Login failed");

            // Password is left out of the body entirely.
            JObject reply = portal.Post("Authenticate", new JObject { { "Database", PortalFixture.Database }, { "UID", PortalFixture.Anna }, { "Category", "Partner" } });
            AssertError(reply, "Object reference");
            // The failure text reports a null reference but must not name the service namespace,
            // so internal type paths stay out of Msg.
            Assert.DoesNotContain("PortalAPI.Services", (string)reply["Msg"][0]);
        }

        [Fact]
        public void GetSessionInfoGivesTheAddressBookAndThePartner()
        {
            // Data is read with as, so a missing object fails the NotNull check instead of
            // throwing a cast error.
            JObject data = Call("GetSessionInfo", portal.Login(), "{'GetSessionInfo':{}}")["Data"] as JObject;
            Assert.NotNull(data);
            Assert.Equal("PartnerPortal", (string)data["AddressBook"]["Database"]);
            Assert.Equal("Partner Portal", (string)data["AddressBook"]["DisplayValue"]);
            Assert.Equal("Q29udGFjdAkyMDAx", (string)data["User"]["Key"]);
            Assert.Equal("Anna Berg", (string)data["User"]["DisplayName"]);
            // Key 11 is the Partner category as seeded.
            Assert.Equal(11, (int)data["PortalCategory"]["Key"]);
            Assert.Equal("Partner", (string)data["PortalCategory"]["DisplayName"]);

            // Naming the Category explicitly is accepted as well.
            JObject reply = Call("GetSessionInfo", portal.Login(), "{'GetSessionInfo':{'Category':'Partner'}}");
            Assert.True((int)reply["Code"] == 0, reply.ToString());
        }

        [Fact]
        public void TokenValidAcceptsThePartnersToken()
        {
            JObject reply = Call("TokenValid", portal.Login());
            Assert.Equal(0, (int)reply["Code"]);
            Assert.Equal(0, (int)reply["Data"]["TokenValid"]["Code"]);
        }

        [Fact]
        public void ResetPasswordAcceptsThePartnersToken()
        {
            JObject reply = Call("ResetPassword", portal.Login());
            Assert.Equal(0, (int)reply["Code"]);
            // ResetPassword answers under the TokenValid name, which the test checks as it stands.
            Assert.Equal(0, (int)reply["Data"]["TokenValid"]["Code"]);
        }

        [Fact]
        public void ACustomersTokenIsRefused()
        {
            JObject login = Login(PortalFixture.Database, "lena@litware.example", "Customer#1", "Customer");
            // The customer's own login succeeds. Only its use of the token on these jobs is
            // refused.
            Assert.True((int)login["Code"] == 0, login.ToString());
            string token = (string)login["Data"]["Token"];
            AssertError(Call("TokenValid", token), "Access Denied");
            AssertError(Call("ResetPassword", token), "Access Denied");
        }

        [Fact]
        public void SchemaReadGivesTheEntriesTheCriteriaSelect()
        {
            JObject reply = Call("SchemaRead", portal.Login(),
                "{'Request':{'Schema':{'Criteria':{'SearchQuery':{'$EQ':{'AppliesTo':'Lead'}}},'Scope':{'Fields':{'Key':1,'Name':1}}}}}");
            // The criteria $EQ on AppliesTo Lead selects schema entries, and the names must arrive
            // in exactly this order.
            Assert.True((int)reply["Code"] == 0, reply.ToString());
            var names = reply["Data"]["SchemaRead"]["Schema"]["Data"].Select(s => (string)s["Name"]).ToList();
            Assert.Equal(new[] { "LEAD_BUDGET", "LEAD_REGION" }, names);
        }
    }
}
