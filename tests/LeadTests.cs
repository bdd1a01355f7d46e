/*
 * Drives the Lead services of the running portal over HTTP and checks partner scoping, field
 * mapping on conversion, scope widening on reads and refusals. Each test instance logs in once.
 * Post fills that token in and either goes through the fixture or, when query-string options are
 * needed, posts the JSON directly with WebClient. Lead, ReadLead, CreateLead, ReadAbEntry and
 * Convert build the nested request envelopes, and conversions are checked by reading the resulting
 * company and contact back through AbEntryRead. Seeded leads, companies and partners are named by
 * the key constants, and several assertions depend on seeded option lists and field mappings.
 */
using System.Linq;
using System.Net;
using Newtonsoft.Json.Linq;
using PortalAPI.Utilities;
using Xunit;

namespace Tests
{
    // Lead jobs through the running program: read, create, update, delete, convert, field info and options.
    [Collection("Portal")]
    public class LeadTests
    {
        /// <summary>
        /// Keys of seeded records. The first is the logged-in partner's own entry, which the tests
        /// expect as PartnerKey on new leads. Fabrikam is an existing company used as a conversion
        /// target.
        /// </summary>
        const string AnnaKey = "Q29udGFjdAkyMDAx", Fabrikam = "Q29tcGFueQkxMDAz";
        /// <summary>
        /// The first two leads belong to the logged-in partner and the third to another partner.
        /// Read tests assert the first two are returned and the third never is.
        /// </summary>
        const string AnnaLead = "TGVhZAk1MDAx", AnnaCompanyLead = "TGVhZAk1MDAy", BrunoLead = "TGVhZAk1MDAz";
        readonly PortalFixture portal;
        /// <summary>
        /// xUnit creates a new class instance for every test, so each test gets its own fresh login
        /// from the constructor.
        /// </summary>
        readonly string token;

        public LeadTests(PortalFixture portal)
        {
            this.portal = portal;
            token = portal.Login();
        }

        /// <summary>
        /// The ?? keeps a Token the caller already put in the body, as the non-partner test does,
        /// and otherwise writes this instance's token into the body object itself. Without a query
        /// the fixture posts. With one, the JSON is posted directly to the fixture URL with the
        /// query appended as given.
        /// </summary>
        JObject Post(string name, JObject body, string query = null)
        {
            body["Token"] = body["Token"] ?? token;
            if (query == null) return portal.Post(name, body);
            using (var web = new WebClient())
            {
                web.Headers[HttpRequestHeader.ContentType] = "application/json";
                return JObject.Parse(web.UploadString(PortalFixture.Url + name + "?" + query, body.ToString()));
            }
        }

        /// <summary>
        /// Scope.Fields is always sent, and Criteria is left out entirely when null, so the tests
        /// can check reads that have no criteria.
        /// </summary>
        JObject Lead(JObject criteria, JObject fields)
        {
            var lead = new JObject { { "Scope", new JObject { { "Fields", fields } } } };
            if (criteria != null) lead["Criteria"] = criteria;
            return new JObject { { "Lead", lead } };
        }

        /// <summary>
        /// Exact-key search through $EQ. FirstOrDefault gives null when the lead is gone, as after
        /// a delete.
        /// </summary>
        JToken ReadLead(string key, JObject fields)
        {
            JObject reply = Post("LeadRead", Lead(new JObject { { "SearchQuery", new JObject { { "Key", new JObject { { "$EQ", key } } } } } }, fields));
            return reply["Data"]["LeadRead"]["Lead"]["Data"].FirstOrDefault();
        }

        /// <summary>
        /// Fails the test on a nonzero code and returns the new lead's Key from
        /// Data.LeadCreate.Lead.Data.
        /// </summary>
        string CreateLead(JObject data)
        {
            JObject reply = Post("LeadCreate", new JObject { { "Lead", new JObject { { "Data", data } } } });
            Assert.True((int)reply["Code"] == 0, reply.ToString());
            return (string)reply["Data"]["LeadCreate"]["Lead"]["Data"]["Key"];
        }

        /// <summary>
        /// Each requested field name becomes a scope entry set to 1, so "Udf/$TAG(...)" names can
        /// be passed as they are. Single fails unless exactly one entry matches the key.
        /// </summary>
        JToken ReadAbEntry(string key, params string[] fields)
        {
            var scope = new JObject();
            foreach (string f in fields) scope[f] = 1;
            JObject reply = Post("AbEntryRead", new JObject { { "AbEntry", new JObject {
                { "Criteria", new JObject { { "SearchQuery", new JObject { { "Key", new JObject { { "$EQ", key } } } } } } },
                { "Scope", new JObject { { "Fields", scope } } } } } });
            return reply["Data"]["AbEntryRead"]["AbEntry"]["Data"].Single();
        }

