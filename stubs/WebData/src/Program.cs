// Stand-in for the CRM Web Data server: HTTP on 127.0.0.1 (HttpListener), the SOAP envelope of
// the WCF client (POST data.svc) and the file download (GET download.aspx).
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace WebData
{
    public static class Program
    {
        const string SoapNs = "http://schemas.xmlsoap.org/soap/envelope/";
        static Ops ops;

        public static int Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 8091;
            string seedPath = args.Length > 1 ? args[1] : FindSeed();
            if (seedPath == null || !File.Exists(seedPath))
            {
                Console.Error.WriteLine("seed.json not found (give its path as the second argument)");
                return 1;
            }
            ops = new Ops(Store.Load(seedPath));

            HttpListener listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            Console.WriteLine("Web Data stand-in on http://127.0.0.1:" + port + "/data.svc (seed " + seedPath + ")");
            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                ThreadPool.QueueUserWorkItem(_ => Serve(context));
            }
        }

        /// <summary>seed.json beside the exe, else stubs/WebData/seed.json in a folder above it.</summary>
        static string FindSeed()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            if (File.Exists(Path.Combine(dir, "seed.json"))) return Path.Combine(dir, "seed.json");
            for (DirectoryInfo d = new DirectoryInfo(dir); d != null; d = d.Parent)
            {
                string candidate = Path.Combine(d.FullName, "stubs", "WebData", "seed.json");
                if (File.Exists(candidate)) return candidate;
            }
            return null;
        }

        static void Serve(HttpListenerContext context)
        {
            try
            {
                string path = context.Request.Url.AbsolutePath;
                if (context.Request.HttpMethod == "GET" && path.EndsWith("/download.aspx", StringComparison.OrdinalIgnoreCase))
                {
                    Download(context);
                }
                else if (context.Request.HttpMethod == "POST")
                {
                    Soap(context);
                }
                else
                {
                    Send(context, 404, "text/plain; charset=utf-8", Encoding.UTF8.GetBytes("Not found"));
                }
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(e);
                try { Send(context, 500, "text/plain; charset=utf-8", Encoding.UTF8.GetBytes(e.Message)); } catch (Exception) { }
            }
        }

        static void Soap(HttpListenerContext context)
        {
            string xml;
            using (StreamReader reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
            {
                xml = reader.ReadToEnd();
            }
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xml);
            XmlNamespaceManager ns = new XmlNamespaceManager(doc.NameTable);
            ns.AddNamespace("s", SoapNs);
            XmlElement call = doc.SelectSingleNode("/s:Envelope/s:Body/*", ns) as XmlElement;
            string action = (context.Request.Headers["SOAPAction"] ?? "").Trim('"', ' ');
            string op = action.Length > 0 ? action.Substring(action.LastIndexOf('/') + 1) : (call == null ? "" : call.LocalName);

            string inner;
            if (op == "UploadFile")
            {
                bool ok = call != null && ops.Upload(Child(call, "token"), Child(call, "key"), Child(call, "fileName"), Contents(call));
                Console.WriteLine("UploadFile -> " + ok);
                inner = "<UploadFileResponse xmlns=\"http://tempuri.org/\"><UploadFileResult>" + (ok ? "true" : "false") + "</UploadFileResult></UploadFileResponse>";
            }
            else
            {
                JObject reply;
                try
                {
                    string request = call == null ? null : Child(call, "request");
                    string json = Encoding.UTF8.GetString(Convert.FromBase64String(request ?? ""));
                    reply = ops.Handle(op, ParseObject(json));
                }
                catch (Exception e) when (e is FormatException || e is JsonException || e is InvalidCastException)
                {
                    reply = Ops.Error("Unreadable request: " + e.Message);
                }
                Console.WriteLine(op + " -> " + reply["Code"] + (reply.Value<int>("Code") != 0 ? " " + reply["Msg"].ToString(Newtonsoft.Json.Formatting.None) : ""));
                string result = Convert.ToBase64String(Encoding.UTF8.GetBytes(reply.ToString(Newtonsoft.Json.Formatting.None)));
                inner = "<" + op + "Response xmlns=\"http://tempuri.org/\"><" + op + "Result>" + result + "</" + op + "Result></" + op + "Response>";
            }
            string envelope = "<s:Envelope xmlns:s=\"" + SoapNs + "\"><s:Body>" + inner + "</s:Body></s:Envelope>";
            Send(context, 200, "text/xml; charset=utf-8", Encoding.UTF8.GetBytes(envelope));
        }

        /// <summary>JSON object text, with dates kept as the strings they were sent as.</summary>
        public static JObject ParseObject(string json)
        {
            using (JsonTextReader reader = new JsonTextReader(new StringReader(json)) { DateParseHandling = DateParseHandling.None })
            {
                return JObject.Load(reader);
            }
        }

        static string Child(XmlElement parent, string localName)
        {
            XmlElement e = parent.ChildNodes.OfType<XmlElement>().FirstOrDefault(x => x.LocalName == localName);
            return e == null ? null : e.InnerText;
        }

        /// <summary>The bytes of the DataContract-serialized MemoryStream (_buffer from _origin to _length).</summary>
        static byte[] Contents(XmlElement call)
        {
            XmlElement stream = call.ChildNodes.OfType<XmlElement>().FirstOrDefault(x => x.LocalName == "fileContents");
            if (stream == null) return new byte[0];
            byte[] buffer = Convert.FromBase64String(Child(stream, "_buffer") ?? "");
            int origin, length;
            if (!int.TryParse(Child(stream, "_origin"), out origin)) origin = 0;
            if (!int.TryParse(Child(stream, "_length"), out length)) length = buffer.Length;
            length = Math.Min(length, buffer.Length);
            origin = Math.Min(Math.Max(origin, 0), length);
            return buffer.Skip(origin).Take(length - origin).ToArray();
        }

        static void Download(HttpListenerContext context)
        {
            string docKey = null, token = null;
            string raw = context.Request.RawUrl;
            int q = raw.IndexOf('?');
            foreach (string pair in (q < 0 ? "" : raw.Substring(q + 1)).Split('&'))
            {
                int eq = pair.IndexOf('=');
                if (eq <= 0) continue;
                string name = pair.Substring(0, eq);
                // Keys may arrive unescaped: a '+' stays a '+', and a space stands for one.
                string value = Uri.UnescapeDataString(pair.Substring(eq + 1)).Replace(' ', '+');
                if (name.Equals("DocKey", StringComparison.OrdinalIgnoreCase)) docKey = value;
                else if (name.Equals("token", StringComparison.OrdinalIgnoreCase)) token = value;
            }
            string error;
            byte[] bytes = ops.Download(token, docKey, out error);
            Console.WriteLine("download.aspx " + docKey + " -> " + (bytes == null ? error : bytes.Length + " bytes"));
            if (bytes == null)
            {
                Send(context, error == "Invalid token" ? 403 : 404, "text/plain; charset=utf-8", Encoding.UTF8.GetBytes(error));
                return;
            }
            Send(context, 200, "application/octet-stream", bytes);
        }

        static void Send(HttpListenerContext context, int status, string contentType, byte[] body)
        {
            context.Response.StatusCode = status;
            context.Response.ContentType = contentType;
            context.Response.ContentLength64 = body.Length;
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.OutputStream.Close();
        }
    }
}
