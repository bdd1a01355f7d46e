/*
 * Drives the Custom and CustomChild services of the running portal over HTTP through the shared
 * PortalFixture, and checks both what they store and what they refuse. Small helpers build the
 * request envelopes: Send wraps a Data object under Custom, Read sends a SearchQuery and returns
 * the record array, and Create and ReadKey sit on top of those two. The tests rely on records
 * already seeded in the portal, named by the key constants, and they add their own records under
 * unique names. Every refusal is checked through AssertRefused: code -1 and an expected phrase in
 * the first message.
 */
using System;
using System.Linq;
using Newtonsoft.Json.Linq;
using PortalAPI.Utilities;
using Xunit;

namespace Tests
{
    // Custom and CustomChild jobs through the running program (/api/Custom*).
    [Collection("Portal")]
    public class CustomTests
    {
        /// <summary>
        /// Keys of seeded records that the tests expect to find. Dashboard and Settings are portal
        /// records whose names start with "Partner.". OtherConfig belongs to another ApplicationId.
        /// Branding is refused with "Invalid Name", so its name is outside the "Partner." set.
        /// </summary>
        const string Dashboard = "Q3VzdG9tCTkxMDE=", Settings = "Q3VzdG9tCTkxMDI=", OtherConfig = "Q3VzdG9tCTkxMDM=", Branding = "Q3VzdG9tCTkxMDQ=";
        /// <summary>
        /// One fixture is shared by every class in the "Portal" collection, and xUnit runs tests in
        /// one collection one after another, so seeded records are not changed concurrently.
        /// </summary>
        readonly PortalFixture portal;

        public CustomTests(PortalFixture portal)
        {
            this.portal = portal;
        }

        /// <summary>
        /// Create, update and delete all take the same envelope: token, a fixed CustomerAlias, and
        /// the record under Custom.Data. The raw reply is returned so callers can check success or
        /// refusal themselves.
        /// </summary>
        JObject Send(string name, string token, JObject data)
        {
            return portal.Post(name, new JObject { { "Token", token }, { "CustomerAlias", "anna" }, { "Custom", new JObject { { "Data", data } } } });
        }

        /// <summary>
        /// Asks for exactly four fields and returns the array at Data.CustomRead.Custom.Data. A
        /// nonzero Code fails the test, and the whole reply is used as the failure message.
        /// </summary>
        JArray Read(string token, JObject searchQuery)
        {
            JObject custom = JObject.Parse("{'Scope':{'Fields':{'Key':1,'ApplicationId':1,'Name':1,'Description':1}}}");
            custom["Criteria"] = new JObject { { "SearchQuery", searchQuery } };
            JObject reply = portal.Post("CustomRead", new JObject { { "Token", token }, { "Custom", custom } });
            Assert.True((int)reply["Code"] == 0, reply.ToString());
            return (JArray)reply["Data"]["CustomRead"]["Custom"]["Data"];
        }

        /// <summary>
        /// SingleOrDefault gives null when the key matches nothing, which the delete test relies
        /// on, and throws if a key ever matched two records.
        /// </summary>
        JObject ReadKey(string token, string key)
        {
            return Read(token, new JObject { { "Key", key } }).Cast<JObject>().SingleOrDefault();
        }

        /// <summary>
        /// Always creates under the portal's own ApplicationId and returns the new Key from the
        /// reply, so later reads and updates can address the record.
        /// </summary>
        string Create(string token, string name, string description)
        {
            JObject reply = Send("CustomCreate", token, new JObject { { "ApplicationId", "MaxExternalPortals" }, { "Name", name }, { "Description", description } });
            Assert.True((int)reply["Code"] == 0, reply.ToString());
            return (string)reply["Data"]["CustomCreate"]["Custom"]["Data"]["Key"];
        }

        /// <summary>
        /// Only the first message is checked, and only for a substring, so wording around the
        /// expected phrase may change without breaking tests.
        /// </summary>
        static void AssertRefused(JObject reply, string message)
        {
            Assert.Equal(-1, (int)reply["Code"]);
            Assert.Contains(message, (string)reply["Msg"][0]);
        }

        /// <summary>
        /// This read is a GET, with token, a fixed addressBook and module in the query string,
        /// unlike the POST services above.
        /// </summary>
        JObject Session(string token, string module)
        {
            return portal.Get("CustomChildRead", "token=" + token + "&addressBook=PartnerPortal&module=" + module);
        }

        /// <summary>
        /// One call serves both first save and later saves. The service decides between create and
        /// update for this partner and module, as the reply message shows.
        /// </summary>
        JObject SaveSession(string token, string module, string description)
        {
            return portal.Post("CustomChildCreateUpdate", new JObject
            {
                { "Token", token }, { "CustomerAlias", "anna" }, { "Module", module },
                { "CustomChild", new JObject { { "Data", new JObject { { "Description", description } } } } }
            });
        }

