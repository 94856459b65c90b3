/*
 * HTTP error from Jira that keeps the response status code and the parsed error body. Its message
 * reads like "Jira returned 'NotFound Not Found'. Error Response: " followed by
 * ErrorResponse.ToString().
 */
using ExcelConnector.Api.REST.Models;
using System.Net;

namespace ExcelConnector.Api.REST.Models
{
    public class ErrorResponseException : JiraRestApiException
    {
        private HttpStatusCode statusCode;
        private ErrorResponse errorResponse;

        public HttpStatusCode StatusCode
        {
            get { return statusCode; }
        }

        public ErrorResponse ErrorResponse
        {
            get { return errorResponse; }
        }

        /// <summary>
        /// Used when there is no parsed body; ErrorResponse.EMPTY is substituted, and requestMethod
        /// comes third here but second in the four-argument form.
        /// </summary>
        public ErrorResponseException(string requestPath, HttpWebResponse response, string requestMethod) : this(requestPath, requestMethod, response, Models.ErrorResponse.EMPTY)
        {
        }

        /// <summary>
        /// The first argument becomes RequestPath on the base exception, and StatusCode is read
        /// from response.
        /// </summary>
        public ErrorResponseException(string requestPath, string requestMethod, HttpWebResponse response, ErrorResponse errorResponse)
            : base(requestPath, requestMethod, "Jira returned '" + response.StatusCode + " " + response.StatusDescription + "'. Error Response: " + errorResponse)
        {
            statusCode = response.StatusCode;
            this.errorResponse = errorResponse;
        }
    }
}
