/*
 * Models case reads. CaseScopeFields.DefaultFields builds a field-selection object with every int
 * member and a nested Status set to 1. ReadingCase is the shape one case record deserializes into.
 * The small Status, SalesProcess, CurrentSalesStage and AbEntryObject_Case classes hold only int
 * members, the same form as the scope fields. JSON properties that match no ReadingCase member are
 * kept in Udfs.
 */
using ObviLix.Fields;
using ObviLix.Json;
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace ObviLix.Case.Read
{
    /// <summary>
    /// Scope-side shape with int members only. It is unrelated to the KeyDisplayValue that
    /// ReadingCase.Status deserializes into.
    /// </summary>
    public class Status
    {
        public int Key { get; set; }
        public int DisplayValue { get; set; }
    }

    public class SalesProcess
    {
        public int Key { get; set; }
        public int Description { get; set; }
    }

    public class CurrentSalesStage
    {
        public int Key { get; set; }
        public int Description { get; set; }
        public int TargetAge { get; set; }
        public int ProbabilityClose { get; set; }
    }

    public class AbEntryObject_Case
    { 
        public int CompanyName { get; set; }
        public int Key { get; set; }
    }

    /// <summary>
    /// Field-selection object for case reads. Status is the only member that is not an int, so it
    /// needs its own nested object.
    /// </summary>
    public class CaseScopeFields
    {
        public int Key { get; set; }
        public int CaseNumber { get; set; }
        public int Subject { get; set; }
        public int Description { get; set; }
        public int AbEntryKey { get; set; }
        public int AbEntry { get; set; }
        public int ContactKey { get; set; }
        public int Contact { get; set; }
        public int AssignedTo { get; set; }
        public int Priority { get; set; }
        public int Severity { get; set; }
        public int ResolvedDate { get; set; }
        public int ResolvedBy { get; set; }
        public int Owner { get; set; }
        public int FollowUpDate { get; set; }
        public int LastModifyDate { get; set; }
        public int ModifiedBy { get; set; }
        public int CreationDate { get; set; }
        public int Creator { get; set; }
        public int SecStatus { get; set; }
        public int DisplayValue { get; set; }
        public int Type { get; set; }
        public int Reason { get; set; }
        public int Origin { get; set; }
        public int Category { get; set; }
        public int Product { get; set; }
        public int Queue { get; set; }
        public Status Status { get; set; }

        /// <summary>
        /// Each call returns a new instance with every int member and both Status members at 1, so
        /// a caller can alter its copy without affecting any other call's defaults.
        /// </summary>
        public static CaseScopeFields DefaultFields()
        {
            var status = new Status
            {
                Key = 1,
                DisplayValue = 1
            };
            var scopeFields = new CaseScopeFields
            {
                Key = 1,
                CaseNumber = 1,
                Subject = 1,
                Description = 1,
                AbEntryKey = 1,
                AbEntry = 1,
                ContactKey = 1,
                Contact = 1,
                AssignedTo = 1,
                Priority = 1,
                Severity = 1,
                ResolvedDate = 1,
                ResolvedBy = 1,
                Owner = 1,
                FollowUpDate = 1,
                LastModifyDate = 1,
                ModifiedBy = 1,
                CreationDate = 1,
                Creator = 1,
                SecStatus = 1,
                DisplayValue = 1,
                Type = 1,
                Reason = 1,
                Origin = 1,
                Category = 1,
                Product = 1,
                Queue = 1,
                Status = status
            };
            return scopeFields;
        }
    }

    /// <summary>
    /// Deserialization target for one case record. Members inherited from MaxEntity sit alongside
    /// the ones listed here.
    /// </summary>
    public class ReadingCase : MaxEntity
    {

        public AbEntryObject Contact { get; set; }
        public AbEntryObject AbEntry { get; set; }
        public string Description { get; set; }
        public KeyDisplayValue Status { get; set; }
        /// <summary>
        /// Cost and the revenue figures are non-nullable doubles, so a value missing from the JSON
        /// reads as 0.
        /// </summary>
        public double Cost { get; set; }
        public double ActualRevenue { get; set; }
        public double ForecastRevenue { get; set; }
        /// <summary>
        /// The dates are nullable, so an absent or null date stays null rather than becoming
        /// DateTime.MinValue.
        /// </summary>
        public DateTime? StartDate { get; set; }
        public DateTime? CloseDate { get; set; }
        public DateTime? CreationDate { get; set; }
        public DateTime? LastModifyDate { get; set; }
        public User.Read.User Creator { get; set; }
        public User.Read.User ModifyBy { get; set; }
        public KeyValue[] Product { get; set; }
        public KeyValue[] Category { get; set; }
        public User.Read.User Leader { get; set; }
        public User.Read.User SalesTeam { get; set; }
        public bool ReadOnly { get; set; }
        /// <summary>
        /// These two types are fully qualified because this namespace declares its own SalesProcess
        /// and CurrentSalesStage. Those local int-only classes would win an unqualified lookup over
        /// the ones imported from ObviLix.Fields.
        /// </summary>
        public ObviLix.Fields.SalesProcess SalesProcess { get; set; }
        public ObviLix.Fields.CurrentSalesStage CurrentSalesStage { get; set; }
        public string CurrentSalesStageAge { get; set; }
        public Key CurrentSalesStageKey { get; set; }

        /// <summary>
        /// Newtonsoft.Json puts every JSON property with no matching member here on read, and
        /// writes the entries back out on serialize. The initializer means Udfs is never null on a
        /// new instance.
        /// </summary>
        [JsonExtensionData]
        public Dictionary<string, object> Udfs = new Dictionary<string, object>();
    }
}