        /// <summary>
        /// The criteria combine an exact ApplicationId match with a name LIKE 'Partner.%'. The
        /// seeded OtherConfig record must therefore be left out, and every returned name must carry
        /// the prefix.
        /// </summary>
        [Fact]
        public void CustomReadGivesTheRecordsTheCriteriaSelect()
        {
            JArray found = Read(portal.Login(), JObject.Parse("{'$AND':[{'$EQ':{'ApplicationId':'MaxExternalPortals'}},{'Name':{'$LIKE':'Partner.%'}}]}"));
            string[] keys = found.Select(r => (string)r["Key"]).ToArray();
            Assert.Contains(Dashboard, keys);
            Assert.Contains(Settings, keys);
            Assert.DoesNotContain(OtherConfig, keys);
            Assert.All(found, r => Assert.StartsWith("Partner.", (string)r["Name"]));
            Assert.Equal("Partner dashboard settings", (string)found.First(r => (string)r["Key"] == Dashboard)["Description"]);
        }

        /// <summary>
        /// Scope alone, with no Criteria, must be refused rather than read the whole table.
        /// </summary>
        [Fact]
        public void CustomReadWithoutCriteriaIsRefused()
        {
            JObject reply = portal.Post("CustomRead", new JObject { { "Token", portal.Login() }, { "Custom", JObject.Parse("{'Scope':{'Fields':{'Key':1}}}") } });
            AssertRefused(reply, "Null Criteria or SearchQuery");
        }

        /// <summary>
        /// A Guid in "N" form (32 hex digits) keeps each run's names from colliding with records
        /// left by earlier runs.
        /// </summary>
        [Fact]
        public void CustomCreateStoresAPartnerRecordAndRefusesAnotherApplicationOrName()
        {
            string token = portal.Login(), name = "Partner.Created." + Guid.NewGuid().ToString("N");
            string key = Create(token, name, "made by the test");
            JObject stored = ReadKey(token, key);
            Assert.Equal(name, (string)stored["Name"]);
            Assert.Equal("MaxExternalPortals", (string)stored["ApplicationId"]);
            Assert.Equal("made by the test", (string)stored["Description"]);

            string refused = "Partner.Refused." + Guid.NewGuid().ToString("N");
            AssertRefused(Send("CustomCreate", token, new JObject { { "ApplicationId", "OtherApplication" }, { "Name", refused } }), "Invalid ApplicationId");
            AssertRefused(Send("CustomCreate", token, new JObject { { "ApplicationId", "MaxExternalPortals" }, { "Name", "Other." + refused } }), "Invalid Name");
            // The leading % in the LIKE matches both "Partner.Refused.x" and
            // "Other.Partner.Refused.x", so an empty result shows that neither refused create
            // stored anything.
            Assert.Empty(Read(token, JObject.Parse("{'Name':{'$LIKE':'%" + refused + "'}}")));
        }

        /// <summary>
        /// An update of the seeded OtherConfig record is refused, and its description is read back
        /// unchanged to show that nothing was written.
        /// </summary>
        [Fact]
        public void CustomUpdateChangesTheDescriptionAndRefusesARecordOutsideThePortal()
        {
            string token = portal.Login();
            string key = Create(token, "Partner.Updated." + Guid.NewGuid().ToString("N"), "before");
            JObject reply = Send("CustomUpdate", token, new JObject { { "Key", key }, { "Description", "after" } });
            Assert.True((int)reply["Code"] == 0, reply.ToString());
            Assert.Equal("after", (string)ReadKey(token, key)["Description"]);

            AssertRefused(Send("CustomUpdate", token, new JObject { { "Key", OtherConfig }, { "Description", "changed" } }), "Invalid ApplicationId");
            Assert.Equal("Belongs to another application", (string)ReadKey(token, OtherConfig)["Description"]);
        }

        /// <summary>
        /// Moving an owned record out of the portal, by ApplicationId or by name, is refused, and
        /// the stored values stay as created. Updates of a non-"Partner." record and of an unknown
        /// key are refused as well.
        /// </summary>
        [Fact]
        public void CustomUpdateRefusesLeavingThePortalAndUnknownOrNonPartnerRecords()
        {
            string token = portal.Login(), name = "Partner.Kept." + Guid.NewGuid().ToString("N");
            string key = Create(token, name, "kept");
            AssertRefused(Send("CustomUpdate", token, new JObject { { "Key", key }, { "ApplicationId", "OtherApplication" } }), "Invalid ApplicationId");
            AssertRefused(Send("CustomUpdate", token, new JObject { { "Key", key }, { "Name", "Other.Kept" } }), "Invalid Name");
            JObject stored = ReadKey(token, key);
            Assert.Equal("MaxExternalPortals", (string)stored["ApplicationId"]);
            Assert.Equal(name, (string)stored["Name"]);

            AssertRefused(Send("CustomUpdate", token, new JObject { { "Key", Branding }, { "Description", "changed" } }), "Invalid Name");
            AssertRefused(Send("CustomUpdate", token, new JObject { { "Key", "Q3VzdG9tCTk5OTk=" }, { "Description", "changed" } }), "does not exist");
        }

