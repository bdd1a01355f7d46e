/*
 * Sends the address book jobs as JSON bodies through portal.Post and checks what the logged-in
 * partner may list, read, create, change and delete. Call puts the token into each body. Ok and
 * AssertError check the reply's Code and message. Entries and Keys pull the records and their keys
 * out of a successful reply. The checks look for single keys with Contains and DoesNotContain, so
 * entries added by other tests do not disturb them.
 */
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Tests
{
    // Address book jobs through the running program, and the visibility rules they rest on.
    [Collection("Portal")]
    public class AbEntryTests
    {
        /// <summary>
        /// Keys of address book entries, used exactly as the replies give them; the list test
        /// expects the second and third in the partner's list, while the last two on the next line
        /// must stay hidden.
        /// </summary>
        private const string Northwind = "Q29tcGFueQkxMDAx", Fabrikam = "Q29tcGFueQkxMDAz", Greta = "SW5kaXZpZHVhbAkzMDAx";
        private const string AdventureWorks = "Q29tcGFueQkxMDA0", Tailspin = "Q29tcGFueQkxMDA1", Hana = "Q29udGFjdAkyMDA3";
        /// <summary>
        /// Start of the message AbEntryRead gives for a key outside the partner's entries;
        /// AssertError only needs the reply's first message to contain it.
        /// </summary>
        private const string Denied = "Access to the details of this Address Book entry is denied";
        private readonly PortalFixture portal;

        public AbEntryTests(PortalFixture portal)
        {
            this.portal = portal;
        }

        /// <summary>
        /// Json.NET parses the single-quoted JSON the tests write; the token is then set at the top
        /// level of the body, replacing any Token already there, and the body is posted under the
        /// job name.
        /// </summary>
        private JObject Call(string name, string token, string json)
        {
            JObject body = JObject.Parse(json);
            body["Token"] = token;
            return portal.Post(name, body);
        }

        /// <summary>
        /// Returns the reply so calls can chain; on failure the whole reply becomes the assertion
        /// message.
        /// </summary>
        private static JObject Ok(JObject reply)
        {
            Assert.True((int)reply["Code"] == 0, reply.ToString());
            return reply;
        }

        /// <summary>
        /// An error reply has Code -1 and its text in Msg[0]; only a substring is compared.
        /// </summary>
        private static void AssertError(JObject reply, string text)
        {
            Assert.True((int)reply["Code"] == -1, reply.ToString());
            Assert.Contains(text, (string)reply["Msg"][0]);
        }

        /// <summary>
        /// Reads one entry by key with a fixed field list that includes two nested Address fields;
        /// a hidden key gives an error reply, not an empty list, as the first test shows.
        /// </summary>
        private JObject ReadByKey(string token, string key)
        {
            return Call("AbEntryRead", token, "{'AbEntry':{'Criteria':{'SearchQuery':{'Key':{'$EQ':'" + key + "'}}}," +
                "'Scope':{'Fields':{'Key':1,'FullName':1,'Phone':1,'Address':{'AddressLine1':1,'City':1}}}}}");
        }

        /// <summary>
        /// Asserts success first, then casts the records under Data.AbEntryRead.AbEntry.Data; the
        /// cast throws if that node is not an array.
        /// </summary>
        private static JArray Entries(JObject reply)
        {
            return (JArray)Ok(reply)["Data"]["AbEntryRead"]["AbEntry"]["Data"];
        }

        /// <summary>
        /// A record's Key may come back as an object holding Value or as a plain string;
        /// {'Value':'abc'} and 'abc' both yield abc.
        /// </summary>
        private static List<string> Keys(JObject reply)
        {
            return Entries(reply).Select(e => (string)(e["Key"] is JObject ? e["Key"]["Value"] : e["Key"])).ToList();
        }

        /// <summary>
        /// '%' matches any FullName, so this lists every entry the partner may see that has a
        /// FullName.
        /// </summary>
        private List<string> List(string token)
        {
            return Keys(Call("AbEntryRead", token, "{'AbEntry':{'Criteria':{'SearchQuery':{'$LIKE':{'FullName':'%'}}},'Scope':{'Fields':{'Key':1,'FullName':1}}}}"));
        }

        /// <summary>
        /// Creates an entry from the given Data JSON and returns the new key as a string from
        /// Data.AbEntryCreate.AbEntry.Data.Key.
        /// </summary>
        private string Create(string token, string data)
        {
            JObject reply = Ok(Call("AbEntryCreate", token, "{'AbEntry':{'Data':" + data + "}}"));
            return (string)reply["Data"]["AbEntryCreate"]["AbEntry"]["Data"]["Key"];
        }

        /// <summary>
        /// The parent company is the one PartnerRead's email test groups with the partner's own
        /// entry AnnaKey, so the new contact is a co-worker the partner may update or delete;
        /// lastName keeps entries of different tests apart.
        /// </summary>
        private string CreateCoworker(string token, string lastName)
        {
            return Create(token, "{'Type':'Contact','FirstName':'Test','LastName':'" + lastName + "','ParentKey':'" + Northwind + "','Lead':false}");
        }

        /// <summary>
        /// The list holds a customer company and an individual but neither hidden entry, and
        /// reading the hidden company by key is refused with Denied.
        /// </summary>
        [Fact]
        public void AbEntryReadListsThePartnersEntriesAndReadsOnlyVisibleKeys()
        {
            string token = portal.Login();
            List<string> keys = List(token);
            Assert.Contains(Fabrikam, keys);
            Assert.Contains(Greta, keys);
            Assert.DoesNotContain(Tailspin, keys);
            Assert.DoesNotContain(Hana, keys);

            Assert.Equal("Fabrikam Foods", (string)Entries(ReadByKey(token, Fabrikam)).Single()["FullName"]);
            AssertError(ReadByKey(token, Tailspin), Denied);

            // Without a Scope the default fields are read, and a contact without CompanyName takes its company's name.
            string contact = Create(token, "{'Type':'Contact','FirstName':'Lena','LastName':'Noscope','ParentKey':'" + Fabrikam + "','Lead':false}");
            // The same criteria are sent without and with a Scope, so any difference in the
            // returned keys could only come from leaving the Scope out.
            string criteria = "'Criteria':{'SearchQuery':{'Type':{'$IN':['Company','Contact']}}}";
            JObject plain = Call("AbEntryRead", token, "{'AbEntry':{" + criteria + "}}");
            // Leaving out Scope may change the fields returned but not which entries come back.
            Assert.Equal(Keys(Call("AbEntryRead", token, "{'AbEntry':{" + criteria + ",'Scope':{'Fields':{'Key':1}}}}")), Keys(plain));
            // The default fields include CompanyName; the new contact was created without one and
            // reads back with its parent company's full name. Its Key is an object here, hence the
            // Value lookup.
            Assert.Equal("Fabrikam Foods", (string)Entries(plain).Single(e => (string)e["Key"]["Value"] == contact)["CompanyName"]);
        }

        /// <summary>
        /// Category 11 picks the partner's own company and a contact but not the customer company.
        /// The email domain filter picks the company and three contacts, which are sorted so the
        /// reply's order does not matter.
        /// </summary>
        [Fact]
        public void PartnerReadGivesTheEntriesTheCriteriaSelect()
        {
            JObject reply = Call("PartnerRead", portal.Login(),
                "{'AbEntry':{'Criteria':{'SearchQuery':{'$EQ':{'Category':'11'}}},'Scope':{'Fields':{'Key':1,'FullName':1}}}}");
            List<string> keys = Keys(reply);
            Assert.Contains(Northwind, keys);
            Assert.Contains("Q29udGFjdAkyMDA2", keys);
            Assert.DoesNotContain(Fabrikam, keys);

            JObject plain = Call("PartnerRead", portal.Login(), "{'AbEntry':{'Criteria':{'SearchQuery':{'Email':{'$LIKE':'%@northwind.example'}}}}}");
            Assert.Equal(new[] { Northwind, "Q29udGFjdAkyMDAx", "Q29udGFjdAkyMDAy", "Q29udGFjdAkyMDAz" }, Keys(plain).OrderBy(k => k));
        }

        /// <summary>
        /// FullName is built from FirstName and LastName, ParentKey reads back as an object with
        /// Value, and the nested Address given on create is stored on the new contact.
        /// </summary>
        [Fact]
        public void AbEntryCreateAddsAContactUnderThePartnersCompanyWithItsAddress()
        {
            string token = portal.Login();
            string key = Create(token, "{'Type':'Contact','FirstName':'Nina','LastName':'Ek','ParentKey':'" + Northwind + "','Lead':false," +
                "'Address':{'AddressLine1':'1 Harbour Road','City':'Gothenburg'}}");
            JToken entry = Entries(ReadByKey(token, key)).Single();
            Assert.Equal("Nina Ek", (string)entry["FullName"]);
            Assert.Equal(Northwind, (string)entry["ParentKey"]["Value"]);
            Assert.Equal("1 Harbour Road", (string)entry["Address"]["AddressLine1"]);
        }

        /// <summary>
        /// The update goes to a contact made for this test; the refusal for another partner's
        /// company is matched on the substring visibility access rules.
        /// </summary>
        [Fact]
        public void AbEntryUpdateChangesAVisibleEntryAndRefusesAnotherPartners()
        {
            string token = portal.Login();
            string key = CreateCoworker(token, "Update");
            Ok(Call("AbEntryUpdate", token, "{'AbEntry':{'Data':{'Key':'" + key + "','Phone':'555-0199','Address':{'AddressLine1':'2 Dock Street','City':'Gothenburg'}}}}"));
            JToken entry = Entries(ReadByKey(token, key)).Single();
            Assert.Equal("555-0199", (string)entry["Phone"]);
            Assert.Equal("2 Dock Street", (string)entry["Address"]["AddressLine1"]);
            AssertError(Call("AbEntryUpdate", token, "{'AbEntry':{'Data':{'Key':'" + Tailspin + "','Phone':'555-0198'}}}"), "visibility access rules");
        }

        /// <summary>
        /// After deletion PartnerRead finds nothing under the key; deleting another partner's
        /// contact gives a message of its own, different from update's.
        /// </summary>
        [Fact]
        public void AbEntryDeleteRemovesAVisibleEntryAndRefusesAnotherPartners()
        {
            string token = portal.Login();
            string key = CreateCoworker(token, "Delete");
            Ok(Call("AbEntryDelete", token, "{'AbEntry':{'Data':{'Key':'" + key + "'}}}"));
            Assert.Empty(Keys(Call("PartnerRead", token, "{'AbEntry':{'Criteria':{'SearchQuery':{'$EQ':{'Key':'" + key + "'}}},'Scope':{'Fields':{'Key':1}}}}")));
            AssertError(Call("AbEntryDelete", token, "{'AbEntry':{'Data':{'Key':'" + Hana + "'}}}"), "Visibility Rules for AbEntry Delete violated");
        }

        /// <summary>
        /// Field info is an object keyed by field name, each field carrying Mandatory, MaxLength
        /// and DisplayName.
        /// </summary>
        [Fact]
        public void AbEntryGetFieldInfoGivesTheFieldDefinitions()
        {
            JObject info = (JObject)Ok(Call("AbEntryGetFieldInfo", portal.Login(), "{}"))["Data"]["AbEntryGetFieldInfo"]["AbEntry"]["Data"];
            Assert.True((bool)info["LastName"]["Mandatory"]);
            Assert.Equal(40, (int)info["FirstName"]["MaxLength"]);
            Assert.Equal("E-mail", (string)info["Email"]["DisplayName"]);
        }

        /// <summary>
        /// Options come only for the fields named under Options, each as a list in the order
        /// checked here; DoNotSolicitBy was not asked for and is absent.
        /// </summary>
        [Fact]
        public void AbEntryGetFieldOptionsGivesTheAskedFieldsOptions()
        {
            JObject data = (JObject)Ok(Call("AbEntryGetFieldOptions", portal.Login(), "{'AbEntry':{'Options':{'Category':1,'MrMs':1}}}"))
                ["Data"]["AbEntryGetFieldOptions"]["AbEntry"]["Data"];
            Assert.Equal(new[] { "Partner", "Customer", "Supplier" }, data["Category"].Select(o => (string)o["Value"]));
            Assert.Equal(new[] { "Mr.", "Ms.", "Dr." }, data["MrMs"].Select(o => (string)o["Value"]));
            Assert.Null(data["DoNotSolicitBy"]);
        }

        /// <summary>
        /// The read by key succeeds only if a link to the partner's company is enough, as in the
        /// $HASLINK part of IsAbEntryAccessible's query.
        /// </summary>
        [Fact]
        public void AnEntryLinkedToThePartnersCompanyIsVisible()
        {
            // Adventure Works has no PartnerKey, only a type-23 link to Northwind.
            Assert.Equal("Adventure Works", (string)Entries(ReadByKey(portal.Login(), AdventureWorks)).Single()["FullName"]);
        }

        /// <summary>
        /// A contact under a customer company is visible through that company, and its address is
        /// stored on it alone: the company still reads back its own first address line.
        /// </summary>
        [Fact]
        public void AContactCreatedUnderACustomerIsVisibleThroughItsCompanyWithItsOwnAddress()
        {
            string token = portal.Login();
            string key = Create(token, "{'Type':'Contact','FirstName':'Ola','LastName':'Ek','ParentKey':'" + Fabrikam + "','Lead':false," +
                "'Address':{'AddressLine1':'8 Quay','City':'Malmo'}}");
            Assert.Equal("8 Quay", (string)Entries(ReadByKey(token, key)).Single()["Address"]["AddressLine1"]);
            Assert.Equal("5 Mill Lane", (string)Entries(ReadByKey(token, Fabrikam)).Single()["Address"]["AddressLine1"]);
        }

        /// <summary>
        /// A company created with no ParentKey and no PartnerKey in its data still shows up in the
        /// partner's list afterwards.
        /// </summary>
        [Fact]
        public void ACompanyThePartnerCreatesIsItsCustomer()
        {
            string token = portal.Login();
            string key = Create(token, "{'Type':'Company','CompanyName':'Zeta Partners','Lead':false}");
            Assert.Contains(key, List(token));
        }

        /// <summary>
        /// A Key condition given as {'$EQ':{'Body':key}} returns the entry and also a contact under
        /// it; the second key is the contact that CaseOpportunityTests calls Erik.
        /// </summary>
        [Fact]
        public void AReadByBodyGivesTheEntryAndItsContacts()
        {
            JObject reply = Call("AbEntryRead", portal.Login(),
                "{'AbEntry':{'Criteria':{'SearchQuery':{'Key':{'$EQ':{'Body':'" + Fabrikam + "'}}}},'Scope':{'Fields':{'Key':1}}}}");
            Assert.Contains(Fabrikam, Keys(reply));
            Assert.Contains("Q29udGFjdAkyMDA0", Keys(reply));
        }
    }
}
