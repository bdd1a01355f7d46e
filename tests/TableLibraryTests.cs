/*
 * Calls the table library's repositories in-process against the server that the Portal fixture
 * starts. Client logs into the data service as the service user through AuthRepository. Create
 * saves a column set-up under a fresh GUID-based name through CSURepository, so tests never share
 * a record. The tests then read it back through the same repository, through the portal API path
 * with a partner token, through ColumnRepository, or as HTML from TableRepository. They check that
 * columns round trip, that reads of a missing record give an empty object, and that generateTable
 * encodes text and drops settings it does not know.
 */
using System;
using System.Linq;
using System.Web.Util;
using ObviLix;
using ObviLix.User;
using ValrariaTableLibrary.Models;
using ValrariaTableLibrary.Services;
using Xunit;

namespace Tests
{
    // Jobs of the table library, called in-process as its callers do, against the stand-in
    // that the Portal fixture starts (tests/App.config points WebDataURL at it).
    [Collection("Portal")]
    public class TableLibraryTests
    {
        /// <summary>
        /// The fixture is used here only for partner tokens in the portal API tests.
        /// </summary>
        readonly PortalFixture portal;

        public TableLibraryTests(PortalFixture portal)
        {
            this.portal = portal;
            // Mono's System.Web looks up the encoder in its web configuration the first time it
            // HTML-encodes, and in the test runner's AppDomain that swaps out the domain's config
            // (tests/App.config): later reads of WebDataURL come back null. Naming the default
            // encoder up front keeps that lookup, and the swap, from happening.
            HttpEncoder.Current = new HttpEncoder();
        }

        /// <summary>
        /// Each call builds a new client with the service user's credentials. Tests use it for all
        /// repository calls that need the data service.
        /// </summary>
        static MaxWebDataClient Client()
        {
            return new AuthRepository().setAuthentication(PortalFixture.Database, "PortalService", "Svc-Pass-1");
        }

        static ColumnSetUp Create(MaxWebDataClient client, params ColumnInfo[] columns)
        {
            // Name ends in a new GUID in N format (32 hex digits, no hyphens), so each test saves
            // a new set-up. When no columns are passed, two defaults are used, one with a
            // non-ASCII header to see that text survives the round trip.
            ColumnSetUp setUp = new ColumnSetUp
            {
                ApplicationId = "MaxExternalPortals",
                Name = "Partner.Table." + Guid.NewGuid().ToString("N"),
                Description = "Leads table",
                User = "PortalService",
                Columns = columns.Length > 0 ? columns : new[]
                {
                    new ColumnInfo { Header = "Name", Content = "[FirstName] [LastName]", Alignment = "Left", Width = 120 },
                    new ColumnInfo { Header = "Société", Content = "[CompanyName]", Alignment = "Right", Width = 80 }
                }
            };
            // The returned set-up carries the Key that the later reads and the delete use.
            return new CSURepository(client).createColumnSetUp(setUp);
        }

        static void AssertColumns(ColumnInfo[] expected, ColumnInfo[] actual)
        {
            // Columns compare as Header|Content|Alignment|Width strings in order, for example
            // Name|[FirstName] [LastName]|Left|120. Any changed, missing or reordered column
            // fails.
            Assert.Equal(expected.Select(c => c.Header + "|" + c.Content + "|" + c.Alignment + "|" + c.Width),
                         actual.Select(c => c.Header + "|" + c.Content + "|" + c.Alignment + "|" + c.Width));
        }

        [Fact]
        public void SetAuthenticationGivesAClientLoggedInWithTheServiceUser()
        {
            MaxWebDataClient client = Client();
            Assert.False(string.IsNullOrEmpty(client.Authenticate()));
            // Exactly one current user is expected, and it is the service user.
            Assert.Equal("PortalService", client.GetCurrentUser().Single().Key.UID);

            MaxWebDataClient wrong = new AuthRepository().setAuthentication(PortalFixture.Database, "PortalService", "wrong");
            // Throws<Exception> matches only the exact type Exception, not a subclass.
            Assert.Throws<Exception>(() => wrong.Authenticate());
        }

