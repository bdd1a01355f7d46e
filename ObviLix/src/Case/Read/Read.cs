/*
 * Describes case reads. Fields is the scope sent with the request: an Int32 of 1 asks for a field,
 * and nested objects such as StatusItem, UidObject and CaseAbEntry flag the parts of a lookup, a
 * user or a linked entry. DefaultFields builds a full scope from these pieces and reuses some
 * instances across properties. CaseResponse is the reply, holding the rows as ReadingCase items
 * under Case.Data. The remaining classes give the flag shape for other kinds of field, with one
 * Int32 per part.
 */
using ObviLix.Json.Request;
using System;

namespace ObviLix.Case.Read
{
    /// <summary>
    /// Default scope for case reads. Every flag set to 1 asks the service to include that field.
    /// </summary>
    public class Fields: ChildFields
    {
        public Int32 Description { get; set; }
        public CaseAbEntry AbEntry { get; set; }
        public CaseAbEntry Contact { get; set; }
        public RequestKey AbEntryKey { get; set; }
        public RequestKey ContactKey { get; set; }
        public UidObject Creator { get; set; }
        public UidObject ModifiedBy { get; set; }
        public StatusItem Status { get; set; }
        public StatusItem Queue { get; set; }
        public StatusItem Type { get; set; }
        public StatusItem Reason { get; set; }
        public StatusItem Origin { get; set; }
        public StatusItem Priority { get; set; }
        public StatusItem Severity { get; set; }
        public UdfTableItem Product { get; set; }
        public UdfTableItem Category { get; set; }

        /// <summary>
        /// Builds a scope that asks for the key, description, linked entry and contact, creator and
        /// modifier, every status-style lookup and both table fields. Objects are shared only
        /// within one call, so two calls never share an instance.
        /// </summary>
        public static Fields DefaultFields()
        {
            Fields fields = new Fields();

            // One ScopeKey is shared by the user and address book entry scopes, so a change to it
            // reaches all of them.
            ScopeKey defaultScopeKey = new ScopeKey()
            {
                Value = 1
            };

            // Asks for the user's display name and key value; Creator and ModifiedBy both point at
            // this one object.
            UidObject defaultUidObject = new UidObject()
            {
                DisplayName = 1,
                Key = defaultScopeKey
            };

            // Asks for the key value and the full, company and last name of a linked address book
            // entry.
            CaseAbEntry defaultCaseAbEntry = new CaseAbEntry()
            {
                Key = defaultScopeKey,
                FullName = 1,
                CompanyName = 1,
                LastName = 1
            };

            RequestKey defaultRequestKey = new RequestKey()
            {
                ID = 1,
                Value = 1,
            };

            // AbEntryKey, ContactKey and Key each get their own RequestKey with ID and Value set,
            // so changing one leaves the other two alone.
            fields.AbEntryKey = new RequestKey()
            {
                ID = 1,
                Value = 1,
            };

            fields.ContactKey = new RequestKey()
            {
                ID = 1,
                Value = 1,
            };

            fields.Key = new RequestKey()
            {
                ID = 1,
                Value = 1,
            };

            // AbEntry and Contact share one CaseAbEntry instance, so their flags always match.
            fields.AbEntry = defaultCaseAbEntry;
            fields.Contact = defaultCaseAbEntry;
            // Creator and ModifiedBy share defaultUidObject, so setting DisplayName to 0 through
            // one clears it for both.
            fields.Creator = defaultUidObject;
            fields.ModifiedBy = defaultUidObject;
            // Each lookup gets its own StatusItem, so any one of them can be narrowed without
            // changing the others.
            fields.Status = new StatusItem()
            {
                Key = 1,
                DisplayValue = 1
            };
            fields.Queue = new StatusItem()
            {
                Key = 1,
                DisplayValue = 1
            };
            fields.Type = new StatusItem()
            {
                Key = 1,
                DisplayValue = 1
            };
            fields.Reason = new StatusItem()
            {
                Key = 1,
                DisplayValue = 1
            };
            fields.Origin = new StatusItem()
            {
                Key = 1,
                DisplayValue = 1
            };
            fields.Priority = new StatusItem()
            {
                Key = 1,
                DisplayValue = 1
            };
            fields.Severity = new StatusItem()
            {
                Key = 1,
                DisplayValue = 1
            };
            // Description is the only top-level Int32 flag declared here; each other field is set
            // through a nested object.
            fields.Description = 1;
            // Only Key and Value are flagged for the table fields; Inactive and SortValue stay at
            // 0.
            fields.Product = new UdfTableItem()
            {
                Key = 1,
                Value = 1,
            };
            fields.Category = new UdfTableItem()
            {
                Key = 1,
                Value = 1,
            };

            return fields;
        }
    }

