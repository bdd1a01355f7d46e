/*
 * Request models for notes, using Newtonsoft attributes to set the JSON key of each property. Note
 * holds a NoteCriteria and a NoteScope. The scope wraps a NoteFields, and NoteFields nests key,
 * creator, parent key and access objects. The constructors build most nested objects up front, so
 * a new Note serializes as a full tree instead of nulls, while the access lists stay null.
 */
using System.Collections.Generic;

namespace PortalAPI.Models.API
{
    /// <summary>
    /// Base class for NoteCreateRequest. Its two members have no JsonProperty attribute, so they
    /// keep their C# names in JSON.
    /// </summary>
    public class Note
    {
        public NoteCriteria NoteCriteria { get; set; }
        public NoteScope NoteScope { get; set; }

        public Note()
        {
            NoteCriteria = new NoteCriteria();
            NoteScope = new NoteScope();
        }
    }

    /// <summary>
    /// Serialized under the key Fields. A NoteFields is created up front, so Scope.Fields is
    /// non-null right after construction.
    /// </summary>
    public class NoteScope
    {
        [Newtonsoft.Json.JsonProperty(PropertyName = "Fields")]
        public NoteFields NoteFields { get; set; }
        public NoteScope()
        {
            NoteFields = new NoteFields();
        }
    }

    public class NoteCriteria
    {
       
        /// <summary>
        /// Sent under the key SearchQuery; it stays null until a caller sets it.
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "SearchQuery")]
        public string NoteSearchQuery { get; set; } 
        public NoteCriteria()
        {
            NoteSearchQuery = null;
        }
    }

    /// <summary>
    /// Fields of a note record, each mapped to a JSON key with the same name.
    /// </summary>
    public class NoteFields
    {
        [Newtonsoft.Json.JsonProperty(PropertyName = "Key")]
        public NoteKey Key { get; set; }
        [Newtonsoft.Json.JsonProperty(PropertyName = "Category")]
        public string Category { get; set; }
        [Newtonsoft.Json.JsonProperty(PropertyName = "Creator")]
        public NoteCreator Creator { get; set; }
        [Newtonsoft.Json.JsonProperty(PropertyName = "DateTime")]
        public string DateTime { get; set; }
        [Newtonsoft.Json.JsonProperty(PropertyName = "Important")]
        public bool Important { get; set; }
        [Newtonsoft.Json.JsonProperty(PropertyName = "ParentKey")]
        public NoteParentKey ParentKey { get; set; }
        [Newtonsoft.Json.JsonProperty(PropertyName = "ReadOnly")]
        public bool ReadOnly { get; set; }
        [Newtonsoft.Json.JsonProperty(PropertyName = "RichText")]
        public string RichText { get; set; }
        [Newtonsoft.Json.JsonProperty(PropertyName = "SecAccess")]
        public NoteSecAccess SecAccess { get; set; }
        [Newtonsoft.Json.JsonProperty(PropertyName = "Text")]
        public string Text { get; set; }
        [Newtonsoft.Json.JsonProperty(PropertyName = "Type")]
        public int Type { get; set; }

        /// <summary>
        /// Object members get new instances and scalars get their defaults. A fresh NoteFields
        /// therefore writes Key, Creator, ParentKey and SecAccess as objects whose own members are
        /// null or zero.
        /// </summary>
        public NoteFields()
        {
            Key = new NoteKey();
            Category = null;
            Creator = new NoteCreator();
            DateTime = null;
            Important = false;
            ParentKey = new NoteParentKey();
            ReadOnly = false;
            RichText = null;
            SecAccess = new NoteSecAccess();
            Text = null;
            Type = 0;
        }
    }

    public class NoteKey
    {
        [Newtonsoft.Json.JsonProperty(PropertyName = "Value")]
        public string Value { get; set; }
        /// <summary>
        /// An integer here, whereas NoteParentKey.ID is a string.
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "ID")]
        public int ID { get; set; }
       public NoteKey()
        {
            Value = null;
            ID = 0;
        }
    }

    /// <summary>
    /// Identifies the creator by a string Key and a DisplayName; both start as null.
    /// </summary>
    public class NoteCreator
    {
        [Newtonsoft.Json.JsonProperty(PropertyName = "Key")]
        public string Key { get; set; }
        [Newtonsoft.Json.JsonProperty(PropertyName = "DisplayName")]
        public string DisplayName { get; set; }    
        public NoteCreator()
        {
            Key = null;
            DisplayName = null;
        }
    }

    public class NoteParentKey
    {
        [Newtonsoft.Json.JsonProperty(PropertyName = "Value")]
        public string Value { get; set; }
        /// <summary>
        /// ID is a string here while NoteKey.ID is an int, so values cannot be moved between the
        /// two keys without conversion.
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "ID")]
        public string ID { get; set; }
        [Newtonsoft.Json.JsonProperty(PropertyName = "Number")]
        public int Number { get; set; }
        public NoteParentKey()
        {
            Value = null;
            ID = null;
            Number = 0;
        }
    }

    /// <summary>
    /// Same shape as NoteSecAccessRead: an Items list of strings, null until set, and a
    /// DisplayValue.
    /// </summary>
    public class NoteSecAccessWrite
    {
        [Newtonsoft.Json.JsonProperty(PropertyName = "Items")]
        public IList<string> Items { get; set; }
        [Newtonsoft.Json.JsonProperty(PropertyName = "DisplayValue")]
        public string DisplayValue { get; set; }

        public NoteSecAccessWrite()
        {
            Items = null;
            DisplayValue = null;
        }
    }

    public class NoteSecAccessRead
    {
        [Newtonsoft.Json.JsonProperty(PropertyName = "Items")]
        public IList<string> Items { get; set; }
        [Newtonsoft.Json.JsonProperty(PropertyName = "DisplayValue")]
        public string DisplayValue { get; set; }
        public NoteSecAccessRead()
        {
            Items = null;
            DisplayValue = null;
        }
    }

    /// <summary>
    /// Unlike the other nested types, Read and Write start as null, so a fresh NoteFields sends
    /// SecAccess with both members set to null.
    /// </summary>
    public class NoteSecAccess
    {
        [Newtonsoft.Json.JsonProperty(PropertyName = "Read")]
        public NoteSecAccessRead Read { get; set; }
        [Newtonsoft.Json.JsonProperty(PropertyName = "Write")]
        public NoteSecAccessWrite Write { get; set; }
        public NoteSecAccess()
        {
            Read = null;
            Write = null;
        }
    }
}
