/*
 * Holds string constants in three sealed classes: Property for JSON property names, criteria
 * operators and query tokens, APIMethod for operation names, and EntryType for entry type names.
 * Each value is a const, so the compiler copies it into every calling assembly, and changing a
 * value means rebuilding those callers too. The document and note extension classes take their
 * entry type from this file and pass it to each client call they make. Several values appear more
 * than once, under different members or in more than one class.
 */
namespace ObviLix.Enum
{
    /// <summary>
    /// JSON property names and query tokens used when building payloads. The values must match the
    /// service's names exactly, case included.
    /// </summary>
    public sealed class Property 
    {
        /// <summary>
        /// The value is "UID", the same as the UID constant further down, so both members produce
        /// the same wire name.
        /// </summary>
        public const string PORTALSRVUID = "UID";
        public const string Public = "Public";
        public const string Password = "Password";
        public const string Default = "Default";
        public const string CurrencyCode = "CurrencyCode";
        public const string SortValue = "SortValue";
        public const string Inactive = "Inactive";
        /// <summary>
        /// Create, Read, Update and Delete have the same values as the APIMethod constants of the
        /// same names.
        /// </summary>
        public const string Create = "Create";
        public const string Read = "Read";
        public const string Update = "Update";
        public const string Delete = "Delete";
        public const string AppliesTo = "AppliesTo";
        public const string EntityType = "EntityType";
        public const string Schema = "Schema";
        public const string Token = "Token";
        public const string ApplicationId = "ApplicationId";
        public const string Code = "Code";
        public const string Criteria = "Criteria";
        public const string SearchQuery = "SearchQuery";
        /// <summary>
        /// Names starting with "$" are criteria operators, not field names.
        /// </summary>
        public const string EQ = "$EQ";
        /// <summary>
        /// Same "$" prefix as EQ; PHRASE below also carries it.
        /// </summary>
        public const string AND = "$AND";
        public const string OR = "$OR";
        public const string PHRASE = "$PHRASE";
        public const string MrMs = "MrMs";
        public const string TerritoryStatus = "TerritoryStatus";
        public const string Territory = "Territory";
        public const string AccountManager = "AccountManager";
        public const string Division = "Division";
        public const string Department = "Department";
        public const string Lead = "Lead";
        /// <summary>
        /// This is a different string from LastModifyDate further down; the case read model and
        /// CaseScopeFields use the LastModifyDate spelling.
        /// </summary>
        public const string LastModifiedDate = "LastModifiedDate";
        /// <summary>
        /// CaseScopeFields uses ModifiedBy as a flag name, while ReadingCase has a ModifyBy
        /// property, so the two names are not interchangeable.
        /// </summary>
        public const string ModifiedBy = "ModifiedBy";
        public const string CreationDate = "CreationDate";
        public const string Size = "Size";
        public const string Ext = "Ext";
        /// <summary>
        /// Matches the "Data" name under which CreatingDocument and CreatingNote serialize their
        /// body, and under which DocumentData reads the document array.
        /// </summary>
        public const string Data = "Data";
        public const string Description = "Description";
        public const string Fields = "Fields";
        /// <summary>
        /// Document.FromJObject and Note.FromJObject read the token with the literal "Key", which
        /// has this same value.
        /// </summary>
        public const string Key = "Key";
        public const string Value = "Value";
        public const string ID = "ID";
        public const string Payload = "Payload";
        public const string Destination = "Destination";
        public const string Target = "Target";
        public const string Source = "Source";
        public const string Rules = "Rules";
        public const string CopyNotes = "CopyNotes";
        public const string CopyDocuments = "CopyDocuments";
        public const string Convert = "Convert";
        /// <summary>
        /// Matches the DateTime property of ReadingDocument and ReadingNote; Note's create body
        /// uses DateTimeField instead.
        /// </summary>
        public const string DateTime = "DateTime";
        public const string LastModifyDate = "LastModifyDate";
        public const string Msg = "Msg";
        public const string Name = "Name";
        public const string FirstName = "FirstName";
        public const string MiddleName = "MiddleName";
        public const string LastName = "LastName";
        public const string FullName = "FullName";
        public const string Position = "Position";
        public const string Salutation = "Salutation";
        public const string Type = "Type";
        public const string CompanyName = "CompanyName";
        public const string Email = "Email";
        public const string Email1 = "Email1";
        public const string Email2 = "Email2";
        public const string Email3 = "Email3";
        public const string Emails = "Emails";
        public const string Phone = "Phone";
        public const string Phones = "Phones";
        public const string Phone1 = "Phone1";
        public const string Phone2 = "Phone2";
        public const string Phone3 = "Phone3";
        public const string Phone4 = "Phone4";
        public const string Extension = "Extension";
        public const string Database = "Database";
        public const string UDBID = "UDBID";
        public const string Address = "Address";
        public const string AddressLine1 = "AddressLine1";
        public const string AddressLine2 = "AddressLine2";
        public const string City = "City";
        public const string StateProvince = "StateProvince";
        public const string ZipCode = "ZipCode";
        public const string Country = "Country";
        public const string Write = "Write";
        public const string Items = "Items";
        /// <summary>
        /// Matches the DisplayValue flag in both CaseScopeFields and its nested Status object.
        /// </summary>
        public const string DisplayValue = "DisplayValue";
        public const string SecAccess = "SecAccess";
        public const string ReadOnly = "ReadOnly";
        public const string Company = "Company";
        public const string PartnerKey = "PartnerKey";
        public const string PartnerKeys = "PartnerKeys";
        public const string Individual = "Individual";
        public const string Contact = "Contact";
        public const string Partner = "Partner";
        public const string WebSite = "WebSite";
        public const string DoNotSolicitBy = "DoNotSolicitBy";
        public const string LastContactDate = "LastContactDate";
        /// <summary>
        /// AbEntry and AbEntryKey match two separate flags in CaseScopeFields, so a read can ask
        /// for either or both.
        /// </summary>
        public const string AbEntry = "AbEntry";
        public const string AbEntryKey = "AbEntryKey";
        /// <summary>
        /// Document and Note both declare a ParentKey property, but Document.FromJObject never
        /// reads this token back.
        /// </summary>
        public const string ParentKey = "ParentKey";
        public const string Scope = "Scope";
        public const string Number = "Number";
        public const string Number1 = "Number1";
        public const string Number2 = "Number2";
        public const string Number3 = "Number3";
        public const string Number4 = "Number4";
        public const string Number5 = "Number5";
        public const string Number6 = "Number6";
        public const string Number7 = "Number7";
        public const string Number8 = "Number8";
        public const string Numeric1 = "Numeric1";
        public const string Numeric2 = "Numeric2";
        public const string Numeric3 = "Numeric3";
        public const string Numeric4 = "Numeric4";
        public const string Text1 = "Text1";
        public const string Text2 = "Text2";
        public const string Text3 = "Text3";
        public const string Text4 = "Text4";
        public const string DateTime1 = "DateTime1";
        public const string DateTime2 = "DateTime2";
        public const string DateTime3 = "DateTime3";
        public const string DateTime4 = "DateTime4";
        /// <summary>
        /// Matches Note.DateTimeField, which Note.FromJObject reads as a plain string, empty when
        /// the token is missing.
        /// </summary>
        public const string DateTimeField = "DateTimeField";
        public const string Creator = "Creator";
        public const string Globalization = "Globalization";
        public const string AddressBook = "AddressBook";
        public const string User = "User";
        /// <summary>
        /// Same value as PORTALSRVUID above.
        /// </summary>
        public const string UID = "UID";
        public const string DisplayName = "DisplayName";
        public const string Role = "Role";
        public const string Administrator = "Administrator";
        public const string SalesManager = "SalesManager";
        public const string SalesRepresentative = "SalesRepresentative";
        public const string CustomerServiceManager = "CustomerServiceManager";
        public const string CustomerServiceRepresentative = "CustomerServiceRepresentative";
        public const string KnowledgeBaseApprover = "KnowledgeBaseApprover";
        /// <summary>
        /// Function token the service resolves to the calling user.
        /// </summary>
        public const string CURRENTUSER = "$CURRENTUSER()";
        public const string Path = "Path";
        public const string Folder = "Folder";
        public const string Top = "Top";
        public const string Order = "Order";
        /// <summary>
        /// The value is upper-case "DESC", unlike the member name; because values must match the
        /// service exactly, the string, not the member name, is what is sent. Asc follows the same
        /// pattern.
        /// </summary>
        public const string Desc = "DESC";
        public const string Asc = "ASC";
        public const string ProcessSetupKey = "ProcessSetupKey";
        public const string ProcessStageSetupKey = "ProcessStageSetupKey";
        public const string Options = "Options";
        public const string Objective = "Objective";
        public const string Status = "Status";
        public const string ActualRevenue = "ActualRevenue";
        public const string ForecastRevenue = "ForecastRevenue";
        public const string Product = "Product";
        public const string SalesTeam = "SalesTeam";
        public const string Leader = "Leader";
        public const string Stage = "Stage";
        public const string StartDate = "StartDate";
        public const string CloseDate = "CloseDate";
        public const string Cost = "Cost";
        public const string SalesProcess = "SalesProcess";
        public const string Subject = "Subject";
        /// <summary>
        /// Matches the CaseNumber flag in CaseScopeFields.
        /// </summary>
        public const string CaseNumber = "CaseNumber";
        /// <summary>
        /// Same wire name as Status. A separate constant lets case code refer to it by a
        /// case-specific name.
        /// </summary>
        public const string CaseStatus = "Status";
        public const string Text = "Text";
        public const string RichText = "RichText";
        public const string Category = "Category";
        public const string Important = "Important";
        public const string Parent = "Parent";
    }