    /// <summary>
    /// Scope for an address book entry. Each flag picks a name part or the key.
    /// </summary>
    public class CaseAbEntry
    {
        /// <summary>
        /// ScopeKey has only a Value flag, unlike RequestKey, which also has ID.
        /// </summary>
        public ScopeKey Key { get; set; }
        public Int32 CompanyName { get; set; }
        public Int32 LastName { get; set; }
        public Int32 FullName { get; set; }
    }


    public class CaseData
    {
        /// <summary>
        /// The read rows, one ReadingCase per case in the reply.
        /// </summary>
        public ReadingCase[] Data { get; set; }
    }

    public class CaseResponse: Json.Response
    {
        /// <summary>
        /// The rows sit two levels down, as Case.Data, beside the members this class gets from
        /// Json.Response.
        /// </summary>
        public CaseData Case { get; set; }
    }

    /// <summary>
    /// Each Int32 flags one part of an address, so a caller can ask for only City and Country by
    /// setting just those two to 1.
    /// </summary>
    public class AddressField
    {
        public Int32 AddressLine1 { get; set; }
        public Int32 AddressLine2 { get; set; }
        public Int32 City { get; set; }
        public Int32 StateProvince { get; set; }
        public Int32 ZipCode { get; set; }
        public Int32 Country { get; set; }
    }

    public class BooleanField
    {
        public Int32 Value { get; set; }
        public Int32 DisplayValue { get; set; }
    }

    public class CurrencyField
    {
        public Int32 CurrencyCode { get; set; }
        public Int32 Value { get; set; }
        public Int32 DisplayValue { get; set; }
    }

    public class DateTimeField
    {
        public Int32 Value { get; set; }
        public Int32 DisplayValue { get; set; }
    }

    public class EmailField
    {
        public Int32 Default { get; set; }
        public Int32 Description { get; set; }
        public Int32 Address { get; set; }
    }

    public class IntegerField
    {
        public Int32 Value { get; set; }
        public Int32 DisplayValue { get; set; }
    }

    /// <summary>
    /// Same shape as the Opportunity.Read types of the same name, but a separate type, so the two
    /// are not interchangeable.
    /// </summary>
    public class ScopeKey

    {
        public Int32 Value { get; set; }
    }

    public class NumericField
    {
        public Int32 Value { get; set; }
        public Int32 DisplayValue { get; set; }
    }

    public class PhoneField
    {
        public Int32 Default { get; set; }
        public Int32 Description { get; set; }
        public Int32 Number { get; set; }
        public Int32 Extension { get; set; }
    }

    /// <summary>
    /// Read and Write are flagged separately, so a scope can ask for one side of the access
    /// setting.
    /// </summary>
    public class SecAccess2LvlField
    {
        public Int32 Read { get; set; }
        public Int32 Write { get; set; }
    }

    public class SecAccessFieldSchema
    {
        public Int32 Items { get; set; }
        public Int32 DisplayValue { get; set; }
    }

    public class StringField
    {
        public Int32 Value { get; set; }
    }

    /// <summary>
    /// Four flags for a table lookup item; DefaultFields sets only Key and Value.
    /// </summary>
    public class UdfTableItem
    {
        public Int32 Key { get; set; }
        public Int32 Value { get; set; }
        public Int32 Inactive { get; set; }
        public Int32 SortValue { get; set; }
    }

    public class StatusItem
    {

        public Int32 Key { get; set; }
        public Int32 DisplayValue { get; set; }

    }

    public class UidObject
    {

        public ScopeKey Key { get; set; }
        public Int32 DisplayName { get; set; }

    }

    /// <summary>
    /// Unlike UidObject, the key here is a RequestKey, and Role takes its flags from the
    /// User.Request type.
    /// </summary>
    public class RequestUser
    {

        public RequestKey Key { get; set; }
        public Int32 DisplayName { get; set; }
        public User.Request.RequestRole Role { get; set; }
    }

    public class SalesProcessObject
    {
    }

    public class SalesTeamObject
    {
    }

    public class RefIntegerField
    {
    }

    /// <summary>
    /// Same members as UidObject but a separate type, so the two cannot be assigned to each other.
    /// </summary>
    public class UidKey
    {
        public ScopeKey Key { get; set; }
        public Int32 DisplayName { get; set; }
    }

    public class AbEntryObject
    {
    }

    /// <summary>
    /// Flags EntityType and Number besides the Value and ID parts.
    /// </summary>
    public class KeyEx
    {
        public Int32 EntityType { get; set; }
        public Int32 Value { get; set; }
        public Int32 ID { get; set; }
        public Int32 Number { get; set; }
    }
}
