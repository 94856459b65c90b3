/*
 * Base for Jira REST failures that records the request path and HTTP method alongside the message.
 * Its constructors are protected, so only subclasses create it; the three-argument form chains
 * with a null inner exception.
 */
using System;
namespace ExcelConnector.Api.REST.Models
{
    public class JiraRestApiException : Exception
    {
        private string requestPath;
        private string requestMethod;

        public string RequestPath
        {
            get { return requestPath; }
        }

        public string RequestMethod
        {
            get { return requestMethod; }
        }

        protected JiraRestApiException(string requestPath, string requestMethod, string message) : this(requestPath, requestMethod, message, null)
        {
        }

        protected JiraRestApiException(string requestPath, string requestMethod, string message, Exception inner)
        : base(message, inner)
        {
            this.requestPath = requestPath;
            this.requestMethod = requestMethod;
        }
    }
}
