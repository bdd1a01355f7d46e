using ObviLix.Custom.Create;
using ObviLix.Custom.Read;
using ObviLix.Custom.Update;
using ObviLix.Json.Request;
using ObviLix.WebDataAPI;
using Newtonsoft.Json.Linq;
using System;
using System.Linq;

namespace ObviLix.Custom
{ 
    public static class CustomExtensionMethods
    {
        /// <summary>
        /// Entry type name sent with every request; Delete also uses it as the top-level property
        /// of the request body.
        /// </summary>
        private const string ENTRYTYPE = @"Custom";

        /// <summary>
        /// Adds a new entry
        /// </summary>
        public static Custom CustomCreate(this MaxWebDataClient client, CreatingCustom custom)
        {
            JObject response = client.Create(ENTRYTYPE, custom);
            // The response must hold a Key object, since FromJObject indexes into it.
            return Custom.FromJObject(response);
        }

        /// <summary>
        /// Returns an entry with criteria passed
        /// </summary>
        /// <param name="criteria">entry fields to query</param>
        public static ReadingCustom[] CustomRead(this MaxWebDataClient client, Criteria criteria)
        {
            // Starts as an empty array, but the overload it calls can still return null if the
            // response has no Custom section.
            ReadingCustom[] readingObj = new ReadingCustom[0];
            try
            {
                readingObj = client.CustomRead(criteria, new ObviLix.Custom.Read.Scope { Fields = ObviLix.Custom.Read.Fields.DefaultFields() });
            }catch(Exception e)
            {
                // Rethrowing keeps only the message, so the original exception type and stack
                // trace are lost to callers.
                throw new Exception(e.Message);
            }
            return readingObj;
        }

        /// <summary>
        /// Returns entries with criteria and scope passed
        /// </summary>
        /// <param name="criteria">entry fields to query</param>
        /// <param name="scope">fields to return</param>
        public static ReadingCustom[] CustomRead(this MaxWebDataClient client, Criteria criteria, ObviLix.Custom.Read.Scope scope)
        {
            ObviLix.Custom.Read.CustomResponse customResponse = new ObviLix.Custom.Read.CustomResponse();
            string readResponse = client.Read(ENTRYTYPE, criteria, scope);
            // A non-zero Code means the service reported failure; the raw response is put in the
            // message so the cause can be read.
            if ((int)JObject.Parse(readResponse)["Code"] != 0)
            {
                throw new Exception("Failed Result: " + readResponse);
            }
            customResponse = ObviLix.Json.Response.DeserializeObject<ObviLix.Custom.Read.CustomResponse>(readResponse);
            // Throws NullReferenceException if a successful response lacks the Custom section;
            // yields null if it lacks Data.
            return customResponse.Custom.Data;
        }

        /// <summary>
        /// Returns first entry with criteria and scope passed
        /// </summary>
        /// <param name="criteria">entry fields to query</param>
        /// <param name="scope">fields to return</param>
        public static ReadingCustom CustomReadFirst(this MaxWebDataClient client, Criteria criteria, ObviLix.Custom.Read.Scope scope) 
        { 
            ReadingCustom[] readingObj = client.CustomRead(criteria, scope);
            // The read overloads can return null as well as an empty array, so both give a null
            // result here.
            return readingObj == null ? null : readingObj.FirstOrDefault();
        }

        /// <summary>
        /// Returns first entry with criteria passed
        /// </summary>
        /// <param name="criteria">entry fields to query</param>
        public static ReadingCustom CustomReadFirst(this MaxWebDataClient client, Criteria criteria) 
        {
            ReadingCustom[] readingObj = client.CustomRead(criteria);
            return readingObj == null ? null : readingObj.FirstOrDefault();
        }

        /// <summary>
        /// Updates an entry with selected key and included fields 
        /// </summary>
        public static Custom CustomUpdate(this MaxWebDataClient client, UpdatingCustom updatingCustom)
        {
            JObject response = client.Update(ENTRYTYPE, updatingCustom);
            return Custom.FromJObject(response);
        }

        /// <summary>
        /// Deletes an entry with key passed
        /// </summary>
        /// <param name="key">entry key</param>
        public static Custom CustomDelete(this MaxWebDataClient client, string key)
        {
            JObject request = new JObject()
            {
                {
                    ENTRYTYPE, new JObject()
                    {
                        { "Data", new JObject()
                            {
                               { "Key", key }
                            }
                        }
                    }
                }
            };
            // Dates in the delete request use the UTC globalization settings the client supplies.
            JObject response = client.CRUD(request, ENTRYTYPE, "Delete", MaxWebDataClient.UTCGlobalization());
            Custom returningCustom = null;
            // A Data section means the service returned the deleted entry; only Code with no Data
            // gives an empty Custom, and neither gives null.
            if (response["Data"] != null)
            {
                JObject jobject_result = response["Data"] as JObject;
                returningCustom = Custom.FromJObject(jobject_result);
            }
            else if(response["Code"] != null)
            {
                returningCustom = new Custom();
            }
            return returningCustom;
        }
    }
}
