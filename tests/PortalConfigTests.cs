/*
 * Checks PortalConfigHelper against the Sections.xml file in the current directory: reading a
 * database's entries, writing a section, deleting a user, and getting a failure back as a
 * dictionary entry instead of a thrown exception.
 */
using System.IO;
using PortalConfig;
using Xunit;

namespace Tests
{
    // Jobs of the portal config part: PortalConfigHelper over the Databases section and Sections.xml.
    public class PortalConfigTests
    {
        [Fact]
        public void ReadGivesTheDatabaseServiceUserAndNothingForAnUnknownDatabase()
        {
            var helper = new PortalConfigHelper();
            Assert.Equal("Svc-Pass-1", helper.Read("PartnerPortal")["PortalService"]);
            Assert.Empty(helper.Read("NoSuchDatabase"));
        }

        [Fact]
        public void UpdateWritesTheValueAndDeleteTakesItOut()
        {
            var helper = new PortalConfigHelper();
            // Update also returns the database's entries, so the service user must still be there
            // after the write.
            var section = helper.Update("PartnerPortal", "portal/http_handler", "<param name=\"foo\" value=\"bar\" />");
            Assert.Equal("Svc-Pass-1", section["PortalService"]);
            string written = File.ReadAllText("Sections.xml");
            Assert.Contains("portal/http_handler", written);
            Assert.Contains("PortalService", written);

            // Deleting the user drops its name from the file but keeps the database's.
            helper.Delete("PartnerPortal", "PortalService", null);
            written = File.ReadAllText("Sections.xml");
            Assert.Contains("PartnerPortal", written);
            Assert.DoesNotContain("PortalService", written);
        }

        [Fact]
        public void AFailureComesBackAsAnExceptionEntry()
        {
            string home = Directory.GetCurrentDirectory();
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            // A directory named Sections.xml makes the file write fail.
            Directory.CreateDirectory(Path.Combine(dir, "Sections.xml"));
            Directory.SetCurrentDirectory(dir);
            try
            {
                var reply = new PortalConfigHelper().Update("PartnerPortal", "x", "y");
                Assert.Single(reply);
                Assert.True(reply.ContainsKey("Exception"));
            }
            finally
            {
                // The working directory is process-wide, so it is restored even when an assertion
                // fails.
                Directory.SetCurrentDirectory(home);
            }
        }
    }
}
