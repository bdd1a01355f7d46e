/*
 * Read response whose Document member carries the returned document records.
 */
using ObviLix.Json;

namespace ObviLix.Document.Read
{
    public class DocumentResponse : Response
    {
        public DocumentData Document { get; set; }
    }
}
