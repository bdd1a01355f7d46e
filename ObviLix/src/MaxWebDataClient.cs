/*
 * Wraps a WCF data service proxy so that callers can send JSON requests for address book entries,
 * leads, notes, documents, custom records, opportunities, cases and schema. Most request methods
 * first call Authenticate(), which logs in once with the stored credentials and caches the token.
 * The token and a globalization block are then added to the request JSON, which is serialized as
 * UTF-8 and handed to one proxy operation. The CRUDResponseText overloads pick that operation from
 * a method-type and entry-type string pair and return raw text, and CRUD adds a Code check and
 * unwraps one section. Many entity methods add Token, Globalization and sometimes a searcher
 * Configuration directly to the caller's object, so such an object can be sent only once, while
 * the upload helpers send binary content with a caller-supplied bearer token.
 */
using System;
using System.Configuration;
using System.IO;
using System.ServiceModel;
using System.Text;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

using ObviLix.MaxWebData;









namespace ObviLix
{
    /// <summary>
    /// Wraps the WCF DataClient for one address book session. It holds the credentials and a single
    /// cached token that every request method reuses through Authenticate().
    /// </summary>
    public class MaxWebDataClient
    {
        /// <summary>
        /// Sent as Database in the login body. Together with username and password, it is read only
        /// when Authenticate() finds no cached token.
        /// </summary>
        public String addressBook { get; set; }
        public String username { get; set; }
        /// <summary>
        /// Sent as Password in the login body that Authenticate() builds.
        /// </summary>
        public String password { get; set; }
        /// <summary>
        /// The session token that every request method shares. The empty string means no session,
        /// and the next Authenticate() call replaces it with the server's token.
        /// Authenticate(String) can also set it directly.
        /// </summary>
        public String token { get; set; }
        /// <summary>
        /// Holds the error text of the last failed login or token check. Successful calls leave the
        /// earlier value in place, so it describes the most recent failure, not the most recent
        /// call.
        /// </summary>
        public string responseJSONMsg { get; set; }
        /// <summary>
        /// The service URL the proxy was built with. Changing it afterwards does not rebuild
        /// client.
        /// </summary>
        public String endpoint { get; set; }
        /// <summary>
        /// The WCF proxy that every service call goes through. Its InnerChannel is also used for
        /// per-call timeouts and outgoing HTTP headers.
        /// </summary>
        public DataClient client { get; set; }

        /// <summary>
        /// Leaves every property null, including client and token, so client, token and the
        /// credentials must be assigned before any request method runs.
        /// </summary>
        public MaxWebDataClient()
        {
        }

