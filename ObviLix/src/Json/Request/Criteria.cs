using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace ObviLix.Json.Request
{
    /// <summary>
    /// Criteria object to pass as a parameter with some web data method calls.
    /// </summary>
    [JsonObject]
    public class Criteria
    {
        /// <summary>
        /// The source query is not serialized; only its JSON is exposed through SearchQuery.
        /// </summary>
        [JsonIgnore]
        private SearchQuery searchQuery;

        [JsonProperty(PropertyName = "SearchQuery")]
        public JContainer SearchQuery { get { return searchQuery.SearchQueryJson; } }

        public Criteria(SearchQuery searchQuery)
        {
            this.searchQuery = searchQuery;
        }

        /// <summary>
        /// Transform a Criteria object to a JObject
        /// </summary>
        public static JObject ToJObject(Criteria criteria)
        {
            // A null criteria gives a null JObject, so the request carries "Criteria": null
            // instead of failing.
            return criteria == null ? null : JObject.FromObject(criteria);
        }
    }
}
