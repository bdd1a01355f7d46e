/*
 * Builds the JSON tree for a search criterion with Newtonsoft's LINQ-to-JSON types; each
 * constructor shapes one query form and stores it in SearchQueryJson. The simpler constructors
 * nest field names, conditions and key arrays as JObject properties. The combining constructors
 * take other SearchQuery instances, serialize each one and unwrap its SearchQueryJson value into a
 * JArray under an operator key. Queries therefore compose bottom-up: build the leaf queries first,
 * then pass them to the andOr or parent-key constructors.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace ObviLix.Json.Request
{
    /// <summary>
    /// The container is typed as JContainer, but every constructor that sets it builds or receives
    /// a JObject root.
    /// </summary>
    public class SearchQuery
    {
        /// <summary>
        /// Either an object or array container; the Criteria exposes it directly as "SearchQuery".
        /// </summary>
        public JContainer SearchQueryJson { get; set; }

        /// <summary>
        /// Uses the given object as the query unchanged, for shapes no other constructor builds; a
        /// null argument leaves SearchQueryJson null.
        /// </summary>
        public SearchQuery(JObject searchQuery)
        {
            this.SearchQueryJson = searchQuery;
        }

        /// <summary>
        /// Both the field name and the value are written as JSON strings, so a numeric value
        /// arrives quoted.
        /// </summary>
        public SearchQuery(string fieldName, string fieldValue)
        {
            // Simple equality form, for example {"FirstName":"Ann"}.
            this.SearchQueryJson = new JObject(
                        new JProperty(fieldName, fieldValue)
                );
        }

        /// <summary>
        /// Condition wraps a single field-value pair, and the value stays a string as in the simple
        /// form.
        /// </summary>
        public SearchQuery(string condition, string fieldName, string fieldValue)
        {
            // Condition form, for example {"$EQ":{"City":"Paris"}}.
            this.SearchQueryJson = new JObject(
                        new JProperty(condition,
                            new JObject( new JProperty (fieldName, fieldValue)
                                )
                            )
                    );
        }

        public SearchQuery(string condition, string keyName, string keyField, string keyValue)
        {
            // Nests the key field one level deeper, for example {"$EQ":{"Key":{"ID":"1"}}}.
            this.SearchQueryJson = new JObject(
                       new JProperty(condition,
                           new JObject(new JProperty(keyName,
                               new JObject( new JProperty(keyField, keyValue)
                                    )
                                )
                            )
                        )
                    );
        }

        /// <summary>
        /// Combines queries under one operator key; for example andOr "$AND" with {"A":"1"} and
        /// {"B":"2"} gives {"$AND":[{"A":"1"},{"B":"2"}]}, in argument order.
        /// </summary>
        public SearchQuery(string andOr, params SearchQuery[] searchQueryList)
        {
            JArray tempArray = new JArray();

            foreach (SearchQuery searchQueryFor in searchQueryList)
            {
                // Serializing a SearchQuery gives {"SearchQueryJson":{...}}; taking the first
                // property's value unwraps it to the inner query JSON.
                JObject tempObject = JObject.FromObject(searchQueryFor);
                // An empty list yields an empty array under andOr.
                tempArray.Add(tempObject.Properties().First().Value);
            }

            // Wrapping the array in a one-property object lets the result be unwrapped again by
            // another combining constructor, so combinations can nest.
            this.SearchQueryJson = new JObject(
                        new JProperty(andOr, tempArray)
                );
        }

        /// <summary>
        /// List form of the combining constructor; the same queries in the same order give
        /// identical output.
        /// </summary>
        public SearchQuery(string andOr, List<SearchQuery> searchQueryList)
        {
            JArray tempArray = new JArray();

            foreach (SearchQuery searchQueryFor in searchQueryList)
            {
                JObject tempObject = JObject.FromObject(searchQueryFor);
                // Same unwrapping as the params overload.
                tempArray.Add(tempObject.Properties().First().Value);
            }

            this.SearchQueryJson = new JObject(
                        new JProperty(andOr, tempArray)
                );
        }

        /// <summary>
        /// Builds a key-list match; for example ("Key", "$IN", ["1","2"]) gives
        /// {"Key":{"$IN":["1","2"]}}.
        /// </summary>
        public SearchQuery(string fieldName, string syntaxIN, List<String> abEntryKeyList)
        {
            JArray abEntryKeyArray = new JArray();
            foreach (string key in abEntryKeyList)
            {
                // Keys are added as strings, in list order, duplicates kept.
                abEntryKeyArray.Add(key);
            }

            this.SearchQueryJson = new JObject(
                        new JProperty(fieldName,
                            new JObject( new JProperty(syntaxIN, abEntryKeyArray)
                                )
                            )
                    );
        }

        /// <summary>
        /// Same shape as the list overload, but the caller's JArray goes in as given, so its
        /// elements keep whatever token types they already have.
        /// </summary>
        public SearchQuery(string fieldName, string syntaxIN, JArray abEntryKeysArray)
        {
            this.SearchQueryJson = new JObject(
                       new JProperty(fieldName,
                           new JObject( new JProperty(syntaxIN, abEntryKeysArray)
                                )
                            )
                    );
        }

        /// <summary>
        /// KeyFormat picks the shape: "Value" puts the array directly under syntaxIN, while "ID"
        /// puts it under syntaxIN.Body; for example ("Key","$IN",[1],"ID",true) gives
        /// {"Key":{"$IN":{"Body":[1],"OrRelated":true}}}.
        /// </summary>
        public SearchQuery(string fieldName, string syntaxIN, JArray abEntryKeysArray, string KeyFormat, Boolean orRelated)
        {
            // With orRelated false and KeyFormat "Value", the output matches the JArray overload
            // that takes no flag.
            if (orRelated == false)
            {
                // Any KeyFormat other than "Value" or "ID" leaves SearchQueryJson null, and a null
                // KeyFormat throws.
                if (KeyFormat.Equals("Value"))
                {
                    this.SearchQueryJson = new JObject(
                                         new JProperty(fieldName,
                                             new JObject(new JProperty(syntaxIN, abEntryKeysArray)
                                                  )
                                              )
                                      );
                }
                else if (KeyFormat.Equals("ID"))
                {
                    // The "ID" form wraps the key array in a "Body" object.
                    this.SearchQueryJson = new JObject(
                                         new JProperty(fieldName,
                                             new JObject(new JProperty(syntaxIN,
                                                 new JObject(new JProperty("Body", abEntryKeysArray)
                                                  ))
                                                  )
                                              )
                                      );
                }
            }
            else
            {
                if (KeyFormat.Equals("Value"))
                {
                    // OrRelated is only written when true; the false branch omits it.
                    this.SearchQueryJson = new JObject(
                                         new JProperty(fieldName,
                                             new JObject( new JProperty(syntaxIN, abEntryKeysArray),
                                                  new JProperty("OrRelated", orRelated)
                                                  )
                                              )
                                      );
                }
                else if (KeyFormat.Equals("ID"))
                {
                    this.SearchQueryJson = new JObject(
                                         new JProperty(fieldName,
                                             new JObject(new JProperty(syntaxIN,
                                                 new JObject(new JProperty("Body", abEntryKeysArray),
                                                  new JProperty("OrRelated", orRelated)
                                                  ))
                                                  )
                                              )
                                      );
                }
            }
        }

        /// <summary>
        /// With parent keys ["a","b"] the result is {"$OR":[partner, {"ParentKey":{"$EQ":"a"}},
        /// {"ParentKey":{"$EQ":"b"}}]}; an empty parentKeysArray leaves only the partner query
        /// inside $OR.
        /// </summary>
        public SearchQuery(JArray parentKeysArray, SearchQuery partnerKeysQuery)
        {
            JArray orArgs = new JArray();

            // The partner query comes first, then one $EQ ParentKey clause per parent key, all
            // joined by $OR.
            orArgs.Add(JObject.FromObject(partnerKeysQuery.SearchQueryJson) );
            foreach (var parentKeys in parentKeysArray)
            {
                // Each element of parentKeysArray goes under $EQ as it is, whether string, number
                // or object.
                orArgs.Add(
                    new JObject(new JProperty("ParentKey", 
                        new JObject( new JProperty("$EQ", parentKeys))))
                        );
            }

            this.SearchQueryJson = new JObject(
                        new JProperty("$OR", orArgs)
                );
        }

        /// <summary>
        /// Always uses the Body wrapper; for example ("Key","$IN",[1],false) gives
        /// {"Key":{"$IN":{"Body":[1],"orRelated":false}}}.
        /// </summary>
        public SearchQuery(string fieldName, string syntaxIN, JArray abEntryKeysArray, Boolean orRelated)
        {
            // This overload writes "orRelated" in lower camel case and always includes it, unlike
            // the KeyFormat overload.
            this.SearchQueryJson = new JObject(
                                         new JProperty(fieldName,
                                             new JObject( new JProperty(syntaxIN,
                                                 new JObject(new JProperty("Body", abEntryKeysArray),
                                                  new JProperty("orRelated", orRelated)
                                                  ))
                                                  )
                                              )
                                      );
        }
    }
}