        [Fact]
        public void CreatedColumnSetUpReadsBackWithItsColumnsAndName()
        {
            MaxWebDataClient client = Client();
            ColumnSetUp created = Create(client);
            Assert.False(string.IsNullOrEmpty(created.Key));
            // Another user's set-up of the same table, saved later, reads back for that user only.
            ColumnSetUp other = new CSURepository(client).createColumnSetUp(new ColumnSetUp { ApplicationId = "MaxExternalPortals",
                Name = created.Name, User = "OtherUser", Columns = new[] { new ColumnInfo { Header = "Email", Content = "[Email]" } } });
            // Another user's set-up under the same name is found when that user is asked for.
            Assert.Equal(other.Key, new CSURepository(client).getColumnSetUp(created.Name, "OtherUser").Key);

            // An empty user reads back the first record, owned by the service user, not the later
            // record of the other user.
            ColumnSetUp read = new CSURepository(client).getColumnSetUp(created.Name, "");
            Assert.Equal(created.Key, read.Key);
            Assert.Equal(created.Name, read.Name);
            Assert.Equal("MaxExternalPortals", read.ApplicationId);
            Assert.Equal("Leads table", read.Description);
            Assert.Equal("PortalService", read.User);
            AssertColumns(created.Columns, read.Columns);
        }

        [Fact]
        public void UpdateChangesTheColumnsAndDeleteRemovesTheSetUp()
        {
            MaxWebDataClient client = Client();
            CSURepository setUps = new CSURepository(client);
            ColumnSetUp setUp = Create(client);
            setUp.Columns = new[] { new ColumnInfo { Header = "Adresse électronique", Content = "[Email]", Alignment = "Center", Width = 200 } };
            setUp.Description = "Changed";
            // The update reports success with true.
            Assert.True(setUps.updateColumnSetUp(setUp));

            ColumnSetUp read = setUps.getColumnSetUp(setUp.Name, "PortalService");
            Assert.Equal("Changed", read.Description);
            AssertColumns(setUp.Columns, read.Columns);

            Assert.True(setUps.deleteColumnSetUp(setUp.Key));
            read = setUps.getColumnSetUp(setUp.Name, "PortalService");
            // After the delete, the read returns an object whose Key and Columns are null, not a
            // null object.
            Assert.Null(read.Key);
            Assert.Null(read.Columns);
        }

        [Fact]
        public void SetUpReadsBackThroughThePortalApiWithAPortalToken()
        {
            ColumnSetUp created = Create(Client());
            // This path reads through the portal API with a partner token instead of the service
            // client.
            ColumnSetUp read = new CSURepository().getColumnSetUpWithPAPI(created.Name, portal.Login(), "anna");
            Assert.Equal(created.Key, read.Key);
            Assert.Equal(created.Name, read.Name);
            Assert.Equal("PortalService", read.User);
            AssertColumns(created.Columns, read.Columns);
            // This path fills in LastModifyTime, so it must be later than the minimum.
            Assert.True(read.LastModifyTime > DateTime.MinValue);
        }

        [Fact]
        public void ReadsOfAMissingSetUpGiveAnEmptyOne()
        {
            string missing = "Partner.Missing." + Guid.NewGuid().ToString("N");
            ColumnSetUp read = new CSURepository(Client()).getColumnSetUp(missing, "");
            Assert.Null(read.Name);
            read = new CSURepository().getColumnSetUpWithPAPI(missing, portal.Login(), "anna");
            Assert.Null(read.Name);
            // An empty token also yields an empty set-up rather than an exception.
            Assert.Null(new CSURepository().getColumnSetUpWithPAPI(missing, "", "anna").Name);

            // A Custom record without its columns document (the seed's Partner.Dashboard).
            read = new CSURepository(Client()).getColumnSetUp("Partner.Dashboard", "");
            Assert.Null(read.Columns);
            // The server's error text comes back in User, which the test checks as it stands.
            Assert.Contains("Document associated with Custom record does not exist", read.User);
        }

