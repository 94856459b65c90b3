/*
 * Forbidden error response type that callers can catch separately; it adds nothing and forwards
 * every argument to ErrorResponseException.
 */
using ExcelConnector.Api.REST.Models;
using System.Net;

namespace ExcelConnector.Api.REST.Exceptions.ECExceptions
{
    class ForbiddenErrorResponseException : ErrorResponseException
    {
        public ForbiddenErrorResponseException(string message, string requestMethod, HttpWebResponse response, ErrorResponse errorResponse) : base(message, requestMethod, response, errorResponse)
        {
        }
    }
}
