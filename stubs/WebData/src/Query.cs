// Stand-in for the CRM Web Data server: search criteria ($EQ, $IN, $LIKE, $AND, $OR, $HASLINK,
// $TREE, OrRelated ...) and ordering, evaluated against the records of the store.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;

namespace WebData
{
    public class QueryException : Exception
    {
        public QueryException(string message) : base(message) { }
    }

    public class Query
    {
        readonly Store store;

        public Query(Store store)
        {
            this.store = store;
        }

        /// <summary>Whether the record satisfies the search query (null or {} matches all).</summary>
        public bool Match(JObject rec, JToken q)
        {
            if (q == null || q.Type == JTokenType.Null) return true;
            if (q is JArray) return q.All(item => Match(rec, item));
            JObject obj = q as JObject;
            if (obj == null) throw new QueryException("A search query must be an object, not " + q.Type);
            foreach (JProperty p in obj.Properties())
            {
                if (!MatchProperty(rec, p.Name, p.Value)) return false;
            }
            return true;
        }

        bool MatchProperty(JObject rec, string name, JToken value)
        {
            switch (name.ToUpperInvariant())
            {
                case "$AND":
                    return value is JArray ? value.All(q => Match(rec, q)) : Match(rec, value);
                case "$OR":
                    return value is JArray ? value.Any(q => Match(rec, q)) : Match(rec, value);
                case "$NOT":
                    return !Match(rec, value);
                case "$HASLINK":
                    return HasLink(rec, value as JObject);
            }
            if (name.StartsWith("$"))
            {
                // {"$EQ":{"Field":value, ...}}
                JObject fields = value as JObject;
                if (fields == null) throw new QueryException(name + " needs an object of fields");
                return fields.Properties().All(f => FieldCondition(FieldValues(rec, f.Name), name, f.Value, false));
            }
            return FieldMatches(FieldValues(rec, name), value);
        }

        /// <summary>{"Field":{"$EQ":v,"OrRelated":true}} or {"Field":v} against a field's values.</summary>
        bool FieldMatches(List<string> values, JToken cond)
        {
            JObject ops = cond as JObject;
            if (ops != null && ops.Properties().Any(p => p.Name.StartsWith("$")))
            {
                bool orRelated = Flag(ops, "OrRelated");
                return ops.Properties().Where(p => p.Name.StartsWith("$"))
                    .All(p => FieldCondition(values, p.Name, p.Value, orRelated));
            }
            return FieldCondition(values, "$EQ", cond, false);
        }

        bool FieldCondition(List<string> values, string op, JToken target, bool orRelated)
        {
            List<string> targets = new List<string>();
            orRelated |= Targets(target, targets);
            if (orRelated)
            {
                targets = targets.SelectMany(t => store.Related(t)).Distinct(StringComparer.OrdinalIgnoreCase).ToList();
            }
            switch (op.ToUpperInvariant())
            {
                case "$EQ":
                case "$IN":
                    return Equal(values, targets);
                case "$NE":
                case "$NEQ":
                case "$NOTEQ":
                case "$NIN":
                case "$NOTIN":
                    return !Equal(values, targets);
                case "$LIKE":
                    return values.Any(v => targets.Any(t => Like(v, t)));
                case "$NOTLIKE":
                    return !values.Any(v => targets.Any(t => Like(v, t)));
                case "$TREE":
                    return values.Any(v => targets.Any(t => v.StartsWith(t, StringComparison.OrdinalIgnoreCase)));
                case "$GT":
                    return values.Any(v => targets.Any(t => Compare(v, t) > 0));
                case "$GE":
                case "$GTE":
                    return values.Any(v => targets.Any(t => Compare(v, t) >= 0));
                case "$LT":
                    return values.Any(v => targets.Any(t => Compare(v, t) < 0));
                case "$LE":
                case "$LTE":
                    return values.Any(v => targets.Any(t => Compare(v, t) <= 0));
                default:
                    throw new QueryException("Unsupported operator " + op);
            }
        }

        static bool Equal(List<string> values, List<string> targets)
        {
            if (targets.Count == 0) return values.All(string.IsNullOrEmpty);
            return values.Any(v => targets.Any(t => string.Equals(v, t, StringComparison.OrdinalIgnoreCase)));
        }

        static bool Like(string value, string pattern)
        {
            string regex = "^" + Regex.Escape(pattern).Replace("%", ".*").Replace("_", ".") + "$";
            return Regex.IsMatch(value ?? "", regex, RegexOptions.IgnoreCase | RegexOptions.Singleline);
        }