        /// <summary>
        /// Creates the client with empty credentials. The token starts as "" so Authenticate() will
        /// try a login unless a token is set first, for example through Authenticate(String token).
        /// </summary>
        public MaxWebDataClient(String endpoint)
        {
            try
            {

                this.endpoint = endpoint;
                client = DataClient(endpoint);
                token = "";
                // The credentials are empty strings rather than null, so a login made without
                // setting them sends empty Database, UID and Password values.
                addressBook = "";
                username = "";
                password = "";
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// The endpoint comes from the WebDataURL app setting. A missing setting gives null, and
        /// EndpointAddress then throws inside DataClient.
        /// </summary>
        public MaxWebDataClient(String ab, String uname, String pwd)
        {
            endpoint = ConfigurationManager.AppSettings["WebDataURL"];
            client = DataClient(endpoint);

            // The token stays empty, so the first request method to run triggers a login with
            // these three values.
            token = "";
            addressBook = ab;
            username = uname;
            password = pwd;
        }

        /// <summary>
        /// Builds a basic HTTP binding whose security mode is chosen from the URL scheme.
        /// </summary>
        private DataClient DataClient(String endpoint)
        {
            try
            {
                // A basic HTTP binding carries SOAP 1.1 over HTTP. The proxy operations used in
                // this class take a request stream and return a response stream on top of it.
                BasicHttpBinding basicHttpBinding = new BasicHttpBinding();
                // Raising both limits from the WCF default of 65536 bytes lets large reads and
                // document payloads through. MaxBufferSize must not exceed MaxReceivedMessageSize,
                // so the two are kept equal.
                basicHttpBinding.MaxReceivedMessageSize = Int32.MaxValue; //2147483647;
                basicHttpBinding.MaxBufferSize = Int32.MaxValue; //2147483647;
                // EndpointAddress parses the URL and throws on null or a malformed value, before
                // the scheme test below runs.
                var endPointAddress = new EndpointAddress(endpoint);

                bool isHttpsURL = endpoint.ToLowerInvariant().StartsWith("https://");
                if (isHttpsURL)
                    basicHttpBinding.Security.Mode = BasicHttpSecurityMode.Transport;
                else
                    basicHttpBinding.Security.Mode = BasicHttpSecurityMode.None;

                // The proxy is built from the binding and the address, and WCF opens its channel
                // on first use.
                return new DataClient(basicHttpBinding, endPointAddress);
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Builds the same login body that Authenticate() constructs inline, as indented JSON text
        /// from ToString(). Because it is protected virtual, a derived class can override it.
        /// </summary>
        protected virtual string AuthenticateRequestString()
        {
            return new JObject(
                new JProperty("Database", addressBook),
                new JProperty("UID", username),
                new JProperty("Password", password)
            ).ToString();
        }
        /// <summary>
        /// Logs in with addressBook, username and password, and stores the returned token for all
        /// later requests.
        /// </summary>
        public virtual String Authenticate()
        {

            // The cached token is returned without contacting the server, so a session is reused
            // until something sets token back to "". The token must be non-null here, which the
            // endpoint and credential constructors ensure by setting it to "".
            if (!token.Equals(""))
            {
                return token;
            }
            else
            {
                // data is declared outside the try so that the token can still be read from it
                // after the catch.
                JObject data = null;
                JToken jsonResponse = null;
                string requestText = "";

				try
                {

					// The body sent is of the form {"Database":...,"UID":...,"Password":...}.
					requestText = new JObject(
                        new JProperty("Database", addressBook),
                        new JProperty("UID", username),
                        new JProperty("Password", password)
                    ).ToString();

                    // The login body goes out as a UTF-8 MemoryStream. The response stream is read
                    // to the end and parsed as JSON on the next line.
                    Stream responseStream = client.Authenticate(new MemoryStream(Encoding.UTF8.GetBytes(requestText)));
                    // JToken.Parse accepts any JSON value. A reply that is not an object makes the
                    // Code lookup below throw, and the catch rewraps that failure.
                    jsonResponse = JToken.Parse(new StreamReader(responseStream).ReadToEnd());

                    // The service reports success as Code 0. On any other code, the first element
                    // of the Msg array becomes the error text and is kept in responseJSONMsg.
                    if (jsonResponse.Value<int>("Code") != 0)
                    {
                        // Only Msg[0] is kept and any later messages are dropped. For example, Msg
                        // ["Invalid password","Locked"] yields "Invalid password".
                        responseJSONMsg = String.Format("{0}", jsonResponse["Msg"][0]);
                        throw new MaxWebDataException(responseJSONMsg);
                    }

                    // If Data is absent, the cast yields null, and the token read below then
                    // throws NullReferenceException outside the try, so that failure is not
                    // rewrapped.
                    data = (JObject)jsonResponse["Data"];
                }
                catch (Exception ex)
                {
                    // Every failure, including a non-zero Code, a network error or bad JSON, is
                    // rewrapped as a plain Exception. The message names web.config and includes
                    // the inner message and stack trace.
                    throw new Exception("Authentication failed: Unable to authenticate into Web.Data using the provided Service User credentials in web.config. <br/> Error Message :  " + ex.Message + ex.StackTrace);
                }

                // The token is stored before returning so that the next call takes the cached path
                // above.
                token = data.Value<string>("Token");

                // A Code 0 reply whose Token is missing or empty stores null or "" here. The
                // request methods then see an empty result and throw their own authentication
                // error.
                return data.Value<string>("Token");
            }

        }
        /// <summary>
        /// Asks for custom field options, requesting the Key (Value and UID) and DisplayName. Any
        /// error is swallowed and an empty JObject is returned, so callers cannot tell a failure
        /// from an empty result.
        /// </summary>
        public JObject getCustomFieldOption()
        {
            // Starts as an empty object so that the method returns it unchanged when CRUD throws.
            JObject customFields = new JObject();
            try
            {
                // The request is
                // {"Custom":{"Data":null,"Options":{"Write":{"Key":{"Value":1,"UID":1},"DisplayName":1}}}}.
                // The explicit (JObject)null makes Data serialize as a JSON null.
                JObject getOption = new JObject(new JProperty("Custom",
                   new JObject(new JProperty("Data", (JObject)null),
                        new JProperty("Options",
                             new JObject(new JProperty("Write",
                                   new JObject(new JProperty("Key",
                                          new JObject(new JProperty("Value",
                                         1),
                                        new JProperty("UID", 1))),
                                        new JProperty("DisplayName", 1))))))));

                customFields = CRUD(getOption, "Custom", "");
            }
            catch (Exception e)
            {
            }

            return customFields;
        }
        /// <summary>
        /// Adopts an existing token. A non-empty token is first checked by calling
        /// AbEntryGetFieldInfo with it, and a non-zero Code throws. A null or empty token skips the
        /// check and is stored as given.
        /// </summary>
        public string Authenticate(String token)
        {
            JObject dataType = null;
            JToken jsonResponse = null;
            JObject requestData;
            string requestText;
            Stream responseStream;

            try
            {
                if (!String.IsNullOrEmpty(token))
                {

                    // The check request is {"Token":token,"AbEntry":{"Options":{"Complex":true}}}.
                    // Field info serves only as a probe here: a zero Code is taken as acceptance
                    // of the token.
                    requestData = new JObject(
                            new JProperty("Token", token),
                            new JProperty("AbEntry",
                                new JObject(
                                    new JProperty("Options",
                                        new JObject(
                                            new JProperty("Complex", true)
                                        )
                                    )
                                )
                            )
                        );


                    requestText = requestData.ToString();

                    responseStream = null;
                    // The request goes straight to the proxy, not through CRUDResponseText, so
                    // Authenticate() is not invoked and the cached token is neither used nor
                    // replaced at this point.
                    responseStream = client.AbEntryGetFieldInfo(new MemoryStream(Encoding.UTF8.GetBytes(requestText)));

                    jsonResponse = JToken.Parse(new StreamReader(responseStream).ReadToEnd());

                    // A rejected token puts the server's first message in responseJSONMsg and
                    // throws. The catch below rewraps it, and this.token keeps its earlier value.
                    if (jsonResponse.Value<int>("Code") != 0)
                    {
                        responseJSONMsg = String.Format("{0}", jsonResponse["Msg"][0]);
                        throw new MaxWebDataException(responseJSONMsg);
                    }

                    // If a Code 0 reply has no AbEntry section, reading Data throws
                    // NullReferenceException, and that too becomes MaxWebDataException.
                    dataType = (JObject)jsonResponse["AbEntry"]["Data"];

                }
            } catch (Exception e)
            {
                // Any failure is rethrown as MaxWebDataException carrying the inner message and
                // stack trace.
                throw new MaxWebDataException(e.Message + " at + " + e.StackTrace);
            }

            // The token is stored only after a successful check, or when the check was skipped for
            // an empty token.
            this.token = token;
            return token;
        }


        /// <summary>
        /// Sends a request and unwraps the result. Delete and an untyped Create return the whole
        /// response. Every other call returns only the section named by entryType, for example
        /// response["Document"] for a Document call.
        /// </summary>
        public JObject CRUD(JObject requestData, String entryType, String methodType, JObject globalization=null)
        {
            JObject crudObjectResult = null;
            // CRUDResponseText authenticates, adds Token and Globalization to requestData in place
            // and returns raw text. This method adds the Code check that CRUDResponseText leaves
            // to its callers.
            String result = CRUDResponseText(requestData, entryType, methodType, globalization);
            JToken crudTokenResult = JToken.Parse(result);

            // Value<int> reads Code as an integer. A successful reply must carry Code 0, and
            // anything else falls through to the throw below.
            if (crudTokenResult.Value<int>("Code") == 0)
            {
                // If entryType names a section the reply lacks, the indexer gives null and the
                // cast keeps it null, so callers such as CreateDocument must test for null. If the
                // section is an array, the cast throws InvalidCastException. For example,
                // {"Code":0,"Document":{"Data":{...}}} yields {"Data":{...}}.
                if (methodType.Equals("Delete"))
                    crudObjectResult = (JObject)crudTokenResult;
                else if (methodType.Equals("Create")  && entryType.Equals(""))
                    crudObjectResult = (JObject)crudTokenResult;
                else
                crudObjectResult = (JObject)crudTokenResult[entryType];
            }
            else
            {
                // A non-zero Code is raised as MaxWebDataException, with the first element of the
                // Msg array as its text.
                throw new MaxWebDataException(String.Format("{0}", crudTokenResult["Msg"][0]));
            }

            return crudObjectResult;
        }

        /// <summary>
        /// Forwards to the four-argument overload with no globalization.
        /// </summary>
        public String CRUDResponseText(JObject requestData, String entryType, String methodType)
        {
            return CRUDResponseText(requestData, entryType, methodType, null);
        }
        

        /// <summary>
        /// Reads the stream's full Length into one buffer from its current position. The stream
        /// must support Length, and should be at position 0 so that nothing is skipped.
        /// </summary>
        private byte[] readByteFromFile(Stream str)
        {
            // Convert.ToInt32 throws OverflowException for streams longer than Int32.MaxValue
            // bytes, so whole-buffer reads are limited to about 2 GB.
            Int32 length = Convert.ToInt32(str.Length);
            Byte[] buffer = new Byte[length];

            // For a MemoryStream at position 0, one Read fills the buffer. A stream already at its
            // end leaves the buffer as zero bytes of the full length.
            str.Read(buffer, 0, length);
            return buffer;
        }
        /// <summary>
        /// Strips the text after the last dot. For example, "report.v2.pdf" gives "report.v2", a
        /// name without a dot is returned unchanged, and ".env" gives "".
        /// </summary>
        private String RemoveExt(String name)
        {
            int lastIndexOf = name.LastIndexOf('.');
            // A trailing dot, as in "notes.", gives "notes". A null name throws
            // NullReferenceException at the LastIndexOf call.
            return lastIndexOf == -1 ? name : name.Substring(0, lastIndexOf);
        }
        /// <summary>
        /// Renames a document. The extension is dropped first, so "plan.docx" is stored as Name
        /// "plan". A null BinaryDataId is sent as a JSON null.
        /// </summary>
        public JObject DocumentUpdateName(string key, String name, String BinaryDataId = null)
        {
            try
            {
                // The extension is removed before the request is built, so callers pass the full
                // file name and the stored Name never carries one.
                name = RemoveExt(name);
                // The request is {"Document":{"Data":{"Key":key,"Name":name,"BinaryDataId":...}}},
                // and Data holds only these three fields.
                var request = new JObject(new JProperty("Document",
                new JObject(new JProperty("Data",
                new JObject(
                      new JProperty("Key", key),
                      new JProperty("Name", name),
                      new JProperty("BinaryDataId", BinaryDataId)




                    )))));

                // CRUD returns the Document section of the reply and throws MaxWebDataException on
                // a non-zero Code.
                return CRUD(request, "Document", "Update", null);

            }
            catch (Exception ex)
            {
                throw ex;
            }

        }
        /// <summary>
        /// Creates a document record that points at already uploaded binary data. It returns the
        /// new document key, or null if CRUD returns null.
        /// </summary>
        public String CreateDocument(String ParentKey, String name, String Ext, String BinaryDataId)
        {

            try
            {
                // Key is sent as null so that the server assigns a new one.
                var filecontext = new JObject(new JProperty("Key", null),
                                                         new JProperty("ParentKey", ParentKey),
                                                         new JProperty("BinaryDataId", BinaryDataId),
                                                         new JProperty("Ext", Ext),
                                                         new JProperty("Name", name)
                                                        );

                // The data sits under Document, which gives
                // {"Document":{"Data":{"Key":null,"ParentKey":...,"BinaryDataId":...,"Ext":...,"Name":...}}}.
                // Unlike DocumentUpdateName, no extension is stripped from name here, and Ext
                // carries the extension separately.
                var request = new JObject(new JProperty("Document",
                                 new JObject(
                                     new JProperty("Data", filecontext))));

                // The scope ties the longer timeout to this channel for the duration of the create
                // call.
                using (new OperationContextScope(client.InnerChannel))
                {
                    // Sixty minutes allows a large document create to finish without hitting the
                    // default operation timeout.
                    client.InnerChannel.OperationTimeout = TimeSpan.FromMinutes(60);

                    // CRUD authenticates inside the scope, so a login triggered by this call also
                    // runs on the channel that has the sixty-minute timeout.
                    JObject result = CRUD(request, "Document", "Create");
                    // A Code 0 reply without a Document section makes CRUD return null, and the
                    // method then falls through to return null.
                    if (result != null)
                    {
                        // The new key is read from Data.Key of the Document section that CRUD
                        // returns.
                        return result["Data"]["Key"].ToString();
                    }


                }
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return null;
        }


        //-------------------------------Attachment(For zip)----------------------------
        public JObject AttachmentCreateNew(String contentType, String RequestUrl, String AccessToken, System.IO.Stream ms)
        {

            try
            {
                // The request bypasses the WCF proxy entirely. It is a plain HTTP POST to
                // RequestUrl with the caller's bearer token, and neither Authenticate() nor the
                // cached token is involved. For a URL whose scheme is not http or https, the
                // as-cast gives null and the header line then throws NullReferenceException.
                System.Net.WebRequest request = System.Net.WebRequest.Create(RequestUrl) as System.Net.HttpWebRequest;


                request.Headers.Add("Authorization", "Bearer " + AccessToken);
                request.Method = "POST";
                request.ContentType = contentType;


                // Reading Length requires a seekable stream. A zero-length stream gives the header
                // "bytes 0--1/0".
                long len = ms.Length;
                // Content-Range spans the whole body. For example, a 1000-byte stream gives "bytes
                // 0-999/1000".
                request.Headers.Add("Content-Range", "bytes 0-" + (len - 1) + "/" + len);
                // Content-Length is a restricted header on HttpWebRequest, so it is set through
                // ContentLength rather than through Headers.Add.
                request.ContentLength = len;

                // copy file inputs to memory and convert it into Byte Array
                Byte[] result = readByteFromFile(ms);

                // write attachment memory into httpRequest and Create Attachment on Web.Data
                using (System.IO.Stream requestStream = request.GetRequestStream())
                {
                    // The buffer length must equal the ContentLength set above, or the request
                    // stream throws on close.
                    requestStream.Write(result, 0, result.Length);
                }


                // Retrieve information from Web.Data
                using (System.Net.HttpWebResponse response = request.GetResponse() as System.Net.HttpWebResponse)
                using (StreamReader reader = new StreamReader(response.GetResponseStream()))
                {
                    // GetResponse throws WebException on a non-success HTTP status, so only
                    // successful bodies reach this parse.
                    var responseStream = reader.ReadToEnd();

                    // A reply that is not a JSON object makes JObject.Parse throw
                    // JsonReaderException.
                    return JObject.Parse(responseStream);
                }

            }
            catch (Exception ex)
            {
                throw ex;
            }

        }
        //------------------------Attachment(For Doc)-----------------
        public JObject AttachmentCreateForDocument(Stream ms)
        {
            try
            {
                // The caller's stream is handed to the proxy as the whole message body. No token
                // is added and Authenticate() is not called. The reply is read to the end and must
                // be a JSON object.
                Stream responseStream = client.AttachmentCreate(ms);
                string readStream = new StreamReader(responseStream).ReadToEnd();

                return JObject.Parse(readStream);

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        //-------------------------------UploadFuncation-------------------------
        public Stream BinaryUploadFunction(string WebDataToken, byte[] fileContent)
        {
            // OperationContextScope makes this channel's context current on the calling thread,
            // and that is what lets WebOperationContext.Current reach the outgoing request. The
            // header carries WebDataToken, not the cached token, and Authenticate() is not called.
            using (new OperationContextScope(client.InnerChannel))
            {
                // Add a HTTP Header to an outgoing request
                System.ServiceModel.Web.WebOperationContext.Current.OutgoingRequest.Headers.Add("Authorization", "Bearer " + WebDataToken);
                // The call completes inside the scope, so the header is on the request before the
                // scope is disposed.
                return client.BinaryUpload(new MemoryStream(fileContent));


            }
        }
        /// <summary>
        /// This call changes the caller's requestData. Token is added only when absent, but
        /// Globalization is always added. JObject.Add throws ArgumentException on a duplicate name,
        /// so passing the same object twice, or one that already holds Globalization, fails before
        /// anything is sent.
        /// </summary>
        public String CRUDResponseText(JObject requestData, String entryType, String methodType, JObject globalization = null)
        {
            // Authenticate() may log in here, and it throws a plain Exception when that login
            // fails. The else branch below is therefore reached only when a login answers with an
            // empty or missing Token.
            String authResult = Authenticate();

            if (!String.IsNullOrEmpty(authResult))
            {
                // A Token already present in the request is kept, so a caller can send a request
                // under a session other than the cached one.
                if (requestData["Token"] == null)
                    requestData.Add("Token", authResult);

                
                // Every entry type gets the same UTC globalization: Culture en-US and TimeZone UTC.
                requestData.Add("Globalization", UTCTimeGlobalization());


                // The request is serialized once. The same text is sent, and for failing Custom
                // calls it is also echoed back under RequestString.
                string textMessage = requestData.ToString();

                





                Stream responseStream = null;
                // Dispatch is by exact, case-sensitive string match on methodType and entryType. A
                // pair with no branch leaves responseStream null, and the StreamReader below then
                // throws ArgumentNullException.
                switch (methodType)
                {
                    // Create covers the widest set of entry types here, including Lead,
                    // Attachment, Address and the untyped "" operation, none of which the string
                    // overload's Create offers.
                    case "Create":
                        if (entryType.Equals("AbEntry"))
                        {

                            



                            responseStream = client.AbEntryCreate(new MemoryStream(Encoding.UTF8.GetBytes(textMessage)));
                        }
                        else if (entryType.Equals("Lead"))
                        {
                            responseStream = client.LeadCreate(new MemoryStream(Encoding.UTF8.GetBytes(textMessage)));
                        }
                        else if (entryType.Equals("Note"))
                            responseStream = client.NoteCreate(new MemoryStream(Encoding.UTF8.GetBytes(textMessage)));

                        else if (entryType.Equals("Task"))
                            responseStream = client.TaskCreate(new MemoryStream(Encoding.UTF8.GetBytes(textMessage)));

                        else if (entryType.Equals("Opportunity"))
                            responseStream = client.OpportunityCreate(new MemoryStream(Encoding.UTF8.GetBytes(textMessage)));

                        else if (entryType.Equals("Case"))
                            responseStream = client.CaseCreate(new MemoryStream(Encoding.UTF8.GetBytes(textMessage)));

                        else if (entryType.Equals("Custom"))
                            responseStream = client.CustomCreate(new MemoryStream(Encoding.UTF8.GetBytes(textMessage)));

                        else if (entryType.Equals("CustomChild"))
                            responseStream = client.CustomChildCreate(new MemoryStream(Encoding.UTF8.GetBytes(textMessage)));

                       else if (entryType.Equals("Schema"))
                            responseStream = client.SchemaCreate(new MemoryStream(Encoding.UTF8.GetBytes(textMessage)));


                        else if (entryType.Equals("Attachment"))
                            responseStream = client.AttachmentCreate(new MemoryStream(Encoding.UTF8.GetBytes(textMessage)));

                        else if (entryType.Equals("Document"))
                            responseStream = client.DocumentCreate(new MemoryStream(Encoding.UTF8.GetBytes(textMessage)));
                        else if (entryType.Equals("Address"))
                            responseStream = client.AddressCreate(new MemoryStream(Encoding.UTF8.GetBytes(textMessage)));

                        else if (entryType.Equals(""))
                            responseStream = client.Create(new MemoryStream(Encoding.UTF8.GetBytes(textMessage)));
                        break;

                    // Read adds User and the untyped "" operation. Attachment and Address have no
                    // read branch.
                    case "Read":
                        if (entryType.Equals("AbEntry"))
                            responseStream = client.AbEntryRead(new MemoryStream(Encoding.UTF8.GetBytes(textMessage)));

                        else if (entryType.Equals("Lead"))
                            responseStream = client.LeadRead(new MemoryStream(Encoding.UTF8.GetBytes(textMessage)));


                        else if (entryType.Equals("Note"))
                            responseStream = client.NoteRead(new MemoryStream(Encoding.UTF8.GetBytes(textMessage)));

                        else if (entryType.Equals("Task"))
                            responseStream = client.TaskRead(new MemoryStream(Encoding.UTF8.GetBytes(textMessage)));

                        else if (entryType.Equals("Opportunity"))
                            responseStream = client.OpportunityRead(new MemoryStream(Encoding.UTF8.GetBytes(textMessage)));

                        else if (entryType.Equals("Case"))
                            responseStream = client.CaseRead(new MemoryStream(Encoding.UTF8.GetBytes(textMessage)));

                        else if (entryType.Equals("Custom"))
                        {
                           responseStream = client.CustomRead(new MemoryStream(Encoding.UTF8.GetBytes(textMessage)));
                        }
                            

                        else if (entryType.Equals("CustomChild"))
                            responseStream = client.CustomChildRead(new MemoryStream(Encoding.UTF8.GetBytes(textMessage)));

                        else if (entryType.Equals("Schema"))
                            responseStream = client.SchemaRead(new MemoryStream(Encoding.UTF8.GetBytes(textMessage)));



                        else if (entryType.Equals("Document"))
                              responseStream = client.DocumentRead(new MemoryStream(Encoding.UTF8.GetBytes(textMessage)));

                        else if (entryType.Equals("User"))
                            responseStream = client.UserRead(new MemoryStream(Encoding.UTF8.GetBytes(textMessage)));


                        else if (entryType.Equals(""))
                            responseStream = client.Read(new MemoryStream(Encoding.UTF8.GetBytes(textMessage)));

                        break;

                    case "Update":
                        if (entryType.Equals("AbEntry"))
                            responseStream = client.AbEntryUpdate(new MemoryStream(Encoding.UTF8.GetBytes(textMessage)));


                        // This test stands on its own rather than being an else-if, so after an
                        // AbEntry update it is still evaluated. The chain that follows it cannot
                        // reassign the stream for AbEntry, because none of its names match.
                        if (entryType.Equals("Lead"))
                            responseStream = client.LeadUpdate(new MemoryStream(Encoding.UTF8.GetBytes(textMessage)));


                        else if (entryType.Equals("Note"))
                            responseStream = client.NoteUpdate(new MemoryStream(Encoding.UTF8.GetBytes(textMessage)));

                        else if (entryType.Equals("Task"))
                            responseStream = client.TaskUpdate(new MemoryStream(Encoding.UTF8.GetBytes(textMessage)));

                        else if (entryType.Equals("Opportunity"))
                            responseStream = client.OpportunityUpdate(new MemoryStream(Encoding.UTF8.GetBytes(textMessage)));

                        else if (entryType.Equals("Case"))
                            responseStream = client.CaseUpdate(new MemoryStream(Encoding.UTF8.GetBytes(textMessage)));

                        else if (entryType.Equals("Custom"))
                            responseStream = client.CustomUpdate(new MemoryStream(Encoding.UTF8.GetBytes(textMessage)));

                        else if (entryType.Equals("CustomChild"))
                            responseStream = client.CustomChildUpdate(new MemoryStream(Encoding.UTF8.GetBytes(textMessage)));

                        else if (entryType.Equals("Schema"))
                            responseStream = client.SchemaUpdate(new MemoryStream(Encoding.UTF8.GetBytes(textMessage)));

                        else if (entryType.Equals("Document"))
                            responseStream = client.DocumentUpdate(new MemoryStream(Encoding.UTF8.GetBytes(textMessage)));


                        break;

                    // Delete has no untyped, User, Attachment or Address branch, so those entry
                    // types with Delete leave the stream null.
                    case "Delete":
                        if (entryType.Equals("AbEntry"))
                            responseStream = client.AbEntryDelete(new MemoryStream(Encoding.UTF8.GetBytes(textMessage)));

                        else if (entryType.Equals("Lead"))
                            responseStream = client.LeadDelete(new MemoryStream(Encoding.UTF8.GetBytes(textMessage)));


                        else if (entryType.Equals("Note"))
                            responseStream = client.NoteDelete(new MemoryStream(Encoding.UTF8.GetBytes(textMessage)));

                        else if (entryType.Equals("Task"))
                            responseStream = client.TaskDelete(new MemoryStream(Encoding.UTF8.GetBytes(textMessage)));

                        else if (entryType.Equals("Opportunity"))
                            responseStream = client.OpportunityDelete(new MemoryStream(Encoding.UTF8.GetBytes(textMessage)));

                        else if (entryType.Equals("Case"))
                            responseStream = client.CaseDelete(new MemoryStream(Encoding.UTF8.GetBytes(textMessage)));

                        else if (entryType.Equals("Custom"))
                            responseStream = client.CustomDelete(new MemoryStream(Encoding.UTF8.GetBytes(textMessage)));

                        else if (entryType.Equals("CustomChild"))
                            responseStream = client.CustomChildDelete(new MemoryStream(Encoding.UTF8.GetBytes(textMessage)));

                        else if (entryType.Equals("Schema"))
                            responseStream = client.SchemaDelete(new MemoryStream(Encoding.UTF8.GetBytes(textMessage)));

                        else if (entryType.Equals("Document"))
                            responseStream = client.DocumentDelete(new MemoryStream(Encoding.UTF8.GetBytes(textMessage)));

                        break;

                    // Only Lead, AbEntry, Case and Custom field options are routed here.
                    // Opportunity field options are reachable only through the string overload.
                    case "GetFieldOptions":
                        if (entryType.Equals("Lead"))
                            responseStream = client.LeadGetFieldOptions(new MemoryStream(Encoding.UTF8.GetBytes(textMessage)));

                        else if (entryType.Equals("AbEntry"))
                            responseStream = client.AbEntryGetFieldOptions(new MemoryStream(Encoding.UTF8.GetBytes(textMessage)));

                        else if (entryType.Equals("Case"))
                            responseStream = client.CaseGetFieldOptions(new MemoryStream(Encoding.UTF8.GetBytes(textMessage)));

                        else if (entryType.Equals("Custom"))
                            responseStream = client.CustomGetFieldOptions(new MemoryStream(Encoding.UTF8.GetBytes(textMessage)));

                        break;
                    // A Lead FieldMapping is sent to the proxy's untyped Read operation with the
                    // same body, Token and Globalization included.
                    case "FieldMapping":
                        if (entryType.Equals("Lead"))
                            responseStream = client.Read(new MemoryStream(Encoding.UTF8.GetBytes(textMessage)));

                        break;
                    // A Lead Convert goes through PayloadExecute. The body is sent as given, plus
                    // Token and Globalization.
                    case "Convert":
                        if (entryType.Equals("Lead"))
                            responseStream = client.PayloadExecute(new MemoryStream(Encoding.UTF8.GetBytes(textMessage)));

                        break;

                }


                // The reply is parsed only to inspect Code. For types other than Custom, the
                // unparsed text is returned, so whitespace and property order match the server's
                // reply.
                String response = new StreamReader(responseStream).ReadToEnd();
                JObject jsonResponse = JObject.Parse(response);
                // Only Custom errors come back as text, with the sent JSON attached under
                // RequestString to help diagnosis. Every other type returns the raw response even
                // when Code is non-zero, so callers must check Code themselves.
                if (entryType.Equals("Custom"))
                {
                    // A Custom reply with Code 0 falls through and returns the original text. For
                    // example, {"Code":-1,"Msg":["..."]} comes back as that object plus
                    // RequestString holding the JSON that was sent, and CRUD then still throws
                    // with Msg[0].
                    if ((int)jsonResponse["Code"] != 0)
                    {
                        jsonResponse.Add("RequestString", textMessage);
                        return jsonResponse.ToString();
                    }
                }

                return response;

            }
            else
            {
                throw new MaxWebDataException("Authenticaion fails.");
            }
        }



        /// <summary>
        /// requestData is a JSON fragment with no opening brace. The token and brace are prepended
        /// here. For a non-Note type the caller must also leave off the closing brace, because one
        /// is appended after Globalization. For example, "\"AbEntry\":{}" becomes {"Token":"T",
        /// "AbEntry":{},"Globalization":{...}}.
        /// </summary>
        public String CRUDResponseText(String requestData, String entryType, String methodType, JObject globalization = null)
        {
            // resultString stays "" until the request is assembled, and that empty value is what
            // the Custom error object below reports when no token is obtained.
            String resultString = "";

            String authResult = Authenticate();

            if (!String.IsNullOrEmpty(authResult))
            {
                // The token is concatenated into the text without JSON escaping, so the fragment
                // and the token together must form valid JSON.
                requestData = "{\"Token\":\"" + authResult + "\", " + requestData;

                // A Note request gets no Globalization and no closing brace, so a Note fragment
                // must end with its own closing brace.
                if (!entryType.Equals("Note"))
                {
                    String globalizationString = "";

                    // UTCGlobalization, which includes TimeZoneDesignator, is used here, while the
                    // JObject overload attaches UTCTimeGlobalization without it. SerializeObject
                    // gives compact text such as
                    // {"Culture":"en-US","TimeZone":"UTC","TimeZoneDesignator":true}.
                    globalizationString = JsonConvert.SerializeObject(UTCGlobalization());
                    requestData = requestData + ",\"Globalization\":" + globalizationString + "}";
                }



                resultString = requestData;

                Stream responseStream = null;
                // Dispatch is by the same exact string match as in the JObject overload. This
                // switch has no Lead Create, Attachment, Address, untyped, FieldMapping or Convert
                // branches, so those pairs leave the stream null and the reader below throws.
                switch (methodType)
                {
                    case "Create":
                        if (entryType.Equals("AbEntry"))
                            responseStream = client.AbEntryCreate(new MemoryStream(Encoding.UTF8.GetBytes(resultString)));


                        else if (entryType.Equals("Note"))
                            responseStream = client.NoteCreate(new MemoryStream(Encoding.UTF8.GetBytes(resultString)));

                        else if (entryType.Equals("Task"))
                            responseStream = client.TaskCreate(new MemoryStream(Encoding.UTF8.GetBytes(resultString)));

                        else if (entryType.Equals("Opportunity"))
                            responseStream = client.OpportunityCreate(new MemoryStream(Encoding.UTF8.GetBytes(resultString)));

                        else if (entryType.Equals("Case"))
                            responseStream = client.CaseCreate(new MemoryStream(Encoding.UTF8.GetBytes(resultString)));

                        else if (entryType.Equals("Custom"))
                            responseStream = client.CustomCreate(new MemoryStream(Encoding.UTF8.GetBytes(resultString)));

                        else if (entryType.Equals("CustomChild"))
                            responseStream = client.CustomChildCreate(new MemoryStream(Encoding.UTF8.GetBytes(resultString)));

                        else if (entryType.Equals("Schema"))
                            responseStream = client.SchemaCreate(new MemoryStream(Encoding.UTF8.GetBytes(resultString)));

                        else if (entryType.Equals("Document"))
                            responseStream = client.DocumentCreate(new MemoryStream(Encoding.UTF8.GetBytes(resultString)));

                        break;

                    case "Read":
                        if (entryType.Equals("AbEntry"))
                            responseStream = client.AbEntryRead(new MemoryStream(Encoding.UTF8.GetBytes(resultString)));


                        else if (entryType.Equals("Note"))
                            responseStream = client.NoteRead(new MemoryStream(Encoding.UTF8.GetBytes(resultString)));

                        else if (entryType.Equals("Task"))
                            responseStream = client.TaskRead(new MemoryStream(Encoding.UTF8.GetBytes(resultString)));

                        else if (entryType.Equals("Opportunity"))
                            responseStream = client.OpportunityRead(new MemoryStream(Encoding.UTF8.GetBytes(resultString)));

                        else if (entryType.Equals("Case"))
                            responseStream = client.CaseRead(new MemoryStream(Encoding.UTF8.GetBytes(resultString)));

                        else if (entryType.Equals("Custom"))
                            responseStream = client.CustomRead(new MemoryStream(Encoding.UTF8.GetBytes(resultString)));

                        else if (entryType.Equals("CustomChild"))
                            responseStream = client.CustomChildRead(new MemoryStream(Encoding.UTF8.GetBytes(resultString)));

                        else if (entryType.Equals("Schema"))
                            responseStream = client.SchemaRead(new MemoryStream(Encoding.UTF8.GetBytes(resultString)));



                        else if (entryType.Equals("Document"))
                            responseStream = client.DocumentRead(new MemoryStream(Encoding.UTF8.GetBytes(resultString)));

                        else if (entryType.Equals("User"))
                            responseStream = client.UserRead(new MemoryStream(Encoding.UTF8.GetBytes(resultString)));

                        break;

                    case "Update":
                        if (entryType.Equals("AbEntry"))
                            responseStream = client.AbEntryUpdate(new MemoryStream(Encoding.UTF8.GetBytes(resultString)));

                        else if (entryType.Equals("Note"))
                            responseStream = client.NoteUpdate(new MemoryStream(Encoding.UTF8.GetBytes(resultString)));

                        else if (entryType.Equals("Task"))
                            responseStream = client.TaskUpdate(new MemoryStream(Encoding.UTF8.GetBytes(resultString)));

                        else if (entryType.Equals("Opportunity"))
                            responseStream = client.OpportunityUpdate(new MemoryStream(Encoding.UTF8.GetBytes(resultString)));

                        else if (entryType.Equals("Case"))
                            responseStream = client.CaseUpdate(new MemoryStream(Encoding.UTF8.GetBytes(resultString)));

                        else if (entryType.Equals("Custom"))
                            responseStream = client.CustomUpdate(new MemoryStream(Encoding.UTF8.GetBytes(resultString)));

                        else if (entryType.Equals("CustomChild"))
                            responseStream = client.CustomChildUpdate(new MemoryStream(Encoding.UTF8.GetBytes(resultString)));

                        else if (entryType.Equals("Schema"))
                            responseStream = client.SchemaUpdate(new MemoryStream(Encoding.UTF8.GetBytes(resultString)));

                        else if (entryType.Equals("Document"))
                            responseStream = client.DocumentUpdate(new MemoryStream(Encoding.UTF8.GetBytes(resultString)));

                        break;

                    case "Delete":
                        if (entryType.Equals("AbEntry"))
                            responseStream = client.AbEntryDelete(new MemoryStream(Encoding.UTF8.GetBytes(resultString)));


                        else if (entryType.Equals("Note"))
                            responseStream = client.NoteDelete(new MemoryStream(Encoding.UTF8.GetBytes(resultString)));

                        else if (entryType.Equals("Task"))
                            responseStream = client.TaskDelete(new MemoryStream(Encoding.UTF8.GetBytes(resultString)));

                        else if (entryType.Equals("Opportunity"))
                            responseStream = client.OpportunityDelete(new MemoryStream(Encoding.UTF8.GetBytes(resultString)));

                        else if (entryType.Equals("Case"))
                            responseStream = client.CaseDelete(new MemoryStream(Encoding.UTF8.GetBytes(resultString)));

                        else if (entryType.Equals("Custom"))
                            responseStream = client.CustomDelete(new MemoryStream(Encoding.UTF8.GetBytes(resultString)));

                        else if (entryType.Equals("CustomChild"))
                            responseStream = client.CustomChildDelete(new MemoryStream(Encoding.UTF8.GetBytes(resultString)));

                        else if (entryType.Equals("Schema"))
                            responseStream = client.SchemaDelete(new MemoryStream(Encoding.UTF8.GetBytes(resultString)));

                        else if (entryType.Equals("Document"))
                            responseStream = client.DocumentDelete(new MemoryStream(Encoding.UTF8.GetBytes(resultString)));

                        break;

                    // GetFieldOptions here covers AbEntry, Opportunity, Case and Lead, but not
                    // Custom.
                    case "GetFieldOptions":
                        if (entryType.Equals("AbEntry"))
                            responseStream = client.AbEntryGetFieldOptions(new MemoryStream(Encoding.UTF8.GetBytes(resultString)));

                        else if (entryType.Equals("Opportunity"))
                            responseStream = client.OpportunityGetFieldOptions(new MemoryStream(Encoding.UTF8.GetBytes(resultString)));

                        else if (entryType.Equals("Case"))
                            responseStream = client.CaseGetFieldOptions(new MemoryStream(Encoding.UTF8.GetBytes(resultString)));

                        else if (entryType.Equals("Lead"))
                            responseStream = client.LeadGetFieldOptions(new MemoryStream(Encoding.UTF8.GetBytes(resultString)));

                        break;

                }

                String response = new StreamReader(responseStream).ReadToEnd();
                JObject jsonResponse = JObject.Parse(response);
                // Custom replies are checked as in the JObject overload: on a non-zero Code, the
                // sent text is echoed under RequestString.
                if (entryType.Equals("Custom"))
                {
                    if ((int)jsonResponse["Code"] != 0)
                    {
                        jsonResponse.Add("RequestString", resultString);
                        return jsonResponse.ToString();
                    }
                }

                return response;

            }
            else
            {


                // In this branch resultString is still "", so the Request field of the returned
                // error object is empty.
                if (entryType.Equals("Custom"))
                {
                    // This error object uses Request and Response rather than RequestString and
                    // Msg, and sets Code to -1. It carries no Msg array.
                    JObject returnJObject = new JObject();
                    returnJObject.Add("Request", resultString);
                    returnJObject.Add("Code", -1);
                    returnJObject.Add("Response", "Authenticaion fails.");
                    return returnJObject.ToString();
                }
                else
                    throw new MaxWebDataException("Authenticaion fails.");
            }
        }

        // Schema

        public JObject SchemaReadRequestData(String appliesTo)
        {
            // In a Scope, a value of 1 asks the server to return that field. Nested objects select
            // subfields.
            var scopeFields = new JObject(new JProperty("Key", 1),
                                     new JProperty("Path", 1));

            // Items is an array holding one template object, which asks for Key and Value of each
            // Items entry.
            var scope = new JObject(new JProperty("Fields",
                                     new JObject(
                                         new JProperty("Key", 1),
                                         new JProperty("Name", 1),
                                         new JProperty("Type", 1),
                                         new JProperty("Folder", scopeFields),
                                         new JProperty("AppliesTo", 1),
                                         new JProperty("Attributes", 1),
                                         new JProperty("Mandatory", 1),
                                         new JProperty("CreationDate", 1),
                                         new JProperty("Items", new JArray(
                                             new JObject(
                                                 new JProperty("Key", 1),
                                                 new JProperty("Value", 1)
                                             )
                                         ))
                                     )));

            // Matches schema fields whose AppliesTo equals the given value exactly.
            var criteria = new JObject(
                 new JProperty("$EQ",
                 new JObject(
                 new JProperty("AppliesTo", appliesTo))));

            // The finished request is
            // {"Schema":{"Criteria":{"SearchQuery":{"$EQ":{"AppliesTo":appliesTo}}},"Scope":{"Fields":{...}}}}.
            // A null appliesTo is sent as a JSON null.
            var request = new JObject(new JProperty("Schema",
                                 new JObject(new JProperty("Criteria",
                                     new JObject(new JProperty("SearchQuery", criteria))),
                                 new JProperty("Scope", scope))));

            // A fresh object is built on every call, which matters because SchemaRead adds Token
            // and Globalization to the object it is given.
            return request;
        }



        /// <summary>
        /// Sends the request through the generic Schema read and returns the raw response,
        /// including a non-zero Code.
        /// </summary>
        public JObject SchemaRead(JObject schemaReadRequest, String appliesTo = null)
        {
            try
            {
                // The three-argument CRUDResponseText is chosen, so Token and Globalization are
                // added to schemaReadRequest itself and the same object cannot be read twice.
                return JObject.Parse(CRUDResponseText(schemaReadRequest, "Schema", "Read"));
            }
            catch (Exception e)
            {
                throw e;
            }
        }



        /// <summary>
        /// Uses the currently cached token without calling Authenticate(), so the token must
        /// already be set.
        /// </summary>
        public bool UploadFile(string key, string fileName, MemoryStream fileContents)
        {

            // The token, key, file name and stream go to the proxy's own UploadFile operation, and
            // its bool result is returned as is.
            return client.UploadFile(token, key, fileName, fileContents);
        }
        /// <summary>
        /// Takes the token explicitly, so it works without any login on this instance. The cached
        /// token is neither read nor changed.
        /// </summary>
        public bool UploadFile(string token, string key, string fileName, MemoryStream fileContents)
        {

            return client.UploadFile(token, key, fileName, fileContents);
        }
        /// <summary>
        /// Rejects null or empty content through GetMemoryStream before uploading.
        /// </summary>
        public bool UploadFile(string key, string fileName, byte[] fileContents)
        {
            // Goes through the cached-token overload, so a null or empty array throws before
            // anything reaches the proxy.
            return UploadFile(key, fileName, GetMemoryStream(fileContents));
        }
        /// <summary>
        /// Uploads bytes with the given bearer token and parses the JSON reply.
        /// </summary>
        public JObject BinaryUpload(String WebDataToken, byte[] fileContents)
        {
            // The bearer header carries WebDataToken, not the cached token. The reply stream is
            // read to the end and must be a JSON object.
            Stream BinResponseResult = BinaryUploadFunction(WebDataToken, fileContents);
            string responseStream = new StreamReader(BinResponseResult).ReadToEnd();
            return JObject.Parse(responseStream);
        }

        /// <summary>
        /// Wraps the bytes in a MemoryStream. Null and zero-length arrays throw rather than sending
        /// an empty upload.
        /// </summary>
        protected MemoryStream GetMemoryStream(byte[] fileContent)
        {

            if (fileContent == null)
            {
                throw new Exception("fileContents is null");
            }
            if (fileContent.Length == 0)
            {
                throw new Exception("fileContents is empty");
            }
            return new MemoryStream(fileContent);
        }


        /// <summary>
        /// Asks the server to use the signed-in user's time zone, with en-US culture and offset
        /// designators on dates.
        /// </summary>
        public static JObject CurrentUserGlobalization()
        {
            return new JObject(
                new JProperty("Culture", "en-US"),
                new JProperty("TimeZone", "$CURRENTUSER()"),
                new JProperty("TimeZoneDesignator", true)
            );
        }

        /// <summary>
        /// UTC with en-US culture and no TimeZoneDesignator. This is the globalization most
        /// requests in this class attach.
        /// </summary>
        public static JObject UTCTimeGlobalization()
        {
            return new JObject(
              new JProperty("Culture", "en-US"),
              new JProperty("TimeZone", "UTC")
          );
        }

        /// <summary>
        /// Only asks for time zone designators. It sets neither Culture nor TimeZone.
        /// </summary>
        public static JObject AbEntryReadPartnerGlobalization()
        {
            return new JObject(new JProperty("TimeZoneDesignator", true));
        }
        /// <summary>
        /// Selects the named SQL searcher driver for AbEntry partner reads. The key and class
        /// strings must match what the server expects.
        /// </summary>
        public static JObject AbEntryReadPartnerConfiguration()
        {
            return new JObject(
                              new JProperty("Drivers",
                              new JObject(
                              new JProperty("Model.Access.IAbEntrySearcher",
                              "Valraria.Model.Access.Sql.AbEntrySearcher"))));
        }
        /// <summary>
        /// Uses the same Drivers shape as the AbEntry configuration, but its key has no namespace
        /// prefix. The key text is sent exactly as written. It is attached by
        /// OpportunityReadPartner and OpportunityUpdate.
        /// </summary>
        public static JObject OpportunityReadPartnerConfiguration()
        {
            return new JObject(
                              new JProperty("Drivers",
                              new JObject(
                               new JProperty("IOpportunitySearcher",
                                "Valraria.Model.Access.Sql.OpportunitySearcher"))));
        }
        /// <summary>
        /// Selects the case searcher driver. Like the opportunity key, this key has no namespace
        /// prefix. It is attached by CaseReadPartner and CaseUpdate.
        /// </summary>
        public static JObject CaseReadPartnerConfiguration()
        {
            return new JObject(
                              new JProperty("Drivers",
                              new JObject(
                              new JProperty("ICaseSearcher",
                              "Valraria.Model.Access.Sql.CaseSearcher"))));
        }
        /// <summary>
        /// Like UTCTimeGlobalization, but also asks for time zone designators on returned dates.
        /// </summary>
        public static JObject UTCGlobalization()
        {
            return new JObject(
              new JProperty("Culture", "en-US"),
              new JProperty("TimeZone", "UTC"),
              new JProperty("TimeZoneDesignator", true)
          );
        }

        /* Document */
        public JArray DocumentRead(JObject criteria, JObject scope)
        {
            // The request is {"Document":{"Criteria":criteria,"Scope":scope}}. It is built fresh
            // on each call, so the later Token and Globalization additions touch only this
            // wrapper.
            JObject document = new JObject();
            document.Add("Criteria", criteria);
            document.Add("Scope", scope);
            JObject request = new JObject();
            request.Add("Document", document);

            // CRUD throws on a non-zero Code and returns the Document section.
            JObject result = CRUD(request, "Document", "Read", UTCGlobalization());

            // The as-cast returns null when Data is missing or is not an array, for example a
            // single object, so callers get null rather than an empty JArray.
            return result["Data"] as JArray;
        }

        /* Document */
        public JArray DocumentReadByParentKey(string parentKey)
        {
            try
            {
                // The criteria match documents whose ParentKey equals parentKey exactly:
                // {"SearchQuery":{"$EQ":{"ParentKey":parentKey}}}.
                JObject criteria = new JObject(new JProperty("SearchQuery",
                                     new JObject(new JProperty("$EQ",
                                         new JObject(new JProperty("ParentKey",
                                             parentKey))))));

                // The scope comes from the utility class, so the set of fields returned is decided
                // there.
                return DocumentRead(criteria, Utility.MaxWebDataClientUtil.DocumentReadScope());
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }

        /// <summary>
        /// The caller's object has Token and Globalization added in place, and either already being
        /// present makes Add throw.
        /// </summary>
        public JObject GetSessionInfo(JObject getSessionInfoRequest, JObject globalization = null)
        {
            try
            {
                JObject requestData = getSessionInfoRequest;

                String result = Authenticate();

                if (!string.IsNullOrEmpty(result))
                {
                    requestData.Add("Token", result);
                    // UTCGlobalization is attached here, so dates come back with time zone
                    // designators.
                    requestData.Add("Globalization", UTCGlobalization());

                    string requestText = requestData.ToString();

                    Stream responseStream = null;
                    // The call goes straight to the proxy's GetSessionInfo operation, and the
                    // parsed reply is returned without checking Code.
                    responseStream = client.GetSessionInfo(new MemoryStream(Encoding.UTF8.GetBytes(requestText)));

                    String response = new StreamReader(responseStream).ReadToEnd();
                    return JObject.Parse(response);
                }
                else
                {
                    throw new MaxWebDataException("Authenticaion fails.");
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Authenticates, but sends an empty JSON object with no token to GetSystemInfo.
        /// </summary>
        public JObject GetSystemInfo()
        {
            try
            {
                String result = Authenticate();

                if (!string.IsNullOrEmpty(result))
                {
                    // A failed login in the step above surfaces as the Exception from
                    // Authenticate() before this empty request is built.
                    JObject requestData = new JObject();
                    string requestText = requestData.ToString();

                    Stream responseStream = null;
                    responseStream = client.GetSystemInfo(new MemoryStream(Encoding.UTF8.GetBytes(requestText)));

                    String response = new StreamReader(responseStream).ReadToEnd();
                    return JObject.Parse(response);
                }
                else
                {
                    throw new MaxWebDataException("Authenticaion fails.");
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Checks the cached token, logging in first if none is cached.
        /// </summary>
        public JObject TokenValid()
        {
            try
            {
                String result = Authenticate();

                if (!string.IsNullOrEmpty(result))
                {
                    // The body is only {"Token":...} with no Globalization. The cached token goes
                    // to the server's TokenValid operation, and the parsed reply is returned
                    // without a Code check.
                    JObject requestData = new JObject(new JProperty("Token", result));

                    string requestText = requestData.ToString();

                    Stream responseStream = null;
                    responseStream = client.TokenValid(new MemoryStream(Encoding.UTF8.GetBytes(requestText)));

                    String response = new StreamReader(responseStream).ReadToEnd();
                    return JObject.Parse(response);
                }
                else
                {
                    throw new MaxWebDataException("Authenticaion fails.");
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /* AbEntry */
        public JObject AbEntryGetFieldInfo(JObject globalization = null)
        {
            try
            {
                JObject requestData = new JObject();

                // The default field set is serialized with JObject.FromObject and placed under
                // AbEntry before the login, so a serialization failure throws before any network
                // call.
                requestData.Add("AbEntry", JObject.FromObject(Json.Request.RequestAbEntry.DefaultFields()));
                String result = Authenticate();

                if (!string.IsNullOrEmpty(result))
                {
                    requestData.Add("Token", result);
                    // UTCGlobalization, with TimeZoneDesignator, is attached here, while
                    // LeadGetFieldInfo uses UTCTimeGlobalization instead.
                    requestData.Add("Globalization", UTCGlobalization());

                    string requestText = requestData.ToString();

                    Stream responseStream = null;
                    // Goes straight to the proxy and returns the parsed reply without checking
                    // Code.
                    responseStream = client.AbEntryGetFieldInfo(new MemoryStream(Encoding.UTF8.GetBytes(requestText)));

                    String response = new StreamReader(responseStream).ReadToEnd();
                    return JObject.Parse(response);
                }
                else
                {
                    throw new MaxWebDataException("Authenticaion fails.");
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        /// <summary>
        /// Wraps the caller's request under AbEntry and returns the raw response without checking
        /// Code.
        /// </summary>
        public JObject AbEntryGetFieldOptions(JObject abEntryRequest, JObject globalization = null)
        {
            try
            {
                JObject requestData = new JObject();

                // The caller's object becomes the AbEntry value of a fresh wrapper, so Token and
                // Globalization land on the wrapper, not on abEntryRequest.
                requestData.Add("AbEntry", abEntryRequest);
                String result = Authenticate();

                if (!string.IsNullOrEmpty(result))
                {
                    requestData.Add("Token", result);
                    requestData.Add("Globalization", UTCGlobalization());

                    string requestText = requestData.ToString();

                    Stream responseStream = null;
                    // The reply is returned whole, and a non-zero Code does not throw.
                    responseStream = client.AbEntryGetFieldOptions(new MemoryStream(Encoding.UTF8.GetBytes(requestText)));

                    String response = new StreamReader(responseStream).ReadToEnd();
                    return JObject.Parse(response);
                }
                else
                {
                    throw new MaxWebDataException("Authenticaion fails.");
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Wraps the caller's data under AbEntry in a fresh object, so the caller's object itself
        /// is not given Token or Globalization.
        /// </summary>
        public JObject AbEntryCreate(JObject abEntryCreateRequest, JObject globalization = null)
        {
            try
            {
                JObject requestData = new JObject();

                requestData.Add("AbEntry", abEntryCreateRequest);

                // The text from CRUDResponseText is parsed again here. Code is not checked, so an
                // error reply is returned like a success.
                return JObject.Parse(CRUDResponseText(requestData, "AbEntry", "Create"));

            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Wraps the caller's data under AbEntry in a fresh object and sends it to the AbEntry
        /// update operation. The parsed reply is returned without a Code check, so callers must
        /// test Code themselves.
        /// </summary>
        public JObject AbEntryUpdate(JObject abEntryUpdateRequest, JObject globalization = null)
        {
            try
            {
                JObject requestData = new JObject();

                requestData.Add("AbEntry", abEntryUpdateRequest);
                
                return JObject.Parse(CRUDResponseText(requestData, "AbEntry", "Update"));

            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// The caller's object is sent as the full request, and Token and Globalization are added
        /// to it in place.
        /// </summary>
        public JObject AbEntryRead(JObject abEntryReadRequest, JObject globalization = null)
        {
            try
            {
                //this one needs object and this request has already object
                return JObject.Parse(CRUDResponseText(abEntryReadRequest, "AbEntry", "Read"));


            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Uses the untyped Read operation, so the request may carry any entity section.
        /// </summary>
        public JObject Read(JObject readRequest, JObject globalization = null)
        {
            try
            {
                // An empty entryType selects the proxy's generic Read operation. Token and
                // Globalization are added to readRequest itself.
                return JObject.Parse(CRUDResponseText(readRequest, "", "Read"));

            }
            catch (Exception e)
            {
                throw e;
            }
        }





        /// <summary>
        /// Reads address book entries with some Scope fields nulled out. When no globalization is
        /// given, the AbEntry searcher driver configuration is also added.
        /// </summary>
        public JObject AbEntryReadPartner(JObject abEntryReadPartnerRequest, JObject globalization = null)
        {
            try
            {
                // The caller's object is changed in place, so it cannot be sent again: the second
                // Add of Token would throw.
                JObject requestData = abEntryReadPartnerRequest;

                // The login runs before anything is added, so a failed login leaves the caller's
                // object untouched.
                String result = Authenticate();

                if (!string.IsNullOrEmpty(result))
                {
                    requestData.Add("Token", result);
                    if (globalization == null)
                    {
                        try
                        {
                            // Each field is set to a JSON null rather than removed, so the key
                            // stays in the Scope. If AbEntry, Scope or Fields is missing, indexing
                            // a null token throws NullReferenceException, and the empty catch
                            // swallows it so the request still goes out unchanged.
                            requestData["AbEntry"]["Scope"]["Fields"]["SecAccess"] = null;
                            // Each assignment goes through the JObject indexer, so a field missing
                            // from Fields is added with a null value rather than skipped.
                            requestData["AbEntry"]["Scope"]["Fields"]["SecStatus"] = null;
                            requestData["AbEntry"]["Scope"]["Fields"]["Addresses"] = null;
                            requestData["AbEntry"]["Scope"]["Fields"]["ReadOnly"] = null;
                            requestData["AbEntry"]["Scope"]["Fields"]["Emails"] = null;
                            requestData["AbEntry"]["Scope"]["Fields"]["Phones"] = null;
                        }
                        catch (Exception e) { }
                     
                        requestData.Add("Globalization", UTCTimeGlobalization());
                        requestData.Add("Configuration", AbEntryReadPartnerConfiguration());
                    }
                    else
                    {
                        try
                        {
                            requestData["AbEntry"]["Scope"]["Fields"]["SecAccess"] = null;
                            requestData["AbEntry"]["Scope"]["Fields"]["SecStatus"] = null;
                            requestData["AbEntry"]["Scope"]["Fields"]["Addresses"] = null;
                            requestData["AbEntry"]["Scope"]["Fields"]["ReadOnly"] = null;
                            requestData["AbEntry"]["Scope"]["Fields"]["Emails"] = null;
                            requestData["AbEntry"]["Scope"]["Fields"]["Phones"] = null;
                            
                        }
                        catch (Exception e) { }

                        // With a globalization argument, UTCTimeGlobalization is still what gets
                        // attached. The argument only decides whether Configuration is added.
                        requestData.Add("Globalization", UTCTimeGlobalization());
                    }
                   

                    string requestText = requestData.ToString();

                    Stream responseStream = null;
                    // The request goes to the proxy's AbEntryRead operation directly, and Code is
                    // not checked.
                    responseStream = client.AbEntryRead(new MemoryStream(Encoding.UTF8.GetBytes(requestText)));

                    String response = new StreamReader(responseStream).ReadToEnd();
                    return JObject.Parse(response);
                }
                else
                {
                    throw new MaxWebDataException("Authenticaion fails.");
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Selects the lead searcher driver. Its key keeps the Model.Access prefix, like the
        /// AbEntry driver key. LeadReadPartner attaches it when no globalization is given.
        /// </summary>
        public static JObject LeadReadPartnerConfiguration()
            {
                return new JObject(
                                  new JProperty("Drivers",
                                  new JObject(
                                  new JProperty("Model.Access.ILeadSearcher",
                                  "Valraria.Model.Access.Sql.LeadSearcher"))));
            }
            



        /* Address */
        public JObject AddressCreate(JObject newAddress)
        {
            JObject requestData = new JObject();
            JObject address = new JObject();
            // Key null and Default true are added to the caller's object, so that object must not
            // already hold either property, or JObject.Add throws ArgumentException.
            newAddress.Add("Key", null);
            newAddress.Add("Default", true);
            address.Add("Data", newAddress);
            // The request is {"Address":{"Data":newAddress}}. Only the JObject dispatcher has an
            // Address create branch.
            requestData.Add("Address", address);
            try
            {
                // The reply is parsed and returned without a Code check.
                return JObject.Parse(CRUDResponseText(requestData, "Address", "Create"));

            }
            catch (Exception e)
            {
                throw e;
            }
        }
        /// <summary>
        /// Uses the Lead default field set but sends it under AbEntry to the AbEntry field info
        /// operation.
        /// </summary>
        public JObject LeadGetFieldInfo(JObject globalization = null)
        {
            try
            {
                JObject requestData = new JObject();

                requestData.Add("AbEntry", JObject.FromObject(Json.Request.RequestLead.DefaultFields()));
                String result = Authenticate();

                if (!string.IsNullOrEmpty(result))
                {
                    requestData.Add("Token", result);
                    // UTCTimeGlobalization is attached here, unlike the UTCGlobalization that
                    // AbEntryGetFieldInfo uses.
                    requestData.Add("Globalization", UTCTimeGlobalization());

                    string requestText = requestData.ToString();

                    Stream responseStream = null;
                    responseStream = client.AbEntryGetFieldInfo(new MemoryStream(Encoding.UTF8.GetBytes(requestText)));

                    String response = new StreamReader(responseStream).ReadToEnd();
                    return JObject.Parse(response);
                }
                else
                {
                    throw new MaxWebDataException("Authenticaion fails.");
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        /// <summary>
        /// The request is wrapped under FieldOption and sent through the LeadRead operation.
        /// </summary>
        public JObject LeadGetFieldOptions(JObject leadRequest, JObject globalization = null)
        {
            try
            {
                JObject requestData = new JObject();

                // The caller's object goes under FieldOption in a fresh wrapper and is not itself
                // given Token or Globalization.
                requestData.Add("FieldOption", leadRequest);
                String result = Authenticate();

                if (!string.IsNullOrEmpty(result))
                {
                    requestData.Add("Token", result);
                    requestData.Add("Globalization", UTCTimeGlobalization());

                    string requestText = requestData.ToString();

                    Stream responseStream = null;
                    responseStream = client.LeadRead(new MemoryStream(Encoding.UTF8.GetBytes(requestText)));

                    String response = new StreamReader(responseStream).ReadToEnd();
                    return JObject.Parse(response);
                }
                else
                {
                    throw new MaxWebDataException("Authenticaion fails.");
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Sends the caller's object itself as the request, so Token is added if absent and
        /// Globalization is always added. The request goes to the LeadRead operation, and the
        /// parsed reply is returned without a Code check.
        /// </summary>
        public JObject LeadRead(JObject leadReadRequest, JObject globalization = null)
        {
            try
            {
                return JObject.Parse(CRUDResponseText(leadReadRequest, "Lead", "Read",globalization));

            }
            catch (Exception e)
            {
                throw e;
            }
        }



        /// <summary>
        /// Reads leads with the same Scope field nulling as the AbEntry partner read. When no
        /// globalization is given, the lead searcher driver is added.
        /// </summary>
        public JObject LeadReadPartner(JObject leadReadPartnerRequest, JObject globalization = null)
        {
            try
            {
                // The caller's object is changed in place, and reusing it makes the Token Add
                // throw on the duplicate.
                JObject requestData = leadReadPartnerRequest;

                // As in the AbEntry partner read, a failed login throws before the caller's object
                // is touched.
                String result = Authenticate();

                if (!string.IsNullOrEmpty(result))
                {
                    requestData.Add("Token", result);
                    if (globalization == null)
                    {
                        try
                        {
                            // The same pattern as the AbEntry partner read, applied under the Lead
                            // root. A missing path is ignored by the empty catch.
                            requestData["Lead"]["Scope"]["Fields"]["SecAccess"] = null;
                            requestData["Lead"]["Scope"]["Fields"]["SecStatus"] = null;
                            requestData["Lead"]["Scope"]["Fields"]["Addresses"] = null;
                            requestData["Lead"]["Scope"]["Fields"]["ReadOnly"] = null;
                            requestData["Lead"]["Scope"]["Fields"]["Emails"] = null;
                            requestData["Lead"]["Scope"]["Fields"]["Phones"] = null;
                        }
                        catch (Exception e) { }

                        requestData.Add("Globalization", UTCTimeGlobalization());
                        requestData.Add("Configuration", LeadReadPartnerConfiguration());
                    }
                    else
                    {
                        try
                        {
                            requestData["Lead"]["Scope"]["Fields"]["SecAccess"] = null;
                            requestData["Lead"]["Scope"]["Fields"]["SecStatus"] = null;
                            requestData["Lead"]["Scope"]["Fields"]["Addresses"] = null;
                            requestData["Lead"]["Scope"]["Fields"]["ReadOnly"] = null;
                            requestData["Lead"]["Scope"]["Fields"]["Emails"] = null;
                            requestData["Lead"]["Scope"]["Fields"]["Phones"] = null;

                        }
                        catch (Exception e) { }

                        // A supplied globalization only suppresses the Configuration block. UTC is
                        // attached either way.
                        requestData.Add("Globalization", UTCTimeGlobalization());
                    }


                    string requestText = requestData.ToString();

                    Stream responseStream = null;
                    // Sent directly to the LeadRead operation, not through CRUDResponseText.
                    responseStream = client.LeadRead(new MemoryStream(Encoding.UTF8.GetBytes(requestText)));

                    String response = new StreamReader(responseStream).ReadToEnd();
                    return JObject.Parse(response);
                }
                else
                {
                    throw new MaxWebDataException("Authenticaion fails.");
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Wraps the caller's data under Lead in a fresh object before sending, so the caller's
        /// object is left alone.
        /// </summary>
        public JObject LeadCreate(JObject leadCreateRequest, JObject globalization = null)
        {
            try
            {
                JObject requestData = new JObject();

                requestData.Add("Lead", leadCreateRequest);

                // Token and Globalization are added to the fresh wrapper, so the caller's own
                // object gains neither.
                return JObject.Parse(CRUDResponseText(requestData, "Lead", "Create"));

            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Wraps the caller's data under Lead in a fresh object and sends it to the lead update
        /// operation. The reply is returned parsed, and a non-zero Code is returned rather than
        /// thrown.
        /// </summary>
        public JObject LeadUpdate(JObject leadUpdateRequest, JObject globalization = null)
        {
            try
            {
                JObject requestData = new JObject();

                requestData.Add("Lead", leadUpdateRequest);



                return JObject.Parse(CRUDResponseText(requestData, "Lead", "Update"));

            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// The request goes through PayloadExecute. It must already carry its own structure, and
        /// Token and Globalization are added to it in place.
        /// </summary>
        public JObject LeadConvert(JObject leadConvertRequest)
        {
            try
            {
                return JObject.Parse(CRUDResponseText(leadConvertRequest, "Lead", "Convert"));

            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Routed as a Lead FieldMapping, which the generic dispatcher sends through the untyped
        /// Read operation.
        /// </summary>
        public JObject FieldMapping(JObject fieldMappingRequest)
        {
            try
            {
                return JObject.Parse(CRUDResponseText(fieldMappingRequest, "Lead", "FieldMapping"));

            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Sends the caller's object itself to the AbEntry delete operation, adding Token when
        /// absent and always adding Globalization. The object must already carry its AbEntry
        /// section, and a second call with the same object throws on the duplicate Globalization.
        /// </summary>
        public JObject AbEntryDelete(JObject abEntryDeleteRequest, JObject globalization = null)
        {
            try
            {
                return JObject.Parse(CRUDResponseText(abEntryDeleteRequest, "AbEntry", "Delete"));

            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Does not log in. The caller's JSON must already contain the Token to be checked, and
        /// only Globalization is added.
        /// </summary>
        public JObject TokenValid(string tokenValidRequest, JObject globalization = null)
        {
            try
            {
                // Malformed JSON throws JsonReaderException here, before any call is made.
                JObject requestData = JObject.Parse(tokenValidRequest);

                // A request that already carries Globalization makes this Add throw
                // ArgumentException.
                requestData.Add("Globalization", UTCTimeGlobalization());

                string requestText = requestData.ToString();

                Stream responseStream = null;
                // The caller's token, not the cached one, is what gets checked, and the reply is
                // returned without a Code check.
                responseStream = client.TokenValid(new MemoryStream(Encoding.UTF8.GetBytes(requestText)));

                String response = new StreamReader(responseStream).ReadToEnd();
                return JObject.Parse(response);
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /* Note */
        public JObject NoteGetFieldOptions(JObject noteRequest, JObject globalization = null)
        {
            try
            {
                JObject requestData = new JObject();

                // The caller's object goes under Note in a fresh wrapper, so Token and
                // Globalization are added to the wrapper only.
                requestData.Add("Note", noteRequest);
                String result = Authenticate();

                if (!string.IsNullOrEmpty(result))
                {
                    requestData.Add("Token", result);
                    requestData.Add("Globalization", UTCTimeGlobalization());

                    string requestText = requestData.ToString();

                    Stream responseStream = null;
                    // Sent directly to the NoteGetFieldOptions operation. Neither CRUDResponseText
                    // overload has a Note branch under GetFieldOptions.
                    responseStream = client.NoteGetFieldOptions(new MemoryStream(Encoding.UTF8.GetBytes(requestText)));

                    String response = new StreamReader(responseStream).ReadToEnd();
                    return JObject.Parse(response);
                }
                else
                {
                    throw new MaxWebDataException("Authenticaion fails.");
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Sends the caller's object itself to the note create operation, so it must already hold
        /// its Note section and carries Token and Globalization afterwards. The reply is parsed and
        /// returned without a Code check.
        /// </summary>
        public JObject NoteCreate(JObject noteCreateRequest, JObject globalization = null)
        {
            try
            {
                return JObject.Parse(CRUDResponseText(noteCreateRequest, "Note", "Create"));

            }
            catch (Exception e)
            {
                throw e;
            }
        }
        /// <summary>
        /// Reads notes with the caller's object as the full request. Token and Globalization are
        /// added to it in place, so the same object cannot be sent twice.
        /// </summary>
        public JObject NoteRead(JObject noteReadRequest, JObject globalization = null)
        {
            try
            {
                return JObject.Parse(CRUDResponseText(noteReadRequest, "Note", "Read"));

            }
            catch (Exception e)
            {
                throw e;
            }
        }



        /// <summary>
        /// Sends the caller's object whole to the note update operation and changes it in place. A
        /// non-zero Code comes back inside the returned object.
        /// </summary>
        public JObject NoteUpdate(JObject noteUpdateRequest, JObject globalization = null)
        {
            try
            {
                return JObject.Parse(CRUDResponseText(noteUpdateRequest, "Note", "Update"));

            }
            catch (Exception e)
            {
                throw e;
            }
        }



        /// <summary>
        /// Deletes through the note delete operation. The reply is parsed from the raw text rather
        /// than through CRUD, so a reply with a non-zero Code does not throw.
        /// </summary>
        public JObject NoteDelete(JObject noteDeleteRequest, JObject globalization = null)
        {
            try
            {
                return JObject.Parse(CRUDResponseText(noteDeleteRequest, "Note", "Delete"));

            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /* Document */
        public JObject DocumentCreate(JObject documentCreateRequest, JObject globalization = null)
        {
            try
            {
                // Unlike CreateDocument, this calls CRUDResponseText directly, so there is no
                // extended timeout and the full reply is returned without a Code check.
                return JObject.Parse(CRUDResponseText(documentCreateRequest, "Document", "Create"));

            }
            catch (Exception e)
            {
                throw e;
            }
        }
        /// <summary>
        /// Parses the string into JSON first, so malformed text throws JsonReaderException before
        /// any request is made.
        /// </summary>
        public JObject DocumentRead(string documentReadRequest, JObject globalization = null)
        {
            try
            {
                JObject newDocumentReadRequest = JObject.Parse(documentReadRequest);
                // The parsed object is new, so the Token and Globalization additions do not reach
                // the caller's string.
                return JObject.Parse(CRUDResponseText(newDocumentReadRequest, "Document", "Read"));

            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Sends the caller's object as the full request to the document update operation and
        /// returns the parsed reply with its Code unchecked. DocumentUpdateName builds a narrower
        /// request for renames and checks Code through CRUD.
        /// </summary>
        public JObject DocumentUpdate(JObject documentUpdateRequest, JObject globalization = null)
        {
            try
            {
                return JObject.Parse(CRUDResponseText(documentUpdateRequest, "Document", "Update"));

            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Sends the caller's object whole to the document delete operation. The object gains Token
        /// and Globalization, and the reply is returned without a Code check.
        /// </summary>
        public JObject DocumentDelete(JObject documentDeleteRequest, JObject globalization = null)
        {
            try
            {
                return JObject.Parse(CRUDResponseText(documentDeleteRequest, "Document", "Delete"));

            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /* Custom */
        public JObject CustomCreate(JObject customCreateRequest, JObject globalization = null)
        {
            try
            {
                // For Custom, a reply with a non-zero Code comes back with an extra RequestString
                // property holding the JSON that was sent. A zero Code returns the server's text
                // unchanged.
                return JObject.Parse(CRUDResponseText(customCreateRequest, "Custom", "Create"));

            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Reads custom records with the caller's object as the whole request. Error replies
        /// include RequestString, and nothing here throws on a non-zero Code.
        /// </summary>
        public JObject CustomRead(JObject customReadRequest, JObject globalization = null)
        {
            try
            {
                return JObject.Parse(CRUDResponseText(customReadRequest, "Custom", "Read"));

            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Updates custom records. The caller's object gains Token and Globalization, and an error
        /// reply carries the sent JSON under RequestString.
        /// </summary>
        public JObject CustomUpdate(JObject customUpdateRequest, JObject globalization = null)
        {
            try
            {
                return JObject.Parse(CRUDResponseText(customUpdateRequest, "Custom", "Update"));

            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Deletes custom records through the custom delete operation, with the same in-place
        /// additions and the same RequestString echo on error.
        /// </summary>
        public JObject CustomDelete(JObject customDeleteRequest, JObject globalization = null)
        {
            try
            {
                return JObject.Parse(CRUDResponseText(customDeleteRequest, "Custom", "Delete"));

            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /* Custom Child */
        public JObject CustomChildCreate(JObject customChildCreateRequest, JObject globalization = null)
        {
            try
            {
                // CustomChild replies get no RequestString echo, because only the Custom entry
                // type has that.
                return JObject.Parse(CRUDResponseText(customChildCreateRequest, "CustomChild", "Create"));

            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Reads custom child records with the caller's object sent whole. The reply is returned
        /// parsed and unchecked.
        /// </summary>
        public JObject CustomChildRead(JObject customChildReadRequest, JObject globalization = null)
        {
            try
            {
                return JObject.Parse(CRUDResponseText(customChildReadRequest, "CustomChild", "Read"));

            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Sends the caller's object to the custom child update operation after adding Token and
        /// Globalization in place.
        /// </summary>
        public JObject CustomChildUpdate(JObject customChildUpdateRequest, JObject globalization = null)
        {
            try
            {
                return JObject.Parse(CRUDResponseText(customChildUpdateRequest, "CustomChild", "Update"));

            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Deletes custom child records. Like the other CustomChild calls, it returns the reply
        /// without checking Code.
        /// </summary>
        public JObject CustomChildDelete(JObject customChildDeleteRequest, JObject globalization = null)
        {
            try
            {
                return JObject.Parse(CRUDResponseText(customChildDeleteRequest, "CustomChild", "Delete"));

            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /* Opportunity */

        public JObject OpportunityCreate(JObject opportunityCreateRequest, JObject globalization = null)
        {
            try
            {
                // The caller's object gets Token, Globalization and possibly Configuration added
                // directly, so each call needs a fresh request.
                JObject requestData = opportunityCreateRequest;

                String result = Authenticate();

                if (!string.IsNullOrEmpty(result))
                {
                    requestData.Add("Token", result);

                    // When no globalization is given, create attaches the AbEntry searcher driver,
                    // not the opportunity one.
                    if (globalization == null)
                    {
                        requestData.Add("Globalization", UTCTimeGlobalization());
                        requestData.Add("Configuration", AbEntryReadPartnerConfiguration());

                    }
                    else
                    {
                        requestData.Add("Globalization", UTCTimeGlobalization());
                       
                    }

                    string requestText = requestData.ToString();

                    Stream responseStream = null;
                    // Sent directly to the OpportunityCreate operation, and the parsed reply is
                    // returned without a Code check.
                    responseStream = client.OpportunityCreate(new MemoryStream(Encoding.UTF8.GetBytes(requestText)));

                    String response = new StreamReader(responseStream).ReadToEnd();
                    return JObject.Parse(response);
                }
                else
                {
                    throw new MaxWebDataException("Authenticaion fails.");
                }


            }
            catch (Exception e)
            {
                throw e;
            }
        }


        /// <summary>
        /// Reads opportunities. When no globalization is given, a ParentKey scope field is renamed
        /// to AbEntryKey and the opportunity searcher driver is added.
        /// </summary>
        public JObject OpportunityReadPartner(JObject opportunityReadPartnerRequest, JObject globalization = null)
        {
            try
            {
                JObject requestData = opportunityReadPartnerRequest;

                String result = Authenticate();

                if (!string.IsNullOrEmpty(result))
                {
                    // Token is added before the rename check. If Opportunity, Scope or Fields is
                    // missing, the NullReferenceException from that check escapes after the
                    // caller's object already holds Token and Globalization, because this method
                    // has no empty catch around it.
                    requestData.Add("Token", result);

                    if (globalization == null)
                    {
                        requestData.Add("Globalization", UTCTimeGlobalization());
                        // The server expects AbEntryKey in place of ParentKey under this searcher
                        // driver. The new property is inserted right after the old one before the
                        // old one is removed, which keeps field order. The value is sent as a
                        // string.
                        if (requestData["Opportunity"]["Scope"]["Fields"]["ParentKey"] != null)
                        {
                            JObject opportunityFieldObject;
                            opportunityFieldObject = requestData["Opportunity"]["Scope"]["Fields"] as JObject;

                            // For example, Fields {"Key":1,"ParentKey":1,"Name":1} becomes
                            // {"Key":1,"AbEntryKey":"1","Name":1}, with the 1 turned into the
                            // string "1" through ToString().
                            opportunityFieldObject.Property("ParentKey").AddAfterSelf(
                                   new JProperty("AbEntryKey",
                                   requestData["Opportunity"]["Scope"]["Fields"]["ParentKey"].ToString()));
                            opportunityFieldObject.Property("ParentKey").Remove();
                        }
                        requestData.Add("Configuration", OpportunityReadPartnerConfiguration());
                    }
                    else
                    {
                        requestData.Add("Globalization", UTCTimeGlobalization());
                    }

                    string requestText = requestData.ToString();

                    Stream responseStream = null;
                    responseStream = client.OpportunityRead(new MemoryStream(Encoding.UTF8.GetBytes(requestText)));

                    String response = new StreamReader(responseStream).ReadToEnd();
                    return JObject.Parse(response);
                }
                else
                {
                    throw new MaxWebDataException("Authenticaion fails.");
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }


        /// <summary>
        /// Like OpportunityReadPartner, but with the AbEntry searcher driver and no ParentKey
        /// rename.
        /// </summary>
        public JObject OpportunityReadPartnerUsingAbEntrySearcherDriver(JObject opportunityReadPartnerRequestNew, JObject globalization = null)
        {
            try
            {
                JObject requestData = opportunityReadPartnerRequestNew;

                String result = Authenticate();

                if (!string.IsNullOrEmpty(result))
                {
                    requestData.Add("Token", result);

                    if (globalization == null)
                    {
                        requestData.Add("Globalization", UTCTimeGlobalization());
                        requestData.Add("Configuration", AbEntryReadPartnerConfiguration());
                    }
                    else
                    {
                        requestData.Add("Globalization", UTCTimeGlobalization());
                    }

                    string requestText = requestData.ToString();

                    Stream responseStream = null;
                    responseStream = client.OpportunityRead(new MemoryStream(Encoding.UTF8.GetBytes(requestText)));

                    String response = new StreamReader(responseStream).ReadToEnd();
                    return JObject.Parse(response);
                }
                else
                {
                    throw new MaxWebDataException("Authenticaion fails.");
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        /// <summary>
        /// Reads opportunities by sending the caller's object with Token and Globalization added in
        /// place. Without a globalization argument, it also attaches the AbEntry searcher driver,
        /// just as OpportunityReadPartnerUsingAbEntrySearcherDriver does.
        /// </summary>
        public JObject OpportunityRead(JObject opportunityReadRequest, JObject globalization = null)
        {
            try
            {
                

                JObject requestData = opportunityReadRequest;

                String result = Authenticate();

                if (!string.IsNullOrEmpty(result))
                {
                    requestData.Add("Token", result);

                    if (globalization == null)
                    {
                        requestData.Add("Globalization", UTCTimeGlobalization());
                        requestData.Add("Configuration", AbEntryReadPartnerConfiguration());
                    }
                    else
                    {
                        requestData.Add("Globalization", UTCTimeGlobalization());
                    }




                    string requestText = requestData.ToString();

                    Stream responseStream = null;
                    responseStream = client.OpportunityRead(new MemoryStream(Encoding.UTF8.GetBytes(requestText)));

                    String response = new StreamReader(responseStream).ReadToEnd();
                    return JObject.Parse(response);
                }
                else
                {
                    throw new MaxWebDataException("Authenticaion fails.");
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }


        /// <summary>
        /// When no globalization is given, the opportunity searcher configuration is attached.
        /// </summary>
        public JObject OpportunityUpdate(JObject opportunityUpdateRequest, JObject globalization = null)
        {
            try
            {
                JObject requestData = opportunityUpdateRequest;

                String result = Authenticate();

                if (!string.IsNullOrEmpty(result))
                {
                    requestData.Add("Token", result);

                    if (globalization == null)
                    {
                        requestData.Add("Globalization", UTCTimeGlobalization());
                        // Update uses the opportunity searcher driver, while create, read and
                        // delete attach the AbEntry one.
                        requestData.Add("Configuration", OpportunityReadPartnerConfiguration());
                    }
                    else
                    {
                        requestData.Add("Globalization", UTCTimeGlobalization());
                    }

                    string requestText = requestData.ToString();

                    Stream responseStream = null;
                    responseStream = client.OpportunityUpdate(new MemoryStream(Encoding.UTF8.GetBytes(requestText)));

                    String response = new StreamReader(responseStream).ReadToEnd();
                    return JObject.Parse(response);
                }
                else
                {
                    throw new MaxWebDataException("Authenticaion fails.");
                }
            }
            catch (Exception e)
            {
                throw e;
            }


        }

        /// <summary>
        /// Deletes opportunities. The caller's object receives Token and UTC globalization, plus
        /// the AbEntry searcher driver when no globalization is given. The parsed reply is returned
        /// without a Code check.
        /// </summary>
        public JObject OpportunityDelete(JObject opportunityDeleteRequest, JObject globalization = null)
        {
            try
            {
                JObject requestData = opportunityDeleteRequest;

                String result = Authenticate();

                if (!string.IsNullOrEmpty(result))
                {
                    requestData.Add("Token", result);

                    if (globalization == null)
                    {
                        requestData.Add("Globalization", UTCTimeGlobalization());
                        requestData.Add("Configuration", AbEntryReadPartnerConfiguration());
                    }
                    else
                    {
                        requestData.Add("Globalization", UTCTimeGlobalization());
                    }

                    string requestText = requestData.ToString();

                    Stream responseStream = null;
                    responseStream = client.OpportunityDelete(new MemoryStream(Encoding.UTF8.GetBytes(requestText)));

                    String response = new StreamReader(responseStream).ReadToEnd();
                    return JObject.Parse(response);
                }
                else
                {
                    throw new MaxWebDataException("Authenticaion fails.");
                }
            }
            catch (Exception e)
            {
                throw e;
            }

        }

        /* Case */
        public JObject CaseCreate(JObject caseCreateRequest, JObject globalization = null)
        {
            try
            {


                JObject requestData = caseCreateRequest;

                String result = Authenticate();

                if (!string.IsNullOrEmpty(result))
                {
                    requestData.Add("Token", result);

                    if (globalization == null)
                    {
                        requestData.Add("Globalization", UTCTimeGlobalization());
                        // Case create attaches the AbEntry searcher driver, while CaseReadPartner
                        // and CaseUpdate attach the case driver.
                        requestData.Add("Configuration", AbEntryReadPartnerConfiguration());

                    }
                    else
                    {
                        requestData.Add("Globalization", UTCTimeGlobalization());

                    }

                    string requestText = requestData.ToString();

                    Stream responseStream = null;
                    responseStream = client.CaseCreate(new MemoryStream(Encoding.UTF8.GetBytes(requestText)));

                    String response = new StreamReader(responseStream).ReadToEnd();
                    return JObject.Parse(response);
                }
                else
                {
                    throw new MaxWebDataException("Authenticaion fails.");
                }



            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// When no globalization is given, the case searcher driver is attached before the CaseRead
        /// call.
        /// </summary>
        public JObject CaseReadPartner(JObject caseReadPartnerRequest, JObject globalization = null)
        {
            try
            {
                JObject requestData = caseReadPartnerRequest;

                String result = Authenticate();

                if (!string.IsNullOrEmpty(result))
                {
                    requestData.Add("Token", result);

                    if (globalization == null)
                    {
                        requestData.Add("Globalization", UTCTimeGlobalization());
                        requestData.Add("Configuration", CaseReadPartnerConfiguration());
                    }
                    else
                    {
                        requestData.Add("Globalization", UTCTimeGlobalization());
                    }

                    string requestText = requestData.ToString();

                    Stream responseStream = null;
                    responseStream = client.CaseRead(new MemoryStream(Encoding.UTF8.GetBytes(requestText)));

                    String response = new StreamReader(responseStream).ReadToEnd();
                    return JObject.Parse(response);
                }
                else
                {
                    throw new MaxWebDataException("Authenticaion fails.");
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        /// <summary>
        /// Reads cases through CaseRead, attaching the AbEntry searcher driver instead of the case
        /// one when no globalization is given. The caller's object is changed in place.
        /// </summary>
        public JObject CaseReadPartnerUsingAbEntrySearcherDriver(JObject caseReadPartnerRequestNew, JObject globalization = null)
        {
            try
            {
                JObject requestData = caseReadPartnerRequestNew;

                String result = Authenticate();

                if (!string.IsNullOrEmpty(result))
                {
                    requestData.Add("Token", result);

                    if (globalization == null)
                    {
                        requestData.Add("Globalization", UTCTimeGlobalization());
                        requestData.Add("Configuration", AbEntryReadPartnerConfiguration());
                    }
                    else
                    {
                        requestData.Add("Globalization", UTCTimeGlobalization());
                    }

                    string requestText = requestData.ToString();

                    Stream responseStream = null;
                    responseStream = client.CaseRead(new MemoryStream(Encoding.UTF8.GetBytes(requestText)));

                    String response = new StreamReader(responseStream).ReadToEnd();
                    return JObject.Parse(response);
                }
                else
                {
                    throw new MaxWebDataException("Authenticaion fails.");
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        /// <summary>
        /// Reads cases the same way as CaseReadPartnerUsingAbEntrySearcherDriver. Token and UTC
        /// globalization are added to the caller's object, plus the AbEntry searcher driver when no
        /// globalization is passed.
        /// </summary>
        public JObject CaseRead(JObject caseReadRequest, JObject globalization = null)
        {
            try
            {
                JObject requestData = caseReadRequest;

                String result = Authenticate();

                if (!string.IsNullOrEmpty(result))
                {
                    requestData.Add("Token", result);

                    if (globalization == null)
                    {
                        requestData.Add("Globalization", UTCTimeGlobalization());
                        requestData.Add("Configuration", AbEntryReadPartnerConfiguration());
                    }
                    else
                    {
                        requestData.Add("Globalization", UTCTimeGlobalization());
                    }

                    string requestText = requestData.ToString();

                    Stream responseStream = null;
                    responseStream = client.CaseRead(new MemoryStream(Encoding.UTF8.GetBytes(requestText)));

                    String response = new StreamReader(responseStream).ReadToEnd();
                    return JObject.Parse(response);
                }
                else
                {
                    throw new MaxWebDataException("Authenticaion fails.");
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Updates cases. Like CaseReadPartner, it attaches the case searcher driver when no
        /// globalization is given, and it returns the reply without checking Code.
        /// </summary>
        public JObject CaseUpdate(JObject caseUpdateRequest, JObject globalization = null)
        {
            try
            {
                JObject requestData = caseUpdateRequest;

                String result = Authenticate();

                if (!string.IsNullOrEmpty(result))
                {
                    requestData.Add("Token", result);

                    if (globalization == null)
                    {
                        requestData.Add("Globalization", UTCTimeGlobalization());
                        requestData.Add("Configuration", CaseReadPartnerConfiguration());
                    }
                    else
                    {
                        requestData.Add("Globalization", UTCTimeGlobalization());
                    }

                    string requestText = requestData.ToString();

                    Stream responseStream = null;
                    responseStream = client.CaseUpdate(new MemoryStream(Encoding.UTF8.GetBytes(requestText)));

                    String response = new StreamReader(responseStream).ReadToEnd();
                    return JObject.Parse(response);
                }
                else
                {
                    throw new MaxWebDataException("Authenticaion fails.");
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Deletes cases, attaching the AbEntry searcher driver when no globalization is given. The
        /// caller's object gains Token, Globalization and possibly Configuration.
        /// </summary>
        public JObject CaseDelete(JObject caseDeleteRequest, JObject globalization = null)
        {
            try
            {
                JObject requestData = caseDeleteRequest;

                String result = Authenticate();

                if (!string.IsNullOrEmpty(result))
                {
                    requestData.Add("Token", result);

                    if (globalization == null)
                    {
                        requestData.Add("Globalization", UTCTimeGlobalization());
                        requestData.Add("Configuration", AbEntryReadPartnerConfiguration());
                    }
                    else
                    {
                        requestData.Add("Globalization", UTCTimeGlobalization());
                    }

                    string requestText = requestData.ToString();

                    Stream responseStream = null;
                    responseStream = client.CaseDelete(new MemoryStream(Encoding.UTF8.GetBytes(requestText)));

                    String response = new StreamReader(responseStream).ReadToEnd();
                    return JObject.Parse(response);
                }
                else
                {
                    throw new MaxWebDataException("Authenticaion fails.");
                }
            }
            catch (Exception e)
            {
                throw e;
            }

        }

        /////////////email
        public JObject EmailCreate(JObject emailCreateRequest, JObject globalization = null)
        {
            JObject returnObjectResult = new JObject();

            try
            {


                // new JObject(JObject) copies the caller's object, so Token and Globalization are
                // added to the copy and emailCreateRequest stays unchanged and reusable.
                JObject requestData = new JObject(emailCreateRequest);
                // An untyped Create returns the whole response rather than one section, and a
                // non-zero Code throws MaxWebDataException.
                returnObjectResult = CRUD(requestData, "", "Create");
            }
            catch (Exception e)
            {
                throw e;
            }
            return returnObjectResult;
        }



    }



}
