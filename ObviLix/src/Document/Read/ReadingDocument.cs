/*
 * One document record as read. DateTime is non-nullable, so a missing value stays
 * default(DateTime).
 */
using ObviLix.Fields;
using ObviLix.Json;
using System;

namespace ObviLix.Document.Read
{
    public class ReadingDocument : MaxEntity
    {
        /// <summary>
        /// Creator is a plain string here, unlike the object used for notes.
        /// </summary>
        public string Creator { get; set; }
        public Parent Parent { get; set; }
        public string Name { get; set; }
        public string Category { get; set; }
        public string Description { get; set; }
        public string DownloadUrl { get; set; }
        public DateTime DateTime { get; set; }
    }
}