        /// <summary>
        /// The lead key is sent twice, as Source.Lead.Key and as LeadKey, along with the logged-in
        /// partner's key. Merge adds the caller's extra options and replaces any same-named simple
        /// values, so one helper serves every target.
        /// </summary>
        JObject Convert(string leadKey, string target, JObject more)
        {
            var body = new JObject { { "Source", new JObject { { "Lead", new JObject { { "Key", leadKey } } } } }, { "LeadKey", leadKey },
                { "Target", target }, { "PartnerKey", AnnaKey } };
            body.Merge(more);
            return Post("LeadConvert", body);
        }

        [Fact]
        public void LeadReadGivesThePartnersLeadsAndNotAnotherPartners()
        {
            // Reads with no criteria at all, passing a time zone in the query string. Only the
            // partner's own leads may come back, not the other partner's or two further seeded
            // keys.
            JObject reply = Post("LeadRead", Lead(null, new JObject { { "Key", 1 }, { "FullName", 1 } }), "timeZoneOffset=1&isDaylightSaving=false");
            var keys = reply["Data"]["LeadRead"]["Lead"]["Data"].Select(l => (string)l["Key"]).ToList();
            Assert.Contains(AnnaLead, keys);
            Assert.Contains(AnnaCompanyLead, keys);
            Assert.DoesNotContain(BrunoLead, keys);
            Assert.DoesNotContain("TGVhZAk1MDA0", keys);
            Assert.DoesNotContain("TGVhZAk1MDA1", keys);
        }

        [Fact]
        public void LeadCreateFilesTheLeadUnderThePartnerAndItsFieldOptionFormGivesOptions()
        {
            // Status is sent as an array of option keys. Reading back shows key "3" as Value
            // "Qualified", and a PartnerKey that the request never sent.
            string key = CreateLead(new JObject { { "FirstName", "Uma" }, { "LastName", "West" }, { "Status", new JArray("3") } });
            JToken lead = ReadLead(key, new JObject { { "Key", 1 }, { "LastName", 1 }, { "PartnerKey", 1 }, { "Status", 1 } });
            Assert.Equal("West", (string)lead["LastName"]);
            Assert.Equal(AnnaKey, (string)lead["PartnerKey"]);
            Assert.Equal("Qualified", (string)lead["Status"]["Value"]);

            // Each option is asked to return Key, Value and DisplayValue. Sending FieldOption
            // instead of Lead to LeadCreate returns the Status option list, and the test expects
            // it in the seeded order.
            var template = new JArray(new JObject { { "Key", 1 }, { "Value", 1 }, { "DisplayValue", 1 } });
            JObject options = Post("LeadCreate", new JObject { { "FieldOption", new JObject {
                { "Scope", new JObject { { "Fields", new JObject { { "Lead", new JObject { { "Status", template } } } } } } } } } });
            Assert.Equal(new[] { "New", "Contacted", "Qualified", "Converted" },
                options["FieldOption"]["Data"]["Lead"]["Status"].Select(o => (string)o["DisplayValue"]));
        }

        [Fact]
        public void LeadUpdateChangesTheStatusAndRefusesAnotherPartnersLead()
        {
            string key = CreateLead(new JObject { { "LastName", "Ames" }, { "Status", new JArray("1") } });
            JObject reply = Post("LeadUpdate", new JObject { { "Lead", new JObject { { "Data", new JObject { { "Key", key }, { "Status", new JArray("3") } } } } } });
            Assert.True((int)reply["Code"] == 0, reply.ToString());
            // Read back with Status scoped as 1, the updated status appears as an object whose Key
            // is "3".
            Assert.Equal("3", (string)ReadLead(key, new JObject { { "Key", 1 }, { "Status", 1 } })["Status"]["Key"]);

            // Updating the other partner's lead fails, with the reply naming the accessibility
            // check that stopped it.
            reply = Post("LeadUpdate", new JObject { { "Lead", new JObject { { "Data", new JObject { { "Key", BrunoLead }, { "Status", new JArray("3") } } } } } });
            Assert.Equal(-1, (int)reply["Code"]);
            Assert.Contains("IsLeadAccessible = false", (string)reply["Msg"][0]);
        }

