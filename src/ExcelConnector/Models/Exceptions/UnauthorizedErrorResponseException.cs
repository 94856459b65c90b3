/*
 * A separate subclass of ErrorResponseException that catch blocks can single out. It adds no
 * members and passes every argument to the base.
 */
using ExcelConnector.Api.REST.Models;
using System.Net;

namespace ExcelConnector.Models.Exceptions
{
    class UnauthorizedErrorResponseException : ErrorResponseException
    {
        public UnauthorizedErrorResponseException(string message, string requestMethod, HttpWebResponse response, ErrorResponse errorResponse) 
            : base(message, requestMethod, response, errorResponse)
        {
            
        }
    }
}
