/*
 * Read response whose Note member carries the returned note records.
 */
namespace ObviLix.Note.Read
{
    using ObviLix.Json;

    public class NoteResponse : Response
    {
        public NoteReadData Note { get; set; }
    }
}
