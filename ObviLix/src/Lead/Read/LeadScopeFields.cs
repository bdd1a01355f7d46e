/*
 * Defines the flag objects that choose which lead fields a read returns, and
 * LeadScopeFields.DefaultFields, which asks for all of them. Each int property is a flag. LeadRead
 * wraps the object in a LeadScope, and JSONRequest.RequestData serializes it with
 * JObject.FromObject under "Scope", so property names become JSON field names and nested classes
 * become nested objects. Under Newtonsoft's default settings, a 0 flag is still written as 0 and
 * an unset nested object is written as null, not left out. DefaultFields reuses some flag
 * instances across several properties, so changing one after the call changes the others too.
 */
using ObviLix.Json.Request;

namespace ObviLix.Lead.Read
{
    /// <summary>
    /// Various classes to be used by LeadScopeFields
    /// </summary>
    public class AddressField
    {
        public int AddressLine1 { get; set; }
        public int AddressLine2 { get; set; }
        public int City { get; set; }
        public int StateProvince { get; set; }
        public int ZipCode { get; set; }
        public int Country { get; set; }
    }
    public class BooleanField
    {
        public int Value { get; set; }
        public int DisplayValue { get; set; }
    }
    public class CurrencyField
    {
        public int CurrencyCode { get; set; }
        public int Value { get; set; }
        public int DisplayValue { get; set; }
    }
    public class DateTimeField
    {
        public int Value { get; set; }
        public int DisplayValue { get; set; }
    }
    public class EmailField
    {
        public int Default { get; set; }
        public int Description { get; set; }
        public int Address { get; set; }
    }
    public class IntegerField
    {
        public int Value { get; set; }
        public int DisplayValue { get; set; }
    }
    /// <summary>
    /// Asks only for the Value part of a key. DefaultFields sets Value to 1 and uses the same
    /// instance for both result.Key and ModifiedBy.Key.
    /// </summary>
    public class ScopeKey
    {
        public int Value { get; set; }
    }
    public class NumericField
    {
        public int Value { get; set; }
        public int DisplayValue { get; set; }
    }
    public class PhoneField
    {
        public int Default { get; set; }
        public int Description { get; set; }
        public int Number { get; set; }
        public int Extension { get; set; }
    }
    public class SecAccess2LvlField
    {
        public int Read { get; set; }
        public int Write { get; set; }
    }
    public class SecAccessFieldSchema
    {
        public int Items { get; set; }
        public int DisplayValue { get; set; }
    }
    public class StringField
    {
        public int Value { get; set; }
    }
    public class UdfTableItem
    {
        public int Key { get; set; }
        public int Value { get; set; }
        public int Inactive { get; set; }
        public int SortValue { get; set; }
    }
    public class UidObject
    {
        public ScopeKey Key { get; set; }
        public int DisplayName { get; set; }
    }
    /// <summary>
    /// Has the same single Value flag as ScopeKey but is a separate type; here only
    /// UidObjectCreator uses it.
    /// </summary>
    public class KeyCreator
    {
        public int Value { get; set; }
    }
    /// <summary>
    /// Used for Creator. ModifiedBy uses UidObject, whose Key is a ScopeKey instead.
    /// </summary>
    public class UidObjectCreator
    {
        public KeyCreator Key { get; set; }
        public int DisplayName { get; set; }
    }
    /// <summary>
    /// Inside ObviLix.Lead.Read, the name RequestUser resolves to this class and not to the
    /// internal Json.Request.RequestUser. Its Key carries RequestKey's Value and ID flags.
    /// </summary>
    public class RequestUser
    {
        public RequestKey Key { get; set; }
        public int DisplayName { get; set; }
        public User.Request.RequestRole Role { get; set; }
    }
    public class Territory
    {
        public int Key { get; set; }
        public int Name { get; set; }
    }
    public class TerritoryStatus
    {
        public int Key { get; set; }
        public int Value { get; set; }
    }
    public class Parent
    {
        public ScopeKey Key { get; set; }
        public int Type { get; set; }
        public int FirstName { get; set; }
        public int LastName { get; set; }
        public int CompanyName { get; set; }
        public int FullName { get; set; }
    }

