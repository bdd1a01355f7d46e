/*
 * Builds the shared test environment: finds the checkout root, runs start.sh with bash and waits
 * until the HTTP API answers, then offers JSON POST and GET helpers and a login that returns a
 * token. Dispose runs start.sh stop. PortalCollection makes xUnit build one instance for every
 * class in the Portal collection and run those classes one after another.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Threading;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Tests
{
    // Starts the program as the README does (start.sh: stand-in CRM server, FastCGI host, nginx) and talks to it.
    public class PortalFixture : IDisposable
    {
        public const string Url = "http://127.0.0.1:8090/api/";
        public const string Database = "PartnerPortal";
        public const string Anna = "anna@northwind.example", AnnaPassword = "Partner#1";
        public const string Bruno = "bruno@contoso.example", BrunoPassword = "Partner#2";
        public readonly string Root;

        public PortalFixture()
        {
            Root = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(Root, "Backend.sln"))) Root = Path.GetDirectoryName(Root);
            Run("start.sh");
            DateTime until = DateTime.Now.AddSeconds(120);
            while (true)
            {
                // Any reply that arrives without a WebException counts as ready; WebClient raises
                // one for refused connections and non-success statuses. After 120 seconds the
                // filter stops matching and the exception ends the constructor.
                try { Post("TokenValid", new JObject()); return; }
                catch (WebException) when (DateTime.Now < until) { Thread.Sleep(1000); }
            }
        }

        public void Dispose()
        {
            Run("start.sh stop");
        }

        private void Run(string args)
        {
            var start = new ProcessStartInfo("bash", args) { WorkingDirectory = Root, UseShellExecute = false };
            using (var p = Process.Start(start)) p.WaitForExit();
        }

        public JObject Post(string name, JObject body)
        {
            using (var web = new WebClient())
            {
                web.Headers[HttpRequestHeader.ContentType] = "application/json";
                return JObject.Parse(web.UploadString(Url + name, body.ToString()));
            }
        }

        public JObject Get(string name, string query)
        {
            // The query string is appended as given, without encoding.
            using (var web = new WebClient()) return JObject.Parse(web.DownloadString(Url + name + "?" + query));
        }

        public string Login(string uid = Anna, string password = AnnaPassword)
        {
            // The defaults log in the default partner; a non-zero Code fails the calling test
            // here.
            JObject reply = Post("Authenticate", new JObject { { "Database", Database }, { "UID", uid }, { "Password", password }, { "Category", "Partner" } });
            Assert.True((int)reply["Code"] == 0, reply.ToString());
            return (string)reply["Data"]["Token"];
        }
    }

    [CollectionDefinition("Portal")]
    public class PortalCollection : ICollectionFixture<PortalFixture>
    {
    }
}
