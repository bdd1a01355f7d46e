/*
 * Holds the Data array of note records from a read response.
 */
using Newtonsoft.Json;

namespace ObviLix.Note.Read
{
    [JsonObject]
    public class NoteReadData
    {
        public ReadingNote[] Data { get; set; }
    }
}
