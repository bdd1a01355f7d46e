/*
 * Note read operations added to MaxWebDataClient. The client returns a JSON string that is
 * deserialized into NoteResponse, and the Data array under Note is handed back.
 */
using ObviLix.Json;
using ObviLix.Note.Read;
using ObviLix.WebDataAPI;
using System.Linq;


namespace ObviLix.Note
{
    public static class NoteExtensionMethods
    {
        private const string ENTRYTYPE = ObviLix.Enum.EntryType.Note;

        public static ReadingNote[] NoteRead(this MaxWebDataClient client,
                    ObviLix.Json.Request.Criteria criteria,
                    Read.Scope scope)
        {
            string noteResponseJson = client.Read(ENTRYTYPE, criteria, scope);

            var noteResponse = Response.DeserializeObject<NoteResponse>(noteResponseJson);

            // A response without a Note object throws a NullReferenceException here.
            return noteResponse.Note.Data;
        }

        public static ReadingNote[] NoteRead(this MaxWebDataClient client,
                    ObviLix.Json.Request.Criteria criteria)
        {
            // Uses a new default scope built from Fields.DefaultFields on every call.
            return client.NoteRead(criteria, new ObviLix.Note.Read.Scope(ObviLix.Note.Read.Fields.DefaultFields()));
        }

        public static ReadingNote NoteReadFirst(this MaxWebDataClient client,
                    ObviLix.Json.Request.Criteria criteria,
                    Read.Scope scope)
        {
            ReadingNote[] entities = client.NoteRead(criteria, scope);

            // Gives null for a null array and for an empty one alike.
            return entities == null ? null : entities.FirstOrDefault();
        }

        public static ReadingNote NoteReadFirst(this MaxWebDataClient client,
                    ObviLix.Json.Request.Criteria criteria)
        {
            ReadingNote[] entities = client.NoteRead(criteria);

            return entities == null ? null : entities.FirstOrDefault();
        }
    }
}