        [Fact]
        public void GetColumnGivesTheFieldNamesOfTheColumns()
        {
            MaxWebDataClient client = Client();
            ColumnSetUp created = Create(client);
            // Field names come out in bracket order across the columns: two from the first
            // column's content and one from the second.
            Assert.Equal(new[] { "FirstName", "LastName", "CompanyName" },
                new ColumnRepository(client).getColumn(created.Name, "").Select(t => (string)t).ToArray());
        }

        [Fact]
        public void GenerateTableGivesHeadersWidthsAlignmentAndEncodedCells()
        {
            MaxWebDataClient client = Client();
            ColumnSetUp created = Create(client,
                new ColumnInfo { Header = "Name", Content = "[FirstName] [LastName]", Alignment = "Left", Width = 120 },
                new ColumnInfo { Header = "Company & Co", Content = "[CompanyName]", Alignment = "Right", Width = 80 },
                new ColumnInfo { Header = "City", Content = "[City]", Alignment = "Center", Width = 60 });
            string html = new TableRepository(client).generateTable(created.Name, "",
                "{\"Data\":[{\"FirstName\":\"Ada\",\"LastName\":\"Lovelace\",\"CompanyName\":\"Analytical & Co\",\"City\":\"London\"}," +
                "{\"FirstName\":\"Alan\",\"LastName\":\"Turing\",\"CompanyName\":\"<Bletchley>\",\"City\":\"Wilmslow\"}]}");

            // The table id is the set-up name. The datetime value varies, so only the text before
            // and after it is matched.
            Assert.StartsWith("<table id='" + created.Name + "' datetime='", html);
            // Width becomes a px style on a div and Alignment becomes an align class on each cell.
            // Headers and cell values are HTML-encoded, so & becomes &amp; and <Bletchley> becomes
            // &lt;Bletchley&gt;.
            Assert.EndsWith("'><thead><tr>" +
                "<th><div style='width:120px;'>Name</div></th><th><div style='width:80px;'>Company &amp; Co</div></th><th><div style='width:60px;'>City</div></th>" +
                "</tr></thead><tbody>" +
                "<tr><td class='alignLeft'>Ada Lovelace</td><td class='alignRight'>Analytical &amp; Co</td><td class='alignCenter'>London</td></tr>" +
                "<tr><td class='alignLeft'>Alan Turing</td><td class='alignRight'>&lt;Bletchley&gt;</td><td class='alignCenter'>Wilmslow</td></tr>" +
                "</tbody></table>", html);
        }

        [Fact]
        public void GenerateTableLeavesOutANegativeWidthAnUnknownAlignmentAndAMissingField()
        {
            MaxWebDataClient client = Client();
            ColumnSetUp created = Create(client, new ColumnInfo { Header = "Note", Content = "[Missing]!", Alignment = "left", Width = -1 });
            string html = new TableRepository(client).generateTable(created.Name, "", "{\"Data\":[{\"FirstName\":\"Ada\"}]}");
            // Width -1 gives a div with no style, and lowercase left gives a cell with no class.
            // The missing field renders as nothing, so only the literal ! remains.
            Assert.EndsWith("'><thead><tr><th><div>Note</div></th></tr></thead><tbody><tr><td>!</td></tr></tbody></table>", html);
        }

        [Fact]
        public void DeletingAMissingSetUpRaisesTheServersMessage()
        {
            // Deleting a key that has no record throws MaxWebDataException carrying the server's
            // text.
            MaxWebDataException e = Assert.Throws<MaxWebDataException>(() => new CSURepository(Client()).deleteColumnSetUp("Q3VzdG9tCTk5OTk="));
            Assert.Contains("does not exist", e.Message);
        }
    }
}
