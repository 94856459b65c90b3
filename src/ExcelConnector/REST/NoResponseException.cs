/*
 * Exception for a web request that got no response; it passes the request's path-and-query and
 * method to the base exception.
 */
using System.Net;

namespace ExcelConnector.REST
{
    public class NoResponseException : JiraRestApiException
    {
        public NoResponseException(HttpWebRequest request)
            : this(request, null)
        {
        }

        /// <summary>
        /// The default message names the method and the full URI, while the base receives only the
        /// path and query.
        /// </summary>
        public NoResponseException(HttpWebRequest request, System.Exception inner)
            : this(request, "Error sending '" + request.Method + "' request to '" + request.RequestUri + "'", inner)
        {
        }

        public NoResponseException(HttpWebRequest request, string message, System.Exception inner)
            : base(request.RequestUri.PathAndQuery, request.Method, message, inner)
        {
        }
    }
}
