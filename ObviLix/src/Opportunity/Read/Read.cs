/*
 * Declares the JSON shapes for reading opportunities: request scopes whose Int32 members act as
 * 0/1 field flags and whose nested objects flag sub-fields, and response types that hold the
 * returned values. A Scope carries a Fields instance, which Fields.DefaultFields can fill, and the
 * reply maps onto OpportunityResponse, whose Opportunity.Data holds ReadingOpportunity items.
 * Scope and response shapes are separate types whose member names and types can differ. For
 * example, CurrentSalesStageAge is an Int32 flag in the scopes but a string in ReadingOpportunity.
 * Fields.DefaultFields reuses some flag objects across members, so editing one member after the
 * call can change others too.
 */
using ObviLix.Json;
using ObviLix.Json.Request;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace ObviLix.Opportunity.Read
{
    /// <summary>
    /// The Int32 members in these scope classes are field flags, not data values. Setting one to 1
    /// asks the service to return that field, and leaving it at 0 omits it.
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
    /// Wraps a single flag so that a key is requested as a nested object rather than a plain Int32.
    /// In Fields.DefaultFields one instance is referenced by AbEntry, Contact, Creator, ModifiedBy,
    /// Leader and SalesTeam.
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
    /// Used for table-backed fields like Product, Category and PartnerKeys, where each subfield has
    /// its own flag.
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

    /// <summary>
    /// Used for the user-valued members of Fields. Built by DefaultFields, it serializes as
    /// {"Key":{"Value":1},"DisplayName":1} under default Newtonsoft naming, because the key flag
    /// sits inside a ScopeKey.
    /// </summary>
    public class UidObject
    {
        public ScopeKey Key { get; set; }
        public Int32 DisplayName { get; set; }
    }

    /// <summary>
    /// Unlike UidObject, its key is a RequestKey, and it can carry a Role scope taken from the user
    /// request types.
    /// </summary>
    public class RequestUser
    {
        public RequestKey Key { get; set; }
        public Int32 DisplayName { get; set; }
        public User.Request.RequestRole Role { get; set; }
    }

    /// <summary>
    /// Declares no members, so an instance serializes as an empty JSON object.
    /// </summary>
    public class SalesProcessObject
    {
    }

    public class SalesTeamObject
    {
    }

    /// <summary>
    /// AbEntry and Contact in Fields use this shape. Its key flag is nested in a ScopeKey, while
    /// the name flags are plain Int32 values.
    /// </summary>
    public class OppAbEntry
    {
        public ScopeKey Key { get; set; }
        public Int32 CompanyName { get; set; }
        public Int32 LastName { get; set; }
        public Int32 FullName { get; set; }
    }

    public class RefIntegerField
    {
    }

    public class UidKey
    {
        public ScopeKey Key { get; set; }
        public Int32 DisplayName { get; set; }
    }

    public class AbEntryObject
    {
    }

    public class KeyEx
    {
        public Int32 EntityType { get; set; }
        public Int32 Value { get; set; }
        public Int32 ID { get; set; }
        public Int32 Number { get; set; }
    }

    public class Status
    {
        public Int32 Key { get; set; }
        public Int32 DisplayValue { get; set; }
    }

    public class Cost
    {
        public Int32 Value { get; set; }
        public Int32 DisplayValue { get; set; }
    }
    
    /// <summary>
    /// Both scope shapes use this type, and both defaults set Key and Description to 1. The
    /// response uses ObviLix.Fields.SalesProcess instead.
    /// </summary>
    public class SalesProcess
    {
        public Int32 Key { get; set; }
        public Int32 Description { get; set; }
    }

    /// <summary>
    /// The two defaults differ here. OpportunityScopeFields.DefaultFields sets all four flags,
    /// while Fields.DefaultFields leaves Key at 0.
    /// </summary>
    public class CurrentSalesStage
    {
        public Int32 Key { get; set; }
        public Int32 Description { get; set; }
        public Int32 TargetAge { get; set; }
        public Int32 ProbabilityClose { get; set; }
    }

    public class PartnerKeys
    {
        public Int32 EntityType { get; set; }
        public Int32 Value { get; set; }
        public Int32 ID { get; set; }
        public Int32 Number { get; set; }
    }

    public class AbEntryObject_Opportunity
    {
        public Int32 CompanyName { get; set; }
        public Int32 Key { get; set; }
    }

    /// <summary>
    /// A flat scope shape whose DefaultFields turns on every member, including the nested Status,
    /// SalesProcess, CurrentSalesStage and a one-element PartnerKeys array. The read overloads here
    /// use Fields instead.
    /// </summary>
    public class OpportunityScopeFields
    {
        public Int32 Key { get; set; }
        public Int32 AbEntry { get; set; }
        public Int32 Contact { get; set; }
        public Int32 Objective { get; set; }
        public Int32 Description { get; set; }
        public Int32 Creator { get; set; }
        public Int32 ModifiedBy { get; set; }
        public ObviLix.Opportunity.Read.Status Status { get; set; }
        public Int32 Cost { get; set; }
        public Int32 ActualRevenue { get; set; }
        public Int32 ForecastRevenue { get; set; }
        public Int32 StartDate { get; set; }
        public Int32 CloseDate { get; set; }
        public Int32 CreationDate { get; set; }
        public Int32 LastModifyDate { get; set; }
        public Int32 Leader { get; set; }
        public Int32 ReadOnly { get; set; }
        public Int32 SalesTeam { get; set; }
        public Int32 ParentKey { get; set; }
        public Int32 ContactKey { get; set; }
        public SalesProcess SalesProcess { get; set; }
        public Int32 Category { get; set; }
        public Int32 Product { get; set; }
        public CurrentSalesStage CurrentSalesStage { get; set; }
        public Int32 CurrentSalesStageAge { get; set; }
        /// <summary>
        /// This member is an array, unlike the single UdfTableItem that Fields uses for
        /// PartnerKeys, so it serializes as a JSON array of flag objects.
        /// </summary>
        public PartnerKeys[] PartnerKeys { get; set; }

        /// <summary>
        /// Builds a fresh object graph on each call. Status, SalesProcess, CurrentSalesStage and
        /// the PartnerKeys element are each used once, so callers can change any flag without
        /// affecting another member.
        /// </summary>
        public static OpportunityScopeFields DefaultFields()
        {
            ObviLix.Opportunity.Read.Status status = new ObviLix.Opportunity.Read.Status()
            {
                Key = 1,
                DisplayValue = 1,
            };
            ObviLix.Opportunity.Read.SalesProcess salesprocess = new ObviLix.Opportunity.Read.SalesProcess()
            {
                Key = 1,
                Description = 1,
            };
            ObviLix.Opportunity.Read.CurrentSalesStage currentsalesstage = new ObviLix.Opportunity.Read.CurrentSalesStage()
            {
                Key = 1,
                Description = 1,
                TargetAge = 1,
                ProbabilityClose = 1,
            };
            // A single element inside the array stands as the template for what to return for each
            // partner key.
            ObviLix.Opportunity.Read.PartnerKeys partnerkeys = new ObviLix.Opportunity.Read.PartnerKeys()
            {
                EntityType = 1,
                Value = 1,
                ID = 1,
                Number = 1,
            };
            // ReadOnly is not assigned here, so its flag stays at the Int32 default of 0. Every
            // other Int32 member is set to 1.
            return new OpportunityScopeFields()
            {
                Key = 1,
                AbEntry = 1,
                Contact = 1,
                Objective = 1,
                Description = 1,
                Creator = 1,
                ModifiedBy = 1,
                Status = status,
                Cost = 1,
                ActualRevenue = 1,
                ForecastRevenue = 1,
                StartDate = 1,
                CloseDate = 1,
                CreationDate = 1,
                LastModifyDate = 1,
                ParentKey = 1,
                ContactKey = 1,
                Leader = 1,
                SalesTeam = 1,
                SalesProcess = salesprocess,
                Category = 1,
                Product = 1,
                CurrentSalesStage = currentsalesstage,
                CurrentSalesStageAge = 1,
                PartnerKeys = new ObviLix.Opportunity.Read.PartnerKeys[] { partnerkeys },
            };
        }
    }

    /// <summary>
    /// Response shape for one opportunity. Field names must match the service's JSON, for example
    /// ModifyBy here against ModifiedBy in the scope.
    /// </summary>
    public class ReadingOpportunity: Json.MaxEntity
    {
        /// <summary>
        /// These members carry returned values rather than flags, so they use the ObviLix.Fields
        /// types instead of OppAbEntry.
        /// </summary>
        public ObviLix.Fields.AbEntryObject Contact { get; set; }
        public ObviLix.Fields.AbEntryObject AbEntry { get; set; }
        public string Objective { get; set; }
        public string Description { get; set; }
        public KeyDisplayValue Status { get; set; }
        public ObviLix.Fields.Revenue Cost { get; set; }
        public ObviLix.Fields.Revenue ActualRevenue { get; set; }
        public ObviLix.Fields.Revenue ForecastRevenue { get; set; }
        /// <summary>
        /// The dates are nullable, so a reply that omits a date, or sends null for it, leaves the
        /// property null.
        /// </summary>
        public Nullable<DateTime> StartDate { get; set; }
        public Nullable<DateTime> CloseDate { get; set; }
        public Nullable<DateTime> CreationDate { get; set; }
        public Nullable<DateTime> LastModifyDate { get; set; }
        public ObviLix.User.Read.User Creator { get; set; }
        public ObviLix.User.Read.User ModifyBy { get; set; }
        /// <summary>
        /// Product, Category and PartnerKeys come back as arrays of key/value pairs, although
        /// Fields flags each of them with a single UdfTableItem.
        /// </summary>
        public KeyValue[] Product { get; set; }
        public KeyValue[] Category { get; set; }
        public ObviLix.User.Read.User Leader { get; set; }
        public ObviLix.User.Read.User SalesTeam { get; set; }
        /// <summary>
        /// This is a plain bool, so it reads false when the reply omits it.
        /// OpportunityScopeFields.DefaultFields leaves its ReadOnly flag at 0.
        /// </summary>
        public bool ReadOnly { get; set; }
        public ObviLix.Fields.SalesProcess SalesProcess { get; set; }
        public ObviLix.Fields.CurrentSalesStage CurrentSalesStage { get; set; }
        /// <summary>
        /// Typed as string, while both scopes flag it with an Int32, so the reply's value is kept
        /// as text rather than parsed into a number.
        /// </summary>
        public string CurrentSalesStageAge { get; set; }
        /// <summary>
        /// The stage key is returned separately from CurrentSalesStage, matching
        /// Fields.DefaultFields, which flags it through CurrentSalesStageKey.
        /// </summary>
        public ObviLix.Fields.Key CurrentSalesStageKey { get; set; }
        public KeyValue[] PartnerKeys { get; set; }

        /// <summary>
        /// JSON properties that match no declared member, such as user-defined fields, are
        /// collected here by name instead of being dropped.
        /// </summary>
        [JsonExtensionData]
        public Dictionary<string, object> Udfs = new Dictionary<string, object>();
    }

    /// <summary>
    /// Holds the returned opportunities. It stays null, not empty, if the reply has no Data
    /// property.
    /// </summary>
    public class OpportunityData
    {
        public ReadingOpportunity[] Data { get; set; }
    }

    /// <summary>
    /// Default scope used by OpportunityRead when no scope is given. Inherited members such as Key
    /// and ParentKey come from ChildFields.
    /// </summary>
    public class Fields: ChildFields
    {
        public Int32 Objective { get; set; }
        public Int32 Description { get; set; }
        public OppAbEntry AbEntry { get; set; }
        public OppAbEntry Contact { get; set; }
        public RequestKey AbEntryKey { get; set; }
        public RequestKey ContactKey { get; set; }
        public UidObject Creator { get; set; }
        public UidObject ModifiedBy { get; set; }
        public UidObject Leader { get; set; }
        public UidObject SalesTeam { get; set; }
        public UdfTableItem PartnerKeys { get; set; }
        public SalesProcess SalesProcess { get; set; }
        public RequestKey CurrentSalesStageKey { get; set; }
        public Int32 CurrentSalesStageAge { get; set; }
        public CurrentSalesStage CurrentSalesStage { get; set; }
        public StatusItem Status { get; set; }
        public UdfTableItem Product { get; set; }
        public UdfTableItem Category { get; set; }

        /// <summary>
        /// Unlike OpportunityScopeFields.DefaultFields, this method reuses flag objects across
        /// members. PartnerKeys is never assigned, so it stays null. The Key and ParentKey members
        /// inherited from ChildFields are filled here too.
        /// </summary>
        public static Fields DefaultFields()
        {
            Fields fields = new Fields();

            // One ScopeKey instance is shared by every entry below. Changing it after
            // DefaultFields returns changes all of them together.
            ScopeKey defaultScopeKey = new ScopeKey()
            {
                Value = 1
            };

            // Creator, ModifiedBy and Leader all reference this one object. For example, setting
            // fields.Creator.DisplayName = 0 also clears DisplayName for ModifiedBy and Leader,
            // but not for SalesTeam.
            UidObject defaultUidObject = new UidObject()
            {
                DisplayName = 1,
                Key = defaultScopeKey
            };

            // AbEntry and Contact point to the same object, so editing one flag changes both
            // scopes.
            OppAbEntry defaultOppAbEntry = new OppAbEntry()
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

            // AbEntryKey, ContactKey and Key each get a separate RequestKey with both ID and Value
            // flagged. This way, clearing fields.Key.ID leaves AbEntryKey.ID at 1.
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

            // ParentKey gets the shared RequestKey. The other keys get their own copies, so they
            // can be changed separately.
            fields.ParentKey = defaultRequestKey;
            // Setting fields.AbEntry.Key.Value = 0 reaches the shared ScopeKey. That one change
            // clears the key flag for AbEntry, Contact, Creator, ModifiedBy, Leader and SalesTeam
            // at once.
            fields.AbEntry = defaultOppAbEntry;
            fields.Contact = defaultOppAbEntry;
            fields.Creator = defaultUidObject;
            fields.ModifiedBy = defaultUidObject;
            fields.Leader = defaultUidObject;
            // Status gets its own StatusItem, so its two flags do not depend on any other member.
            fields.Status = new StatusItem()
            {
                Key = 1,
                DisplayValue = 1
            };
            // SalesTeam has its own UidObject, so its DisplayName flag is independent of the other
            // users. Its Key still points to the shared defaultScopeKey.
            fields.SalesTeam = new UidObject()
            {
                DisplayName = 1,
                Key = defaultScopeKey
            };
            // This is a fresh SalesProcess, so changing its flags does not touch any other member.
            fields.SalesProcess = new SalesProcess()
            {
                Key = 1,
                Description = 1
            };

            // CurrentSalesStageAge is a plain flag here but a string value in ReadingOpportunity.
            fields.CurrentSalesStageAge = 1;
            // This gets its own RequestKey, so the stage key flags can change without affecting
            // Key, AbEntryKey or ContactKey.
            fields.CurrentSalesStageKey = new RequestKey()
            {
                ID = 1,
                Value = 1,
            };
            // Key is left at 0 here, so only the description, target age and probability are
            // requested. The stage key comes through CurrentSalesStageKey instead.
            fields.CurrentSalesStage = new CurrentSalesStage()
            {
                Description = 1,
                TargetAge = 1,
                ProbabilityClose = 1,
            };
            // Objective and Description are plain Int32 flags with no sub-fields, so setting each
            // to 1 is enough.
            fields.Objective = 1;
            fields.Description = 1;
            // Inactive and SortValue stay 0, so only key and value come back for Product and
            // Category.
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

            // The caller owns the returned graph, but must keep in mind the objects shared inside
            // it.
            return fields;
        }
    }

    /// <summary>
    /// Top-level reply shape. The opportunities sit under Opportunity.Data, beside the members
    /// inherited from Json.Response.
    /// </summary>
    public class OpportunityResponse: Json.Response
    {
        public OpportunityData Opportunity { get; set; }
    }

    /// <summary>
    /// Read scope sent with a request. Fields picks the returned properties, and the base class
    /// carries the remaining scope settings.
    /// </summary>
    [JsonObject]
    public class Scope: Json.Request.Scope
    {
        /// <summary>
        /// This stays null unless a caller sets it. Assigning Fields.DefaultFields() supplies a
        /// ready scope that can then be trimmed flag by flag.
        /// </summary>
        public Fields Fields { get; set; }
    }
}
