/*
 * Dispatches each HTTP request by reflection to a service class and writes the method's result
 * back as JSON text. The class is found from the last path segment and its method from the HTTP
 * verb. Every parameter is bound from the JSON body or the query string.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Web;
using Newtonsoft.Json.Linq;

namespace PortalAPI.Handler
{
    /// <summary>
    /// The portal's start: POST /api/&lt;Name&gt; calls &lt;Name&gt;Service.Post and GET calls its Get, for
    /// any service class under PortalAPI.Services. A parameter named request takes the JSON body;
    /// any other parameter binds by name from the query string, else from the body's top level.
    /// </summary>
    public class ApiHandler : IHttpHandler
    {
        public bool IsReusable { get { return true; } }

        public void ProcessRequest(HttpContext context)
        {
            // For /api/CaseRead/ the trailing slash is dropped first, giving CaseReadService.
            string name = context.Request.Path.TrimEnd('/').Split('/').Last() + "Service";
            // Any verb other than GET, such as PUT or DELETE, maps to Post.
            string verb = context.Request.HttpMethod == "GET" ? "Get" : "Post";
            Type service = typeof(ApiHandler).Assembly.GetTypes().FirstOrDefault(t => t.Name == name
                && t.Namespace != null && t.Namespace.StartsWith("PortalAPI.Services"));
            // When there are overloads, the one taking the most parameters wins.
            MethodInfo method = service == null ? null : service.GetMethods().Where(m => m.Name == verb)
                .OrderByDescending(m => m.GetParameters().Length).FirstOrDefault();
            context.Response.ContentType = "application/json";
            if (method == null)
            {
                context.Response.StatusCode = 404;
                context.Response.Write(new JObject(new JProperty("Code", -1), new JProperty("Msg", new JArray("No such API: " + verb + " " + name))).ToString());
                return;
            }

            string text = new StreamReader(context.Request.InputStream).ReadToEnd();
            // An empty body becomes {} so binding still runs; JSON that is not an object makes
            // Parse throw.
            JObject body = string.IsNullOrWhiteSpace(text) ? new JObject() : JObject.Parse(text);
            object[] args = method.GetParameters().Select(p => Bind(p, body, context.Request)).ToArray();
            object result = method.Invoke(Activator.CreateInstance(service), args);
            context.Response.Write(result == null ? "null" : result.ToString());
        }

        /// <summary>
        /// Query string values, bound as strings, win over top-level body properties of the same
        /// name; a missing or null value gives the parameter's default value, or null.
        /// </summary>
        private static object Bind(ParameterInfo parameter, JObject body, HttpRequest request)
        {
            JToken value = parameter.Name == "request" ? body : null;
            if (value == null && request.QueryString[parameter.Name] != null)
                value = new JValue(request.QueryString[parameter.Name]);
            if (value == null)
                value = body[parameter.Name];
            if (value == null || value.Type == JTokenType.Null)
                return parameter.HasDefaultValue ? parameter.DefaultValue : null;
            return value.ToObject(parameter.ParameterType);
        }
    }
}