        /// <summary>
        /// After a successful delete, ReadKey returns null because the exact-key search now yields
        /// an empty array.
        /// </summary>
        [Fact]
        public void CustomDeleteRemovesTheRecord()
        {
            string token = portal.Login();
            string key = Create(token, "Partner.Deleted." + Guid.NewGuid().ToString("N"), "to delete");
            JObject reply = Send("CustomDelete", token, new JObject { { "Key", key } });
            Assert.True((int)reply["Code"] == 0, reply.ToString());
            Assert.Null(ReadKey(token, key));
        }

        /// <summary>
        /// Both refused deletes are followed by reads that still find the records. The unknown key
        /// gives a different message, "does not exist".
        /// </summary>
        [Fact]
        public void CustomDeleteRefusesRecordsOutsideThePortalAndUnknownKeys()
        {
            string token = portal.Login();
            AssertRefused(Send("CustomDelete", token, new JObject { { "Key", OtherConfig } }), "Invalid ApplicationId");
            AssertRefused(Send("CustomDelete", token, new JObject { { "Key", Branding } }), "Invalid Name");
            Assert.NotNull(ReadKey(token, OtherConfig));
            Assert.NotNull(ReadKey(token, Branding));
            AssertRefused(Send("CustomDelete", token, new JObject { { "Key", "Q3VzdG9tCTk5OTk=" } }), "does not exist");
        }

        /// <summary>
        /// A new Guid module guarantees that the first save creates. The second save must update
        /// that same entry, so reading the module afterwards yields exactly one entry holding the
        /// later description.
        /// </summary>
        [Fact]
        public void CustomChildCreateUpdateCreatesThenUpdatesThePartnersSessionEntry()
        {
            string token = portal.Login(), module = "Module" + Guid.NewGuid().ToString("N");
            JObject reply = SaveSession(token, module, "{\"page\":1}");
            Assert.Equal("Create Successful", (string)reply["Msg"][0]);
            reply = SaveSession(token, module, "{\"page\":4}");
            Assert.Equal("Update Successful", (string)reply["Msg"][0]);

            JArray entries = (JArray)Session(token, module)["CustomChild"]["Data"];
            Assert.Equal("{\"page\":4}", (string)Assert.Single(entries)["Description"]);
        }

        /// <summary>
        /// The seeded "Leads" entries differ per login: the default login gets page 2 sorted by
        /// LastName, the other partner's login gets page 1. This shows reads are scoped to the
        /// partner in the token. A module with no entry yields an empty array, not an error.
        /// </summary>
        [Fact]
        public void CustomChildReadGivesThePartnersOwnEntryForTheModule()
        {
            JObject reply = Session(portal.Login(), "Leads");
            Assert.True((int)reply["Code"] == 0, reply.ToString());
            Assert.Equal("{\"page\":2,\"sort\":\"LastName\"}", (string)Assert.Single(reply["CustomChild"]["Data"])["Description"]);

            Assert.Equal("{\"page\":1}", (string)Assert.Single(Session(portal.Login(PortalFixture.Bruno, PortalFixture.BrunoPassword), "Leads")["CustomChild"]["Data"])["Description"]);
            Assert.Empty(Session(portal.Login(), "NoSuchModule")["CustomChild"]["Data"]);
        }

        /// <summary>
        /// Decrypts a real login token, changes only PortalCategoryKey, and encrypts it again.
        /// Everything else in the token stays valid, so the refusal can come only from the category
        /// check.
        /// </summary>
        [Fact]
        public void EveryCustomServiceIsForPartnersOnly()
        {
            JObject inner = JObject.Parse(EncryptionHelper.Decrypt(portal.Login(), EncryptionHelper.PassPhrase));
            inner["PortalCategoryKey"] = 12;
            string token = EncryptionHelper.Encrypt(inner.ToString(), EncryptionHelper.PassPhrase);
            JObject read = new JObject { { "Token", token }, { "Custom", JObject.Parse("{'Criteria':{'SearchQuery':{'Key':'" + Dashboard + "'}},'Scope':{'Fields':{'Key':1}}}") } };
            foreach (JObject reply in new[]
            {
                portal.Post("CustomRead", read),
                Send("CustomCreate", token, new JObject { { "ApplicationId", "MaxExternalPortals" }, { "Name", "Partner.Denied" } }),
                Send("CustomUpdate", token, new JObject { { "Key", Settings }, { "Description", "denied" } }),
                Send("CustomDelete", token, new JObject { { "Key", Settings } }),
                SaveSession(token, "Denied", "{}"),
                Session(token, "Leads")
            })
            {
                // All six calls, reads and writes over both services, must give the same
                // partner-only refusal.
                AssertRefused(reply, "only be accessed by Partners");
            }
            // A fresh, unaltered login reads Settings back with its seeded description, which
            // proves that the refused update and delete changed nothing.
            Assert.Equal("Partner portal options", (string)ReadKey(portal.Login(), Settings)["Description"]);
        }
    }
}
