/*
 * Exercises the Note and Document jobs of the running portal by posting JSON bodies through the
 * shared PortalFixture and checking the Code and Msg fields of each reply. Small builders shape
 * each request body. Call stamps the token from the constructor's login unless another token is
 * passed, and Ok or Refused then judge the reply. Several tests create their own note or document
 * under one parent and find it again on a later read by the key that the create reply returned.
 * Rule tests log in a second partner to show which cross-partner changes are refused, and one test
 * writes a file into the uploads folder and deletes it around its download check.
 */
using System;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Tests
{
    // Note and Document jobs through the running program (/api/<Name>), as partner Anna.
    [Collection("Portal")]
    public class NoteDocumentTests
    {
        /// <summary>
        /// These are record keys as the server hands them out. Tests only compare them as whole
        /// strings, so they must match the seeded data exactly.
        /// </summary>
        const string Fabrikam = "Q29tcGFueQkxMDAz", Greta = "SW5kaXZpZHVhbAkzMDAx", AdventureWorks = "Q29tcGFueQkxMDA0";
        const string Tailspin = "Q29tcGFueQkxMDA1"; // Bruno's customer
        const string PublicNote = "Tm90ZQk4MDAx", JanesPrivateNote = "Tm90ZQk4MDAy";
        const string PublicDocument = "RG9jdW1lbnQJOTAwMQ==", JanesPrivateDocument = "RG9jdW1lbnQJOTAwMg==";
        /// <summary>
        /// This is the key of the fixed document that DocumentUpload writes into. The upload test
        /// reads it back by this key.
        /// </summary>
        const string UploadDocument = "RG9jdW1lbnQJMTE1OTg0ODAwOQ==";

        /// <summary>
        /// This fixture is shared through the Portal collection. It posts to the running program,
        /// logs partners in and knows the program's root folder.
        /// </summary>
        readonly PortalFixture portal;
        /// <summary>
        /// xUnit builds a new instance for each test, so each test logs in once here. Call sends
        /// this token whenever no other token is given.
        /// </summary>
        readonly string anna;

        public NoteDocumentTests(PortalFixture portal)
        {
            this.portal = portal;
            anna = portal.Login();
        }

        JObject Call(string name, JObject body, string token = null)
        {
            // The token is written into the caller's body object, so a fields object passed in is
            // changed in place. A null token falls back to the constructor's login.
            body["Token"] = token ?? anna;
            return portal.Post(name, body);
        }

        /// <summary>
        /// Success means a Code of 0. The whole reply becomes the failure message, so a refusal
        /// shows its text in the test output.
        /// </summary>
        static void Ok(JObject reply) => Assert.True((int)reply["Code"] == 0, reply.ToString());

        static void Refused(JObject reply, string message)
        {
            // A refusal must carry Code -1, and only the first message is checked, by exact
            // equality.
            Assert.Equal(-1, (int)reply["Code"]);
            Assert.Equal(message, (string)reply["Msg"][0]);
        }

        /// <summary>
        /// A key comes back either as a plain string or as an object carrying Value. Both forms
        /// reduce to the string so they compare with the constants and with created keys.
        /// </summary>
        static string Key(JToken key) => key is JObject ? (string)key["Value"] : (string)key;

        /// <summary>
        /// Wraps a search query as Note.Criteria.SearchQuery, the shape that NoteRead reads.
        /// </summary>
        static JObject ParentQuery(JToken searchQuery) =>
            new JObject { { "Note", new JObject { { "Criteria", new JObject { { "SearchQuery", searchQuery } } } } } };

        /// <summary>
        /// Reads by ParentKey $EQ without asserting anything, so rule tests can inspect a refusal.
        /// </summary>
        JObject ReadNotes(string parent, string token = null) =>
            Call("NoteRead", ParentQuery(new JObject { { "ParentKey", new JObject { { "$EQ", parent } } } }), token);

        JArray Notes(string parent)
        {
            JObject reply = ReadNotes(parent);
            Ok(reply);
            // NoteRead returns its notes as an array directly under Data.NoteRead. DocumentRead
            // instead nests them under Document.Data.
            return (JArray)reply["Data"]["NoteRead"];
        }

        /// <summary>
        /// Creates a note under the parent, asserts success and returns the new key. When given,
        /// secAccess sets the note's access, for example Private().
        /// </summary>
        string CreateNote(string parent, string text, JObject secAccess = null)
        {
            var data = new JObject { { "ParentKey", parent }, { "Text", text } };
            if (secAccess != null) data["SecAccess"] = secAccess;
            JObject reply = Call("NoteCreate", new JObject { { "Note", new JObject { { "Data", data } } } });
            Ok(reply);
            return Key(reply["Data"]["NoteCreate"]["Note"]["Data"]["Key"]);
        }

        /// <summary>
        /// Key is added to fields in place. The other fields, such as Text or ParentKey, are what
        /// the update changes.
        /// </summary>
        JObject UpdateNote(string key, JObject fields, string token = null)
        {
            fields["Key"] = key;
            return Call("NoteUpdate", new JObject { { "Note", new JObject { { "Data", fields } } } }, token);
        }

        /// <summary>
        /// The delete body puts Data outside Note, the reverse of the nesting used by the create
        /// and update bodies.
        /// </summary>
        JObject DeleteNote(string key, string token = null) =>
            Call("NoteDelete", new JObject { { "Data", new JObject { { "Note", new JObject { { "Key", key } } } } } }, token);

        /// <summary>
        /// Sets read access with Key 2 and display value Private. Records created with it serve the
        /// owner-only checks.
        /// </summary>
        static JObject Private() => new JObject { { "Read", new JObject { { "Key", "2" }, { "DisplayValue", "Private" } } } };

        /// <summary>
        /// Builds one ParentKey $EQ term per parent under $OR. For example, two parents a and b
        /// give $OR [{ParentKey:{$EQ:a}}, {ParentKey:{$EQ:b}}].
        /// </summary>
        JObject ReadDocuments(params string[] parents) =>
            DocumentQuery(new JObject { { "$OR", new JArray(parents.Select(p => new JObject { { "ParentKey", new JObject { { "$EQ", p } } } })) } });

        /// <summary>
        /// Scope.Fields asks for Name, which the create and rename tests then compare.
        /// </summary>
        JObject DocumentQuery(JToken searchQuery) => Call("DocumentRead", new JObject { { "Document", new JObject {
            { "Criteria", new JObject { { "SearchQuery", searchQuery } } }, { "Scope", new JObject { { "Fields", new JObject { { "Name", 1 } } } } } } } });

        JArray Documents(string parent)
        {
            JObject reply = ReadDocuments(parent);
            Ok(reply);
            return (JArray)reply["Data"]["DocumentRead"]["Document"]["Data"];
        }

        /// <summary>
        /// Returns the raw reply so refusal tests can inspect it. FilePath defaults to the task
        /// file in the uploads Document folder.
        /// </summary>
        JObject CreateDocument(string parent, string name, JObject secAccess = null, string filePath = "Today Task.txt")
        {
            var data = new JObject { { "ParentKey", parent }, { "Name", name }, { "Ext", "txt" } };
            if (secAccess != null) data["SecAccess"] = secAccess;
            return Call("DocumentCreate", new JObject { { "Document", new JObject { { "Data", data }, { "FilePath", filePath } } } });
        }

        /// <summary>
        /// Same as CreateDocument, but it asserts success and returns the key of the new document.
        /// </summary>
        string NewDocument(string parent, string name, JObject secAccess = null, string filePath = "Today Task.txt")
        {
            JObject reply = CreateDocument(parent, name, secAccess, filePath);
            Ok(reply);
            return Key(reply["Data"]["DocumentCreate"]["Document"]["Data"]["Key"]);
        }

        JObject UpdateDocument(string key, string name) =>
            Call("DocumentUpdate", new JObject { { "Document", new JObject { { "Data", new JObject { { "Key", key }, { "Name", name } } } } } });

        /// <summary>
        /// DocumentDelete takes Key at the top level of the body, with no Document wrapper.
        /// </summary>
        JObject DeleteDocument(string key, string token = null) => Call("DocumentDelete", new JObject { { "Key", key } }, token);

        byte[] Download(string key)
        {
            JObject reply = Call("DownloadFile", new JObject { { "Document", new JObject { { "Data", new JObject { { "Key", key } } } } } });
            Ok(reply);
            // The content arrives as a Base64 string under Data.DownloadFile and is decoded here
            // to bytes for a byte-by-byte comparison.
            return Convert.FromBase64String((string)reply["Data"]["DownloadFile"]);
        }

        /// <summary>
        /// Reads a file straight from the program's uploads folder under the fixture root; its
        /// bytes are the expected download content.
        /// </summary>
        byte[] Resource(string path) => File.ReadAllBytes(Path.Combine(portal.Root, "PortalAPI", "App_Data", "Uploads", path));

        // ---- one test per job

        [Fact]
        public void NoteReadGivesTheNotesOfAVisibleParentNewestFirst()
        {
            JArray notes = Notes(Greta);
            Assert.True(notes.Count > 1, notes.ToString());
            var times = notes.Select(n => (string)n["DateTime"]).ToList();
            // Sorts the DateTime strings in ordinal descending order and requires the reply's
            // order to match. Newest-first therefore holds only as far as the server's DateTime
            // text sorts like time.
            Assert.Equal(times.OrderByDescending(t => t, StringComparer.Ordinal), times);
            Assert.Contains(notes, n => (string)n["Text"] == "Quote sent to Greta.");

            // Notes of the other partner's customer are refused rather than returned empty.
            Refused(ReadNotes(Tailspin), "Access for Note Read denied");
        }

        [Fact]
        public void NoteCreateAddsANoteThatReadsBack()
        {
            string key = CreateNote(AdventureWorks, "Created by a test.");
            // Single fails if the created key shows up zero times or more than once.
            JToken note = Notes(AdventureWorks).Single(n => Key(n["Key"]) == key);
            Assert.Equal("Created by a test.", (string)note["Text"]);
        }

        [Fact]
        public void NoteUpdateChangesAPublicNote()
        {
            string key = CreateNote(AdventureWorks, "Before the update.");
            Ok(UpdateNote(key, new JObject { { "Text", "After the update." } }));
            // Reads the note back by its key to see the new text stored.
            Assert.Equal("After the update.", (string)Notes(AdventureWorks).Single(n => Key(n["Key"]) == key)["Text"]);
        }

        [Fact]
        public void NoteDeleteRemovesTheNoteButNotAPrivateNoteOfAnotherUser()
        {
            string key = CreateNote(AdventureWorks, "To be deleted.");
            Ok(DeleteNote(key));
            Assert.DoesNotContain(Notes(AdventureWorks), n => Key(n["Key"]) == key);

            // Deleting another user's private note is refused.
            Refused(DeleteNote(JanesPrivateNote), "Delete Access Denied");
            // The refused note is still listed under its parent afterwards, so the refusal left it
            // in place.
            Assert.Contains(Notes(Fabrikam), n => Key(n["Key"]) == JanesPrivateNote);
        }

        [Fact]
        public void NoteGetFieldOptionsGivesTheServersOptions()
        {
            // Type 1 in Data asks for the options of the Type field. The reply lists them as
            // objects that carry Value.
            JObject reply = Call("NoteGetFieldOptions", new JObject { { "Note", new JObject { { "Data", new JObject { { "Type", 1 } } }, { "Options", new JObject() } } } });
            Ok(reply);
            JArray types = (JArray)reply["Data"]["NoteGetFieldOptions"]["Note"]["Data"]["Type"];
            // The values are compared in order, so a reordered list also fails.
            Assert.Equal(new[] { "Manual", "Email", "Call" }, types.Select(t => (string)t["Value"]));
        }

        [Fact]
        public void DocumentReadGivesThePublicDocumentsOfAVisibleParent()
        {
            JArray documents = Documents(Fabrikam);
            Assert.Contains(documents, d => Key(d["Key"]) == PublicDocument);
            Assert.DoesNotContain(documents, d => Key(d["Key"]) == JanesPrivateDocument);
            // Every returned document must show Public read access, so other users' private
            // documents are left out of the read.
            Assert.All(documents, d => Assert.Equal("Public", (string)d["SecAccess"]["Read"]["DisplayValue"]));
        }

        [Fact]
        public void DocumentCreateAddsADocumentWithTheTaskFile()
        {
            string key = NewDocument(AdventureWorks, "Task list");
            Assert.Contains(Documents(AdventureWorks), d => Key(d["Key"]) == key && (string)d["Name"] == "Task list");
            // The new document's content equals the default FilePath file in the uploads Document
            // folder.
            Assert.Equal(Resource(Path.Combine("Document", "Today Task.txt")), Download(key));

            // FilePath names the file in the uploads folder that becomes the content.
            string other = Path.Combine(portal.Root, "PortalAPI", "App_Data", "Uploads", "Document", "Other task.txt");
            // The file must exist before the create so the server can take it as content. The
            // finally block removes it even when the assertion fails.
            File.WriteAllText(other, "Call the supplier.");
            try { Assert.Equal(File.ReadAllBytes(other), Download(NewDocument(AdventureWorks, "Other task", null, "Other task.txt"))); }
            finally { File.Delete(other); }
        }

        [Fact]
        public void DocumentUpdateRenamesAndDocumentDeleteRemoves()
        {
            string key = NewDocument(AdventureWorks, "Old name");
            Ok(UpdateDocument(key, "New name"));
            Assert.Equal("New name", (string)Documents(AdventureWorks).Single(d => Key(d["Key"]) == key)["Name"]);

            Ok(DeleteDocument(key));
            Assert.DoesNotContain(Documents(AdventureWorks), d => Key(d["Key"]) == key);
        }

        [Fact]
        public void DocumentUploadWritesTheWarningImageToTheFixedDocument()
        {
            // The body holds only the token. The write target is always the fixed UploadDocument.
            Ok(Call("DocumentUpload", new JObject()));
            Assert.Equal(Resource("warning.jpg"), Download(UploadDocument));
        }

        [Fact]
        public void DownloadFileGivesTheDocumentsBytes()
        {
            // The seeded public document's bytes are compared as UTF-8 text.
            Assert.Equal("Fabrikam Foods service contract, signed 2024-03-01.", System.Text.Encoding.UTF8.GetString(Download(PublicDocument)));
        }

        // ---- rule branches

        [Fact]
        public void NoteReadOfSeveralParentsNeedsEachVisibleAndAParentKey()
        {
            // Lists both parents in Parent $IN under $AND. When the partner sees both, notes of
            // each come back together.
            JObject both = ParentQuery(new JObject { { "$AND", new JArray(new JObject { { "Parent", new JObject { { "$IN", new JArray(Fabrikam, Greta) } } } }) } });
            JObject reply = Call("NoteRead", both);
            Ok(reply);
            var keys = reply["Data"]["NoteRead"].Select(n => Key(n["Key"])).ToList();
            Assert.Contains(PublicNote, keys);
            Assert.Contains("Tm90ZQk4MDA0", keys); // Greta's

            JObject withOther = ParentQuery(new JObject { { "$AND", new JArray(new JObject { { "Parent", new JObject { { "$IN", new JArray(Fabrikam, Tailspin) } } } }) } });
            // One parent outside the partner's reach refuses the whole read instead of filtering
            // it.
            Refused(Call("NoteRead", withOther), "Access for Note Read denied");
            // A query with no parent term cannot name a parent and fails with its own message.
            Refused(Call("NoteRead", ParentQuery(new JObject { { "Text", "x" } })), "Fail to get the parent key.");
            // ParentKey $EQ inside $AND is accepted as the parent term as well.
            JObject byParentKey = ParentQuery(new JObject { { "$AND", new JArray(new JObject { { "ParentKey", new JObject { { "$EQ", Greta } } } }) } });
            Assert.Contains("Tm90ZQk4MDA0", Call("NoteRead", byParentKey)["Data"]["NoteRead"].Select(n => Key(n["Key"])));
        }

        [Fact]
        public void NoteParentsMayBeOpportunitiesAndLeadsOfThePartner()
        {
            // Per the test name, these keys are an opportunity and a lead. Each read passes or is
            // refused depending on which partner owns the record.
            Ok(ReadNotes("T3Bwb3J0dW5pdHkJNjAwMQ=="));
            Refused(ReadNotes("T3Bwb3J0dW5pdHkJNjAwMw=="), "Access for Note Read denied"); // Bruno's
            Ok(ReadNotes("TGVhZAk1MDAx"));
            Refused(ReadNotes("TGVhZAk1MDAz"), "Access for Note Read denied"); // Bruno's
        }

        [Fact]
        public void NoteChangesNeedAVisibleParentAndAPublicOrOwnNote()
        {
            // A second partner's token lets the test try changes across partners.
            string bruno = portal.Login(PortalFixture.Bruno, PortalFixture.BrunoPassword);
            Refused(UpdateNote(JanesPrivateNote, new JObject { { "Text", "x" } }), "Update Access Denied");
            // The second partner's update of a public note fails on parent access. The delete that
            // follows fails with the generic delete message instead.
            Refused(UpdateNote(PublicNote, new JObject { { "Text", "x" } }, bruno), "Access for Note Update denied");
            Refused(DeleteNote(PublicNote, bruno), "Delete Access Denied");
            Refused(Call("NoteCreate", new JObject { { "Note", new JObject { { "Data", new JObject { { "ParentKey", Tailspin }, { "Text", "x" } } } } } }),
                "Access for Note Create denied");

            string own = CreateNote(AdventureWorks, "Private to the service user.", Private());
            // The owner may not move its own note to a parent it cannot see, although it may edit
            // the note's text.
            Refused(UpdateNote(own, new JObject { { "ParentKey", Tailspin } }), "Access for Note Update denied");
            Ok(UpdateNote(own, new JObject { { "Text", "Changed by its owner." } }));
            Ok(DeleteNote(own));
            // After the delete the key no longer resolves, so the update reports a missing note
            // rather than a denial.
            Refused(UpdateNote(own, new JObject { { "Text", "x" } }), "Note requested for update does not exist");
        }

        [Fact]
        public void DocumentJobsNeedAVisibleParentAndAPublicOrOwnDocument()
        {
            string bruno = portal.Login(PortalFixture.Bruno, PortalFixture.BrunoPassword);
            Refused(ReadDocuments(Tailspin), "Access for Document Read denied");
            // One invisible parent in the $OR refuses the whole read.
            Refused(ReadDocuments(Fabrikam, Tailspin), "Access for Document Read denied");
            // A query by Name alone has no parent to check. It succeeds but returns nothing for a
            // document under an invisible parent.
            JObject byName = DocumentQuery(new JObject { { "$AND", new JArray(new JObject { { "Name", new JObject { { "$EQ", "Tailspin contract" } } } }) } });
            Ok(byName);
            Assert.Empty(byName["Data"]["DocumentRead"]["Document"]["Data"]);
            // Document create is refused with the Note create message, which the test checks as it
            // stands.
            Refused(CreateDocument(Tailspin, "x"), "Access for Note Create denied");
            Refused(UpdateDocument(JanesPrivateDocument, "x"), "Update Access Denied");
            Refused(DeleteDocument(JanesPrivateDocument), "Delete Access Denied");
            Refused(DeleteDocument(PublicDocument, bruno), "Delete Access Denied");

            string own = NewDocument(AdventureWorks, "Own private", Private());
            // Moving one's own document to an invisible parent fails with the update message, not
            // with the parent-access message that notes give.
            Refused(Call("DocumentUpdate", new JObject { { "Document", new JObject { { "Data", new JObject { { "Key", own }, { "ParentKey", Tailspin } } } } } }),
                "Update Access Denied");
            Ok(UpdateDocument(own, "Own private, renamed"));
            Ok(DeleteDocument(own));
        }
    }
}
