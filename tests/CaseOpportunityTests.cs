/*
 * Posts Case and Opportunity jobs as the default partner and, in some tests, as a second partner.
 * It checks that reads return only the partner's records, and that create, update and delete
 * refuse the records, companies and contacts of other partners. Each test instance logs in once in
 * its constructor. Post, Criteria and ByKey build request bodies, Read asserts success and returns
 * the records, and AssertDenied expects the exact Access denied message. The later tests each pin
 * one rule: key queries wrapped in $OR, records on a company without a partner, and opportunities
 * whose PartnerKeys hold a co-worker.
 */
using System.Linq;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Tests
{
    // Case and Opportunity jobs through the running program, on the stand-in's seed.
    [Collection("Portal")]
    public class CaseOpportunityTests
    {
        /// <summary>
        /// Keys of a customer company and its contact that the default partner may use, and of
        /// another partner's company and contact that it may not.
        /// </summary>
        const string Fabrikam = "Q29tcGFueQkxMDAz", Erik = "Q29udGFjdAkyMDA0", Tailspin = "Q29tcGFueQkxMDA1", Hana = "Q29udGFjdAkyMDA3";
        /// <summary>
        /// The default partner's own entry; OpportunityCreate is expected to put it into
        /// PartnerKeys.
        /// </summary>
        const string AnnaKey = "Q29udGFjdAkyMDAx";
        /// <summary>
        /// A case and an opportunity of the partner that PortalFixture.Bruno logs in as; the
        /// default partner must neither see nor change them.
        /// </summary>
        const string BrunoCase = "Q2FzZQk3MDAz", BrunoOpportunity = "T3Bwb3J0dW5pdHkJNjAwMw==";
        /// <summary>
        /// Compared in full by AssertDenied, unlike the substring checks of the address book tests.
        /// </summary>
        const string Denied = "Access denied";

        readonly PortalFixture portal;
        /// <summary>
        /// xUnit builds a new instance for each test, so every test logs in afresh as the default
        /// partner.
        /// </summary>
        readonly string anna;

        public CaseOpportunityTests(PortalFixture portal)
        {
            this.portal = portal;
            anna = portal.Login();
        }

        /// <summary>
        /// Body shape shared by most jobs here: the token and one entity section at the top level.
        /// </summary>
        JObject Post(string name, string token, string entity, JObject section)
        {
            return portal.Post(name, new JObject { { "Token", token }, { entity, section } });
        }

        /// <summary>
        /// With no fields given only Key is asked for, which is all that Keys needs.
        /// </summary>
        static JObject Criteria(JObject searchQuery, JObject fields = null)
        {
            return new JObject
            {
                { "Criteria", new JObject { { "SearchQuery", searchQuery } } },
                { "Scope", new JObject { { "Fields", fields ?? new JObject { { "Key", 1 } } } } }
            };
        }

        /// <summary>
        /// Key condition in the {'Key':{'$EQ':key}} form; ReadByKeyInEitherForm also wraps it in
        /// $OR.
        /// </summary>
        static JObject ByKey(string key)
        {
            return new JObject { { "Key", new JObject { { "$EQ", key } } } };
        }

        // The records of a CaseRead/OpportunityRead reply (asserting success).
        JArray Read(string entity, string token, JObject searchQuery, JObject fields = null)
        {
            // The job name is the entity plus Read, e.g. CaseRead, and the records sit under
            // Data.CaseRead.Case.Data.
            JObject reply = Post(entity + "Read", token, entity, Criteria(searchQuery, fields));
            Assert.True((int)reply["Code"] == 0, reply.ToString());
            return (JArray)reply["Data"][entity + "Read"][entity]["Data"];
        }

        /// <summary>
        /// Keys of these records come back as plain strings, so no Value lookup is needed.
        /// </summary>
        static string[] Keys(JArray records)
        {
            return records.Select(r => (string)r["Key"]).ToArray();
        }

        static void AssertOk(JObject reply)
        {
            Assert.True((int)reply["Code"] == 0, reply.ToString());
        }

        static void AssertDenied(JObject reply)
        {
            Assert.Equal(-1, (int)reply["Code"]);
            Assert.Equal(Denied, (string)reply["Msg"][0]);
        }

        /// <summary>
        /// The case goes on a visible customer company with that company's contact; the new key is
        /// read from Data.CaseCreate.Case.Data.Key.
        /// </summary>
        string CreateCase(string subject)
        {
            JObject reply = Post("CaseCreate", anna, "Case", new JObject { { "Data", new JObject { { "ParentKey", Fabrikam }, { "ContactKey", Erik }, { "Subject", subject } } } });
            AssertOk(reply);
            return (string)reply["Data"]["CaseCreate"]["Case"]["Data"]["Key"];
        }

        /// <summary>
        /// OpportunityCreate takes a different shape from the other jobs: Data at the top holds the
        /// Opportunity section, instead of the entity section holding Data. Reason is sent empty.
        /// </summary>
        string CreateOpportunity(string objective)
        {
            JObject reply = portal.Post("OpportunityCreate", new JObject
            {
                { "Token", anna },
                { "Data", new JObject { { "Opportunity", new JObject { { "ParentKey", Fabrikam }, { "ContactKey", Erik }, { "Objective", objective }, { "Reason", "" } } } } }
            });
            AssertOk(reply);
            return (string)reply["Data"]["OpportunityCreate"]["Opportunity"]["Data"]["Key"];
        }

        /// <summary>
        /// Nothing is asserted here, so callers can expect either success or Access denied.
        /// </summary>
        JObject UpdateCase(string token, JObject data)
        {
            return Post("CaseUpdate", token, "Case", new JObject { { "Data", data } });
        }

        JObject UpdateOpportunity(string token, JObject data)
        {
            return Post("OpportunityUpdate", token, "Opportunity", new JObject { { "Data", data } });
        }

        /// <summary>
        /// An empty SearchQuery still returns only the partner's cases: two of its own are there,
        /// and the second partner's case and two others are not.
        /// </summary>
        [Fact]
        public void CaseReadGivesTheCasesOfThePartnersEntriesOnly()
        {
            string[] keys = Keys(Read("Case", anna, new JObject()));
            Assert.Contains("Q2FzZQk3MDAx", keys);
            Assert.Contains("Q2FzZQk3MDAy", keys);
            Assert.DoesNotContain(BrunoCase, keys);
            Assert.DoesNotContain("Q2FzZQk3MDA0", keys);
            Assert.DoesNotContain("Q2FzZQk3MDA1", keys);
        }

        /// <summary>
        /// The ParentKey given on create reads back as the case's AbEntry; a case on another
        /// partner's company is refused.
        /// </summary>
        [Fact]
        public void CaseCreateOnAVisibleCompanyReadsBackAndOnAnotherPartnersCompanyIsRefused()
        {
            string key = CreateCase("Printer jam");
            JArray found = Read("Case", anna, ByKey(key), new JObject { { "Key", 1 }, { "Subject", 1 }, { "AbEntry", 1 }, { "ContactKey", 1 } });
            Assert.Equal("Printer jam", (string)found.Single()["Subject"]);
            Assert.Equal(Fabrikam, (string)found.Single()["AbEntry"]);
            Assert.Equal(Erik, (string)found.Single()["ContactKey"]);

            AssertDenied(Post("CaseCreate", anna, "Case", new JObject { { "Data", new JObject { { "ParentKey", Tailspin }, { "Subject", "Not mine" } } } }));
        }

        /// <summary>
        /// Priority is sent as the option key 1 and reads back as an object whose Value is High;
        /// Contact in the update names the contact to keep.
        /// </summary>
        [Fact]
        public void CaseUpdateChangesAFieldThatReadsBack()
        {
            string key = CreateCase("Scanner fault");
            AssertOk(UpdateCase(anna, new JObject { { "Key", key }, { "Subject", "Scanner fixed" }, { "Priority", "1" }, { "Contact", Erik } }));
            JObject read = (JObject)Read("Case", anna, ByKey(key), new JObject { { "Subject", 1 }, { "Priority", 1 } }).Single();
            Assert.Equal("Scanner fixed", (string)read["Subject"]);
            Assert.Equal("High", (string)read["Priority"]["Value"]);

            // Without a Contact the stored contact stays.
            AssertOk(UpdateCase(anna, new JObject { { "Key", key }, { "Subject", "Scanner checked" } }));
            Assert.Equal(Erik, (string)Read("Case", anna, ByKey(key), new JObject { { "ContactKey", 1 } }).Single()["ContactKey"]);
        }

        /// <summary>
        /// After deletion a read by key gives an empty list, not an error.
        /// </summary>
        [Fact]
        public void CaseDeleteRemovesTheCaseAndRefusesAnotherPartnersCase()
        {
            string key = CreateCase("Short-lived");
            AssertOk(Post("CaseDelete", anna, "Case", new JObject { { "Data", new JObject { { "Key", key } } } }));
            Assert.Empty(Read("Case", anna, ByKey(key)));
            AssertDenied(Post("CaseDelete", anna, "Case", new JObject { { "Data", new JObject { { "Key", BrunoCase } } } }));
        }

        /// <summary>
        /// Opportunities are visible through PartnerKeys and, where there are none, through a
        /// company linked to the partner's company; three others must stay out.
        /// </summary>
        [Fact]
        public void OpportunityReadGivesThePartnersOpportunitiesByPartnerKeysAndByLinksOnly()
        {
            string[] keys = Keys(Read("Opportunity", anna, new JObject()));
            Assert.Contains("T3Bwb3J0dW5pdHkJNjAwMQ==", keys); // PartnerKeys Anna
            Assert.Contains("T3Bwb3J0dW5pdHkJNjAwMg==", keys);
            Assert.Contains("T3Bwb3J0dW5pdHkJNjAwNg==", keys); // no PartnerKeys; Adventure Works is linked to Northwind
            Assert.DoesNotContain(BrunoOpportunity, keys);
            Assert.DoesNotContain("T3Bwb3J0dW5pdHkJNjAwNA==", keys);
            Assert.DoesNotContain("T3Bwb3J0dW5pdHkJNjAwNQ==", keys);
        }

        /// <summary>
        /// The created opportunity reads back with its ParentKey as AbEntry and a single
        /// PartnerKeys entry, the partner's own key.
        /// </summary>
        [Fact]
        public void OpportunityCreateTagsThePartnerAndReadsBack()
        {
            string key = CreateOpportunity("Fabrikam add-on");
            JObject read = (JObject)Read("Opportunity", anna, ByKey(key),
                new JObject { { "Objective", 1 }, { "AbEntry", 1 }, { "PartnerKeys", new JArray(new JObject { { "Value", 1 } }) } }).Single();
            Assert.Equal("Fabrikam add-on", (string)read["Objective"]);
            Assert.Equal(Fabrikam, (string)read["AbEntry"]);
            Assert.Equal(AnnaKey, (string)read["PartnerKeys"].Single()["Value"]);
        }

        /// <summary>
        /// Reason may be sent as {'Key':'2'} and reads back with DisplayValue Competition; an empty
        /// Contact clears ContactKey to null.
        /// </summary>
        [Fact]
        public void OpportunityUpdateChangesReasonAndContactAndRefusesAnotherPartnersOpportunity()
        {
            string key = CreateOpportunity("Fabrikam renewal");
            AssertOk(UpdateOpportunity(anna, new JObject { { "Key", key }, { "Reason", new JObject { { "Key", "2" } } }, { "Contact", "" } }));
            JObject read = (JObject)Read("Opportunity", anna, ByKey(key), new JObject { { "Reason", 1 }, { "ContactKey", 1 } }).Single();
            Assert.Equal("Competition", (string)read["Reason"]["DisplayValue"]);
            Assert.Equal(JTokenType.Null, read["ContactKey"].Type);

            // A plain Reason key is kept; an update may leave out Contact.
            AssertOk(UpdateOpportunity(anna, new JObject { { "Key", key }, { "Reason", "1" } }));
            Assert.Equal("Price", (string)Read("Opportunity", anna, ByKey(key), new JObject { { "Reason", 1 } }).Single()["Reason"]["DisplayValue"]);

            // The second partner's opportunity is refused even with a well-formed Reason and
            // Contact.
            AssertDenied(UpdateOpportunity(anna, new JObject { { "Key", BrunoOpportunity }, { "Reason", new JObject { { "Key", "1" } } }, { "Contact", "" } }));
        }

        [Fact]
        public void OpportunityDeleteRemovesTheOpportunityAndRefusesAnotherPartnersOpportunity()
        {
            string key = CreateOpportunity("Short-lived");
            AssertOk(Post("OpportunityDelete", anna, "Opportunity", new JObject { { "Data", new JObject { { "Key", key } } } }));
            Assert.Empty(Read("Opportunity", anna, ByKey(key)));
            AssertDenied(Post("OpportunityDelete", anna, "Opportunity", new JObject { { "Data", new JObject { { "Key", BrunoOpportunity } } } }));
        }

        /// <summary>
        /// Both option jobs reply under Data.AbEntryGetFieldOptions, with only the asked fields in
        /// the asked order; option keys come back as strings.
        /// </summary>
        [Fact]
        public void FieldOptionsGiveTheStandInsOptionsForTheAskedFields()
        {
            JObject cases = Post("CaseGetFieldOptions", anna, "Case", new JObject { { "Options", new JObject { { "Status", 1 }, { "Priority", 1 } } } });
            AssertOk(cases);
            JObject caseData = (JObject)cases["Data"]["AbEntryGetFieldOptions"]["Case"]["Data"];
            Assert.Equal(new[] { "Status", "Priority" }, caseData.Properties().Select(p => p.Name));
            Assert.Equal(new[] { "New", "In Progress", "Resolved" }, caseData["Status"].Select(o => (string)o["Value"]));
            Assert.Equal("57999", (string)caseData["Status"][0]["Key"]);

            JObject opportunities = Post("OpportunityGetFieldOptions", anna, "Opportunity", new JObject { { "Options", new JObject { { "Reason", 1 } } } });
            AssertOk(opportunities);
            JObject opportunityData = (JObject)opportunities["Data"]["AbEntryGetFieldOptions"]["Opportunity"]["Data"];
            Assert.Equal(new[] { "Reason" }, opportunityData.Properties().Select(p => p.Name));
            Assert.Equal(new[] { "None", "Price", "Competition" }, opportunityData["Reason"].Select(o => (string)o["Value"]));
        }

        // Rule branches the jobs rest on.

        [Fact]
        public void ReadByKeyInEitherFormGivesOnlyThePartnersRecord()
        {
            // Wraps one key condition in $OR, so the key filter must hold inside $OR too. A
            // visible key returns its record, and a hidden one returns an empty list, not an
            // error. A mixed $OR returns only the visible keys, sorted here because reply order is
            // not fixed.
            JObject orKey(string key) => new JObject { { "$OR", new JArray(ByKey(key)) } };
            Assert.Equal(new[] { "Q2FzZQk3MDAy" }, Keys(Read("Case", anna, orKey("Q2FzZQk3MDAy"))));
            Assert.Empty(Read("Case", anna, ByKey(BrunoCase)));
            Assert.Empty(Read("Case", anna, orKey(BrunoCase)));
            JObject orCases = new JObject { { "$OR", new JArray(ByKey("Q2FzZQk3MDAx"), ByKey("Q2FzZQk3MDAy"), ByKey(BrunoCase)) } };
            Assert.Equal(new[] { "Q2FzZQk3MDAx", "Q2FzZQk3MDAy" }, Keys(Read("Case", anna, orCases)).OrderBy(k => k, System.StringComparer.Ordinal));
            Assert.Equal(new[] { "T3Bwb3J0dW5pdHkJNjAwMg==" }, Keys(Read("Opportunity", anna, orKey("T3Bwb3J0dW5pdHkJNjAwMg=="))));
            Assert.Empty(Read("Opportunity", anna, ByKey(BrunoOpportunity)));
            Assert.Empty(Read("Opportunity", anna, orKey(BrunoOpportunity)));
            JObject orKeys = new JObject { { "$OR", new JArray(ByKey("T3Bwb3J0dW5pdHkJNjAwMQ=="), ByKey("T3Bwb3J0dW5pdHkJNjAwMg=="), ByKey(BrunoOpportunity)) } };
            Assert.Equal(new[] { "T3Bwb3J0dW5pdHkJNjAwMQ==", "T3Bwb3J0dW5pdHkJNjAwMg==" }, Keys(Read("Opportunity", anna, orKeys)).OrderBy(k => k, System.StringComparer.Ordinal));
        }

        /// <summary>
        /// A case and an opportunity on a company with no partner belong to the default partner
        /// because they name its contact; the second partner neither reads nor updates them.
        /// </summary>
        [Fact]
        public void RecordsOnAnUnlinkedCompanyAreTheirContactsPartnersOnly()
        {
            // Litware has no partner; the case and the opportunity name Anna's contact Erik.
            const string litwareCase = "Q2FzZQk3MDA2", litwareOpportunity = "T3Bwb3J0dW5pdHkJNjAwNw==";
            Assert.Contains(litwareCase, Keys(Read("Case", anna, new JObject())));
            Assert.Contains(litwareOpportunity, Keys(Read("Opportunity", anna, new JObject())));
            // Second login, as the partner that owns the refused records in the other tests.
            string bruno = portal.Login(PortalFixture.Bruno, PortalFixture.BrunoPassword);
            Assert.DoesNotContain(litwareCase, Keys(Read("Case", bruno, new JObject())));
            Assert.DoesNotContain(litwareOpportunity, Keys(Read("Opportunity", bruno, new JObject())));

            // The updates keep the same Contact, so any check on the update's contact also passes.
            AssertOk(UpdateCase(anna, new JObject { { "Key", litwareCase }, { "Subject", "Litware access request" }, { "Contact", Erik } }));
            AssertOk(UpdateOpportunity(anna, new JObject { { "Key", litwareOpportunity }, { "Objective", "Litware support deal" }, { "Contact", Erik } }));
            AssertDenied(UpdateCase(bruno, new JObject { { "Key", litwareCase }, { "Subject", "Not mine" }, { "Contact", Erik } }));
            AssertDenied(UpdateOpportunity(bruno, new JObject { { "Key", litwareOpportunity }, { "Objective", "Not mine" }, { "Contact", Erik } }));
        }

        /// <summary>
        /// The partner may read and update an opportunity whose only tie is a co-worker in
        /// PartnerKeys, as in the last step of IsRecordAccessible; the second partner is refused.
        /// </summary>
        [Fact]
        public void AnOpportunityWhosePartnerIsACoworkerIsThePartners()
        {
            // Litware referral: no visible entry, PartnerKeys holds Anna's co-worker Dana.
            const string referral = "T3Bwb3J0dW5pdHkJNjAwOA==";
            Assert.Contains(referral, Keys(Read("Opportunity", anna, new JObject())));
            AssertOk(UpdateOpportunity(anna, new JObject { { "Key", referral }, { "Objective", "Litware referral" }, { "Contact", "" } }));
            string bruno = portal.Login(PortalFixture.Bruno, PortalFixture.BrunoPassword);
            AssertDenied(UpdateOpportunity(bruno, new JObject { { "Key", referral }, { "Objective", "Not mine" }, { "Contact", "" } }));
        }

        /// <summary>
        /// An update's new AbEntry and new Contact must be visible too, not only the stored record:
        /// moving a visible case to another partner's company or contact is refused, and its
        /// AbEntry stays the customer company.
        /// </summary>
        [Fact]
        public void CaseUpdateRefusesAnotherPartnersCaseAndAMoveToAnotherPartnersEntries()
        {
            AssertDenied(UpdateCase(anna, new JObject { { "Key", BrunoCase }, { "Subject", "Not mine" }, { "Contact", "" } }));
            string key = CreateCase("Move me");
            AssertDenied(UpdateCase(anna, new JObject { { "Key", key }, { "AbEntry", Tailspin }, { "Contact", "" } }));
            AssertDenied(UpdateCase(anna, new JObject { { "Key", key }, { "Contact", Hana } }));
            Assert.Equal(Fabrikam, (string)Read("Case", anna, ByKey(key), new JObject { { "AbEntry", 1 } }).Single()["AbEntry"]);
        }

        /// <summary>
        /// A create on a visible company is still refused when its contact belongs to another
        /// partner, and an opportunity on another partner's company is refused too.
        /// </summary>
        [Fact]
        public void CreateRefusesAContactOfAnotherPartner()
        {
            AssertDenied(Post("CaseCreate", anna, "Case", new JObject { { "Data", new JObject { { "ParentKey", Fabrikam }, { "ContactKey", Hana }, { "Subject", "Not mine" } } } }));
            AssertDenied(portal.Post("OpportunityCreate", new JObject
            {
                { "Token", anna },
                { "Data", new JObject { { "Opportunity", new JObject { { "ParentKey", Fabrikam }, { "ContactKey", Hana }, { "Objective", "Not mine" } } } } }
            }));
            AssertDenied(portal.Post("OpportunityCreate", new JObject
            {
                { "Token", anna },
                { "Data", new JObject { { "Opportunity", new JObject { { "ParentKey", Tailspin }, { "Objective", "Not mine" } } } } }
            }));
        }
    }
}
