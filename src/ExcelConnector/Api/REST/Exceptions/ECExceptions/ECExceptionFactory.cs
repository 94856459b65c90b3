/*
 * Maps an HTTP status code to an error-response exception type. Unauthorized gives
 * UnauthorizedErrorResponseException, Forbidden gives ForbiddenErrorResponseException, and every
 * other code gives the base ErrorResponseException. The other four arguments pass unchanged to the
 * chosen constructor, so the stored StatusCode comes from response, not from httpStatusCode.
 */
using ExcelConnector.Api.REST.Models;
using ExcelConnector.Models.Exceptions;
using System.Net;

namespace ExcelConnector.Api.REST.Exceptions.ECExceptions
{
    class ECExceptionFactory
    {
        public ECExceptionFactory()
        {
        }

        public static ErrorResponseException getResponseException(HttpStatusCode httpStatusCode, string message, string requestMethod, HttpWebResponse response, ErrorResponse errorResponse)
        {
            switch (httpStatusCode)
            {
                case HttpStatusCode.Unauthorized:
                    return new UnauthorizedErrorResponseException(message, requestMethod, response, errorResponse);
                case HttpStatusCode.Forbidden:
                    return new ForbiddenErrorResponseException(message, requestMethod, response, errorResponse); 
            }
            return new ErrorResponseException(message, requestMethod, response, errorResponse);
        }
    }
}