    /// <summary>
    /// Names of the service operations.
    /// </summary>
    public sealed class APIMethod
    {
        /// <summary>
        /// These four repeat the Property constants of the same names and values, so either class
        /// gives the same string.
        /// </summary>
        public const string Create = "Create";
        public const string Read = "Read";
        public const string Update = "Update";
        public const string Delete = "Delete";

        /// <summary>
        /// Has no counterpart in Property; it is the only operation name here besides the four
        /// basic ones.
        /// </summary>
        public const string GetFieldOptions = "GetFieldOptions";
    }

    /// <summary>
    /// Entry type names passed to the service.
    /// </summary>
    public sealed class EntryType
    {
        /// <summary>
        /// Same value as Property.AbEntry, so the entry type and the property name are the same
        /// string.
        /// </summary>
        public const string AbEntry = "AbEntry";
        public const string Lead = "Lead";
        public const string Custom = "Custom";
        public const string CustomChild = "CustomChild";
        public const string User = "User";
        public const string Opportunity = "Opportunity";
        public const string Case = "Case";
        /// <summary>
        /// DocumentExtensionMethods stores this as its ENTRYTYPE and passes it to Create, Read,
        /// Update and Delete on the client.
        /// </summary>
        public const string Document = "Document";
        /// <summary>
        /// NoteExtensionMethods stores this as its ENTRYTYPE and passes it to every read.
        /// </summary>
        public const string Note = "Note";
        /// <summary>
        /// The wire name differs from the member name, so use the constant rather than the string
        /// "Email".
        /// </summary>
        public const string Email = "EmailMessage";
    }
}