        [Fact]
        public void LeadDeleteRemovesThePartnersLeadAndRefusesAnotherPartners()
        {
            // Deleting an own lead empties the exact-key read, while deleting the other partner's
            // lead is refused by the visibility rules.
            string key = CreateLead(new JObject { { "LastName", "Berg" } });
            JObject reply = Post("LeadDelete", new JObject { { "Lead", new JObject { { "Data", new JObject { { "Key", key } } } } } });
            Assert.True((int)reply["Code"] == 0, reply.ToString());
            Assert.Null(ReadLead(key, new JObject { { "Key", 1 } }));

            reply = Post("LeadDelete", new JObject { { "Lead", new JObject { { "Data", new JObject { { "Key", BrunoLead } } } } } });
            Assert.Equal(-1, (int)reply["Code"]);
            Assert.Equal("Visibility Rules for Lead Delete violated", (string)reply["Msg"][0]);
        }

        [Fact]
        public void LeadConvertAt17_4MapsTheFixedAndTheCustomFieldsOntoANewCompanyAndContact()
        {
            string key = CreateLead(new JObject { { "FirstName", "Lena" }, { "LastName", "Vega" }, { "CompanyName", "Vega Tools" },
                { "WebSite", "www.vega.example" }, { "Address", new JObject { { "City", "Uppsala" } } },
                { "Udf/$TAG(LEAD_BUDGET)", "75000" }, { "Udf/$TAG(LEAD_REGION)", "East" }, { "Udf/$TAG(LEAD_INTERNAL_NOTE)", "keep" } });
            // Version "17.4" turns on custom field mapping. An empty TargetParentKey with
            // NewCompanyAndContact makes a fresh company, whose key, like the contact's, comes
            // back under Payload.Data.
            JObject reply = Convert(key, "NewCompanyAndContact", new JObject { { "TargetParentKey", "" }, { "CreateNewContact", true }, { "Version", "17.4" } });
            Assert.True((int)reply["Code"] == 0, reply.ToString());

            string[] udfs = { "Udf/$TAG(CUSTOMER_BUDGET)", "Udf/$TAG(LEAD_REGION)", "Udf/$TAG(CUSTOMER_NOTE)", "Udf/$TAG(LEAD_INTERNAL_NOTE)" };
            // The company is read with its fixed fields and all four custom fields, so mapped,
            // unmapped and blocked custom fields can be compared side by side.
            JToken company = ReadAbEntry((string)reply["Payload"]["Data"]["Company"]["Key"],
                new[] { "CompanyName", "WebSite", "PartnerKey", "Address" }.Concat(udfs).ToArray());
            Assert.Equal("Vega Tools", (string)company["CompanyName"]);
            Assert.Equal("www.vega.example", (string)company["WebSite"]);
            Assert.Equal("Uppsala", (string)company["Address"]["City"]);
            // The new company is filed under the converting partner, like leads are on create.
            Assert.Equal(AnnaKey, (string)company["PartnerKey"]);
            Assert.Equal("75000", (string)company[udfs[0]]);   // mapped to its destination
            Assert.Equal("East", (string)company[udfs[1]]);    // no mapping: same field on the entry
            Assert.Equal(JTokenType.Null, company[udfs[2]].Type); // mapping says BeConverted false
            Assert.Equal(JTokenType.Null, company[udfs[3]].Type);

            JToken contact = ReadAbEntry((string)reply["Payload"]["Data"]["Contact"]["Key"], new[] { "FirstName", "LastName" }.Concat(udfs).ToArray());
            Assert.Equal("Lena", (string)contact["FirstName"]);
            Assert.Equal("Vega", (string)contact["LastName"]);
            Assert.Equal("75000", (string)contact[udfs[0]]);
            Assert.Equal(JTokenType.Null, contact[udfs[1]].Type); // LEAD_REGION applies to companies only
        }

        [Fact]
        public void LeadFieldInfoAndFieldOptionsGiveTheFieldData()
        {
            // An empty body still gets the token. The field info for leads comes back under an
            // AbEntry node, keyed by field name.
            JObject info = Post("LeadGetFieldInfo", new JObject());
            Assert.True((int)info["Code"] == 0, info.ToString());
            Assert.Equal("Last name", (string)info["Data"]["LeadGetFieldInfo"]["AbEntry"]["Data"]["LastName"]["DisplayName"]);

            // Asking for the Source options alone must return only a Source property, with the
            // seeded values in order.
            JObject options = Post("LeadGetFieldOptions", new JObject { { "Lead", new JObject { { "Options", new JObject { { "Source", 1 } } } } } });
            JObject data = (JObject)options["Data"]["LeadGetFieldOptions"]["Lead"]["Data"];
            Assert.Equal(new[] { "Source" }, data.Properties().Select(p => p.Name));
            Assert.Equal(new[] { "Web", "Trade show", "Referral" }, data["Source"].Select(o => (string)o["Value"]));
        }

