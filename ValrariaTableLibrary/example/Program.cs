using System;
using ObviLix;
using ValrariaTableLibrary.Models;
using ValrariaTableLibrary.Services;

namespace Example
{
    // Logs in to the Web Data server (start it with `bash start.sh`), creates a column set-up for a
    // table, reads it back and prints the HTML table of a few JSON rows.
    public static class Program
    {
        public static void Main()
        {
            MaxWebDataClient client = new AuthRepository().setAuthentication("PartnerPortal", "PortalService", "Svc-Pass-1");
            string table = "Partner.Example." + DateTime.UtcNow.Ticks;
            CSURepository setUps = new CSURepository(client);
            setUps.createColumnSetUp(new ColumnSetUp
            {
                ApplicationId = "MaxExternalPortals",
                Name = table,
                Description = "Leads of the example",
                User = "PortalService",
                Columns = new[]
                {
                    new ColumnInfo { Header = "Name", Content = "[FirstName] [LastName]", Alignment = "Left", Width = 120 },
                    new ColumnInfo { Header = "Company", Content = "[CompanyName]", Alignment = "Right", Width = 80 }
                }
            });

            ColumnSetUp read = setUps.getColumnSetUp(table, "");
            Console.WriteLine("Column set-up " + read.Name + " of " + read.User + ": " + read.Columns.Length + " columns");
            Console.WriteLine(new TableRepository(client).generateTable(table, "",
                "{\"Data\":[{\"FirstName\":\"Ada\",\"LastName\":\"Lovelace\",\"CompanyName\":\"Analytical & Co\"}," +
                "{\"FirstName\":\"Alan\",\"LastName\":\"Turing\",\"CompanyName\":\"<Bletchley>\"}]}"));
        }
    }
}
