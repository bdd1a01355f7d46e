/*
 * Maps the "Case" entry type onto MaxWebDataClient extension methods for create, read, update and
 * delete. Create replies become a Case through FromJObject, reads are deserialized into
 * ReadingCase arrays, and update and delete return the client's raw JObject. Revenue setters cap
 * values at a shared limit.
 */
using System.Linq;
using ObviLix.Fields;
using ObviLix.WebDataAPI;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace ObviLix.Case
{
    [JsonObject]
    public class Case
    {
        public Key Key { get; set; }
        public string ParentKey { get; set; }
        public string Objective { get; set; }
        public string Description { get; set; }
        public int Status { get; set; }
        private decimal _ActualRevenue;
        /// <summary>
        /// Values above Boundary.MaxDecimal.REVENUE are stored as that limit, while values at or
        /// below it, negatives included, are kept as given.
        /// </summary>
        public decimal ActualRevenue { get { return _ActualRevenue; } set { _ActualRevenue = value > Boundary.MaxDecimal.REVENUE ? Boundary.MaxDecimal.REVENUE : value; } }
        private decimal _ForecastRevenue;
        public decimal ForecastRevenue { get { return _ForecastRevenue; } set { _ForecastRevenue = value > Boundary.MaxDecimal.REVENUE ? Boundary.MaxDecimal.REVENUE : value; } }

        /// <summary>
        /// Copies only Key, Objective, Description and Status, so ParentKey stays null and both
        /// revenues stay zero; a missing property gives a null token, and calling ToObject on it
        /// throws.
        /// </summary>
        public static Case FromJObject(JObject jobj)
        {
            Case c = new Case()
            {
                Key = new Key()
                {
                    Value = jobj["Key"].ToObject<string>()
                },
                Objective = jobj["Objective"].ToObject<string>(),
                Description = jobj["Description"].ToObject<string>(),
                Status = jobj["Status"].ToObject<int>(),
            };
            return c;
        }
    }

    public static class CaseExtensionMethods
    {
        /// <summary>
        /// Entry type name passed to every client call in this class.
        /// </summary>
        private const string ENTRYTYPE = "Case";
        public static Case CaseCreate(this MaxWebDataClient client, Create.CreatingCase caset)
        {
            JObject jCase = client.Create(ENTRYTYPE, caset);
            return Case.FromJObject(jCase);
        }
        public static Read.ReadingCase[] CaseRead(this MaxWebDataClient client, Json.Request.Criteria criteria, Read.Scope scope)
        {
            // The reply arrives as text and is deserialized into CaseResponse, whose Case.Data
            // array is returned.
            string jCase = client.Read(ENTRYTYPE, criteria, scope);
            Read.CaseResponse caseResp = Json.Response.DeserializeObject<Read.CaseResponse>(jCase);
            return caseResp.Case.Data;
        }
        public static Read.ReadingCase[] CaseRead(this MaxWebDataClient client, Json.Request.Criteria criteria)
        {
            // Without a scope, the read asks for Read.Fields.DefaultFields().
            return client.CaseRead(criteria, new Read.Scope() { Fields = Read.Fields.DefaultFields() });
        }
        public static Read.ReadingCase CaseReadFirst(this MaxWebDataClient client, Json.Request.Criteria criteria, Read.Scope scope)
        {
            Read.ReadingCase[] cArr = client.CaseRead(criteria, scope);
            // A null array gives null, and FirstOrDefault also gives null for an empty one.
            return cArr == null ? null : cArr.FirstOrDefault();
        }
        public static Read.ReadingCase CaseReadFirst(this MaxWebDataClient client, Json.Request.Criteria criteria)
        {
            Read.ReadingCase[] cArr = client.CaseRead(criteria);
            return cArr == null ? null : cArr.FirstOrDefault();
        }
        /// <summary>
        /// The reply is returned as raw JObject, not mapped to Case.
        /// </summary>
        public static JObject CaseUpdate(this MaxWebDataClient client, Update.UpdatingCase caset)
        {
            return client.Update(ENTRYTYPE, caset);
        }
        public static JObject CaseDelete(this MaxWebDataClient client, string key)
        {
            return client.Delete(ENTRYTYPE, key);
        }
    }
}
