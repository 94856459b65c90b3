/*
 * Exceptions for requests that got no HTTP response. Method and URI come from the HttpWebRequest,
 * with RequestPath set to RequestUri.PathAndQuery. The timeout subclass only substitutes a "timed
 * out" message.
 */
using System;
using System.Net;

namespace ExcelConnector.Api.REST.Models
{
    public class NoResponseException : JiraRestApiException
    {
        public NoResponseException(HttpWebRequest request) : this(request, null)
        {
        }

        public NoResponseException(HttpWebRequest request, Exception inner)
            : this(request, "Error sending '" + request.Method + "' request to '" + request.RequestUri + "'", inner)
        {
        }

        public NoResponseException(HttpWebRequest request, string message, Exception inner)
            : base(request.RequestUri.PathAndQuery, request.Method, message, inner)
        {
        }
    }

    /// <summary>
    /// Inside this namespace the name resolves to this class before System.TimeoutException, even
    /// where System is imported.
    /// </summary>
    public class TimeoutException : NoResponseException
    {
        public TimeoutException(HttpWebRequest request, Exception inner)
            : base(request, request.Method + " request to '" + request.RequestUri + "' timed out", inner)
        {
        }
    }
}
