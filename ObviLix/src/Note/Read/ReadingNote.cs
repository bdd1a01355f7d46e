/*
 * One note record as read, with members from MaxEntity added to these.
 */
using ObviLix.Json;

namespace ObviLix.Note.Read
{
    public class ReadingNote : MaxEntity
    {
        public string Text { get; set; }
        public string RichText { get; set; }
        public string Category { get; set; }
        public bool Important { get; set; }
        public int Type { get; set; }
        public string DateTime { get; set; }
        public Creator Creator { get; set; }
        public string Parent { get; set; }
        /// <summary>
        /// This binds to the top-level SecAccess of this namespace, whose values are strings, not
        /// to the one nested in Fields.
        /// </summary>
        public SecAccess SecAccess { get; set; }
    }

   
}