        /// <summary>
        /// A client query naming the other partner's lead returns nothing, so the client's query is
        /// combined with the partner filter and cannot widen it.
        /// </summary>
        [Fact]
        public void LeadReadKeepsTheClientQueryInsideThePartnerFilter()
        {
            var fields = new JObject { { "Key", 1 } };
            var query = new JObject { { "SearchQuery", new JObject { { "Key", new JObject { { "$EQ", BrunoLead } } } } } };
            Assert.Empty(Post("LeadRead", Lead(query, fields))["Data"]["LeadRead"]["Lead"]["Data"]);

            // LastName "Quinn" matches exactly one of the partner's leads, the second seeded one.
            query = new JObject { { "SearchQuery", new JObject { { "LastName", "Quinn" } } } };
            Assert.Equal(AnnaCompanyLead, (string)Post("LeadRead", Lead(query, fields))["Data"]["LeadRead"]["Lead"]["Data"].Single()["Key"]);

            // Top 1 limits the result to one lead both with an empty SearchQuery and with no
            // SearchQuery at all.
            query = new JObject { { "SearchQuery", new JObject() }, { "Top", 1 } };
            Assert.Single(Post("LeadRead", Lead(query, fields))["Data"]["LeadRead"]["Lead"]["Data"]);
            Assert.Single(Post("LeadRead", Lead(new JObject { { "Top", 1 } }, fields))["Data"]["LeadRead"]["Lead"]["Data"]);
        }

        [Fact]
        public void LeadReadWidensKeyAndStatusAndAnswersParentKeyWithAbEntryKey()
        {
            // A Key scope asking only for Value still returns ID ("5001" for this lead), and
            // Status 1 still returns a DisplayValue. A requested ParentKey is answered under the
            // name AbEntryKey, and no ParentKey property appears.
            JToken lead = ReadLead(AnnaLead, new JObject { { "Key", new JObject { { "Value", 1 } } }, { "ParentKey", 1 }, { "Status", 1 } });
            Assert.Equal("5001", (string)lead["Key"]["ID"]);
            Assert.NotNull(lead["Status"]["DisplayValue"]);
            Assert.NotNull(((JObject)lead).Property("AbEntryKey"));
            Assert.Null(((JObject)lead).Property("ParentKey"));
        }

        [Fact]
        public void LeadReadKeepsAKeyScopeOfIdAloneAndTakesAScopeWithoutKey()
        {
            // When the Key scope asks only for ID, no Value is added. A scope without Key still
            // reads the requested field.
            JToken lead = ReadLead(AnnaLead, new JObject { { "Key", new JObject { { "ID", 1 } } }, { "LastName", 1 } });
            Assert.Equal("5001", (string)lead["Key"]["ID"]);
            Assert.Null(lead["Key"]["Value"]);
            Assert.Equal("Park", (string)ReadLead(AnnaLead, new JObject { { "LastName", 1 } })["LastName"]);
        }

        [Fact]
        public void LeadReadWithAnUnknownTimeZoneGivesAnErrorAndWithDaylightSavingReads()
        {
            // An offset of 1.3 with no daylight saving is an unknown zone. The reply is code -1
            // with no Data node at all, not an empty list.
            JObject reply = Post("LeadRead", Lead(null, new JObject { { "Key", 1 } }), "timeZoneOffset=1.3&isDaylightSaving=false");
            Assert.Equal(-1, (int)reply["Code"]);
            Assert.StartsWith("Invalid combination", (string)reply["Msg"][0]);
            Assert.Null(reply["Data"]);

            reply = Post("LeadRead", Lead(null, new JObject { { "Key", 1 } }), "timeZoneOffset=-4&isDaylightSaving=true"); // Halifax or, in its summer, Santiago
            Assert.Contains(AnnaLead, reply["Data"]["LeadRead"]["Lead"]["Data"].Select(l => (string)l["Key"]));
        }

