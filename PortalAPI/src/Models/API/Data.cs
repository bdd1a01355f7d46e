/*
 * Payload object carried in Response.Data, with one nullable slot per operation: session values
 * plus AbEntry, Lead, Note, Document, Custom, Opportunity and Case calls. Most slots are typed as
 * a raw JObject, so their JSON passes through without a fixed model. No member has an initializer,
 * so any slot that is never assigned reads as null and, under default Newtonsoft settings, is
 * written out as null.
 */
using System;
using System.Collections.Generic;
using ObviLix.AbEntry.Read;
using ObviLix.Json;
using Newtonsoft.Json.Linq;

namespace PortalAPI.Models.API
{
    public class Data
    {
        public String Token { get; set; }

        public User User { get; set; }

        public PortalCategory PortalCategory { get; set; }

        public AddressBook AddressBook { get; set; }

        /// <summary>
        /// JObject slots like this one hold untyped JSON, so readers must index it by key and
        /// handle missing entries themselves.
        /// </summary>
        public JObject AbEntryGetFieldInfo { get; set; }

        public JObject AbEntryGetFieldOptions { get; set; }

        public JObject AbEntryReadList { get; set; }

        public JObject AbEntryRead { get; set; }

        public JObject AbEntryReadContact { get; set; }

        public JObject AbEntryCreate { get; set; }

        public JObject LeadGetFieldInfo { get; set; }

        public JObject LeadGetFieldOptions { get; set; }

        public JObject LeadReadList { get; set; }

        public JObject LeadRead { get; set; }

        public JObject LeadReadContact { get; set; }

        public JObject LeadCreate { get; set; }

        public JObject TokenValid { get; set; }
        public JObject SchemaRead { get; set; }

        public JObject NoteCreate { get; set; }

        /// <summary>
        /// NoteRead and DocumentsRead are lists of JObject rather than a single object, so callers
        /// must handle both a null list and an empty one.
        /// </summary>
        public List<JObject> NoteRead { get; set; }

        public JObject NoteUpdate { get; set; }

        public JObject NoteDelete { get; set; }

        public JObject NoteGetFieldOptions { get; set; }
        public JObject DocumentCreate { get; set; }

        public List<JObject> DocumentsRead{ get; set; }

        public JObject DocumentRead { get; set; }

        public JObject DocumentUpdate { get; set; }

        public JObject DocumentDelete { get; set; }

        /// <summary>
        /// Holds raw file bytes instead of JSON; Newtonsoft writes a byte array as a base64 string.
        /// </summary>
        public byte[] DownloadFile { get; set; }

        public JObject CustomCreate { get; set; }

        public JObject CustomRead { get; set; }

        public JObject CustomUpdate { get; set; }

        public JObject CustomDelete { get; set; }

        /// <summary>
        /// The only typed entity array in this class; it uses the ReadingAbEntry class instead of
        /// JObject.
        /// </summary>
        public ReadingAbEntry[] ReadingAbEntry { get; set; }

        public JObject OpportunityCreate { get; set; }

        public JObject OpportunityRead { get; set; }

        public JObject OpportunityUpdate { get; set; }

        public JObject OpportunityDelete { get; set; }

        public JObject CaseCreate { get; set; }

        public JObject CaseRead { get; set; }

        public JObject CaseUpdate { get; set; }

        public JObject CaseDelete { get; set; }

        public JObject CustomChildCreate { get; set; }

        public JObject CustomChildRead { get; set; }

        public JObject CustomChildUpdate { get; set; }

        public JObject CustomChildDelete { get; set; }

    }
}