        public static int Compare(string a, string b)
        {
            decimal da, db;
            if (decimal.TryParse(a, NumberStyles.Any, CultureInfo.InvariantCulture, out da) &&
                decimal.TryParse(b, NumberStyles.Any, CultureInfo.InvariantCulture, out db))
            {
                return da.CompareTo(db);
            }
            DateTime ta, tb;
            if (DateTime.TryParse(a, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal, out ta) &&
                DateTime.TryParse(b, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal, out tb))
            {
                return ta.CompareTo(tb);
            }
            return string.Compare(a ?? "", b ?? "", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>Collects the compared values of a target; returns its own OrRelated flag.</summary>
        static bool Targets(JToken target, List<string> into)
        {
            if (target == null || target.Type == JTokenType.Null) return false;
            JObject obj = target as JObject;
            if (obj != null)
            {
                if (Prop(obj, "Body") != null)
                {
                    Targets(Prop(obj, "Body"), into);
                    return Flag(obj, "OrRelated");
                }
                return Targets(Prop(obj, "Value") ?? Prop(obj, "Key"), into) | Flag(obj, "OrRelated");
            }
            if (target is JArray)
            {
                foreach (JToken item in target) Targets(item, into);
                return false;
            }
            into.Add(Text(target));
            return false;
        }

        /// <summary>
        /// $HASLINK: the entry named by the record's field (Key, AbEntryKey, ContactKey...) has a
        /// link of the given type to an entry matching the condition; OrRelated also tries that
        /// entry's parent.
        /// </summary>
        bool HasLink(JObject rec, JObject spec)
        {
            if (spec == null) throw new QueryException("$HASLINK needs an object");
            int? type = spec.Value<int?>("Type");
            bool orRelated = Flag(spec, "OrRelated");
            JProperty field = spec.Properties().FirstOrDefault(p =>
                !p.Name.Equals("Type", StringComparison.OrdinalIgnoreCase) && !p.Name.Equals("OrRelated", StringComparison.OrdinalIgnoreCase));
            List<string> subjects = field == null ? new List<string> { (string)rec["Key"] } : FieldValues(rec, field.Name);
            foreach (string subject in subjects.Where(s => !string.IsNullOrEmpty(s)))
            {
                List<string> candidates = new List<string> { subject };
                string parent = store.ParentOf(subject);
                if (orRelated && parent != null) candidates.Add(parent);
                foreach (string candidate in candidates)
                {
                    List<string> linked = store.Linked(candidate, type).ToList();
                    if (linked.Count == 0) continue;
                    bool hit = field == null || linked.Any(l => FieldMatches(new List<string> { l }, field.Value));
                    if (hit) return true;
                }
            }
            return false;
        }

        /// <summary>The comparable texts of a record's field (stored, or a reference alias).</summary>
        public List<string> FieldValues(JObject rec, string name)
        {
            List<string> values = new List<string>();
            Flatten(Field(rec, name), values);
            return values;
        }

        static readonly Dictionary<string, string> Aliases = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { "Parent", "ParentKey" }, { "AbEntry", "AbEntryKey" }, { "Contact", "ContactKey" }, { "Partner", "PartnerKey" },
            { "AbEntryKey", "ParentKey" }, { "ParentKey", "AbEntryKey" }
        };

        public static JToken Field(JObject rec, string name)
        {
            JToken value = Prop(rec, name);
            string alias;
            if ((value == null || value.Type == JTokenType.Null) && Aliases.TryGetValue(name, out alias))
            {
                value = Prop(rec, alias) ?? value;
            }
            return value;
        }

        void Flatten(JToken token, List<string> into)
        {
            if (token == null || token.Type == JTokenType.Null) return;
            if (token is JArray)
            {
                foreach (JToken item in token) Flatten(item, into);
                return;
            }
            JObject obj = token as JObject;
            if (obj != null)
            {
                foreach (string part in new[] { "Value", "Key", "DisplayValue", "UID", "Address" })
                {
                    JToken inner = Prop(obj, part);
                    if (inner != null) Flatten(inner, into);
                }
                return;
            }
            string text = Text(token);
            into.Add(text);
            JObject user = store.UserByUid(text);
            if (user != null) into.Add((string)user["DisplayName"]);
        }

        // ---- ordering: {"Fields":[{"DateTime":"DESC"}, ...]}

        public IEnumerable<JObject> Order(IEnumerable<JObject> records, JToken order)
        {
            JArray fields = (order as JObject) == null ? order as JArray : Prop((JObject)order, "Fields") as JArray;
            if (fields == null) return records;
            IOrderedEnumerable<JObject> sorted = null;
            foreach (JProperty p in fields.OfType<JObject>().SelectMany(o => o.Properties()))
            {
                string field = p.Name;
                bool desc = string.Equals((string)p.Value, "DESC", StringComparison.OrdinalIgnoreCase);
                Func<JObject, string> sortKey = r => FieldValues(r, field).FirstOrDefault();
                IComparer<string> cmp = Comparer<string>.Create(Compare);
                if (sorted == null) sorted = desc ? records.OrderByDescending(sortKey, cmp) : records.OrderBy(sortKey, cmp);
                else sorted = desc ? sorted.ThenByDescending(sortKey, cmp) : sorted.ThenBy(sortKey, cmp);
            }
            return sorted ?? records;
        }

        // ---- helpers

        public static JToken Prop(JObject obj, string name)
        {
            JProperty p = obj.Property(name) ?? obj.Properties().FirstOrDefault(x => x.Name.Equals(name, StringComparison.OrdinalIgnoreCase));
            return p == null ? null : p.Value;
        }

        static bool Flag(JObject obj, string name)
        {
            JToken v = Prop(obj, name);
            return v != null && (v.Type == JTokenType.Boolean ? (bool)v : string.Equals(v.ToString(), "true", StringComparison.OrdinalIgnoreCase));
        }

        public static string Text(JToken token)
        {
            JValue v = token as JValue;
            if (v == null || v.Value == null) return token == null ? null : token.ToString();
            if (v.Value is DateTime) return ((DateTime)v.Value).ToUniversalTime().ToString("yyyy-MM-dd'T'HH:mm:ss'Z'");
            if (v.Value is bool) return (bool)v.Value ? "true" : "false";
            return Convert.ToString(v.Value, CultureInfo.InvariantCulture);
        }
    }
}
