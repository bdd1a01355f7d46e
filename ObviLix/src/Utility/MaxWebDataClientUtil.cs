using Newtonsoft.Json.Linq;

namespace ObviLix.Utility
{
    public static class MaxWebDataClientUtil
    {
        /// <summary>
        /// The {"Fields":{...}} scope of a document read, with the default document fields.
        /// </summary>
        public static JObject DocumentReadScope()
        {
            return JObject.FromObject(new Document.Read.Scope(Document.Read.Fields.DefaultFields()));
        }
    }
}