        [Fact]
        public void LeadUpdateWithoutStatusWritesTheOtherFieldsOnly()
        {
            // Status is sent as null and AbEntryKey as an empty string. Status stays at the
            // created "2" rather than being cleared, while AbEntryKey reads back as null.
            string key = CreateLead(new JObject { { "LastName", "Cole" }, { "Status", new JArray("2") } });
            JObject reply = Post("LeadUpdate", new JObject { { "Lead", new JObject { { "Data", new JObject {
                { "Key", key }, { "FirstName", "Nora" }, { "Status", null }, { "AbEntryKey", "" } } } } } });
            Assert.True((int)reply["Code"] == 0, reply.ToString());
            JToken lead = ReadLead(key, new JObject { { "Key", 1 }, { "FirstName", 1 }, { "Status", 1 }, { "AbEntryKey", 1 } });
            Assert.Equal("Nora", (string)lead["FirstName"]);
            Assert.Equal(JTokenType.Null, lead["AbEntryKey"].Type);
            Assert.Equal("2", (string)lead["Status"]["Key"]);
        }

        [Fact]
        public void LeadConvertIntoAnExistingCompanyAddsAContactAndAnOpportunityAndWithoutAVersionOnlyTheFixedFields()
        {
            string key = CreateLead(new JObject { { "FirstName", "Ola" }, { "LastName", "Dahl" }, { "Position", "Buyer" }, { "Udf/$TAG(LEAD_BUDGET)", "9000" } });
            // Converting into an existing company returns that company's key, creates an
            // opportunity because CreateOpp is set, and files the new contact under the target
            // company.
            JObject reply = Convert(key, "ExistingCompany", new JObject { { "TargetKey", Fabrikam }, { "CreateNewContact", true }, { "CreateOpp", true }, { "Version", "17.4" } });
            Assert.True((int)reply["Code"] == 0, reply.ToString());
            Assert.Equal(Fabrikam, (string)reply["Payload"]["Data"]["Company"]["Key"]);
            Assert.NotNull(reply["Payload"]["Data"]["Opportunity"]["Key"]);
            JToken contact = ReadAbEntry((string)reply["Payload"]["Data"]["Contact"]["Key"], "LastName", "Position");
            Assert.Equal("Dahl", (string)contact["LastName"]);
            Assert.Equal("Buyer", (string)contact["Position"]);
            Assert.Equal(Fabrikam, (string)contact["ParentKey"]["Value"]);

            // The same lead is converted again. Nothing stops a second conversion, and without
            // Version the fixed Position is copied but the mapped custom budget field stays null.
            reply = Convert(key, "ExistingCompany", new JObject { { "TargetKey", Fabrikam }, { "CreateNewContact", true } });
            Assert.True((int)reply["Code"] == 0, reply.ToString());
            contact = ReadAbEntry((string)reply["Payload"]["Data"]["Contact"]["Key"], "Position", "Udf/$TAG(CUSTOMER_BUDGET)");
            Assert.Equal("Buyer", (string)contact["Position"]);
            Assert.Equal(JTokenType.Null, contact["Udf/$TAG(CUSTOMER_BUDGET)"].Type); // below 17.4: no custom fields

            // Even with NewCompanyAndContact, a TargetParentKey naming an existing company makes
            // the payload's company key that company.
            reply = Convert(key, "NewCompanyAndContact", new JObject { { "TargetParentKey", Fabrikam }, { "CreateNewContact", true }, { "Version", "17.4" } });
            Assert.True((int)reply["Code"] == 0, reply.ToString());
            Assert.Equal(Fabrikam, (string)reply["Payload"]["Data"]["Company"]["Key"]);
        }

        [Fact]
        public void EveryLeadServiceRefusesANonPartnerToken()
        {
            // The token is built from scratch with the fixture pass phrase, not from a login. It
            // decrypts into a well-formed token whose category is not the partner one, so only the
            // category can explain the refusal.
            string customer = EncryptionHelper.Encrypt(new JObject { { "PortalCategoryKey", 12 }, { "PortalUserAbEntryKey", "Q29udGFjdAkyMDA0" },
                { "WebDataToken", "none" } }.ToString(), EncryptionHelper.PassPhrase);
            var lead = new JObject { { "Data", new JObject { { "Key", AnnaLead } } } };
            // All seven Lead services get the same body, with a lead and Version, and each must
            // answer "Access Denied" with code -1.
            foreach (string name in new[] { "LeadRead", "LeadCreate", "LeadUpdate", "LeadDelete", "LeadConvert", "LeadGetFieldInfo", "LeadGetFieldOptions" })
            {
                // Each request gets its own deep copy of the lead object.
                JObject reply = Post(name, new JObject { { "Token", customer }, { "Lead", lead.DeepClone() }, { "Version", "17.4" } });
                Assert.Equal(-1, (int)reply["Code"]);
                Assert.StartsWith("Access Denied", (string)reply["Msg"][0]);
            }
        }
    }
}
