/*
 * Sends a request through the wrapped RestClient and turns the JSON reply into a typed object, or
 * into a typed exception for HTTP errors. Error replies are read as an ErrorResponse, logged, and
 * passed to ECExceptionFactory with the status, path and verb. Success replies go through a
 * lenient serializer that logs and skips errors and returns the caller's default on null.
 */
using ExcelConnector.Api.REST.Exceptions;
using ExcelConnector.Api.REST.Exceptions.ECExceptions;
using ExcelConnector.Api.REST.Models;
using log4net;
using Newtonsoft.Json;
using System.IO;
using System.Net;
using System.Reflection;

namespace ExcelConnector.Api.REST
{
    public class JiraRestClientWrapper
    {
        private static readonly ILog log = LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

        private RestClient rest;
        public RestClient RestClient { get => rest;  }

        public JiraRestClientWrapper(RestClient restClient) 
        {
            this.rest = restClient;
        }

        public T RequestAndDeserialize<T>(string requestPath, T defaultValue, HttpVerb requestMethod = HttpVerb.GET, string requestBody = "")
        {
            
            // RestClient returns error responses instead of throwing, so the status check below is
            // what turns 4xx and 5xx replies into exceptions. The using disposes the response on
            // both paths.
            using (HttpWebResponse response = rest.MakeRequestAsync(requestPath, requestMethod, requestBody))
            {
                if (((int)response.StatusCode >= 400)) {
                    // The error body must be read before the exception is built, because
                    // DeserializeResponse disposes the stream and it cannot be read again.
                    ErrorResponse errorResponse = logAndReturnErrorResponse(requestPath, response);
                    throw ECExceptionFactory.getResponseException(response.StatusCode, requestPath, requestMethod.ToString(), response, errorResponse);
                }

                return DeserializeResponse(response.GetResponseStream(), defaultValue);
            }
        }

        private ErrorResponse logAndReturnErrorResponse(string requestPath, HttpWebResponse response) {
            ErrorResponse errorResponse = DeserializeResponse(response.GetResponseStream(), ErrorResponse.EMPTY);
            log.Warn($"Request to '{requestPath}' failed. Received HTTP '{response.StatusCode} {response.StatusDescription}'. Error Response: {errorResponse}");
            return errorResponse;
        }

        private T DeserializeResponse<T>(Stream responseStream, T defaultValue)
        {
            using (Stream stream = responseStream)
            using (StreamReader streamReader = new StreamReader(stream))
            using (JsonReader jsonReader = new JsonTextReader(streamReader))
            {
                JsonSerializer serializer = new JsonSerializer();
                serializer.DateTimeZoneHandling = Newtonsoft.Json.DateTimeZoneHandling.Utc;
                serializer.Error += (sender, args) =>
                {
                    // Newtonsoft raises Error once for each object on the way up the stack.
                    // Handling it only at the object where it arose logs it once and lets
                    // deserialization go on past the bad value.
                    if (args.CurrentObject == args.ErrorContext.OriginalObject)
                    {
                        args.ErrorContext.Handled = true;
                        log.Warn(args.ErrorContext.Error.Message);
                    }
                };

                T response = serializer.Deserialize<T>(jsonReader);
                // A body of "null" or an empty body gives null, so the caller's default is
                // returned instead.
                if (response != null)
                {
                    return response;
                }

                log.Debug($"Got null reponse when deserializing Jira response");
                return defaultValue;
            }
        }
    }
}