    /// <summary>
    /// A helper class for the LeadScope method that is the ensures that the 
    /// funciton call is more readable for the small subest of specific 
    /// fields that should be returned. 
    /// </summary>
    public class LeadScopeFields
    {
        /// <summary>
        /// Top-level lead flags; DefaultFields sets every one of them to 1.
        /// </summary>
        public int FirstName { get; set; }
        public int LastName { get; set; }
        public int AbEntryKey { get; set; }
        public int OpportunityKey { get; set; }
        public int CaseKey { get; set; }
        public int Partner { get; set; }
        public int CompanyName { get; set; }
        public int Source { get; set; }
        public int NoEmployees { get; set; }
        public int Industry { get; set; }

        public AddressField Address { get; set; }
        public EmailField Email { get; set; }

        public int LastModifyDate { get; set; }
        public int ArchivedDate { get; set; }
        public int CreationDate { get; set; }
        public UidObjectCreator Creator { get; set; }
        public UidObject ModifiedBy { get; set; }
        public ScopeKey Key { get; set; }


        /// <summary>
        /// Phone1 and Phone2 share the PhoneField shape. Each StringField carries a single Value
        /// flag.
        /// </summary>
        public PhoneField Phone1 { get; set; }
        public PhoneField Phone2 { get; set; }
        public StringField MrMs { get; set; }
        public StringField MiddleName { get; set; }
        public StringField Position { get; set; }
        public StringField Salutation { get; set; }
        public StringField WebSite { get; set; }

        /// <summary>
        /// Fills every property of LeadScopeFields: each int is set to 1 and each nested object
        /// gets 1 in all of its flags. The one-argument LeadRead and LeadReadFirst overloads pass
        /// this through LeadScope when the caller gives no scope.
        /// </summary>
        public static LeadScopeFields DefaultFields()
        {
            LeadScopeFields result = new LeadScopeFields();

            // This one instance is shared, so setting result.Key.Value = 0 after the call also
            // clears ModifiedBy.Key.Value.
            var key = new ScopeKey()
            {
                Value = 1
            };
            var creatorKey = new KeyCreator()
            {
                Value = 1
            };
            // Shared by MrMs, MiddleName, Position, Salutation and WebSite. Setting
            // result.MrMs.Value = 0 therefore switches off all five; assign a new StringField to
            // change only one of them.
            var stringField = new StringField()
            {
                Value = 1
            };
            // The same instance backs both Phone1 and Phone2, so clearing result.Phone1.Extension
            // also drops Phone2's extension.
            var phoneField = new PhoneField()
            {
                Default = 1,
                Description = 1,
                Extension = 1,
                Number = 1
            };

            var emailField = new EmailField()
            {
                Address = 1,
                Default = 1,
                Description = 1,
            };

            var uidField = new UidObject()
            {
                DisplayName = 1,
                Key = key
            };

            // The creator key is a separate KeyCreator and is not the shared ScopeKey, so it can
            // change independently of result.Key.
            var uidFieldCreator = new UidObjectCreator()
            {
                DisplayName = 1,
                Key = creatorKey
            };

            var addressField = new AddressField()
            {
                AddressLine1 = 1,
                AddressLine2 = 1,
                City = 1,
                Country = 1,
                StateProvince = 1,
                ZipCode = 1
            };

            result.Key = key;
            result.AbEntryKey = 1;
            result.OpportunityKey = 1;
            result.CaseKey = 1;
            result.Phone1 = phoneField;
            // Phone2 receives the same PhoneField object as Phone1, not a copy of it.
            result.Phone2 = phoneField;

            result.Email = emailField;
            result.LastModifyDate = 1;

            result.CreationDate = 1;
            result.Creator = uidFieldCreator;
            result.ModifiedBy = uidField;

            result.Address = addressField;

            result.CompanyName = 1;
            result.MrMs = stringField;
            result.FirstName = 1;
            result.MiddleName = stringField;
            result.LastName = 1;
            result.Position = stringField;
            result.Salutation = stringField;

            result.NoEmployees = 1;
            result.Source = 1;
            result.Industry = 1;
            result.WebSite = stringField;
            result.Partner = 1;
            // ArchivedDate is the last flag set, so the returned object has no property left at 0
            // or null.
            result.ArchivedDate = 1;
            return result;
        }
    }

}
