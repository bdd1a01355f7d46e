/*
 * Maps the "Opportunity" entry type onto MaxWebDataClient extension methods for create, read,
 * update and delete. A create reply is turned into an Opportunity through FromJObject, reads are
 * deserialized into ReadingOpportunity arrays, and update and delete hand back the client's raw
 * JObject. Both revenue setters cap values at a shared upper limit.
 */
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using ObviLix.Fields;
using ObviLix.WebDataAPI;

namespace ObviLix.Opportunity
{
    [JsonObject]
    public class Opportunity
    {
        public Key Key { get; set; }
        public string ParentKey { get; set; }
        public string Objective { get; set; }
        public string Description { get; set; }
        public int Status { get; set; }
        private decimal _ActualRevenue;
        /// <summary>
        /// Values above Boundary.MaxDecimal.REVENUE are stored as that limit, and values at or
        /// below it, negatives included, are kept unchanged.
        /// </summary>
        public decimal ActualRevenue { get { return _ActualRevenue; } set { _ActualRevenue = value > Boundary.MaxDecimal.REVENUE ? Boundary.MaxDecimal.REVENUE : value; } }
        private decimal _ForecastRevenue;
        /// <summary>
        /// Capped the same way as ActualRevenue.
        /// </summary>
        public decimal ForecastRevenue { get { return _ForecastRevenue; } set { _ForecastRevenue = value > Boundary.MaxDecimal.REVENUE ? Boundary.MaxDecimal.REVENUE : value; } }

        /// <summary>
        /// Copies only Key, Objective, Description and Status from the reply, so ParentKey stays
        /// null and both revenues stay zero; a missing property yields a null token, and calling
        /// ToObject on it throws.
        /// </summary>
        public static Opportunity FromJObject(JObject jobj)
        {
            Opportunity opt = new Opportunity()
            {
                Key = new Key()
                {
                    Value = jobj["Key"].ToObject<string>()
                },
                Objective = jobj["Objective"].ToObject<string>(),
                Description = jobj["Description"].ToObject<string>(),
                Status = jobj["Status"].ToObject<int>(),
            };
            return opt;
        }
    }

    public static class OpportunityExtensionMethods
    {
        /// <summary>
        /// Entry type name passed to every client call in this class.
        /// </summary>
        private const string ENTRYTYPE = "Opportunity";
        public static Opportunity OpportunityCreate(this MaxWebDataClient client, Create.CreatingOpportunity opportunity)
        {
            JObject jOpportunity = client.Create(ENTRYTYPE, opportunity);
            return Opportunity.FromJObject(jOpportunity);
        }
        public static Read.ReadingOpportunity[] OpportunityRead(this MaxWebDataClient client, Json.Request.Criteria criteria, Read.Scope scope)
        {
            // The reply comes back as text and is deserialized into OpportunityResponse, whose
            // Opportunity.Data array is returned.
            string jOpportunity = client.Read(ENTRYTYPE, criteria, scope);
            Read.OpportunityResponse oppResp = Json.Response.DeserializeObject<Read.OpportunityResponse>(jOpportunity);
            return oppResp.Opportunity.Data;
        }
        public static Read.ReadingOpportunity[] OpportunityRead(this MaxWebDataClient client, Json.Request.Criteria criteria)
        {
            // Without a scope, the read asks for Read.Fields.DefaultFields().
            return client.OpportunityRead(criteria, new Read.Scope() { Fields = Read.Fields.DefaultFields() });
        }
        public static Read.ReadingOpportunity OpportunityReadFirst(this MaxWebDataClient client, Json.Request.Criteria criteria, Read.Scope scope)
        {
            Read.ReadingOpportunity[] oArr = client.OpportunityRead(criteria, scope);
            // A null array gives null, and FirstOrDefault also gives null for an empty one.
            return oArr == null ? null : oArr.FirstOrDefault();
        }
        public static Read.ReadingOpportunity OpportunityReadFirst(this MaxWebDataClient client, Json.Request.Criteria criteria)
        {
            Read.ReadingOpportunity[] oArr = client.OpportunityRead(criteria);
            return oArr == null ? null : oArr.FirstOrDefault();
        }
        /// <summary>
        /// The reply is returned as raw JObject rather than mapped to Opportunity.
        /// </summary>
        public static JObject OpportunityUpdate(this MaxWebDataClient client, Update.UpdatingOpportunity opportunity)
        {
            return client.Update(ENTRYTYPE, opportunity);
        }
        public static JObject OpportunityDelete(this MaxWebDataClient client, string key)
        {
            return client.Delete(ENTRYTYPE, key);
        }
    }
}
